namespace TimeGuy
{
    /// <summary>
    /// Mission 2, EARTH'S CORE, on the placeholder map.
    /// </summary>
    public class Level_Lava : Level
    {
        public Level_Lava()
            : base(1, "m_level2", "mission")
        {
        }
    }
}

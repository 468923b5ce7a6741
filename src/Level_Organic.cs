namespace TimeGuy
{
    /// <summary>
    /// Mission 6, GIANT DRAGON, on the placeholder map.
    /// </summary>
    public class Level_Organic : Level
    {
        public Level_Organic()
            : base(5, "m_level6", "mission")
        {
        }
    }
}

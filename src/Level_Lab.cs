namespace TimeGuy
{
    /// <summary>
    /// Mission 5, TOP-SECRET LAB, on the placeholder map.
    /// </summary>
    public class Level_Lab : Level
    {
        public Level_Lab()
            : base(4, "m_level5", "mission")
        {
        }
    }
}

namespace TimeGuy
{
    /// <summary>
    /// Mission 3, HI-SECURITY COMPLEX, on the placeholder map.
    /// </summary>
    public class Level_Robot : Level
    {
        public Level_Robot()
            : base(2, "m_level3", "mission")
        {
        }
    }
}

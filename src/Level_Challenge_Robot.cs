namespace TimeGuy
{
    /// <summary>
    /// The Robot challenge arena, on the placeholder arena map.
    /// </summary>
    public class Level_Challenge_Robot : Level_Challenge
    {
        public Level_Challenge_Robot()
            : base("m_level3")
        {
        }
    }
}

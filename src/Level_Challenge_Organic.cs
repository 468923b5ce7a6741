namespace TimeGuy
{
    /// <summary>
    /// The Organic challenge arena, on the placeholder arena map.
    /// </summary>
    public class Level_Challenge_Organic : Level_Challenge
    {
        public Level_Challenge_Organic()
            : base("m_level6")
        {
        }
    }
}

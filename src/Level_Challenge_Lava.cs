namespace TimeGuy
{
    /// <summary>
    /// The Lava challenge arena, on the placeholder arena map.
    /// </summary>
    public class Level_Challenge_Lava : Level_Challenge
    {
        public Level_Challenge_Lava()
            : base("m_level2")
        {
        }
    }
}

namespace TimeGuy
{
    /// <summary>
    /// The Train challenge arena, on the placeholder arena map.
    /// </summary>
    public class Level_Challenge_Train : Level_Challenge
    {
        public Level_Challenge_Train()
            : base("m_level4")
        {
        }
    }
}

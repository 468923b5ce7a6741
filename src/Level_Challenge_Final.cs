namespace TimeGuy
{
    /// <summary>
    /// The Final challenge arena, on the placeholder arena map.
    /// </summary>
    public class Level_Challenge_Final : Level_Challenge
    {
        public Level_Challenge_Final()
            : base("m_level7")
        {
        }
    }
}

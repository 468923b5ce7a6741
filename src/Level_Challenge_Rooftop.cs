namespace TimeGuy
{
    /// <summary>
    /// The Rooftop challenge arena, on the placeholder arena map.
    /// </summary>
    public class Level_Challenge_Rooftop : Level_Challenge
    {
        public Level_Challenge_Rooftop()
            : base("m_level1")
        {
        }
    }
}

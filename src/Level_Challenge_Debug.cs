namespace TimeGuy
{
    /// <summary>
    /// The Debug challenge arena, on the placeholder arena map.
    /// </summary>
    public class Level_Challenge_Debug : Level_Challenge
    {
        public Level_Challenge_Debug()
            : base("m_boss")
        {
        }
    }
}

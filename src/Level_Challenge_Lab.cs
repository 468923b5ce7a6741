namespace TimeGuy
{
    /// <summary>
    /// The Lab challenge arena, on the placeholder arena map.
    /// </summary>
    public class Level_Challenge_Lab : Level_Challenge
    {
        public Level_Challenge_Lab()
            : base("m_level5")
        {
        }
    }
}

namespace TimeGuy
{
    /// <summary>
    /// Mission 4, BULLET TRAIN, on the placeholder map.
    /// </summary>
    public class Level_Train : Level
    {
        public Level_Train()
            : base(3, "m_level4", "mission")
        {
        }
    }
}

namespace TimeGuy
{
    /// <summary>
    /// Mission 1, OPULENT MANOR, on the placeholder map.
    /// </summary>
    public class Level_Rooftop : Level
    {
        public Level_Rooftop()
            : base(0, "m_level1", "mission")
        {
        }
    }
}

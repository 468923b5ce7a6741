namespace TimeGuy
{
    /// <summary>
    /// Mission 7, HALL OF HEROES, on the placeholder map.
    /// </summary>
    public class Level_Final : Level
    {
        public Level_Final()
            : base(6, "m_level7", "mission")
        {
        }
    }
}

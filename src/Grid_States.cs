namespace TimeGuy
{
    /// <summary>
    /// Collision tile codes of Level.Grid_Collision; 0 is empty. The slopes rise over one tile
    /// (45 degrees) or over two (22.5 degrees: the B tile is the upper half of a DOWN slope and the
    /// lower half of an UP one).
    /// </summary>
    public enum Grid_States
    {
        FULL_WALL = 1,
        FLAT_FLOOR = 1,
        SLOPE_0_45_DOWN = 2,
        SLOPE_0_45_UP = 3,
        SLOPE_22_5_DOWN = 4,
        SLOPE_22_5_DOWN_B = 5,
        SLOPE_22_5_UP = 6,
        SLOPE_22_5_UP_B = 7,
    }
}

/*
 * Enumerations shared across the game: weapon kinds, achievement identifiers, difficulty levels
 * and background tile settings.
 */
namespace TimeGuy
{
    public enum WeaponType
    {
        Pistols, RocketLauncher, Revolver, Laser,
        Shotgun, Katana, Flamethrower, RemoteMine,
        Homing, TwoWay, Chainsaw, White,
    };

    /// <summary>
    /// Entries up to 8 have explicit values; SRank_Chopper continues at 9 and the rest count up, so
    /// inserting an entry shifts every later value.
    /// </summary>
    public enum EAchievements
    {
        StoryClear_Easy = 0,
        StoryClear_Normal = 1,
        StoryClear_Hard = 2,
        StoryClear_VeryHard = 3,

        ArcadeClear_Easy = 4,
        ArcadeClear_Normal = 5,
        ArcadeClear_Hard = 6,
        ArcadeClear_VeryHard = 7,

        ChallengeClear_ThreeOpponents = 8,

        SRank_Chopper,
        SRank_Guppy,
        SRank_Worms,
        SRank_Spider,

        SRank_White,
        SRank_Mantis,
        SRank_Bunny,
        SRank_Lasers,

        SRank_Mirror,
        SRank_Battalion,
        SRank_Bubble,
        SRank_Dragon,

        SRank_Rival,

        SecretMission1,
        SecretMission2,
        SecretMission3,
        SecretMission4,

        SecretMission5,
        SecretMission6,
        SecretMission7,

        GuppyPit,
        GrimPoetry,
        RivalReflect,

    };

    /// <summary>
    /// Easy 0 through VeryHard 3; Game1 compares these integers with saved LevelsCleared entries,
    /// so the order matters.
    /// </summary>
    public enum DifficultyLevel
    {
        Easy, Normal, Hard, VeryHard
    };

    public enum BGTileSettings
    {
        /// <summary>
        /// Both equals Horizontal plus Vertical, as bit values 1 and 2.
        /// </summary>
        None = 0, Horizontal = 1, Vertical = 2, Both = 3
    };
}

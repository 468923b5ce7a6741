namespace TimeGuy
{
    /// <summary>
    /// The intro sequence. Game1 preloads it; no menu in this code reaches it, so it holds nothing yet.
    /// </summary>
    public class GameState_Intro : GameState
    {
        private static GameState_Intro instance;

        private GameState_Intro(Game1 game)
            : base(game)
        {
        }

        public static GameState_Intro GetInstance()
        {
            if (instance == null)
            {
                instance = new GameState_Intro(Game1.GetInstance());
            }
            return instance;
        }
    }
}

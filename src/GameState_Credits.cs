namespace TimeGuy
{
    /// <summary>
    /// The credits screen. Game1 preloads it; no menu in this code reaches it, so it holds nothing yet.
    /// </summary>
    public class GameState_Credits : GameState
    {
        private static GameState_Credits instance;

        private GameState_Credits(Game1 game)
            : base(game)
        {
        }

        public static GameState_Credits GetInstance()
        {
            if (instance == null)
            {
                instance = new GameState_Credits(Game1.GetInstance());
            }
            return instance;
        }
    }
}

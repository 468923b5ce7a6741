namespace TimeGuy
{
    /// <summary>
    /// The extras screen. Game1 preloads it; no menu in this code reaches it, so it holds nothing yet.
    /// </summary>
    public class GameState_Extras : GameState
    {
        private static GameState_Extras instance;

        private GameState_Extras(Game1 game)
            : base(game)
        {
        }

        public static GameState_Extras GetInstance()
        {
            if (instance == null)
            {
                instance = new GameState_Extras(Game1.GetInstance());
            }
            return instance;
        }
    }
}

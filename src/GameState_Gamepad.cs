namespace TimeGuy
{
    /// <summary>
    /// The gamepad layout screen. Game1 preloads it; no menu in this code reaches it, so it holds nothing yet.
    /// </summary>
    public class GameState_Gamepad : GameState
    {
        private static GameState_Gamepad instance;

        private GameState_Gamepad(Game1 game)
            : base(game)
        {
        }

        public static GameState_Gamepad GetInstance()
        {
            if (instance == null)
            {
                instance = new GameState_Gamepad(Game1.GetInstance());
            }
            return instance;
        }
    }
}

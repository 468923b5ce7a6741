using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TimeGuy
{
    /// <summary>
    /// After the player's death: retry the level, or quit as the pause menu quits. An arcade run
    /// ends here, its score saved; it can only quit.
    /// </summary>
    public class GameState_GameOver : GameState
    {
        private static GameState_GameOver instance;


        private GameState_GameOver(Game1 game)
            : base(game)
        {
        }

        public static GameState_GameOver GetInstance()
        {
            if (instance == null)
            {
                instance = new GameState_GameOver(Game1.GetInstance());
            }
            return instance;
        }

        private string[] items
        {
            get { return Game1.GameType == GameType.Arcade ? new string[] { "QUIT" } : new string[] { "RETRY", "QUIT" }; }
        }

        public override void Reset()
        {
            if (Game1.GameType == GameType.Arcade)
            {
                Game1.Player.SaveArcadeModeScore(true);
                MIRIZOSaveGameEngine.GetInstance().Save();
            }
            base.Reset();
        }

        protected override void mainUpdate(GameTime gameTime)
        {
            moveSelection(items.Length);
            if (!MenuOK)
            {
                return;
            }

            MIRIZOAudioEngine.GetInstance().PlaySound("menuOK");
            if (items[menuItem] == "RETRY")
            {
                game.ChangeGameState(GameState_Playing.GetInstance());
                return;
            }

            if (Game1.GameType == GameType.Challenge)
            {
                game.ChangeGameState(GameState_Challenge.GetInstance());
            }
            else if (Game1.GameType == GameType.Arcade)
            {
                game.ChangeGameState(GameState_Arcade.GetInstance());
            }
            else
            {
                game.ChangeGameState(GameState_LevelSelect.GetInstance());
            }
            MIRIZOSaveGameEngine.GetInstance().Save();
            Game1.Player.ClearLevelStats();
        }

        protected override void mainDraw(SpriteBatch spriteBatch)
        {
            drawMenu(spriteBatch, "GAME OVER", items);
        }
    }
}

/*
 * Game over menu. Entering it during an arcade run saves the arcade score (passing true, where a
 * cleared run passes false) and writes the save before the base reset starts the menu at item 0.
 * RETRY re-enters the playing state; any other OK runs the pause menu's quit.
 */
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
            // Built afresh on each read. In arcade the only item is QUIT, so item 0 is never RETRY
            // there.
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
            // The choice is matched by label rather than by index, because QUIT is item 0 in
            // arcade and item 1 otherwise.
            if (items[menuItem] == "RETRY")
            {
                game.ChangeGameState(GameState_Playing.GetInstance());
                return;
            }

            MiniGameState_Pause.GetInstance().Quit();
        }

        protected override void mainDraw(SpriteBatch spriteBatch)
        {
            drawMenu(spriteBatch, "GAME OVER", items);
        }
    }
}

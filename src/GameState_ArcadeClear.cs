/*
 * Results screen for a finished arcade run. It shows the player's arcade money total as the score
 * and the arcade timer formatted as a time. OK or Back returns to the arcade screen, and the base
 * Reset plays the victory track set in the constructor.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TimeGuy
{
    /// <summary>
    /// The end of a cleared arcade run: its score and time. OK returns to the arcade screen.
    /// </summary>
    public class GameState_ArcadeClear : GameState
    {
        private static GameState_ArcadeClear instance;

        private GameState_ArcadeClear(Game1 game)
            : base(game)
        {
            menuMusic = "m_victory";
        }

        public static GameState_ArcadeClear GetInstance()
        {
            if (instance == null)
            {
                instance = new GameState_ArcadeClear(Game1.GetInstance());
            }
            return instance;
        }

        protected override void mainUpdate(GameTime gameTime)
        {
            if (MenuOK || MenuBack)
            {
                game.ChangeGameState(GameState_Arcade.GetInstance());
            }
        }

        protected override void mainDraw(SpriteBatch spriteBatch)
        {
            // Both values are read on every draw, so the screen shows the Player's arcade fields
            // as they currently stand.
            string[] lines =
            {
                "SCORE  " + Game1.Player.ArcadeMoneyTracker,
                "TIME  " + game.convertMillisecondsToTime(Game1.Player.ArcadeTimer),
            };
            drawMenu(spriteBatch, "ARCADE CLEAR", lines);
        }
    }
}

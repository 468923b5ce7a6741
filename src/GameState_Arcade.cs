/*
 * Arcade menu screen and run controller. START opens the difficulty select as a mini state; BACK,
 * or the back button, returns to the main menu. ClearedLevel credits the mission's money to the
 * player's arcade record. If missions remain, it plays the next one. Otherwise it saves the score,
 * marks this difficulty cleared, writes the save and moves to the clear screen.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TimeGuy
{
    /// <summary>
    /// The arcade run: the seven missions in a row on one difficulty, the money of each added to
    /// the run's score. Shows the high score and whether the run was cleared, per difficulty.
    /// </summary>
    public class GameState_Arcade : GameState
    {
        /// <summary>
        /// The number of the final mission. A nextLevel above it ends the run: for example, 7 ends
        /// the run, while 6 plays mission 6.
        /// </summary>
        private const int LAST_MISSION = 6;

        private static GameState_Arcade instance;


        private GameState_Arcade(Game1 game)
            : base(game)
        {
            menuMusic = "m_menu";
        }

        public static GameState_Arcade GetInstance()
        {
            if (instance == null)
            {
                instance = new GameState_Arcade(Game1.GetInstance());
            }
            return instance;
        }

        /// <summary>
        /// A mission's exit was reached; nextLevel is the next mission's number.
        /// </summary>
        public void ClearedLevel(int nextLevel)
        {
            Game1.Player.ArcadeModeClearedLevel(Game1.Player.TotalMoneyGainedThisLevel, nextLevel);
            if (nextLevel > LAST_MISSION)
            {
                Game1.Player.SaveArcadeModeScore(false);
                // The difficulty cast to int is the same 0 to 3 index that mainDraw uses to read
                // ArcadeCleared.
                Game1.CurrentData.ArcadeCleared[(int)Game1.DifficultyLevel] = true;
                MIRIZOSaveGameEngine.GetInstance().Save();
                game.ChangeGameState(GameState_ArcadeClear.GetInstance());
            }
            else
            {
                Level.Play(nextLevel);
            }
        }

        protected override void mainUpdate(GameTime gameTime)
        {
            moveSelection(2);
            // Only OK on item 0 opens the difficulty select. OK on item 1, or Back on either item,
            // leaves for the main menu.
            if (MenuOK && menuItem == 0)
            {
                MIRIZOAudioEngine.GetInstance().PlaySound("menuOK");
                SetMiniState(MiniGameState_DifficultySelect.GetInstance());
            }
            else if (MenuOK || MenuBack)
            {
                game.ChangeGameState(GameState_MainMenu.GetInstance());
            }
        }

        protected override void mainDraw(SpriteBatch spriteBatch)
        {
            drawMenu(spriteBatch, "ARCADE", new string[] { "START", "BACK" });

            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied, SamplerState.PointClamp, DepthStencilState.Default, RasterizerState.CullNone, null, ResolutionHelper.getTransformationMatrix());
            // One line for each difficulty index 0 to 3. Each line reads the name, the saved score
            // and the cleared flag by the same index.
            for (int i = 0; i <= 3; i++)
            {
                string line = MiniGameState_DifficultySelect.NAMES[i] + "  " + Game1.CurrentData.ArcadeModeScores[i] + (Game1.CurrentData.ArcadeCleared[i] ? "  CLEARED" : "");
                game.DrawStringCentered(line, new Vector2(640, 440 + i * 44), Color.White);
            }
            spriteBatch.End();
        }
    }
}

/*
 * Does all of its bookkeeping in Reset, so it runs once each time the overlay is opened: it copies
 * the player's level stats into fields, adds the money to the save data, raises the mission's
 * cleared difficulty, saves, then clears the player's level stats. customDraw shows only the
 * copied figures, so they stay on screen after the player's own counters are cleared.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TimeGuy
{
    /// <summary>
    /// Shown when a story mission's exit is reached: the mission's money is banked into the save,
    /// the mission recorded as cleared on the difficulty played (the highest one is kept), the
    /// game saved. OK returns to the level select.
    /// </summary>
    public class MiniGameState_LevelClear : MiniGameState
    {
        /// <summary>
        /// Entry 0 is a placeholder; the rank is clamped to 0..5 before indexing, so 7 shows "S"
        /// and -1 shows "-".
        /// </summary>
        private static readonly string[] RANKS = { "-", "D", "C", "B", "A", "S" };

        private static MiniGameState_LevelClear instance;

        private int money, deaths, styleRank;

        private MiniGameState_LevelClear(Game1 game)
            : base(game)
        {
        }

        public static MiniGameState_LevelClear GetInstance()
        {
            if (instance == null)
            {
                instance = new MiniGameState_LevelClear(Game1.GetInstance());
            }
            return instance;
        }

        public override void Reset(GameState parent)
        {
            Player player = Game1.Player;
            // Read before ClearLevelStats below, which would otherwise reset what the screen
            // shows.
            money = player.TotalMoneyGainedThisLevel;
            deaths = player.DeathsThisLevel;
            styleRank = player.AverageStyleRank;

            Game1.CurrentData.Money += money;
            int levelNumber = game.CurrentLevel.LevelNumber;
            // Negative level numbers, such as the -1 of the challenge arenas, are skipped. The
            // stored value only rises: a mission cleared on Hard (2) and now on Normal (1) keeps
            // 2.
            if (levelNumber >= 0 && Game1.CurrentData.LevelsCleared[levelNumber] < (int)Game1.DifficultyLevel)
            {
                Game1.CurrentData.LevelsCleared[levelNumber] = (int)Game1.DifficultyLevel;
            }
            // Saved after both updates, so the banked money and the clear record go into the same
            // save.
            MIRIZOSaveGameEngine.GetInstance().Save();
            player.ClearLevelStats();

            MIRIZOAudioEngine.GetInstance().PlayMusic("m_victory");
            MIRIZOAudioEngine.GetInstance().PlaySound("menu_levelClear");
            base.Reset(parent);
        }

        protected override void pressOK()
        {
            // Leaves through a state change rather than by closing the overlay.
            game.ChangeGameState(GameState_LevelSelect.GetInstance());
        }

        public override void customDraw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(game.Empty, new Rectangle(0, 0, 1280, 720), new Color(Color.Black, 200));
            game.DrawStringCentered("MISSION CLEAR", new Vector2(640, 180), Color.White);
            game.DrawStringCentered("MONEY  " + money, new Vector2(640, 280), Color.Gold);
            game.DrawStringCentered("DEATHS  " + deaths, new Vector2(640, 330), Color.White);
            game.DrawStringCentered("STYLE  " + RANKS[MathHelper.Clamp(styleRank, 0, 5)], new Vector2(640, 380), Color.White);
            game.DrawStringCentered("PRESS OK", new Vector2(640, 480), Color.Gray);
        }
    }
}

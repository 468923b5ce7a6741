/*
 * Difficulty menu overlay. Reset copies the current difficulty into the cursor, up and down move
 * it over the four entries, and OK writes it back to Game1.DifficultyLevel and starts play. The
 * parent state picks the mode, and for a story start the caller must set Mission before OK is
 * pressed. Cancel closes the overlay without changing anything.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TimeGuy
{
    /// <summary>
    /// Asks for the difficulty, sets Game1.DifficultyLevel and starts what the parent asked for:
    /// from Arcade a new arcade run, otherwise the story Mission.
    /// </summary>
    public class MiniGameState_DifficultySelect : MiniGameState
    {
        /// <summary>
        /// Indexed by the cursor, which is cast to and from DifficultyLevel, so this order must
        /// match the enum's values.
        /// </summary>
        public static readonly string[] NAMES = { "EASY", "NORMAL", "HARD", "VERY HARD" };

        private static MiniGameState_DifficultySelect instance;

        public int Mission = 0;
        /// <summary>
        /// The instance is shared, so without the copy in Reset the cursor would keep the last
        /// choice.
        /// </summary>
        private int itemSelected = (int)DifficultyLevel.Normal;

        private MiniGameState_DifficultySelect(Game1 game)
            : base(game)
        {
        }

        public static MiniGameState_DifficultySelect GetInstance()
        {
            if (instance == null)
            {
                instance = new MiniGameState_DifficultySelect(Game1.GetInstance());
            }
            return instance;
        }

        public override void Reset(GameState parent)
        {
            itemSelected = (int)Game1.DifficultyLevel;
            base.Reset(parent);
        }

        protected override void moveUp()
        {
            // Stays at 0 at the top, but the move sound still plays.
            itemSelected = MathHelper.Clamp(itemSelected - 1, 0, 3);
            MIRIZOAudioEngine.GetInstance().PlaySound("menuMove");
        }

        protected override void moveDown()
        {
            itemSelected = MathHelper.Clamp(itemSelected + 1, 0, 3);
            MIRIZOAudioEngine.GetInstance().PlaySound("menuMove");
        }

        protected override void pressCancel()
        {
            closeMiniGameSate();
        }

        protected override void pressOK()
        {
            MIRIZOAudioEngine.GetInstance().PlaySound("menuOK");
            // The cast needs the cursor to hold a valid enum value; the clamps keep it within 0 to
            // 3.
            Game1.DifficultyLevel = (DifficultyLevel)itemSelected;
            if (parent is GameState_Arcade)
            {
                Game1.GameType = GameType.Arcade;
                // Arcade always starts from level 0 and ignores Mission.
                Game1.Player.BeginArcadeMode();
                Level.Play(0);
            }
            else
            {
                Game1.GameType = GameType.Story;
                Level.Play(Mission);
            }
        }

        public override void customDraw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(game.Empty, new Rectangle(0, 0, 1280, 720), new Color(Color.Black, 200));
            game.DrawStringCentered("DIFFICULTY", new Vector2(640, 200), Color.White);
            for (int i = 0; i <= 3; i++)
            {
                game.DrawStringCentered(NAMES[i], new Vector2(640, 300 + i * 48), i == itemSelected ? Color.Yellow : Color.Gray);
            }
        }
    }
}

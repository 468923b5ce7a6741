/*
 * Lists the story missions with their best clearance from the save and hands a chosen mission to
 * the difficulty mini state, which carries on from there.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TimeGuy
{
    /// <summary>
    /// The seven story missions, each shown with the highest difficulty it was cleared on.
    /// Choosing one asks for the difficulty, then plays it.
    /// </summary>
    public class GameState_LevelSelect : GameState
    {
        private const int MISSIONS = 7;

        private static GameState_LevelSelect instance;


        private GameState_LevelSelect(Game1 game)
            : base(game)
        {
            menuMusic = "m_menu";
        }

        public static GameState_LevelSelect GetInstance()
        {
            if (instance == null)
            {
                instance = new GameState_LevelSelect(Game1.GetInstance());
            }
            return instance;
        }

        protected override void mainUpdate(GameTime gameTime)
        {
            // Seven mission rows plus BACK; OK on a mission row opens the difficulty choice, while
            // OK on BACK or MenuBack from any row goes to the main menu.
            moveSelection(MISSIONS + 1);
            if (MenuOK && menuItem < MISSIONS)
            {
                MIRIZOAudioEngine.GetInstance().PlaySound("menuOK");
                SetMiniState(MiniGameState_DifficultySelect.GetInstance());
                // Mission is 0-based, the same index as the row and as LevelsCleared.
                MiniGameState_DifficultySelect.GetInstance().Mission = menuItem;
            }
            else if (MenuOK || MenuBack)
            {
                game.ChangeGameState(GameState_MainMenu.GetInstance());
            }
        }

        protected override void mainDraw(SpriteBatch spriteBatch)
        {
            string[] items = new string[MISSIONS + 1];
            for (int i = 0; i < MISSIONS; i++)
            {
                // A negative entry means never cleared; otherwise it indexes the difficulty names,
                // so LevelsCleared[2] = 1 shows MISSION 3 as cleared with NAMES[1].
                int cleared = Game1.CurrentData.LevelsCleared[i];
                items[i] = "MISSION " + (i + 1) + "  " + (cleared < 0 ? "-" : "CLEARED (" + MiniGameState_DifficultySelect.NAMES[cleared] + ")");
            }
            items[MISSIONS] = "BACK";
            drawMenu(spriteBatch, "STORY", items);
        }
    }
}

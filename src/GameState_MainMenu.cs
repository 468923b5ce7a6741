/*
 * Top-level menu: six rows drawn from ITEMS, where OK on a row switches to that mode's state or
 * quits the game.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TimeGuy
{
    public class GameState_MainMenu : GameState
    {
        private static readonly string[] ITEMS = { "STORY", "ARCADE", "CHALLENGE", "SHOP", "OPTIONS", "QUIT" };

        private static GameState_MainMenu instance;


        private GameState_MainMenu(Game1 game)
            : base(game)
        {
            menuMusic = "m_menu";
        }

        public static GameState_MainMenu GetInstance()
        {
            if (instance == null)
            {
                instance = new GameState_MainMenu(Game1.GetInstance());
            }
            return instance;
        }

        protected override void mainUpdate(GameTime gameTime)
        {
            // MenuBack is not read here, so only OK leaves this screen.
            moveSelection(ITEMS.Length);
            if (!MenuOK)
            {
                return;
            }

            // The confirm sound plays for every row, QUIT included, before the switch.
            MIRIZOAudioEngine.GetInstance().PlaySound("menuOK");
            // Case numbers follow the order of ITEMS; reordering the labels means reordering these
            // cases.
            switch (menuItem)
            {
                case 0:
                    game.ChangeGameState(GameState_LevelSelect.GetInstance());
                    break;
                case 1:
                    game.ChangeGameState(GameState_Arcade.GetInstance());
                    break;
                case 2:
                    game.ChangeGameState(GameState_Challenge.GetInstance());
                    break;
                case 3:
                    game.ChangeGameState(GameState_Shop.GetInstance());
                    break;
                case 4:
                    game.ChangeGameState(GameState_Options.GetInstance());
                    break;
                case 5:
                    // EXITING is raised before Exit is called, so it is already set when shutdown
                    // begins.
                    Game1.EXITING = true;
                    game.Exit();
                    break;
            }
        }

        protected override void mainDraw(SpriteBatch spriteBatch)
        {
            drawMenu(spriteBatch, "MAIN MENU", ITEMS);
        }
    }
}

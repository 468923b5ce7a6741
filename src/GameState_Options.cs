/*
 * Edits settings in Game1.CurrentData in place and applies the volume ones to the audio engine at
 * once. Each frame mainUpdate turns left, right or OK into a step of -1 or +1 for the selected
 * row, then checks whether OK or Back should leave. Both exits go through leave, which saves
 * before switching state. mainDraw rebuilds the eight rows from the current values, so its order
 * must match the row numbers used in mainUpdate.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TimeGuy
{
    /// <summary>
    /// The settings of SaveGameData that nothing else sets. Left and right change the chosen one;
    /// leaving saves.
    /// </summary>
    public class GameState_Options : GameState
    {
        private const int ITEM_COUNT = 8;

        private static GameState_Options instance;


        private GameState_Options(Game1 game)
            : base(game)
        {
            menuMusic = "m_menu";
        }

        public static GameState_Options GetInstance()
        {
            if (instance == null)
            {
                instance = new GameState_Options(Game1.GetInstance());
            }
            return instance;
        }

        private static string onOff(bool value)
        {
            return value ? "ON" : "OFF";
        }

        protected override void mainUpdate(GameTime gameTime)
        {
            moveSelection(ITEM_COUNT);

            int change = 0;
            if (MenuLeft) change = -1;
            // Right wins if both directions register in one frame.
            if (MenuRight) change = 1;
            // OK acts as a step only on the three toggle rows; on the volume and HUD rows it does
            // nothing.
            if (MenuOK && menuItem >= 3 && menuItem <= 5) change = 1;

            SaveGameData data = Game1.CurrentData;
            if (change != 0)
            {
                switch (menuItem)
                {
                    case 0:
                        // Volumes stay in 1..10 and reach the engine as tenths, so 7 becomes 0.7
                        // and the lowest setting is 0.1, not silence.
                        data.MusicVolume = MathHelper.Clamp(data.MusicVolume + change, 1, 10);
                        MIRIZOAudioEngine.GetInstance().SetMusicVolume(data.MusicVolume / 10f);
                        break;
                    case 1:
                        data.SFXVolume = MathHelper.Clamp(data.SFXVolume + change, 1, 10);
                        MIRIZOAudioEngine.GetInstance().SetSFXVolume(data.SFXVolume / 10f);
                        break;
                    case 2:
                        data.HUDOffset = MathHelper.Clamp(data.HUDOffset + change, 1, 4);
                        break;
                    case 3:
                        data.WallJumpEnabled = !data.WallJumpEnabled;
                        break;
                    case 4:
                        data.RumbleEnabled = !data.RumbleEnabled;
                        break;
                    case 5:
                        data.OldSchoolControls = !data.OldSchoolControls;
                        break;
                }
                // Rows 6 and 7 can get a step from left or right but have no case and play no
                // sound; rows 0..5 play it even when a clamp left the value unchanged.
                if (menuItem <= 5)
                {
                    MIRIZOAudioEngine.GetInstance().PlaySound("menuMove2");
                }
            }

            if (MenuOK && menuItem == 6)
            {
                leave(GameState_PCOptions.GetInstance());
            }
            else if (MenuOK && menuItem == 7 || MenuBack)
            {
                leave(GameState_MainMenu.GetInstance());
            }
        }

        private void leave(GameState next)
        {
            MIRIZOAudioEngine.GetInstance().PlaySound("menuOK");
            // One save here covers every change made on this screen, since all of them went
            // straight into CurrentData.
            MIRIZOSaveGameEngine.GetInstance().Save();
            game.ChangeGameState(next);
        }

        protected override void mainDraw(SpriteBatch spriteBatch)
        {
            SaveGameData data = Game1.CurrentData;
            string[] items =
            {
                "MUSIC VOLUME  < " + data.MusicVolume + " >",
                "EFFECTS VOLUME  < " + data.SFXVolume + " >",
                "HUD SIZE  < " + data.HUDOffset + " >",
                "WALL JUMP  " + onOff(data.WallJumpEnabled),
                "RUMBLE  " + onOff(data.RumbleEnabled),
                "OLD-SCHOOL CONTROLS  " + onOff(data.OldSchoolControls),
                "PC OPTIONS",
                "BACK",
            };
            drawMenu(spriteBatch, "OPTIONS", items);
        }
    }
}

/*
 * Shows the pause overlay: letterbox bars, a title and three entries (resume, weapon select, quit)
 * slide into place, and the chosen entry is acted on. Reset restores the starting slide and the
 * first entry. updateBackground eases the bars and the entry offsets toward their targets on each
 * update, and takes the selection from cursor hover once the bars have arrived. Until then OK is
 * ignored and the selection is held on the first entry, unless SkipPolish ends the slide at once.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TimeGuy
{
    public class MiniGameState_Pause : MiniGameState
    {
        static MiniGameState_Pause instance;

        Texture2D pauseMenuTexture;

        /// <summary>
        /// Per-entry X in sprite units, before the 4× draw scale. menuX eases toward desiredMenuX,
        /// which is 128 for idle entries and 116 for the selected one, so the chosen entry slides
        /// 48 screen pixels to the left.
        /// </summary>
        List<float> menuX = new List<float>( 3 );
        List<float> desiredMenuX = new List<float>( 3 );

        int itemSelected = 0;
        int ItemSelected
        {
            get { return itemSelected; }
            set
            {
                // The sound check compares the raw value before clamping. Stepping past either end
                // therefore still plays the sound, even though the value is then clamped back to 0
                // or 2.
                if ( itemSelected != value )
                {
                    MIRIZOAudioEngine.GetInstance().PlaySound( "menuMove" );
                }

                itemSelected = value;

                if ( itemSelected > 2 )
                {
                    itemSelected = 2;
                }
                if ( itemSelected < 0 )
                {
                    itemSelected = 0;
                }
            }
        }

        float letterboxOffsetY = 160;

        MiniGameState_Pause( Game1 game )
            : base( game )
        {
        }

        public static MiniGameState_Pause GetInstance()
        {
            if ( instance == null )
            {
                instance = new MiniGameState_Pause( Game1.GetInstance() );
            }

            return instance;
        }

        public override void customLoadContent()
        {
            pauseMenuTexture = game.Content.Load<Texture2D>( "Sprites/Menus/menuSprites" );

            base.customLoadContent();
        }

        public override void Reset( GameState parent )
        {
            ItemSelected = 0;
            letterboxOffsetY = 160;

            desiredMenuX.Clear();
            menuX.Clear();

            for ( int i = 0; i <= 2; i++ )
            {
                desiredMenuX.Add( 128 );
                menuX.Add( 128 );
            }

            MIRIZOAudioEngine.GetInstance().PlaySound( "slowTime" );

            base.Reset( parent );
        }

        public override void updateBackground( GameTime gameTime )
        {
            // Moves a quarter of the remaining distance per update: 160, 120, 90, 67.5 and so on.
            // It drops below 1 after 18 updates.
            letterboxOffsetY = MathHelper.Lerp( letterboxOffsetY, 0, .25f );

            // cursor
            if ( Game1.CursorPosition_ScreenSpace.X > 512 && Game1.CursorPosition_ScreenSpace.X < 1152
                && Game1.CursorPosition_ScreenSpace.Y > 320 && Game1.CursorPosition_ScreenSpace.Y < 488
                && letterboxOffsetY < 1 )
            {
                // The three rows split the hover area at Y 376 and 432, matching the 56-pixel rows
                // drawn from Y 320.
                if ( Game1.CursorPosition_ScreenSpace.Y > 432 )
                {
                    ItemSelected = 2;
                }
                else if ( Game1.CursorPosition_ScreenSpace.Y > 376 )
                {
                    ItemSelected = 1;
                }
                else
                    ItemSelected = 0;
            }

            // While the bars are still moving, the selection is put back on the first entry on
            // every update.
            if ( letterboxOffsetY > 1 )
            {
                ItemSelected = 0;
            }

            base.updateBackground( gameTime );

            for ( int i = 0; i <= 2; i++ )
            {
                desiredMenuX[i] = 128;
            }
            desiredMenuX[ItemSelected] = 116;

            for ( int i = 0; i <= 2; i++ )
            {
                // Eases by an eighth of the remaining distance. A newly selected entry moves 1.5
                // units (6 screen pixels) of its 12-unit slide on the first update.
                menuX[i] = MathHelper.Lerp( menuX[i], desiredMenuX[i], .125f );
            }
        }

        public override void customDraw( SpriteBatch spriteBatch )
        {
            // The top bar is 160 tall and starts fully above the screen at Y −160. The bottom bar
            // starts at Y 720 and rises to 560.
            spriteBatch.Draw( game.Empty, new Rectangle( 0, -( int )letterboxOffsetY, 1280, 160 ), new Color( Color.Black, 200 ) );

            spriteBatch.Draw( game.Empty, new Rectangle( 0, 0, 1280, 720 ), new Color( Color.Black, 120 ) );

            spriteBatch.Draw( game.Empty, new Rectangle( 0, 560 + ( int )letterboxOffsetY, 1280, 160 ), new Color( Color.Black, 200 ) );

            // Pause
            spriteBatch.Draw( pauseMenuTexture, new Vector2( 640 - ( int )letterboxOffsetY * 5, 180 ), new Rectangle( 320, 520, 200, 42 ), Color.White, 0, new Vector2( 100, 21 ), 4, SpriteEffects.None, 0 );

            // The menu art is missing, so the title and items are named in text over their places.
            string[] items = { "RESUME", "WEAPON SELECT", "QUIT" };
            // The title starts 800 pixels left of center, at X −160, and slides in with the bars.
            game.DrawStringCentered( "PAUSE", new Vector2( 640 - ( int )letterboxOffsetY * 5, 180 ), Color.White );
            for ( int i = 0; i <= 2; i++ )
            {
                // Each 160×14 source row is drawn at 4×, so it covers 640 by 56 pixels. Adding 80
                // centers the label horizontally and adding 28 centers it vertically in the row.
                // Idle entries span X 512–1152 at Y 320, 376 and 432, the same box the cursor test
                // uses.
                game.DrawStringCentered( items[i], new Vector2( ( menuX[i] + ( int )letterboxOffsetY * 2 + 80 ) * 4, ( 80 + 14 * i ) * 4 + 28 ), ItemSelected == i ? Color.Yellow : Color.Gray );
            }

            for ( int i = 0; i <= 2; i++ )
            {
                if ( ItemSelected == i )
                {
                    spriteBatch.Draw( pauseMenuTexture, new Vector2( menuX[i] + ( int )letterboxOffsetY * 2, 80 + 14 * i ) * 4, new Rectangle( 160, 520 + 14 * i, 160, 14 ), Color.White, 0, Vector2.Zero, 4, SpriteEffects.None, 0 );
                }
                else
                {
                    spriteBatch.Draw( pauseMenuTexture, new Vector2( menuX[i] + ( int )letterboxOffsetY * 2, 80 + 14 * i ) * 4, new Rectangle( 0, 520 + 14 * i, 160, 14 ), Color.White, 0, Vector2.Zero, 4, SpriteEffects.None, 0 );
                }
            }
        }

        /// <summary>
        /// Cancel closes the overlay at once, with no menuOK sound and no call to the base handler.
        /// </summary>
        protected override void pressCancel()
        {
            closeMiniGameSate();
        }

        protected override void moveUp()
        {
            ItemSelected--;

            base.moveUp();
        }

        protected override void moveDown()
        {
            ItemSelected++;

            base.moveDown();
        }

        protected override void pressOK()
        {
            // Start and mouse clicks also route here, so all three are ignored until the slide-in
            // has finished.
            if ( letterboxOffsetY > 1 )
                return;

            MIRIZOAudioEngine.GetInstance().PlaySound( "menuOK" );

            switch ( ItemSelected )
            {
                // Resume
                case 0:

                    closeMiniGameSate();

                    break;

                // Select
                case 1:
                    // Swaps the pause overlay for the weapon select mini-state on the current game
                    // state, instead of closing it.
                    game.CurrentState.SetMiniState( MiniGameState_WeaponSelect.GetInstance() );
                    break;

                // Quit
                case 2:
                    Quit();
                    break;
            }

            base.pressOK();
        }

        /// <summary>
        /// Leaves the level for the screen it was chosen from; the game over screen quits this way too.
        /// </summary>
        public void Quit()
        {
            // go back to where we came from
            if ( Game1.GameType == GameType.Challenge )
            {
                game.ChangeGameState( GameState_Challenge.GetInstance() );
            }
            else if ( Game1.GameType == GameType.Arcade )
            {
                game.ChangeGameState( GameState_Arcade.GetInstance() );
            }
            else
            {
                game.ChangeGameState( GameState_LevelSelect.GetInstance() );
            }

            MIRIZOSaveGameEngine.GetInstance().Save();
            Game1.Player.ClearLevelStats();
        }

        protected override void pressStart()
        {
            // Start acts as OK, so both base.pressOK and base.pressStart run.
            pressOK();

            base.pressStart();
        }

        protected override void mouseClicked()
        {
            // cursor
            if ( Game1.CursorPosition_ScreenSpace.X > 512 && Game1.CursorPosition_ScreenSpace.X < 1152
                && Game1.CursorPosition_ScreenSpace.Y > 320 && Game1.CursorPosition_ScreenSpace.Y < 488 )
            {
                // Clicks only act inside the entries' box. The entry used is the one that hover
                // chose during the last updateBackground.
                pressOK();
            }

            base.mouseClicked();
        }

        /// <summary>
        /// Ends the slide-in at once, so hover selection and OK work from the next update.
        /// </summary>
        public void SkipPolish()
        {
            letterboxOffsetY = 0;
        }
    }
}

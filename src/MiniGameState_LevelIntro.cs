/*
 * Plays a mission title card before a level: text lines appear one at a time on a black screen,
 * then the whole card fades out and the mini-state closes itself. Reset clears the lines and
 * timers. AddLinesForLevel must be called after it, and after customLoadContent has loaded the
 * fonts, to fill the card for one level. updateBackground runs every phase from elapsed game time,
 * and any input skips ahead one phase through doAction.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace TimeGuy
{
    public class MiniGameState_LevelIntro : MiniGameState
    {
        static MiniGameState_LevelIntro instance;

        SpriteFont littleFont;
        SpriteFont bigFont;

        /// <summary>
        /// Fade of the whole card, from 1 down to 0. customDraw multiplies the black backdrop and
        /// every line's alpha by it, so everything vanishes together.
        /// </summary>
        float introAlpha = 1;

        /// <summary>
        /// Milliseconds the finished card stays on screen before it fades. Reset sets 2000 in story
        /// mode and 50 in other modes.
        /// </summary>
        int introTimer = 2000;

        /// <summary>
        /// One line of the card. AppearanceDelay counts down in milliseconds before the line starts
        /// to fade in, and Alpha then climbs from 0 to 255.
        /// </summary>
        class IntroLine
        {
            public SpriteFont Font;
            public string Text = "";
            public int YPos = 0;
            public int Alpha = 0;
            public int AppearanceDelay = 0;

            public IntroLine( SpriteFont font, string text, int yPos, int appearanceDelay )
            {
                Font = font;
                Text = text;
                YPos = yPos;
                AppearanceDelay = appearanceDelay;
            }
        }

        List<IntroLine> introLines = new List<IntroLine>();

        /// <summary>
        /// Recomputed on each updateBackground. doAction reads the value from the last update to
        /// decide which phase to skip.
        /// </summary>
        bool introFinished = true;

        bool musicPlayed = false;

        MiniGameState_LevelIntro( Game1 game )
            : base( game )
        {
        }

        public static MiniGameState_LevelIntro GetInstance()
        {
            if ( instance == null )
            {
                instance = new MiniGameState_LevelIntro( Game1.GetInstance() );
            }

            return instance;
        }

        public override void customLoadContent()
        {
            littleFont = game.Content.Load<SpriteFont>( "Sprites/HUD/dialogueFont" );
            bigFont = game.Content.Load<SpriteFont>("Sprites/HUD/bossFont");

            base.customLoadContent();
        }

        /// <summary>
        /// In modes other than story, the hold is cut to 50 ms, so the card starts fading almost as
        /// soon as its lines are fully shown.
        /// </summary>
        public override void Reset( GameState parent )
        {
            introAlpha = 1;

            introTimer = 2000;

            if ( Game1.GameType != GameType.Story )
            {
                introTimer = 50;
            }

            // Lines added before a Reset are lost here, so AddLinesForLevel has to come after it.
            introLines.Clear();
            musicPlayed = false;

            base.Reset( parent );

            if ( Game1.GameType == GameType.Story )
            {
                MIRIZOAudioEngine.GetInstance().PlayMusic( null );
            }
        }

        /// <summary>
        /// Adds six lines for a zero-based level index. The mission number goes at Y 120, then
        /// small and large lines alternate at Y 240, 284, 400, 444 and 480. Their delays of 400 to
        /// 3800 ms make them appear from top to bottom.
        /// </summary>
        public void AddLinesForLevel( int levelNumber )
        {
            // An index outside 0–6 adds nothing. With an empty list, updateBackground treats the
            // card as finished on its first update.
            if ( levelNumber < 0 || levelNumber > 6 )
            {
                return;
            }

            switch ( levelNumber )
            {
                // Level one
                case 0:
                    introLines.Add( new IntroLine( littleFont, "MISSION 1", 120, 400 ) );
                    introLines.Add( new IntroLine( littleFont, "STORM THE", 240, 1200 ) );
                    introLines.Add( new IntroLine( bigFont, "OPULENT MANOR", 284, 1700 ) );
                    introLines.Add( new IntroLine( littleFont, "AND TAKE OUT", 400, 2500 ) );
                    introLines.Add( new IntroLine( bigFont, "GUPPY", 444, 3000 ) );
                    introLines.Add( new IntroLine( littleFont, "THE SLUG-LIKE 6TH-BEST HERO OF ALL TIME", 480, 3800 ) );

                    break;

                case 1:
                    introLines.Add( new IntroLine( littleFont, "MISSION 2", 120, 400 ) );
                    introLines.Add( new IntroLine( littleFont, "TUNNEL INTO THE", 240, 1200 ) );
                    introLines.Add( new IntroLine( bigFont, "EARTH'S CORE", 284, 1700 ) );
                    introLines.Add( new IntroLine( littleFont, "TO SQUASH", 400, 2500 ) );
                    introLines.Add( new IntroLine( bigFont, "GIBBY AND STU", 444, 3000 ) );
                    introLines.Add( new IntroLine( littleFont, "THE SLIMY 5TH-BEST HEROES OF ALL TIME", 480, 3800 ) );

                    break;

                case 2:
                    introLines.Add( new IntroLine( littleFont, "MISSION 3", 120, 400 ) );
                    introLines.Add( new IntroLine( littleFont, "INFILTRATE THE", 240, 1200 ) );
                    introLines.Add( new IntroLine( bigFont, "HI-SECURITY COMPLEX", 284, 1700 ) );
                    introLines.Add( new IntroLine( littleFont, "TO DISASSEMBLE", 400, 2500 ) );
                    introLines.Add( new IntroLine( bigFont, "WHITE", 444, 3000 ) );
                    introLines.Add( new IntroLine( littleFont, "THE ROBOTIC 4TH-BEST HERO OF ALL TIME", 480, 3800 ) );

                    break;

                case 3:
                    introLines.Add( new IntroLine( littleFont, "MISSION 4", 120, 400 ) );
                    introLines.Add( new IntroLine( littleFont, "CRASH THE CHARITY RACE BETWEEN THE", 240, 1200 ) );
                    introLines.Add( new IntroLine( bigFont, "BULLET TRAIN", 284, 1700 ) );
                    introLines.Add( new IntroLine( littleFont, "AND", 400, 2500 ) );
                    introLines.Add( new IntroLine( bigFont, "BUNNY ROCKETTE", 444, 3000 ) );
                    introLines.Add( new IntroLine( littleFont, "THE SPEEDY 3RD-BEST HERO OF ALL TIME", 480, 3800 ) );

                    break;

                case 4:
                    introLines.Add( new IntroLine( littleFont, "MISSION 5", 120, 400 ) );
                    introLines.Add( new IntroLine( littleFont, "INVADE THE", 240, 1200 ) );
                    introLines.Add( new IntroLine( bigFont, "TOP-SECRET LAB", 284, 1700 ) );
                    introLines.Add( new IntroLine( littleFont, "TO DEFEAT THE SENTIENT ARMY", 400, 2500 ) );
                    introLines.Add( new IntroLine( bigFont, "BATTALION", 444, 3000 ) );
                    introLines.Add( new IntroLine( littleFont, "THE HIVE-MINDED 2ND-BEST HEROES OF ALL TIME", 480, 3800 ) );

                    break;

                case 5:
                    introLines.Add( new IntroLine( littleFont, "MISSION 6", 120, 400 ) );
                    introLines.Add( new IntroLine( littleFont, "GET SWALLOWED BY THE", 240, 1200 ) );
                    introLines.Add( new IntroLine( bigFont, "GIANT DRAGON", 284, 1700 ) );
                    introLines.Add( new IntroLine( littleFont, "AND REMOVE HIS", 400, 2500 ) );
                    introLines.Add( new IntroLine( bigFont, "BEATING HEART", 444, 3000 ) );
                    introLines.Add( new IntroLine( littleFont, "TO BECOME THE BEST HERO OF ALL TIME", 480, 3800 ) );
                    break;

                case 6:
                    introLines.Add( new IntroLine( littleFont, "MISSION 7", 120, 400 ) );
                    introLines.Add( new IntroLine( littleFont, "FIGHT THROUGH THE", 240, 1200 ) );
                    introLines.Add( new IntroLine( bigFont, "HALL OF HEROES", 284, 1700 ) );
                    introLines.Add( new IntroLine( littleFont, "AND TAKE OUT", 400, 2500 ) );
                    introLines.Add( new IntroLine( bigFont, "THAT BLONDE IDIOT", 444, 3000 ) );
                    introLines.Add( new IntroLine( littleFont, "TO CLAIM YOUR TITLE", 480, 3800 ) );

                    break;
            }
        }

        public override void updateBackground( GameTime gameTime )
        {
            // Starts as true, and any line still waiting or fading sets it to false. An empty list
            // therefore counts as finished at once.
            introFinished = true;

            foreach ( IntroLine line in introLines )
            {
                if ( line.AppearanceDelay > 0 )
                {
                    // Milliseconds is the millisecond part of the TimeSpan, which equals the whole
                    // frame time for frames shorter than a second. At 16 ms per frame, the last
                    // line's 3800 ms delay runs out after 238 updates.
                    line.AppearanceDelay -= gameTime.ElapsedGameTime.Milliseconds;
                    if ( line.AppearanceDelay <= 0 )
                    {
                        line.AppearanceDelay = 0;
                    }

                    introFinished = false;
                }
                else if ( line.Alpha < 255 )
                {
                    // The fade-in steps once per update, not per millisecond. Starting from 0, 43
                    // steps of 6 pass 255 and are clamped there, which takes about 0.7 s at 60
                    // updates per second.
                    line.Alpha += 6;
                    if ( line.Alpha >= 255 )
                    {
                        line.Alpha = 255;
                    }

                    introFinished = false;
                }
            }

            if ( introFinished == true )
            {
                if ( musicPlayed == false )
                {
                    // Runs only on the first update in which every line is fully shown, because
                    // musicPlayed blocks any repeat.
                    MIRIZOAudioEngine.GetInstance().PlayMusic( game.CurrentLevel.Music );
                    musicPlayed = true;
                }

                if ( introTimer > 0 )
                {
                    introTimer -= gameTime.ElapsedGameTime.Milliseconds;
                }
                else
                {
                    // The fade-out also steps once per update: 0.02 per step takes about 50
                    // updates to go from 1 to 0.
                    introAlpha -= .02f;
                    if ( introAlpha <= 0 )
                    {
                        introAlpha = 0;
                        closeMiniGameSate();
                    }
                }
            }

            base.updateBackground( gameTime );
        }

        protected override void mouseClicked()
        {
            doAction();

            base.mouseClicked();
        }

        protected override void pressCancel()
        {
            doAction();

            base.pressCancel();
        }

        protected override void pressOK()
        {
            doAction();
            base.pressOK();
        }

        protected override void pressStart()
        {
            doAction();

            base.pressStart();
        }

        protected override void pressOther()
        {
            doAction();

            base.pressOther();
        }

        /// <summary>
        /// A press while lines are still appearing sets every delay to zero, so all the remaining
        /// lines fade in together from their current alpha. A press after the card is finished
        /// zeroes the hold timer, so the fade-out starts on the next update.
        /// </summary>
        private void doAction()
        {
            if ( introFinished == true )
            {
                introTimer = 0;
            }
            else
            {
                foreach ( IntroLine line in introLines )
                {
                    line.AppearanceDelay = 0;
                }

            }
        }

        public override void customDraw( SpriteBatch spriteBatch )
        {
            // The backdrop covers the full 1280×720 screen. At introAlpha 1 its alpha byte is 255,
            // so the level stays hidden until the fade-out begins.
            spriteBatch.Draw( game.Empty, new Rectangle( 0, 0, 1280, 720 ), new Color( Color.Black, ( byte )( 255 * introAlpha ) ) );

            foreach ( IntroLine line in introLines )
            {
                // Each line is centered on X 640, the middle of the screen. Its alpha is its own
                // fade-in times the card fade; for example, 255 × 0.5 casts to 127 halfway through
                // the fade-out.
                game.DrawStringCentered( line.Font, line.Text, new Vector2( 640, line.YPos ), new Color( Color.White, ( byte )( line.Alpha * introAlpha ) ) );
            }

            base.customDraw( spriteBatch );
        }
    }
}

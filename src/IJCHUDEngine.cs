/*
 * Drives the in-game heads-up display as a lazily created singleton. It shows health and energy
 * bars on the left, a style gauge with a rank letter and money on the right, a sliding
 * current-weapon label, and fading tutorial panels. Gameplay code reports events through calls
 * such as HitEnemy, DodgedBullet, GotHurt and AddedMoney, which change the shared style points and
 * timers. customUpdate runs once per frame to drain, clamp and fade those values and to derive the
 * gauge length, color and letter, and customDraw renders from that state. Boss health is handed to
 * MIRIZOBossEngine through its Reset, customUpdate and customDraw.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace TimeGuy
{
    public class IJCHUDEngine
    {
        //Singleton
        private static IJCHUDEngine instance;

        /// <summary>
        /// Alpha lost per frame by both the weapon label and the style gauge once they stop being
        /// held; from 255 a full fade takes about 64 frames.
        /// </summary>
        private const int CURRENT_WEAPON_FADE_SPEED = 4;
        private const int CURRENT_WEAPON_OFFSET_START = 20;
        /// <summary>
        /// DisplayTutorialMessage adds 12 per call and customUpdate takes 4 per frame, so a message
        /// requested every frame gains a net 8 alpha per frame.
        /// </summary>
        private const int TUTORIAL_FADE_IN_SPEED = 12;
        private const int TUTORIAL_FADE_OUT_SPEED = 4;

        /// <summary>
        /// Scale the rank letter jumps to on the frame the rank rises; customUpdate then shrinks it
        /// back to 4.
        /// </summary>
        private const float STYLE_LETTER_MAX_SCALE = 7.5f;

        /// <summary>
        /// Both times are in milliseconds and are compared against ElapsedGameTime.Milliseconds.
        /// </summary>
        private const int STYLE_GAUGE_PAUSE_TIME = 2000;
        private const int STYLE_GAUGE_PERSIST_TIME = 2000;
        private const int STYLE_GAUGE_MAX_LENGTH = 200;
        /// <summary>
        /// Points lost per frame once styleGaugeTimer has run out; the loss is four times this
        /// while the gauge is fully faded.
        /// </summary>
        private const float STYLE_GAUGE_DRAIN_SPEED = 0.4f;
        /// <summary>
        /// Points are clamped to 210 while the bar is capped at 200 pixels, so the last 10 points
        /// add no visible length.
        /// </summary>
        private const int STYLE_GAUGE_MAX_POINTS = 210;
        /// <summary>
        /// Taken off in one step by GotHurt; the next customUpdate clamps the result back to 0.
        /// </summary>
        private const int STYLE_POINTS_DAMAGE_PENALTY = 100;

        private Texture2D texture, tutorialTexture;
        private SpriteFont HUDFont;
        private SpriteFont bossFont;

        private int currentWeaponAlpha, currentWeaponOffset;

        private int tutorialAlpha;
        private int tutorialNumber;

        private float stylePoints;
        private int styleGaugeTimer;
        private int styleGaugeLength;
        private int styleGaugeAlpha;
        private int styleGaugeAlphaTimer;
        private int styleLetter, previousStyleLetter;
        private float styleLetterScale;

        /// <summary>
        /// The last 20 actions passed to addStylePoints, oldest first; every copy of an action in
        /// it lowers the multiplier for that action again.
        /// </summary>
        private List<int> styleQueue;

        /// <summary>
        /// Per-frame gauge color set in customUpdate; its RGB values differ from the public
        /// StyleGaugeColor property, and at zero points it is grey rather than white.
        /// </summary>
        private Color styleGaugeColor;

        /// <summary>
        /// A 0 to 0.85 factor on the money overlay's alpha, set by AddedMoney and decayed each
        /// frame in customUpdate.
        /// </summary>
        private float styleGaugeMoneyFlashAlpha;
      

        #region Constructor
        //default constructor for the HUD class
        private IJCHUDEngine()
        {

            // The constructor starts the weapon label fully opaque, while Reset starts it at 0.
            currentWeaponAlpha = 255;
            currentWeaponOffset = 2;

            tutorialNumber = 0;

            stylePoints = 0; //starts at 0, D rank
            styleGaugeTimer = 0; //styles don't persist just because they are earned - they have a set time limit
            styleGaugeLength = 0; //when it's not currently being displayed, it should be hidden
            styleGaugeAlpha = 0; //same deal with the alpha, it should only show up when it persists
            styleGaugeAlphaTimer = 0; //when it is persisting, this is the timer that tells how long it should stay persisting
            styleLetter = -1; //start at no letter
            previousStyleLetter = -1;
            styleLetterScale = 1;

            // Preloaded with 20 entries because addStylePoints reads indices 0 to 19 and keeps the
            // count at 20 by removing one entry for each one it adds.
            styleQueue = new List<int>(20) { 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99 };
            styleGaugeColor = Color.White;

            styleGaugeMoneyFlashAlpha = 0;
          

            // Loads textures through Game1's content manager, so Game1 must be set up before the
            // first GetInstance call.
            customLoadContent();
        }
        #endregion

        /// <summary>
        /// The first call builds the HUD and loads its content; later calls return the same object.
        /// </summary>
        public static IJCHUDEngine GetInstance()
        {
            if (instance == null)
            {
                instance = new IJCHUDEngine();
            }

            return instance;
        }

        #region Content Loading
        //things to do when game loads content
        private void customLoadContent()
        {
            //try to load texture1
            texture = Game1.GetInstance().Content.Load<Texture2D>("Sprites/HUD/HUD");

            HUDFont = Game1.GetInstance().Content.Load<SpriteFont>("Sprites/HUD/dialogueFont");
            bossFont = Game1.GetInstance().Content.Load<SpriteFont>("Sprites/HUD/bossFont");

            // The keyboard-style dialogue texture is the default, and it is replaced below only if
            // a gamepad is found.
            tutorialTexture = Game1.GetInstance().Content.Load<Texture2D>("Sprites/HUD/dialogueTexture_win");
            // Checks pads One to Four in order and stops at the first connected one, so the
            // texture and mouse step happen at most once.
            for (PlayerIndex j = PlayerIndex.One; j <= PlayerIndex.Four; j += 1)
            {
                if (GamePad.GetState(j).IsConnected)
                {
                    tutorialTexture = Game1.GetInstance().Content.Load<Texture2D>("Sprites/HUD/dialogueTexture_xbox"); //if you have an xbox controller plugged in, switch the texture to xbox mode.
                    MouseState mouseState = Mouse.GetState();

                    // Only when the mouse reports a position with both X and Y above 0 is the
                    // cursor moved to (1280, 720).
                    if (mouseState.X > 0)
                    {
                        if (mouseState.Y > 0)
                        {
                            Mouse.SetPosition(1280, 720);
                        }
                    }

                    break;
                }
            }

        }
        #endregion

        public Vector2 HudLPosition
        {
            // Scales with the HUD size setting; with HUDOffset 2 this gives (56, 34).
            get { return new Vector2(28, 17) * Game1.CurrentData.HUDOffset; }
        }

        public Vector2 HudRPosition
        {
            // Anchored to the right edge at x 1280; with HUDOffset 2 this gives (1224, 32), and
            // draw calls subtract widths from X.
            get { return new Vector2(1280, 0) + new Vector2(-28, 16) * Game1.CurrentData.HUDOffset; }
        }

        public Vector2 HudBPosition
        {
            // Only Y depends on HUDOffset; with HUDOffset 2, Y is 688 - 34 = 654.
            get { return new Vector2(200, 688 - 17 * Game1.CurrentData.HUDOffset); }
        }

        private Vector2 TutorialPosition
        {
            // With HUDOffset 2 the panel's top is at 540 - 32 = 508.
            get { return new Vector2(128, 540 - Game1.CurrentData.HUDOffset * 16); }
        }

        /// <summary>
        /// Public color picked from the same thresholds customUpdate uses, but built fresh on each
        /// read from its own RGB values rather than the styleGaugeColor field.
        /// </summary>
        public Color StyleGaugeColor
        {
            get {
                Color result = Color.White;

                if (stylePoints <= 0)
                {
                    result = new Color(255, 255, 255);
                }
                else if (stylePoints <= 40)
                {
                    result = new Color(24, 106, 239);
                }
                else if (stylePoints <= 80)
                {
                    result = new Color(36, 222, 83);
                }
                else if (stylePoints <= 120)
                {
                    result = new Color(247, 211, 7);
                }
                else if (stylePoints <= 160)
                {
                    result = new Color(251, 29, 29);
                }
                else
                {
                    result = new Color(241, 14, 223);
                }

                return result;
            }
        }  

        /// <summary>
        /// Score multiplier from style points: 0 to 40 gives 1, each further 40-point band adds
        /// 0.5, and anything above 160 gives 3; for example, 95 points gives 2.
        /// </summary>
        public float Multiplier
        {
            get
            {
                if (stylePoints <= 40)
                {
                    return 1;
                }
                else if (stylePoints <= 80)
                {
                    return 1.5f;
                }
                else if (stylePoints <= 120)
                {
                    return 2;
                }
                else if (stylePoints <= 160)
                {
                    return 2.5f;
                }
                else
                {
                    return 3;
                }

            }
        }

        /// <summary>
        /// Rank 0 to 4 on the 40-point bands, with zero points counted as rank 0 just like 1 to 40.
        /// </summary>
        public int StyleRank
        {
            get
            {
                if (stylePoints <= 40)
                {
                    return 0;
                }
                else if (stylePoints <= 80)
                {
                    return 1;
                }
                else if (stylePoints <= 120)
                {
                    return 2;
                }
                else if (stylePoints <= 160)
                {
                    return 3;
                }
                else
                {
                    return 4;
                }

            }
        }

        /// <summary>
        /// Unlike StyleRank, this keeps zero points apart as 1, so the same bands map to 2 to 6.
        /// </summary>
        public int StyleRank_WhiteBulletOnly
        {
            get
            {
                if (stylePoints <= 0) return 1;
                else if (stylePoints <= 40) return 2;
                else if (stylePoints <= 80) return 3;
                else if (stylePoints <= 120) return 4;
                else if (stylePoints <= 160) return 5;
                else return 6;
            }
        }

        //This sets the hud back to default settings--i.e. what it's supposed to be like when you start up the game or a new level.
        public void Reset()
        {
            // styleQueue and styleLetterScale are left as they are, so repeat penalties from the
            // previous level still apply to the first actions of the next one.
            stylePoints = 0;
            styleGaugeLength = 0;
            styleGaugeAlpha = 0;
            styleGaugeAlphaTimer = 0;
            styleGaugeTimer = 0;
            styleLetter = -1;
            previousStyleLetter = -1;
            currentWeaponOffset = 2;
            currentWeaponAlpha = 0;
            styleGaugeMoneyFlashAlpha = 0;
            tutorialAlpha = 0;
            tutorialNumber = 0;
            MIRIZOBossEngine.GetInstance().Reset();
        }

        //This is for updating stuff.
        public void customUpdate(GameTime gameTime)
        {
            // While the label is sliding in, alpha climbs 10 per frame and the offset eases 7.5%
            // toward 2. The int cast floors each step, so it always reaches 2: 20 goes to 18
            // (18.65 floored), and 3 goes to 2 (2.925 floored).
            if (currentWeaponOffset > 2)
            {
                currentWeaponAlpha += 10;
                currentWeaponOffset = (int)MathHelper.Lerp(currentWeaponOffset, 2, 0.075f);

                if (currentWeaponOffset <= 2)
                {
                    currentWeaponOffset = 2;
                }
            }
            else if (currentWeaponAlpha > 0)
            {
                // The fade only begins once the offset has settled at 2.
                currentWeaponAlpha -= CURRENT_WEAPON_FADE_SPEED;

                if (currentWeaponAlpha <= 0)
                {
                    currentWeaponAlpha = 0;
                }
            }

            if (currentWeaponAlpha > 255)
            {
                currentWeaponAlpha = 255;
            }

            // While the pause timer runs, no points drain; Persist and addStylePoints both refill
            // it.
            if (styleGaugeTimer > 0)
            {
                styleGaugeTimer -= gameTime.ElapsedGameTime.Milliseconds;

                if (styleGaugeTimer <= 0)
                {
                    styleGaugeTimer = 0;
                }
            }
            else if (stylePoints > 0)
            {
                // A visible gauge drains 0.4 per frame, and a faded one drains 1.6, so unseen
                // points run out four times faster.
                if (styleGaugeAlpha > 0)
                {
                    stylePoints -= STYLE_GAUGE_DRAIN_SPEED;
                }
                else
                {
                    stylePoints -= STYLE_GAUGE_DRAIN_SPEED * 4;
                }
            }

            // Clamping here also absorbs GotHurt's penalty and the drain, which can leave points
            // below 0.
            if (stylePoints < 0)
            {
                stylePoints = 0;
            }
            else if (stylePoints > STYLE_GAUGE_MAX_POINTS)
            {
                stylePoints = STYLE_GAUGE_MAX_POINTS;
            }

            // Truncates the points to whole pixels; for example, 123.7 points gives a 123-pixel
            // bar.
            styleGaugeLength = (int)stylePoints;
            if (styleGaugeLength > STYLE_GAUGE_MAX_LENGTH)
            {
                styleGaugeLength = STYLE_GAUGE_MAX_LENGTH;
            }

            // While the hold timer runs, the gauge is forced fully opaque every frame, and
            // afterwards it fades by 4 per frame.
            if (styleGaugeAlphaTimer > 0)
            {
                styleGaugeAlpha = 255;
                styleGaugeAlphaTimer -= gameTime.ElapsedGameTime.Milliseconds;

                if (styleGaugeAlphaTimer <= 0)
                {
                    styleGaugeAlphaTimer = 0;
                }
            }
            else if (styleGaugeAlpha > 0)
            {
                styleGaugeAlpha -= CURRENT_WEAPON_FADE_SPEED;

                if (styleGaugeAlpha <= 0)
                {
                    styleGaugeAlpha = 0;
                }
            }

            // styleLetter is -1 only at zero points; customDraw skips the letter then because its
            // column would be negative.
            if (stylePoints <= 0)
            {
                styleLetter = -1;
                styleGaugeColor = new Color(128, 128, 128);
            }
            else if (stylePoints <= 40)
            {
                styleLetter = 0;
                styleGaugeColor = new Color(24, 106, 239);
            }
            else if (stylePoints <= 80)
            {
                styleLetter = 1;
                styleGaugeColor = new Color(21, 206, 68);
            }
            else if (stylePoints <= 120)
            {
                styleLetter = 2;
                styleGaugeColor = new Color(239, 207, 24);
            }
            else if (stylePoints <= 160)
            {
                styleLetter = 3;
                styleGaugeColor = new Color(239, 24, 24);
            }
            else
            {
                styleLetter = 4;
                styleGaugeColor = new Color(239, 24, 222);
            }

            // The shrink runs before the rise check below, so the frame on which a rank is gained
            // draws at the full 7.5. Each frame moves 7.5% toward 2 (7.5 becomes about 7.09) and
            // snaps to 4 once it is at or below 4.05.
            if (styleLetterScale > 4)
            {
                styleLetterScale = MathHelper.Lerp(styleLetterScale, 2, 0.075f);

                if (styleLetterScale <= 4.05f)
                {
                    styleLetterScale = 4;
                }
            }
            
            // Only a rise in rank restarts the pop, and dropping a rank does not. Since
            // previousStyleLetter starts at -1, the first points after a reset always trigger it.
            if (styleLetter > previousStyleLetter)
            {
                styleLetterScale = STYLE_LETTER_MAX_SCALE;
            }

            previousStyleLetter = styleLetter;

            if (styleGaugeMoneyFlashAlpha > 0)
            {
                // Moves 5% toward 0 each frame, and snaps to 0 at or below 0.05, so 0.85 fades out
                // in about 56 frames.
                styleGaugeMoneyFlashAlpha = MathHelper.Lerp(styleGaugeMoneyFlashAlpha, 0, 0.05f);

                if (styleGaugeMoneyFlashAlpha <= 0.05f)
                {
                    styleGaugeMoneyFlashAlpha = 0;
                } 
            }


            // From the 192 cap, the tutorial panel fades out in 48 frames once
            // DisplayTutorialMessage stops being called.
            if (tutorialAlpha > 0)
            {
                tutorialAlpha -= TUTORIAL_FADE_OUT_SPEED;

                if (tutorialAlpha <= 0)
                {
                    tutorialAlpha = 0;
                }
            }

            MIRIZOBossEngine.GetInstance().customUpdate(gameTime);
        }

        //This is the drawing function for the hud.
        public void customDraw(SpriteBatch spriteBatch)
        {
            //---*---*---*---*---*---*---*---*---*---*---*---*---*---*--- HUD - Left Display (health, energy)
            //Background
            spriteBatch.Draw(texture, new Rectangle((int)HudLPosition.X, (int)HudLPosition.Y, 72, 32), new Rectangle(0, 0, 18, 8), Color.White);

            //Health, inner size 64 px 
            spriteBatch.Draw(Game1.GetInstance().Empty, new Rectangle((int)HudLPosition.X + 72, (int)HudLPosition.Y + 12, (int)(Game1.Player.Health * 3.2f), 8), Color.Red);
            // The frame is drawn as one 32-pixel segment per health bar, followed by a 12-pixel
            // end cap, while the red fill is Health times 3.2 pixels wide. The source rectangles
            // are drawn at four times their size.
            for (int i = 0; i < Game1.Player.HealthBars; i += 1)
            {
                spriteBatch.Draw(texture, new Rectangle((int)HudLPosition.X + 72 + i * 32, (int)HudLPosition.Y, 32, 32), new Rectangle(20, 0, 8, 8), Color.White);
            }
            spriteBatch.Draw(texture, new Rectangle((int)HudLPosition.X + 72 + Game1.Player.HealthBars * 32, (int)HudLPosition.Y, 12, 32), new Rectangle(28, 0, 3, 8), Color.White);

            //Energy
            Color energyColour = Color.Orange;
            Color energyBarColour = Color.White;
            // When time is restricted, the energy fill and frame are drawn in dimmer colors.
            if (Game1.Player.TimeRestricted)
            {
                energyColour = new Color(160, 96, 0);
                energyBarColour = new Color(160, 160, 160);
            }

            spriteBatch.Draw(texture, new Rectangle((int)HudLPosition.X + 0, (int)HudLPosition.Y + 32, 72, 32), new Rectangle(0, 8, 18, 8), energyBarColour);
            // The energy fill is Energy times 6.4 pixels wide, and each energy bar segment is 64
            // pixels, twice the width of a health segment.
            spriteBatch.Draw(Game1.GetInstance().Empty, new Rectangle((int)HudLPosition.X + 72, (int)HudLPosition.Y + 44, (int)(Game1.Player.Energy * 6.4f), 8), energyColour);
            for (int i = 0; i < Game1.Player.EnergyBars; i += 1)
            {
                spriteBatch.Draw(texture, new Rectangle((int)HudLPosition.X + 72 + i * 64, (int)HudLPosition.Y + 32, 64, 32), new Rectangle(22, 8, 16, 8), energyBarColour);
            }
            spriteBatch.Draw(texture, new Rectangle((int)HudLPosition.X + 72 + Game1.Player.EnergyBars * 64, (int)HudLPosition.Y + 32, 12, 32), new Rectangle(28, 0, 3, 8), energyBarColour);

            

            //---*---*---*---*---*---*---*---*---*---*---*---*---*---*--- HUD - Right Display (style, weapon, money)
            //Style Gauge
            spriteBatch.Draw(Game1.GetInstance().Empty, new Rectangle((int)(HudRPosition.X - 88 - styleGaugeLength), (int)HudRPosition.Y + 48, styleGaugeLength + 4, 8), new Color(styleGaugeColor.R, styleGaugeColor.G, styleGaugeColor.B, styleGaugeAlpha));
            // The gauge fill is drawn first, growing leftward from X - 88 with 4 extra pixels, and
            // this frame is drawn over it with the same alpha.
            spriteBatch.Draw(texture, new Rectangle((int)HudRPosition.X - 324, (int)HudRPosition.Y, 324, 72), new Rectangle(0, 16, 81, 18), new Color(255, 255, 255, styleGaugeAlpha));
            // The overlay's alpha is the gauge alpha times the flash factor, so it shows only
            // while AddedMoney's flash is decaying and the gauge is visible.
            spriteBatch.Draw(texture, new Rectangle((int)HudRPosition.X - 324, (int)HudRPosition.Y, 324, 72), new Rectangle(0, 52, 81, 18), new Color(styleGaugeColor.R, styleGaugeColor.G, styleGaugeColor.B, (int)(styleGaugeAlpha * styleGaugeMoneyFlashAlpha)));
            // Shows the saved money plus what has been gained this level, fading together with the
            // gauge.
            Game1.GetInstance().DrawStringAlignedRight(HUDFont, (Game1.CurrentData.Money + Game1.Player.TotalMoneyGainedThisLevel).ToString(), new Vector2(HudRPosition.X - 84, HudRPosition.Y + 48), new Color(64, 64, 64, styleGaugeAlpha));
            if (stylePoints > 0)
            {
                // Letters sit side by side in the texture, 18 pixels apart, selected by
                // styleLetter and scaled about their center (9, 9).
                spriteBatch.Draw(texture, new Vector2(HudRPosition.X - 36, HudRPosition.Y + 36), new Rectangle(styleLetter * 18, 34, 18, 18), new Color(255, 255, 255, styleGaugeAlpha), 0, new Vector2(9, 9), styleLetterScale, SpriteEffects.None, 0);
            }

            //Weapon Current
            Game1.GetInstance().DrawStringAlignedRight(HUDFont, Game1.Player.CurrentWeaponName, HudRPosition + new Vector2(-8 + currentWeaponOffset, 112), new Color(0, 0, 0, currentWeaponAlpha));
            // The name is drawn twice, shifted by opposite offsets: a black copy and a white copy
            // that slide together as the offset eases to 2.
            Game1.GetInstance().DrawStringAlignedRight(HUDFont, Game1.Player.CurrentWeaponName, HudRPosition + new Vector2(-8 - currentWeaponOffset, 112), new Color(255, 255, 255, currentWeaponAlpha));

            //---*---*---*---*---*---*---*---*---*---*---*---*---*---*--- Boss Health
            MIRIZOBossEngine.GetInstance().customDraw(spriteBatch);

            //---*---*---*---*---*---*---*---*---*---*---*---*---*---*--- Tutorial
            if (tutorialAlpha > 0)
            {
                // Messages are stacked 45 pixels apart in the texture, starting at row 174, and
                // drawn at four times their size into a 1024x180 panel.
                spriteBatch.Draw(tutorialTexture, new Rectangle((int)TutorialPosition.X, (int)TutorialPosition.Y, 1024, 180), new Rectangle(0, 174 + tutorialNumber * 45, 256, 45), new Color(255, 255, 255, tutorialAlpha));
            }
        }

        //---*---*---*---*---*---*---*---*---*---*---*---*---*---*--- Tutorial Stuff (for tutorial levels)
        public void DisplayTutorialMessage(int messageNumber)
        {
            // Accepts message numbers 0 to 5 and ignores any others, leaving the current panel
            // unchanged.
            if (messageNumber < 0 || messageNumber > 5)
            {
                return;
            }

            tutorialNumber = messageNumber;
            // Meant to be called every frame the message should show, since each call adds only 12
            // alpha, capped at 192.
            tutorialAlpha += TUTORIAL_FADE_IN_SPEED;

            if (tutorialAlpha >= 192)
            {
                tutorialAlpha = 192;
            }
        }

        /// <summary>
        /// The flag only decides whether the gauge is shown at full alpha or hidden; the weapon
        /// label is hidden in both cases.
        /// </summary>
        public void InMenu(bool showStyleMeter)
        {
            if (showStyleMeter)
            {
                styleGaugeAlpha = 255;
                currentWeaponAlpha = 0;
            }
            else
            {
                styleGaugeAlpha = 0;
                currentWeaponAlpha = 0;
            }
        }
        
        public void ChangedWeapon()
        {
            // Starts the label's slide-in animation, which customUpdate plays out using the offset
            // and alpha.
            currentWeaponAlpha = 64;
            currentWeaponOffset = CURRENT_WEAPON_OFFSET_START;

            //Style gauge behavior
            if (stylePoints <= 0)
            {
                // With no points, the gauge is still briefly shown on a weapon change, although
                // its pause timer is not refreshed.
                styleGaugeAlphaTimer = STYLE_GAUGE_PAUSE_TIME;
            }
        }

        //---*---*---*---*---*---*---*---*---*---*---*---*---*---*--- ADD STYLE POINTS
        public void HitEnemy()
        {
            // Base value 2.5, plus 0.5 each for slowed time and for dodging; at most 3.5, which
            // with no repeats in the queue gives 3.5 × 1.25 = 4.375 points.
            float amt = 2.5f;
            if (Game1.TimeSpeed < 0.5f) amt += 0.5f;
            if (Game1.Player.InDodge) amt += 0.5f;
            // The current weapon's enum value serves as the action, so hits with the same weapon
            // share one repeat penalty.
            addStylePoints(amt, (int)Game1.Player.CurrentWeapon);
            Game1.Player.addEnergy_roboWrynOnly(2);
        }

        public void KilledEnemy()
        {
            // Gives energy and clears the secret mission flag, but adds no style points.
            if(MIRIZOAchievementEngine.GetInstance().IsSecretMission_7_EligibileForUnlock) MIRIZOAchievementEngine.GetInstance().IsSecretMission_7_EligibileForUnlock = false;
            Game1.Player.addEnergy_roboWrynOnly(3);
        }

        public void HitInvincibleEnemy()
        {
            // Adds no points, but still records the action and refreshes both gauge timers, which
            // holds off the drain.
            addStylePoints(0.0f, 52); //no matter which weapon you are using, use the unarmed set for this.
            Game1.Player.addEnergy_roboWrynOnly(1);
        }

        public void HitDestructibleObject()
        {
            // Adds no points, but records action 53, which holds the gauge and pauses its drain.
            addStylePoints(0.0f, 53);
            Game1.Player.addEnergy_roboWrynOnly(0);
        }

        public void DodgedBullet()
        {
            if (Game1.TimeSpeed < 0.5f)
            {
                // The two zero-point calls put the same action into the queue three times per
                // dodge, so each repeat dodge lowers its own multiplier by 0.165. The first slowed
                // dodge gives 5 × 1.25 = 6.25 points.
                addStylePoints(5.0f, 50);
                addStylePoints(0.0f, 50);
                addStylePoints(0.0f, 50);
            }
            else
            {
                addStylePoints(7.0f, 51);
                addStylePoints(0.0f, 51);
                addStylePoints(0.0f, 51);
            }

            Game1.Player.addEnergy_roboWrynOnly(4);
        }

        //---*---*---*---*---*---*---*---*---*---*---*---*---*---*--- SUB STYLE POINTS
        public void GotHurt()
        {
            if(MIRIZOAchievementEngine.GetInstance().IsSecretMission_7_EligibileForUnlock) MIRIZOAchievementEngine.GetInstance().IsSecretMission_7_EligibileForUnlock = false;
            // Does not refresh the timers, so a hit while the gauge is hidden changes the score
            // without showing it.
            stylePoints -= STYLE_POINTS_DAMAGE_PENALTY;
        }

        //---*---*---*---*---*---*---*---*---*---*---*---*---*---*--- ADD/SUB OTHER STUFF

        public void AddedMoney()
        {
            // Holds the gauge visible for the money flash but, unlike Persist, does not pause the
            // drain.
            styleGaugeAlphaTimer = STYLE_GAUGE_PERSIST_TIME;
            styleGaugeMoneyFlashAlpha = 0.85f;
        }

        //---*---*---*---*---*---*---*---*---*---*---*---*---*---*--- PERSIST, OTHER VARIOUS USES

        //Keeps the style meter and weapon display on the screen until some other event takes place.
        public void Persist()
        {
            // Refreshes both timers, so the gauge stays visible and does not drain for 2000 ms.
            styleGaugeAlphaTimer = STYLE_GAUGE_PERSIST_TIME;
            styleGaugeTimer = STYLE_GAUGE_PERSIST_TIME;
        }


        /// <summary>
        /// Called by every point-granting event, including zero-point ones, which still count
        /// toward repeat penalties.
        /// </summary>
        private void addStylePoints(float points, int action)
        {
            float multiplier = 1.25f;
            // Starts at 1.25 and drops by 0.055 per matching entry; with all 20 entries matching,
            // it bottoms out at 0.15, so points added never turn negative.
            for (int i = 0; i < 20; i++)
            {
                if (styleQueue[i] == action)
                {
                    multiplier -= 0.055f;
                }
            }

            stylePoints += points * multiplier;

            // Drops the oldest entry and appends the newest, keeping exactly 20 so the loop above
            // stays in range.
            styleQueue.RemoveAt(0);
            styleQueue.Add(action);

            // Each action, even one worth 0 points, pauses the drain and shows the gauge for 2000
            // ms.
            styleGaugeTimer = STYLE_GAUGE_PERSIST_TIME;
            styleGaugeAlphaTimer = STYLE_GAUGE_PERSIST_TIME;

        }

    }

}

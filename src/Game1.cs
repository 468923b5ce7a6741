/*
 * Runs the game. It holds the process-wide state as statics: the camera, the current and previous
 * input snapshots, save data, difficulty and time speed. Initialize and LoadContent create the
 * engines and the game-state singletons and start in the splash state. Each Update runs the
 * engines, reads input, then either advances a fade transition or hands the frame to the current
 * GameState. ChangeGameState only queues a state; updateTransition swaps it in when the fade to
 * black completes and then fades back in. Draw lets the state draw first, then overlays the fade,
 * the cursor reticle, achievements and debug text in 1280x720 virtual coordinates.
 */
using System;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace TimeGuy
{
    public enum GameType { Story, Arcade, Challenge }

    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Game
    {
        const bool MAC_USE_RESOLUTION_HELPER = true;

        private GraphicsDeviceManager graphics;
        private SpriteBatch spriteBatch;

        // Stuff relating to the game and how it runs
        public static Cameras.Camera2D Camera;
        /// <summary>
        /// When true, Draw prints the active entity count in the top-left corner.
        /// </summary>
        public static bool DebugMode = false;
        public static int TileSize = 64;
        public static int TilePadding = 4;
        public static Vector2 Gravity = new Vector2(0f, 0.32f);
        /// <summary>
        /// Current and previous gamepad snapshots; the previous ones are copied only at the end of
        /// a normal Update, so comparing the two within a state detects a new press.
        /// </summary>
        public static GamePadState gps, pgps;
        public static MouseState mouseState, previousMouseState;
        public static KeyboardState kbs, pkbs;

        public static bool PressedStart = false;
        public static PlayerIndex ControllingPlayer = PlayerIndex.One;
        public static Random RandomNumber = new Random();

        public static float MENU_THUMBSTICK_THRESHHOLD = 0.6f;

        /// <summary>
        /// Centre of the 1280x720 virtual screen, (640, 360); cursor-to-world conversion measures
        /// offsets from here.
        /// </summary>
        private static Vector2 screenCenter = new Vector2(1280.0f / 2.0f, 720.0f / 2.0f);
        /// <summary>
        /// Cursor in virtual-screen coordinates, clamped by updateMouseCursor to 0..1280 and
        /// 0..720.
        /// </summary>
        private static Vector2 cursorPosition = Vector2.Zero;

        public static bool SECOND_PLAYER_JOINED = false;
        public static bool ALWAYS_SHOW_TUTORIALS = false;
        public static bool EXITING = false;

        // Stuff relating to the world that we're in
        public Level CurrentLevel;
        public static GameType GameType = GameType.Story;
        public static SaveGameData CurrentData = new SaveGameData();
        public static DifficultyLevel DifficultyLevel = DifficultyLevel.Normal;

        // Textures, fonts, content
        public Texture2D Empty;
        public SpriteFont GameFont;
        public ContentManager LevelContent;

        // Entities
        public static Player Player;
        private EntityFactory eFactory;
        private ParticleFactory pFactory;

        // Engines
        MIRIZORumbleEngine rumbleEngine;
        MIRIZOAudioEngine audioEngine;
        MIRIZOAchievementEngine achievementEngine;
        MIRIZODifficultyEngine difficultyEngine;
        MIRIZODialogueEngine dialogueEngine;
        MIRIZOSaveGameEngine saveGameEngine;
        MIRIZOBossEngine bossEngine;
		IJCHUDEngine hudEngine;

        /// <summary>
        /// Set by the constructor and returned by GetInstance, so it is null before the game object
        /// exists.
        /// </summary>
        private static Game1 instance;

        // State variables
        private GameState currentState;
        private GameState newState;

        // easter egg variables
        bool simulateCrappyTV = false;

        // Used in transitions
        bool fadeOut = false;
        byte fadeAlpha = 0;

        public static float MIN_TIME_SPEED = 0.15f;
        private static float timeSpeed = 1.0f;
        private static int actualTimeElapsedMilliseconds = 0;

        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            // The graphics manager is passed by ref so ResolutionHelper receives the field itself.
            ResolutionHelper.Init(ref graphics);
            Content.RootDirectory = "Content";
            LevelContent = new ContentManager(Services, "Content");
            instance = this;
        }

        /// <summary>
        /// rand takes one of 101 values, 0..100, and the result is true when rand &lt;
        /// percentChanceOfTrue. For example, 50 gives true for 0..49 (50 of 101 values), and 0
        /// never gives true.
        /// </summary>
        public static bool GetRandomBool(int percentChanceOfTrue)
        {
            int rand = RandomNumber.Next(0, 101); // 0 - 100
            if (rand < percentChanceOfTrue) // 0 - 12 is a 13% chance
                return true;
            else
                return false;
        }

        public static bool GetRandomBool()
        {
            return GetRandomBool(50);
        }

        public static Vector2 CursorPosition_ScreenSpace
        {
            get
            {
                return cursorPosition;
            }
        }
        /// <summary>
        /// Takes the cursor's offset from the screen centre, undoes the camera rotation, divides by
        /// zoom and adds the camera position. Example: cursor (740, 360), rotation 0, zoom 2 gives
        /// offset (100, 0), then (50, 0) from the camera position. Camera must already exist
        /// (Initialize).
        /// </summary>
        public static Vector2 CursorPosition_WorldSpace
        {
            get
            {
                // Compensate for the rotation
                Vector2 temp = cursorPosition - screenCenter;
                temp = Vector2.Transform(temp, Matrix.CreateRotationZ(-Camera.Rotation));
                return Camera.FinalPosition + temp / Camera.FinalZoom;
            }
        }
        /// <summary>
        /// Same conversion as CursorPosition_WorldSpace, applied to any point in virtual-screen
        /// coordinates.
        /// </summary>
        public Vector2 ScreenCoordInWorldSpace(Vector2 screenCoord)
        {
            // Compensate for the rotation
            Vector2 temp = screenCoord - screenCenter;
            temp = Vector2.Transform(temp, Matrix.CreateRotationZ(-Camera.Rotation));
            return Camera.FinalPosition + temp / Camera.FinalZoom;
        }

        /// <summary>
        /// The setter clamps to the range MIN_TIME_SPEED..1; for example, 2 is stored as 1 and 0.05
        /// as 0.15.
        /// </summary>
        public static float TimeSpeed
        {
            get { return timeSpeed; }
            set
            {
                if (value > 1)
                    value = 1;
                if (value < MIN_TIME_SPEED)
                    value = MIN_TIME_SPEED;

                timeSpeed = value;
            }
        }

        /// <summary>
        /// The Milliseconds component (0..999) of the last frame's elapsed game time, recorded at
        /// the start of every Update, including unfocused frames.
        /// </summary>
        public static int ActualTimeElapsedMilliseconds
        {
            get { return actualTimeElapsedMilliseconds; }
        }

        private void Window_ClientSizeChanged(object sender, EventArgs e)
        {
            // Reapplies the resolution at the new window size, passing false where Initialize
            // passes true.
            ResolutionHelper.SetResolution(this.Window.ClientBounds.Width, this.Window.ClientBounds.Height, false);
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            // The camera is sized to the virtual resolution; the world-space cursor properties
            // depend on it.
            Camera = new Cameras.Camera2D(1280f, 720f, this);

            audioEngine = MIRIZOAudioEngine.GetInstance();
            rumbleEngine = MIRIZORumbleEngine.GetInstance();
            achievementEngine = MIRIZOAchievementEngine.GetInstance();
            difficultyEngine = MIRIZODifficultyEngine.GetInstance();
            dialogueEngine = MIRIZODialogueEngine.GetInstance();
            saveGameEngine = MIRIZOSaveGameEngine.GetInstance();

            // Virtual resolution is 1280x720
            ResolutionHelper.SetVirtualResolution(1280, 720);
            // Starts at the display mode's size, then resets the screen centre and puts the cursor
            // in the middle.
            ResolutionHelper.SetResolution(graphics.GraphicsDevice.DisplayMode.Width, graphics.GraphicsDevice.DisplayMode.Height, true);
            screenCenter = new Vector2(1280.0f / 2.0f, 720.0f / 2.0f);
            cursorPosition = screenCenter;
            Window.ClientSizeChanged += Window_ClientSizeChanged;

            base.Initialize();
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(GraphicsDevice);
            // This texture serves as Empty, used for the fade overlay, the reticle squares and the
            // border rectangles.
            Empty = Content.Load<Texture2D>("Common/fade");
            GameFont = Content.Load<SpriteFont>("Sprites/HUD/dialogueFont");

            hudEngine = IJCHUDEngine.GetInstance();
            bossEngine = MIRIZOBossEngine.GetInstance();

            // Load the first level
            Player = new Player();		// This HAS to be called before the level instance below so the player entity is loaded first
            eFactory = EntityFactory.getInstance(this);
            pFactory = ParticleFactory.getInstance(this);
            CurrentLevel = new Level();

            // The save data is replaced with a fresh instance before the save engine's Load call.
            CurrentData = new SaveGameData();
            MIRIZOSaveGameEngine.GetInstance().Load();
            
            // Preload all the menu ins-and-outs so FPS doesn't blitz
            GameState_Playing.GetInstance();
            GameState_GameOver.GetInstance();
            GameState_MainMenu.GetInstance();
            GameState_Challenge.GetInstance();
            GameState_Splash.GetInstance();
            GameState_Options.GetInstance();
            GameState_LevelSelect.GetInstance();
            GameState_Credits.GetInstance();
			GameState_Shop.GetInstance();
			GameState_Arcade.GetInstance();
            GameState_ArcadeClear.GetInstance();
            GameState_Extras.GetInstance();
            GameState_KeyConfig.GetInstance();
            GameState_PCOptions.GetInstance();
            GameState_Gamepad.GetInstance();
            MiniGameState_DifficultySelect.GetInstance();
            MiniGameState_BossInfo.GetInstance();
            MiniGameState_LevelIntro.GetInstance();
            MiniGameState_WeaponSelect.GetInstance();
            MiniGameState_LevelClear.GetInstance();
            MiniGameState_Pause.GetInstance();

            GameState_Intro.GetInstance();

            // Every state singleton above exists by now; the game begins in the splash state.
            currentState = GameState_Splash.GetInstance();
        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            actualTimeElapsedMilliseconds = gameTime.ElapsedGameTime.Milliseconds;

            // The engines keep updating while the window is unfocused
            achievementEngine.customUpdate(gameTime);
            audioEngine.customUpdate(gameTime); 
            rumbleEngine.customUpdate(gameTime);

            // While the window is inactive, gameplay with no mini-state open gets the pause
            // mini-state. The frame then ends before input is read or the state updates.
            if (!IsActive)
            {
                if (CurrentState != null && CurrentState is GameState_Playing && CurrentState.CurrentMiniState == null)
                {
                    CurrentState.SetMiniState(MiniGameState_Pause.GetInstance());
                }
                base.Update(gameTime);
                return;
            }

            // Always update the user's input
            gps = GamePad.GetState(ControllingPlayer, GamePadDeadZone.None);
            kbs = Keyboard.GetState();
            mouseState = Mouse.GetState();

            updateMouseCursor();

            // During a fade only minimalUpdate runs, and the previous-input snapshots are not
            // copied, so they keep their pre-transition values.
            if (updateTransition(gameTime))
            {
                currentState.minimalUpdate(gameTime);
                base.Update(gameTime);
                return;
            }

            // Let the overall state handle any input that concerns it
            currentState.CustomUpdate(gameTime);

            // Reset the game pad state for the sake of the pgps in upcoming states
            pgps = gps;
            pkbs = kbs;
            previousMouseState = mouseState;

            base.Update(gameTime);
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            // While exiting, nothing is drawn, not even base.Draw.
            if (EXITING)
                return;

            ResolutionHelper.BeginDraw();

            // Let the individual state draw itself first
            currentState.CustomDraw(spriteBatch);

            // The overlay batch uses the resolution matrix so fixed 1280x720 coordinates scale to
            // the real window.
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied, SamplerState.PointClamp, DepthStencilState.Default, RasterizerState.CullNone, null, ResolutionHelper.getTransformationMatrix());

            // A black rectangle over the whole virtual screen, with opacity fadeAlpha, shows the
            // fade.
            if (fadeAlpha != 0)
            {
                spriteBatch.Draw(Empty,
                    new Rectangle(0, 0, 1280, 720),
                    new Color(0, 0, 0, (int)fadeAlpha));
            }

            // Draw the reticle to help with hitting non-stationary targets
            spriteBatch.Draw(Empty, CursorPosition_ScreenSpace, null, new Color(0, 0, 0, 128), 0, Vector2.One, 8.0f, SpriteEffects.None, 0);
            spriteBatch.Draw(Empty, CursorPosition_ScreenSpace, null, getReticleColor(), 0, Vector2.One, 4.0f, SpriteEffects.None, 0);

            MIRIZOAchievementEngine.GetInstance().customDraw(spriteBatch);

            if (DebugMode)
            {
                spriteBatch.DrawString(GameFont, "Active Entities: " + EntityFactory.ActiveEntities.Count(), new Vector2(8, 8), Color.Gray);
            }
            
            spriteBatch.End();

			// The four rectangles cover the top and bottom 72 px (10% of 720) and the left and
			// right 128 px (10% of 1280).
			if (simulateCrappyTV)
			{
				spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied, SamplerState.PointClamp, DepthStencilState.Default, RasterizerState.CullNone, null, ResolutionHelper.getTransformationMatrix());

				spriteBatch.Draw(Empty, new Rectangle(0, 0, 1280, 72), Color.Black);
				spriteBatch.Draw(Empty, new Rectangle(0, 648, 1280, 72), Color.Black);
				spriteBatch.Draw(Empty, new Rectangle(0, 0, 128, 720), Color.Black);
				spriteBatch.Draw(Empty, new Rectangle(1152, 0, 128, 720), Color.Black);
				
				spriteBatch.End();
			}

            base.Draw(gameTime);
        }

        /// <summary>
        /// Maps the saved ReticleColour index 1..20 to a fixed colour; 20 is black, and 0 or any
        /// out-of-range value gives white.
        /// </summary>
        private Color getReticleColor()
        {
            switch (CurrentData.ReticleColour)
            {
                case 1:
                    return new Color(255, 192, 192);
                case 2:
                    return new Color(255, 0, 0);
                case 3:
                    return new Color(255, 80, 80);
                case 4:
                    return new Color(192, 80, 0);
                case 5:
                    return new Color(255, 128, 0);
                case 6:
                    return new Color(255, 192, 0);
                case 7:
                    return new Color(192, 192, 0);
                case 8:
                    return new Color(255, 255, 0);
                case 9:
                    return new Color(192, 255, 0);
                case 10:
                    return new Color(128, 128, 0);
                case 11:
                    return new Color(0, 255, 0);
                case 12:
                    return new Color(0, 165, 0);
                case 13:
                    return new Color(0, 255, 192);
                case 14:
                    return new Color(0, 0, 255);
                case 15:
                    return new Color(0, 192, 192);
                case 16:
                    return new Color(128, 0, 255);
                case 17:
                    return new Color(255, 0, 255);
                case 18:
                    return new Color(255, 160, 255);
                case 19:
                    return new Color(160, 0, 160);
                case 20:
                    return new Color(0, 0, 0);
                default:
                    return Color.White;
            }
        }

        /// <summary>
        /// Converts window pixels to virtual coordinates: subtract the letterbox Offset, then
        /// multiply by 1/Scale. Example: Scale 1.5, Offset.X 0, mouse X 960 gives 640. The ratio
        /// stays 1 while the back buffer width is 0.
        /// </summary>
        private void updateMouseCursor()
        {
            float backBufferWidth = graphics.GraphicsDevice.PresentationParameters.BackBufferWidth;

            float ratio = 1.0f;
            if (backBufferWidth > 0.0f)
                ratio = 1.0f / ResolutionHelper.Scale;

            MouseState mouseState = Mouse.GetState();

            cursorPosition = new Vector2(MathHelper.Clamp((mouseState.X - ResolutionHelper.Offset.X) * ratio, 0, 1280), MathHelper.Clamp((mouseState.Y - ResolutionHelper.Offset.Y) * ratio, 0, 720));
        }

        public void DrawStringCentered(String text, Vector2 textPosition, Color color)
		{
            DrawStringCentered(GameFont, text, textPosition, color);
		}
		/// <summary>
		/// Subtracts half the measured size and truncates to whole pixels; for example, 100x20 text
		/// at (640, 360) draws from (590, 350). It uses the game's own spriteBatch, so a Begin must
		/// already be active.
		/// </summary>
		public void DrawStringCentered(SpriteFont drawFont, String text, Vector2 textPosition, Color color)
		{		
			Vector2 textSize = drawFont.MeasureString(text) * 0.5f;
			textPosition.X = (int)(textPosition.X - textSize.X);
			textPosition.Y = (int)(textPosition.Y - textSize.Y);

			spriteBatch.DrawString(drawFont, text, textPosition, color);
		}
		/// <summary>
		/// Subtracts the full width and height, so textPosition becomes the text's bottom-right
		/// corner.
		/// </summary>
		public void DrawStringAlignedRight(SpriteFont drawFont, String text, Vector2 textPosition, Color color)
		{		
			Vector2 textSize = drawFont.MeasureString(text);
			textPosition.X = (int)(textPosition.X - textSize.X);
			textPosition.Y = (int)(textPosition.Y - textSize.Y);

			spriteBatch.DrawString(drawFont, text, textPosition, color);
		}

		/// <summary>
		/// Values of 3,600,000 ms or more show "60:00:000", and values of 1 or less show dashes.
		/// Example: 83,045 gives 1 minute, 23 seconds and 45 ms, shown as "01:23:045", with
		/// zero-padding to 2, 2 and 3 digits.
		/// </summary>
		public String convertMillisecondsToTime(int milliseconds)
		{
			// Convert milliseconds to minutes, seconds, milliseconds
			if (milliseconds >= 60 * 60 * 1000)
				return "60:00:000";
            else if (milliseconds <= 1)
                return "--:--:--";
			else
			{
				int minutes, seconds, millis;

				minutes = milliseconds / (60 * 1000);
				int leftovers = milliseconds % (60 * 1000);
				seconds = leftovers / 1000;
				millis = leftovers % 1000;


				String returned;
				String minute_string;
				String second_string;
				String millis_string;

				if (minutes < 10)
					minute_string = "0" + minutes;
				else
					minute_string = "" + minutes;

				if (seconds < 10)
					second_string = "0" + seconds;
				else
					second_string = "" + seconds;

				if (millis < 10)
					millis_string = "00" + millis;
				else if (millis < 100)
					millis_string = "0" + millis;
				else
					millis_string = "" + millis;

                returned = "" + minute_string + ":" + second_string + ":" + millis_string;

				return returned;
			}
        }

		public static Game1 GetInstance()
		{
			return instance;
        }

        // Used to tell us that the player is entering a new level
        public void PlayLevel<T>(bool preserveHealthAndHUD) where T : Level, new()
        {
            int oldHealth = Player.Health;
            float oldEnergy = Player.Energy;

            if (preserveHealthAndHUD) // this happens when we're jumping to a miniboss state
            {
                Player.SaveMoney();
            }
            else // this happens when we're loading a new boss level
            {
                Player.ClearLevelStats(); // "ClearLevelStats" removes health and other temporary stats
                IJCHUDEngine.GetInstance().Reset();
            }

            this.LevelContent.Unload();
            CurrentLevel = new T();
            ChangeGameState(GameState_Playing.GetInstance());
            currentState = GameState_Playing.GetInstance();

			FadeAlpha = 255;

            // Marks the freshly built level as entered for the first time.
            CurrentLevel.FirstTimeInLevel = true;

            MIRIZOAudioEngine.GetInstance().PlayMusic(CurrentLevel.Music);


            // The values captured at the start are written back after the new level is built and
            // the music has started.
            if (preserveHealthAndHUD)
            {
                Player.Health = oldHealth;
                Player.Energy = oldEnergy;
                IJCHUDEngine.GetInstance().Persist();
            }

        }

        // This is similar to the standard PlayLevel, except it gives us the specific bosses to choose from
        public void PlayChallenge(int boss1, int boss2, int boss3, int arena)
        {
            GameType = GameType.Challenge;
            LevelContent.Unload();

            Level_Challenge nextLevel = new Level_Challenge();

            switch (arena)
            {
                case 1:
                    nextLevel = new Level_Challenge_Rooftop();
                    break;
                case 2:
                    nextLevel = new Level_Challenge_Lava();
                    break;
                case 3:
                    nextLevel = new Level_Challenge_Robot();
                    break;
                case 4:
                    nextLevel = new Level_Challenge_Train();
                    break;
                case 5:
                    nextLevel = new Level_Challenge_Lab();
                    break;
                case 6:
                    nextLevel = new Level_Challenge_Organic();
                    break;
                case 7:
                    nextLevel = new Level_Challenge_Final();
                    break;
                case -1:
                    nextLevel = new Level_Challenge_Debug();
                    break;
            }

            nextLevel.SetBosses(boss1, boss2, boss3);
            CurrentLevel = nextLevel;
            ChangeGameState(GameState_Playing.GetInstance());
        }

        /// <summary>
        /// True only when entries 0..6 of LevelsCleared are all 0 or above; a negative entry counts
        /// as not cleared.
        /// </summary>
        public bool StoryModeClear
        {
            get
            {
                for (int i = 0; i <= 6; i++)
                {
                    if (CurrentData.LevelsCleared[i] < 0)
                        return false;
                }

                return true;
            }
        }

        // Used to check if the player has cleared every single boss on a specified difficulty
        public bool IsStoryModeClearOn(DifficultyLevel difficulty)
        {
            for (int i = 0; i <= 6; i++)
            {
                if (CurrentData.LevelsCleared[i] < (int)difficulty)
                    return false;
            }

            return true;
        }

        public GameState CurrentState
        {
            get { return currentState; }
        }

        /// <summary>
        /// Setting this bypasses fadeOut, so any nonzero value starts a fade-in on the next Update.
        /// </summary>
        public byte FadeAlpha
        {
            get { return fadeAlpha; }
            set { fadeAlpha = value; }
        }

        /// <summary>
        /// Null is ignored. The target is Reset at request time, not at the swap, and a second call
        /// before the swap replaces the queued state. Alpha starts at 1 so the fade-out begins from
        /// almost clear.
        /// </summary>
        public void ChangeGameState(GameState gameState)
        {
            if (gameState == null)
                return;

            newState = gameState;
            newState.Reset();
            fadeOut = true;
            fadeAlpha = 1;
        }

        /// <summary>
        /// Returns true while any fade is running and stops all rumbles on those frames. Alpha
        /// moves by 0.6 per elapsed millisecond, truncated to a byte: a 16 ms frame adds 9, so 1
        /// reaches 255 in about 28 frames. At 255 the queued state becomes current, and the fade-in
        /// then steps down the same way to 0.
        /// </summary>
        private bool updateTransition(GameTime gameTime)
        {
            if (fadeOut)
            {
                if ((int)(fadeAlpha + gameTime.ElapsedGameTime.Milliseconds * 0.6f) >= 255)
                {
                    fadeAlpha = 255;
                    fadeOut = false;
                    if (newState != null)
                    {
                        currentState = newState;
                        newState = null;
                    }
                }
                else
                    fadeAlpha += (byte)(gameTime.ElapsedGameTime.Milliseconds * 0.6f);

                rumbleEngine.StopAllRumbles();
                return true;
            }
            else if (fadeAlpha > 0)
            {
                if ((int)(fadeAlpha - gameTime.ElapsedGameTime.Milliseconds * 0.6f) <= 0)
                {
                    fadeAlpha = 0;
                }
                else
                    fadeAlpha -= (byte)(gameTime.ElapsedGameTime.Milliseconds * 0.6f);

                rumbleEngine.StopAllRumbles();
                return true;
            }

            return false;
        }
    }
}

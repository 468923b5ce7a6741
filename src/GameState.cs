using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace TimeGuy
{
    /// <summary>
    /// One screen of the game. Game1 runs the current state; a state may hold one mini state (an
    /// overlay such as the pause menu) that takes the input while the state below it keeps drawing.
    /// </summary>
    public abstract class GameState
    {
        protected Game1 game;

        /// <summary>
        /// Played by Reset when set.
        /// </summary>
        protected string menuMusic;

        private MiniGameState currentMiniState;

        /// <summary>
        /// The chosen item of a text menu (see moveSelection and drawMenu); 0 on entering.
        /// </summary>
        protected int menuItem = 0;

        public GameState(Game1 game)
        {
            this.game = game;
            customLoadContent();
        }

        public MiniGameState CurrentMiniState
        {
            get { return currentMiniState; }
        }

        protected virtual void customLoadContent()
        {
        }

        /// <summary>
        /// Runs when the state is entered; any open mini state is closed.
        /// </summary>
        public virtual void Reset()
        {
            currentMiniState = null;
            menuItem = 0;
            if (menuMusic != null)
            {
                MIRIZOAudioEngine.GetInstance().PlayMusic(menuMusic);
            }
        }

        /// <summary>
        /// Null closes the open mini state.
        /// </summary>
        public void SetMiniState(MiniGameState miniState)
        {
            currentMiniState = miniState;
            if (miniState != null)
            {
                miniState.Reset(this);
            }
        }

        public void CustomUpdate(GameTime gameTime)
        {
            backgroundUpdate(gameTime);
            if (currentMiniState != null)
            {
                currentMiniState.updateBackground(gameTime);
            }
            else
            {
                mainUpdate(gameTime);
            }
        }

        /// <summary>
        /// Used during fades: only the background part runs.
        /// </summary>
        public void minimalUpdate(GameTime gameTime)
        {
            backgroundUpdate(gameTime);
        }

        public void CustomDraw(SpriteBatch spriteBatch)
        {
            mainDraw(spriteBatch);
            if (currentMiniState != null)
            {
                spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied, SamplerState.PointClamp, DepthStencilState.Default, RasterizerState.CullNone, null, ResolutionHelper.getTransformationMatrix());
                currentMiniState.customDraw(spriteBatch);
                spriteBatch.End();
            }
        }

        protected virtual void backgroundUpdate(GameTime gameTime)
        {
        }

        protected virtual void mainUpdate(GameTime gameTime)
        {
        }

        protected virtual void mainDraw(SpriteBatch spriteBatch)
        {
        }

        #region Menu helpers
        // Edge-triggered menu input, read as GameState_PCOptions reads it.
        internal static bool Pressed(Keys key)
        {
            return Game1.kbs.IsKeyDown(key) && Game1.pkbs.IsKeyUp(key);
        }

        internal static bool Pressed(Buttons button)
        {
            return Game1.gps.IsButtonDown(button) && Game1.pgps.IsButtonUp(button);
        }

        internal static bool MenuUp
        {
            get
            {
                return Pressed(Buttons.DPadUp) || Pressed(Keys.Up) || Pressed(Game1.CurrentData.Keys_Win_Up) ||
                    Game1.gps.ThumbSticks.Left.Y >= Game1.MENU_THUMBSTICK_THRESHHOLD && Game1.pgps.ThumbSticks.Left.Y < Game1.MENU_THUMBSTICK_THRESHHOLD;
            }
        }

        internal static bool MenuDown
        {
            get
            {
                return Pressed(Buttons.DPadDown) || Pressed(Keys.Down) || Pressed(Game1.CurrentData.Keys_Win_Down) ||
                    Game1.gps.ThumbSticks.Left.Y <= -Game1.MENU_THUMBSTICK_THRESHHOLD && Game1.pgps.ThumbSticks.Left.Y > -Game1.MENU_THUMBSTICK_THRESHHOLD;
            }
        }

        internal static bool MenuLeft
        {
            get
            {
                return Pressed(Buttons.DPadLeft) || Pressed(Keys.Left) || Pressed(Game1.CurrentData.Keys_Win_Left) ||
                    Game1.gps.ThumbSticks.Left.X <= -Game1.MENU_THUMBSTICK_THRESHHOLD && Game1.pgps.ThumbSticks.Left.X > -Game1.MENU_THUMBSTICK_THRESHHOLD;
            }
        }

        internal static bool MenuRight
        {
            get
            {
                return Pressed(Buttons.DPadRight) || Pressed(Keys.Right) || Pressed(Game1.CurrentData.Keys_Win_Right) ||
                    Game1.gps.ThumbSticks.Left.X >= Game1.MENU_THUMBSTICK_THRESHHOLD && Game1.pgps.ThumbSticks.Left.X < Game1.MENU_THUMBSTICK_THRESHHOLD;
            }
        }

        internal static bool MenuOK
        {
            get { return Pressed(Buttons.A) || Pressed(Keys.Space) || Pressed(Keys.Enter); }
        }

        internal static bool MenuBack
        {
            get { return Pressed(Buttons.B) || Pressed(Buttons.Back) || Pressed(Keys.Escape); }
        }

        /// <summary>
        /// Up and down move menuItem through count items, held at the ends.
        /// </summary>
        protected void moveSelection(int count)
        {
            int selected = menuItem;
            if (MenuUp) menuItem--;
            if (MenuDown) menuItem++;
            menuItem = MathHelper.Clamp(menuItem, 0, count - 1);
            if (menuItem != selected)
            {
                MIRIZOAudioEngine.GetInstance().PlaySound("menuMove");
            }
        }

        /// <summary>
        /// A text menu for the screens that have no art: a title and the items, menuItem
        /// highlighted.
        /// </summary>
        protected void drawMenu(SpriteBatch spriteBatch, string title, string[] items)
        {
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied, SamplerState.PointClamp, DepthStencilState.Default, RasterizerState.CullNone, null, ResolutionHelper.getTransformationMatrix());
            spriteBatch.Draw(game.Empty, new Rectangle(0, 0, 1280, 720), new Color(16, 16, 32));
            game.DrawStringCentered(title, new Vector2(640, 120), Color.White);
            for (int i = 0; i < items.Length; i++)
            {
                game.DrawStringCentered(items[i], new Vector2(640, 240 + i * 44), i == menuItem ? Color.Yellow : Color.Gray);
            }
            spriteBatch.End();
        }
        #endregion
    }
}

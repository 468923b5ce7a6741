/*
 * Base for menu overlays that sit over a GameState. Each frame updateBackground turns the shared
 * menu input into calls on the empty virtual hooks, which subclasses override to react. Reset
 * stores the parent, which closeMiniGameSate needs in order to clear the overlay.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace TimeGuy
{
    /// <summary>
    /// An overlay opened in a GameState with SetMiniState. The base reads the menu input and calls
    /// the hooks below; the parent state keeps drawing underneath.
    /// </summary>
    public abstract class MiniGameState
    {
        protected Game1 game;
        protected GameState parent;

        public MiniGameState(Game1 game)
        {
            this.game = game;
            // This virtual call runs before a subclass constructor's body, so an override can't
            // rely on fields that body sets.
            customLoadContent();
        }

        public virtual void customLoadContent()
        {
        }

        public virtual void Reset(GameState parent)
        {
            this.parent = parent;
        }

        /// <summary>
        /// Each check is independent, so several hooks can fire in the same frame.
        /// </summary>
        public virtual void updateBackground(GameTime gameTime)
        {
            if (GameState.MenuUp) moveUp();
            if (GameState.MenuDown) moveDown();
            if (GameState.MenuOK) pressOK();
            if (GameState.MenuBack) pressCancel();
            if (GameState.Pressed(Buttons.Start)) pressStart();
            if (GameState.Pressed(Buttons.X) || GameState.Pressed(Buttons.Y)) pressOther();
            // Fires only on the frame the left button goes from released to pressed, so once per
            // click.
            if (Game1.mouseState.LeftButton == ButtonState.Pressed && Game1.previousMouseState.LeftButton == ButtonState.Released) mouseClicked();
        }

        public virtual void customDraw(SpriteBatch spriteBatch)
        {
        }

        /// <summary>
        /// Needs Reset to have run first, since parent is only set there.
        /// </summary>
        protected void closeMiniGameSate()
        {
            parent.SetMiniState(null);
        }

        protected virtual void moveUp() { }
        protected virtual void moveDown() { }
        protected virtual void pressOK() { }
        protected virtual void pressCancel() { }
        protected virtual void pressStart() { }
        protected virtual void pressOther() { }
        protected virtual void mouseClicked() { }
    }
}

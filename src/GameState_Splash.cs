/*
 * Shows a title frame, then moves to the main menu once 3000 ms have passed or the player presses
 * something; Reset restarts the timer and the one-shot flag.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace TimeGuy
{
    /// <summary>
    /// The first screen: a placeholder title held a few seconds, then the main menu. A key or a
    /// button skips it.
    /// </summary>
    public class GameState_Splash : GameState
    {
        private const int SPLASH_TIME = 3000;

        private static GameState_Splash instance;

        private int timer = 0;
        private bool leaving = false;

        private GameState_Splash(Game1 game)
            : base(game)
        {
            menuMusic = "m_intro";
        }

        public static GameState_Splash GetInstance()
        {
            if (instance == null)
            {
                instance = new GameState_Splash(Game1.GetInstance());
            }
            return instance;
        }

        public override void Reset()
        {
            timer = 0;
            leaving = false;
            base.Reset();
        }

        protected override void mainUpdate(GameTime gameTime)
        {
            timer += gameTime.ElapsedGameTime.Milliseconds;
            // A key skip is seen as a rise in the number of held keys from the previous frame; OK
            // and Start also skip.
            bool skipped = Game1.kbs.GetPressedKeyCount() > Game1.pkbs.GetPressedKeyCount() || MenuOK || Pressed(Buttons.Start);
            // leaving makes the state change happen only once per Reset, even if updates go on
            // after the change is requested.
            if (!leaving && (timer >= SPLASH_TIME || skipped))
            {
                leaving = true;
                game.ChangeGameState(GameState_MainMenu.GetInstance());
            }
        }

        protected override void mainDraw(SpriteBatch spriteBatch)
        {
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied, SamplerState.PointClamp, DepthStencilState.Default, RasterizerState.CullNone, null, ResolutionHelper.getTransformationMatrix());
            // Drawn in a 1280 by 720 space scaled by the resolution transform; the text is centred
            // horizontally at 640.
            spriteBatch.Draw(game.Empty, new Rectangle(0, 0, 1280, 720), Color.Black);
            game.DrawStringCentered("PRESS START", new Vector2(640, 400), Color.White);
            spriteBatch.End();
        }
    }
}

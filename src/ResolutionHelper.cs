using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TimeGuy
{
    /// <summary>
    /// Draws a fixed virtual screen (1280x720) onto any back buffer: the picture is scaled to fit
    /// and centred, with black bars where the aspect ratios differ.
    /// </summary>
    public static class ResolutionHelper
    {
        private static GraphicsDeviceManager device;

        private static int width = 1280;
        private static int height = 720;
        private static int virtualWidth = 1280;
        private static int virtualHeight = 720;
        private static bool fullScreen = false;

        public static void Init(ref GraphicsDeviceManager deviceManager)
        {
            device = deviceManager;
            // The window starts at the display's size, and full screen takes the desktop's mode
            // instead of switching the display's.
            device.PreferredBackBufferWidth = GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Width;
            device.PreferredBackBufferHeight = GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Height;
            device.HardwareModeSwitch = false;
        }

        public static void SetVirtualResolution(int w, int h)
        {
            virtualWidth = w;
            virtualHeight = h;
        }

        /// <summary>
        /// Applying the back buffer raises the window's size event again, so a call that changes
        /// nothing returns without applying.
        /// </summary>
        public static void SetResolution(int w, int h, bool fullScreen)
        {
            if (w == width && h == height && fullScreen == ResolutionHelper.fullScreen &&
                device.PreferredBackBufferWidth == w && device.PreferredBackBufferHeight == h)
            {
                return;
            }

            width = w;
            height = h;
            ResolutionHelper.fullScreen = fullScreen;

            device.PreferredBackBufferWidth = w;
            device.PreferredBackBufferHeight = h;
            device.IsFullScreen = fullScreen;
            device.ApplyChanges();
        }

        /// <summary>
        /// Clears the whole back buffer to black, then sets the viewport to the scaled virtual
        /// screen and clears that.
        /// </summary>
        public static void BeginDraw()
        {
            PresentationParameters buffer = device.GraphicsDevice.PresentationParameters;
            device.GraphicsDevice.Viewport = new Viewport(0, 0, buffer.BackBufferWidth, buffer.BackBufferHeight);
            device.GraphicsDevice.Clear(Color.Black);

            float scale = Scale;
            int viewWidth = (int)(virtualWidth * scale);
            int viewHeight = (int)(virtualHeight * scale);
            device.GraphicsDevice.Viewport = new Viewport(Offset.X, Offset.Y, viewWidth, viewHeight);
            device.GraphicsDevice.Clear(Color.Black);
        }

        /// <summary>
        /// Virtual coordinates to viewport pixels.
        /// </summary>
        public static Matrix getTransformationMatrix()
        {
            return Matrix.CreateScale(Scale, Scale, 1f);
        }

        /// <summary>
        /// Where the scaled virtual screen's top-left corner lies on the back buffer.
        /// </summary>
        public static Point Offset
        {
            get
            {
                PresentationParameters buffer = device.GraphicsDevice.PresentationParameters;
                return new Point((buffer.BackBufferWidth - (int)(virtualWidth * Scale)) / 2, (buffer.BackBufferHeight - (int)(virtualHeight * Scale)) / 2);
            }
        }

        public static float Scale
        {
            get
            {
                PresentationParameters buffer = device.GraphicsDevice.PresentationParameters;
                return System.Math.Min(buffer.BackBufferWidth / (float)virtualWidth, buffer.BackBufferHeight / (float)virtualHeight);
            }
        }
    }
}

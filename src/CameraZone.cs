/*
 * An invisible rectangular trigger that asks the camera to override its position and zoom, using
 * the stored in and out rates, while the player's bounds overlap its own. SetParameters sizes it
 * from a rectangle and moves it to that rectangle's corner. It ignores all collisions and draws
 * nothing.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TimeGuy
{
    public class CameraZone : Entity
    {
        private float ROCin;
        /// <summary>
        /// Defaults only; SetParameters replaces both and accepts null for either.
        /// </summary>
        private Vector2? overridePosition = Vector2.Zero;
        private float? overrideZoom = 1;
        private float ROCout = 0.9f;

        public CameraZone()
            : base()
        {
            width = 64;
            height = 64;
            Weight = 0;

            collidesWithEntities = false;
            collidesWithTiles = false;
            ignoreAllCollisions = true; //I don't track collisions for this bad boy
        }

        public void SetParameters(Rectangle dimensions, Vector2? overridePosition, float? overrideZoom, float ROCin, float ROCout)
        {
            this.overridePosition = overridePosition;
            this.overrideZoom = overrideZoom;
            this.ROCin = ROCin;
            this.ROCout = ROCout;

            width = dimensions.Width;
            height = dimensions.Height;
            Teleport(new Vector2(dimensions.X, dimensions.Y));
        }

        public override void customUpdate(int elapsedTimeMilliseconds)
        {
            // Strict comparisons, so a player whose edge just touches the zone does not count. The
            // override call repeats on every update that overlaps, not only once on entry.
            if (Game1.Player.MaxY > MinY && Game1.Player.MinY < MaxY && Game1.Player.MaxX > MinX && Game1.Player.MinX < MaxX)
            {
                Game1.Camera.Override(overridePosition, overrideZoom, ROCin, ROCout);
            }
        }

        public override void customDraw(SpriteBatch spriteBatch)
        {
        }
    }
}

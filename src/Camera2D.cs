using Microsoft.Xna.Framework;

namespace TimeGuy.Cameras
{
    /// <summary>
    /// Follows the player. Position is the followed point, FinalPosition the world point at the
    /// screen centre after shake and any override; FinalZoom adds the slow-time push.
    /// </summary>
    public class Camera2D
    {
        private const float FOLLOW_SPEED = 0.15f;
        private const float SHAKE_DECAY = 0.85f;

        private float width, height;

        public float Rotation = 0;
        public Vector2 Position = Vector2.Zero;

        private float zoom = 1;
        private float push = 0;
        private Vector2 shake = Vector2.Zero;
        private float shakeStrength = 0;

        /// <summary>
        /// 0 follows the player, 1 sits on the override. Override calls ease it up at rocIn; once
        /// the calls stop it eases back down at rocOut.
        /// </summary>
        private float overrideAmount = 0;
        private bool overriddenThisFrame = false;
        private Vector2? overridePosition;
        private float? overrideZoom;
        private float rocOut = 0.1f;

        public Camera2D(float width, float height, Game1 game)
        {
            this.width = width;
            this.height = height;
        }

        public Vector2 FinalPosition
        {
            get
            {
                Vector2 result = Position;
                if (overridePosition.HasValue)
                {
                    result = Vector2.Lerp(Position, overridePosition.Value, overrideAmount);
                }
                return result + shake;
            }
        }

        public float FinalZoom
        {
            get
            {
                float result = zoom;
                if (overrideZoom.HasValue)
                {
                    result = MathHelper.Lerp(zoom, overrideZoom.Value, overrideAmount);
                }
                return result * (1 + push);
            }
        }

        public Rectangle ViewArea
        {
            get
            {
                Vector2 half = new Vector2(width, height) * 0.5f / FinalZoom;
                return new Rectangle((int)(FinalPosition.X - half.X), (int)(FinalPosition.Y - half.Y), (int)(half.X * 2), (int)(half.Y * 2));
            }
        }

        /// <summary>
        /// World to virtual screen; Game1.ScreenCoordInWorldSpace is its inverse.
        /// </summary>
        public Matrix Transform
        {
            get
            {
                return Matrix.CreateTranslation(-FinalPosition.X, -FinalPosition.Y, 0) *
                    Matrix.CreateRotationZ(Rotation) *
                    Matrix.CreateScale(FinalZoom, FinalZoom, 1) *
                    Matrix.CreateTranslation(width / 2, height / 2, 0);
            }
        }

        /// <summary>
        /// A zero direction shakes at random; any other direction shakes along it.
        /// </summary>
        public void Shake(Vector2 direction, float strength)
        {
            if (strength < shakeStrength)
            {
                return;
            }
            shakeStrength = strength;
            if (direction == Vector2.Zero)
            {
                direction = Entity.GetRandom360Vector2();
            }
            direction.Normalize();
            shake = direction * strength;
        }

        public void Push(float amount)
        {
            push = amount;
        }

        public void Override(Vector2? position, float? zoom, float rocIn, float rocOut)
        {
            overridePosition = position;
            overrideZoom = zoom;
            this.rocOut = rocOut;
            overrideAmount = MathHelper.Lerp(overrideAmount, 1, rocIn);
            overriddenThisFrame = true;
        }

        public void customUpdate(Vector2 target)
        {
            Position = Vector2.Lerp(Position, target, FOLLOW_SPEED);

            if (!overriddenThisFrame)
            {
                overrideAmount = MathHelper.Lerp(overrideAmount, 0, rocOut);
            }
            overriddenThisFrame = false;

            // The shake flips side each frame and dies away.
            shakeStrength *= SHAKE_DECAY;
            shake *= -SHAKE_DECAY;
            if (shakeStrength < 0.5f)
            {
                shakeStrength = 0;
                shake = Vector2.Zero;
            }
        }
    }
}

/*
 * A base projectile that moves with a set velocity, checks tile collisions but not entity
 * collisions, and dies once it is wholly outside the camera's view unless AlwaysUpdate is set.
 * SetParameters revives it and stores its velocity and facing angle. Each tile-collision override
 * runs the base handling first. It then calls the collidedWithTile hook with a unit vector
 * pointing away from the struck surface, which subclasses can override. Hits from other bullets
 * are dropped before any base collision handling.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TimeGuy
{
    /// <summary>
    /// A bullet is something that may pass through walls or hit humanoids
    /// </summary>
    public class Bullet : Entity
    {
        //Standard Variables
        protected float rotation = 0f;

        public Bullet()
            : base()
        {
            // Only tile collision is checked by default; subclasses may change either flag.
            collidesWithEntities = false;
            collidesWithTiles = true;

            width = 50;
            height = 50;
            Weight = 0;
        }

        /// <summary>
        /// Sets the parameters of this projectile
        /// </summary>
        /// <param name="velocity">The velocity this projectile should move with</param>
        public virtual void SetParameters(Vector2 velocity)
        {
            Alive = true;
            Velocity = velocity;
            // The angle is taken once, at launch, from the velocity direction; later velocity
            // changes do not update it here.
            rotation = Vector2ToRadians(velocity);
        }

        public override void customUpdate(int elapsedTimeMilliseconds)
        {
            base.customUpdate(elapsedTimeMilliseconds);

            if (!AlwaysUpdate)
            {
                // Outside test on each axis: the bullet dies only when no part of it overlaps the
                // view area, so one pixel of overlap keeps it alive.
                if (MinX > Game1.Camera.ViewArea.Right || MaxX < Game1.Camera.ViewArea.Left || MinY > Game1.Camera.ViewArea.Bottom || MaxY < Game1.Camera.ViewArea.Top)
                {
                    Alive = false;
                }
            }
        }

        public override void customDraw(SpriteBatch spriteBatch)
        {
            if (!Alive)
            {
                return;
            }
            if (Game1.DebugMode)
            {
                // Drawn only in debug mode, as a half-transparent gray box of the bullet's size at
                // Position.
                spriteBatch.Draw(game.Empty, new Rectangle((int)Position.X, (int)Position.Y, width, height), new Color(192, 192, 192, 128));
            }
        }

        /// <summary>
        /// Empty by default; adjVector is the outward normal of the surface hit, e.g. (0, 1) for a
        /// ceiling and (-1, 0) for a right-hand wall.
        /// </summary>
        protected virtual void collidedWithTile(Vector2 adjVector)
        {
        }

        protected override void onTileCollision_Ceiling(int currentJ)
        {
            base.onTileCollision_Ceiling(currentJ);
            collidedWithTile(new Vector2(0, 1));
        }

        protected override void onTileCollision_Floor(int currentJ)
        {
            base.onTileCollision_Floor(currentJ);
            collidedWithTile(new Vector2(0, -1));
        }

        protected override void onTileCollision_LeftSide(int currentI)
        {
            base.onTileCollision_LeftSide(currentI);

            collidedWithTile(new Vector2(1, 0));
        }

        protected override void onTileCollision_RightSide(int currentI)
        {
            base.onTileCollision_RightSide(currentI);

            collidedWithTile(new Vector2(-1, 0));
        }

        protected override void onCollision(Entity other, Vector2 adjVector)
        {
            // A bullet never reacts to another bullet, and the base collision logic is skipped for
            // them.
            if (other is Bullet)
            {
                return;
            }
            base.onCollision(other, adjVector);
        }
    }
}

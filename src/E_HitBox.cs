/*
 * An invisible extra hitbox for a parent Enemy that passes damage on to the parent and dies once
 * the parent is dead. SetParameters sets its size, parent, invincibility and contact damage, and
 * parks it at (-9999, -9999). It stays there until PositionHitbox_RelativeToParentCenter moves it
 * to the parent's center plus a mirrored and rotated offset. TakeDamage lets at most one hit
 * through between updates, because customUpdate clears the flag each frame;
 * TakeDamage_RemainVulnerable has no such limit. Hits on an invincible box only notify the HUD.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TimeGuy
{
    /// <summary>
    /// This provides the basic info I need for an enemy
    /// </summary>
    public class E_HitBox: Enemy
    {
        private Enemy parent;

        /// <summary>
        /// This should only exist as long as the parent does
        /// </summary>
        public E_HitBox()
            : base()
        {
            collidesWithEntities = false;
            collidesWithTiles = false;

            width = 25 * (int)AmbientEntity.SCALE;
            height = 25 * (int)AmbientEntity.SCALE;
            Weight = 0;

            Health = 9999; //Should never be used
            MAX_HEALTH = 9999; //Should never be used

            DAMAGE = 10;
            Knockback = 20;

            drawOnTop = true;

            Invincible = false;
            Unflinching = true;
        }

        public void SetParameters(Enemy parent, int width, int height)
        {
            this.width = width;
            this.height = height;
            this.parent = parent;
            // The four-argument overload sets the same fields again, fixing invincible to false
            // and damage to 15.
            SetParameters(parent, width, height, false, 15);
        }

        public void SetParameters(Enemy parent, int width, int height, bool invincible, int damage)
        {
            // Parks the box far away until PositionHitbox_RelativeToParentCenter is called.
            Center = new Vector2(-9999);

            this.width = width;
            this.height = height;
            this.parent = parent;

            Invincible = invincible;

            DAMAGE = damage;
        }

        public override void customUpdate(int elapsedTimeMilliseconds)
        {
            // Reopens the box to one hit for this frame. The base Enemy update is not called here,
            // so the box only moves when it is positioned explicitly.
            tookDamageThisFrame = false;
            
            if (parent != null && !parent.Alive) //If the parent is dead, I should be dead too
            {
                Alive = false;
            }
        }

        public override void customDraw(SpriteBatch spriteBatch)
        {
            base.customDraw(spriteBatch);
        }

        public void PositionHitbox_RelativeToParentCenter(Vector2 offset, float rotation, bool flippedHorizontally, bool flippedVertically)
        {
            // With no parent, or a dead one, the box stays wherever it was last placed.
            if (parent == null || !parent.Alive)
            {
                return;
            }
            if (flippedHorizontally)
            {
                // Mirroring happens before rotation, e.g. offset (10, 0) flipped horizontally
                // becomes (-10, 0), and a rotation of pi/2 then turns it into (0, -10).
                offset.X = offset.X * -1;
            }
            if (flippedVertically)
            {
                offset.Y = offset.Y * -1;
            }

            offset = Vector2.Transform(offset, Matrix.CreateRotationZ(rotation));

            Center = parent.Center + offset;
        }

        public override void TakeDamage(int damageAmount, bool causesFlinching)
        {
            //pass the damage on to the parent
            if (tookDamageThisFrame)
            {
                // Extra hits in the same frame, such as several overlapping attacks, are ignored
                // until the next customUpdate.
                return;
            }

            if (Invincible)
            {
                IJCHUDEngine.GetInstance().HitInvincibleEnemy();
                return;
            }

            if (parent != null && parent.Alive)
            {
                parent.TakeDamage(damageAmount, causesFlinching);
            }

            // Set even when there is no living parent, so those hits still use up the frame's one
            // hit.
            tookDamageThisFrame = true;
        }

        public override void TakeDamage_RemainVulnerable(int damageAmount, bool causesFlinching)
        {
            //pass the damage on to the parent
            if (Invincible)
            {
                IJCHUDEngine.GetInstance().HitInvincibleEnemy();
                return;
            }

            if (parent != null && parent.Alive)
            {
                // No per-frame guard, so every call reaches the parent.
                parent.TakeDamage_RemainVulnerable(damageAmount, causesFlinching);
            }
        }
    }
}

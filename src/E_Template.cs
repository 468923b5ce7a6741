/*
 * A minimal enemy: a square of 24 times AmbientEntity.SCALE that checks tile collisions, has
 * weight 2 and 100 health, and keeps alwaysUpdate set. Its update only defers to Enemy.
 */
using Microsoft.Xna.Framework;

namespace TimeGuy
{
    public class E_Template : Enemy
    {
        public E_Template()
            : base()
        {
            collidesWithEntities = false;
            collidesWithTiles = true;

            width = 24 * (int)AmbientEntity.SCALE;
            height = 24 * (int)AmbientEntity.SCALE;
            Weight = 2;

            Knockback = 20;

            alwaysUpdate = true;

            Health = 100;
            MAX_HEALTH = 100;

            Invincible = false;
            Unflinching = false;

            // Reset runs after every field above has been assigned.
            Reset();
        }

        public override void customUpdate(int elapsedTimeMilliseconds)
        {
           
            base.customUpdate(elapsedTimeMilliseconds);
        }
    }
}

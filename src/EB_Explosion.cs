/*
 * A short-lived enemy explosion that deals damage but checks neither tile nor entity collisions
 * and cannot be reflected. Reset picks the damage by difficulty. customUpdate advances one
 * animation frame each time 31 ms have gathered and calls Die once the frame passes 1, so only
 * frames 0 and 1 are ever shown. customDraw draws the current 34x34 frame from the particle sheet
 * at eight times scale around its center.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TimeGuy
{
    public class EB_Explosion : EnemyBullet
    {
        private int frameX;
        private int frameTimer = 0;

        public EB_Explosion()
            : base()
        {
            // 35 * 4 + 40 = 180 pixels on each side.
            width = 35 * 4 + 40;
            height = 35 * 4 + 40;

            collidesWithTiles = false;
            collidesWithEntities = false;

            // Reset overwrites this: 8 on Easy and Normal, 12 on Hard and VeryHard; any other
            // difficulty keeps the previous value.
            DAMAGE = 15;

            reflectable = false;
        }

        public override void Reset()
        {
            frameX = 0;
            frameTimer = 0;

            switch (Game1.DifficultyLevel)
            {
                case DifficultyLevel.Easy:
                    DAMAGE = 8;
                    break;

                case DifficultyLevel.Normal:
                    DAMAGE = 8;
                    break;

                case DifficultyLevel.Hard:
                    DAMAGE = 12;
                    break;

                case DifficultyLevel.VeryHard:
                    DAMAGE = 12;
                    break;

            }
            base.Reset();
        }

        public override void customUpdate(int elapsedTimeMilliseconds)
        {
            frameTimer += elapsedTimeMilliseconds;
            // 500 / 16 is integer division, giving 31 ms; the timer goes back to 0, so any
            // overshoot is dropped.
            if (frameTimer >= 500 / 16)
            {
                frameTimer = 0;
                frameX++;
                // Frame 2 is never drawn; reaching it ends the explosion after about two 31 ms
                // steps.
                if (frameX > 1)
                {
                    Die();
                }
            }
            base.customUpdate(elapsedTimeMilliseconds);
        }

        public override void customDraw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(ParticleFactory.particleLibrary, Center, new Rectangle(frameX * 34, 100, 34, 34), Color.White, rotation, new Vector2(17, 17), 8, SpriteEffects.None, 0);
            base.customDraw(spriteBatch);
        }

        protected override void Die()
        {
            base.Die();
        }
    }
}

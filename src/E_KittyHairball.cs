/*
 * A stationary enemy that coughs hairballs toward the side it faces, on a shorter cycle than the
 * barrel thrower. Its facing is fixed by SetParameters or follows the player outside a 32-pixel
 * dead zone. The attack timer, scaled by the difficulty engine, fires once it passes 400 (80% of
 * TIME_BETWEEN_ATTACKS) and restarts at a random value in [-200, -1] once it passes 500. Idle
 * frames alternate every 166 ms until wind-up and throw frames take over. Hurt particles appear
 * only on flinching hits, while death always plays a full burst.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Design;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;
using System.Timers;

namespace TimeGuy
{
    public class E_KittyHairball : Enemy
    {
        private const int TIME_BETWEEN_ATTACKS = 500;

        private int animTimer;
        private int attackTimer;
        private bool shotFired;

        private SpriteEffects spriteEffects = SpriteEffects.None;
        private int frameX = 0;
        /// <summary>
        /// False means the facing tracks the player on every update.
        /// </summary>
        private bool fixedDirection = false;

        public E_KittyHairball()
            : base()
        {
            collidesWithEntities = false;
            collidesWithTiles = false;

            width = 20 * (int)AmbientEntity.SCALE;
            height = 20 * (int)AmbientEntity.SCALE;
            Weight = 0;

            Health = 20;
            MAX_HEALTH = 20;

            DAMAGE = 10;
            Knockback = 20;

            Invincible = false;
            Unflinching = false;

            moneyWorth = 10;
        }

        public override void Reset()
        {
            shotFired = false;
            animTimer = 0;
            attackTimer = 0;
            frameX = 0;
            base.Reset();
        }

        public void SetParameters(int direction)
        {
            // Zero keeps the current facing and only unlocks tracking; a negative value flips the
            // sprite and mirrors the throw side.
            if (direction == 0)
            {
                fixedDirection = false;
            }
            else
            {
                if (direction < 0)
                {
                    spriteEffects = SpriteEffects.FlipHorizontally;
                }
                else
                {
                    spriteEffects = SpriteEffects.None;
                }
                fixedDirection = true;
            }
        }

        public override void customUpdate(int elapsedTimeMilliseconds)
        {
            if (!fixedDirection)
            {
                Vector2 playerPosition = Game1.Player.Center;
                // Within 32 pixels horizontally the facing is left unchanged.
                if (playerPosition.X < Center.X - 32)
                {
                    spriteEffects = SpriteEffects.FlipHorizontally;
                }
                else if (playerPosition.X > Center.X + 32)
                {
                    spriteEffects = SpriteEffects.None;
                }
            }

            attackTimer += (int)(elapsedTimeMilliseconds * MIRIZODifficultyEngine.GetInstance().Enemy_ElapsedTimeModifier);
            if (attackTimer > TIME_BETWEEN_ATTACKS)
            {
                // From a start in [-200, -1], climbing past 400 takes about 402 to 601 ms of
                // scaled time before the next shot.
                attackTimer = Game1.RandomNumber.Next(-200, 0);
                shotFired = false;
            }
            else if (attackTimer > TIME_BETWEEN_ATTACKS * 0.80 && !shotFired)
            {
                // The shot fires once, between 401 and 500, guarded by shotFired. If one frame
                // jumps past 500, the reset wins and no shot is made that cycle. The exclusive
                // bounds give an X speed of 12 to 15 and a Y speed of -18 to -16.
                Vector2 throwVelocity = new Vector2(Game1.RandomNumber.Next(12, 16), Game1.RandomNumber.Next(-18, -15));
                Vector2 throwOffset = new Vector2(40, -20);
                if (spriteEffects == SpriteEffects.FlipHorizontally)
                {
                    throwVelocity.X = throwVelocity.X * -1;
                    throwOffset.X = throwOffset.X * -1;
                }
                // Spawned 40 pixels ahead of and 20 pixels above the center, mirrored when
                // flipped.
                EntityFactory.getInstance().makeEB_Hairball(Center + throwOffset, throwVelocity, 16);

                // The cough sound plays only within 1200 pixels of the player.
                if ((Center - Game1.Player.Center).Length() <= 1200)
                {
                    MIRIZOAudioEngine.GetInstance().PlaySound("kitteh_cough2");
                }
                shotFired = true;
            }

            animTimer += elapsedTimeMilliseconds;
            if (animTimer > 166)
            {
                animTimer = 0;
                if (frameX == 0)
                {
                    frameX = 1;
                }
                else
                {
                    frameX = 0;
                }
            }

            // These override the idle toggle: wind-up frame 2 above 250 and frame 3 above 375, so
            // frame 3 shows slightly before the shot at 400.
            if (attackTimer > 250)
            {
                frameX = 2;
            }
            if (attackTimer > 375)
            {
                frameX = 3;
            }
            
            base.customUpdate(elapsedTimeMilliseconds);
        }

        public override void TakeDamage(int damageAmount, bool causesFlinching)
        {
            MIRIZOAudioEngine.GetInstance().PlaySound("hopper_hurt");
            // Particles only for flinching hits; the hurt sound and base damage always apply.
            if (causesFlinching)
            {
                int index = 0;
                for (int i = 0; i < 4; i++)
                {
                    index = Game1.RandomNumber.Next(0, 3);
                    Vector2 dirVector = GetRandom360Vector2();
                    ParticleFactory.getInstance().MakeGenericParticle(Center + dirVector * 32, dirVector * Game1.RandomNumber.Next(4, 11), game.CurrentLevel.EntityTexture, new Rectangle(31 + (index * 6), 244, 6, 17), 4, 1f, 255, 8, MathHelper.ToRadians(Game1.RandomNumber.Next(0, 360)), MathHelper.ToRadians(15), new Vector2(3, 9), 1, 0, false, 1f, Color.White);
                }
            }
            base.TakeDamage(damageAmount, causesFlinching);
        }

        private void makeBloodGib()
        {
            float scale = Game1.RandomNumber.Next(40, 51) / 10f;
            Vector2 dirVector = GetRandom360Vector2();
            // Random scale from 4.0 to 5.0 in steps of 0.1, launched 48 pixels out from the
            // center.
            ParticleFactory.getInstance().MakeGenericParticle(Center + dirVector * 48, dirVector * Game1.RandomNumber.Next(5, 10), game.CurrentLevel.EntityTexture, new Rectangle(420, 66, 12, 12), scale, 0.975f, 224, 6, 0, 0, new Vector2(6, 6), 1, 0, false, 1f, Color.White);
        }

        private void makeBloodSplat(float initScale)
        {
            ParticleFactory.getInstance().MakeGenericParticle(Center, Vector2.Zero, game.CurrentLevel.EntityTexture, new Rectangle(432, 66, 60, 60), initScale, 1.025f, 224, 12, Vector2ToRadians(GetRandom360Vector2()), 0, new Vector2(30, 30), 1, 0, false, 0f, Color.White);
        }

        protected override void Die()
        {
            // Keeps the death effects from repeating for an entity that is already dead.
            if (!Alive)
            {
                return;
            }
            MIRIZOAudioEngine.GetInstance().PlaySound("hopper_die");
            makeBloodSplat(4);
            makeBloodGib();
            makeBloodGib();
            makeBloodGib();
            makeBloodGib();

            //Flying Blood Particles
            int index = 0;
            for (int i = 0; i < 8; i++)
            {
                index = Game1.RandomNumber.Next(0, 3);
                Vector2 dirVector = GetRandom360Vector2();
                ParticleFactory.getInstance().MakeGenericParticle(Center + dirVector * 32, dirVector * Game1.RandomNumber.Next(4, 11), game.CurrentLevel.EntityTexture, new Rectangle(31 + (index * 6), 244, 6, 17), 4, 1f, 255, 8, MathHelper.ToRadians(Game1.RandomNumber.Next(0, 360)), MathHelper.ToRadians(15), new Vector2(3, 9), 1, 0, false, 1f, Color.White);
            }

            base.Die();
        }

        public override void customDraw(SpriteBatch spriteBatch)
        {
            // Same frame layout as the other kitties, but from the row at Y 98.
            spriteBatch.Draw(game.CurrentLevel.EntityTexture, drawCenter, new Rectangle(frameX * 52, 98, 52, 49), Color.White, 0, new Vector2(52 / 2, 27), 4, spriteEffects, 0);
            base.customDraw(spriteBatch);
        }
    }
}

/*
 * A stationary enemy that throws barrels toward the side it faces. Its facing is either fixed by
 * SetParameters or follows the player, with a 32-pixel dead zone. An attack timer, scaled by the
 * difficulty engine, fires one throw once it passes 675. Past 750 it restarts at a random negative
 * value, and easier difficulties start it lower, so they wait longer between throws. Two idle
 * frames alternate every 166 ms, and wind-up and throw frames take over as the timer nears the
 * shot. Damage and death play sounds and spawn particle bursts before the base handling runs.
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
    public class E_KittyBarrel : Enemy
    {
        private int animTimer;
        private int attackTimer;
        private bool shotFired;

        private SpriteEffects spriteEffects = SpriteEffects.None;
        private int frameX = 0;
        /// <summary>
        /// False means the facing tracks the player on every update.
        /// </summary>
        private bool fixedDirection = false;

        public E_KittyBarrel()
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

            alwaysUpdate = true;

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
            // Zero leaves the current facing as it is and only unlocks tracking. A negative value
            // flips the sprite, which also mirrors throws to the negative X side.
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
                // The dead zone keeps the facing unchanged while the player is within 32 pixels
                // horizontally, e.g. standing almost directly above.
                if (playerPosition.X < Center.X - 32)
                {
                    spriteEffects = SpriteEffects.FlipHorizontally;
                }
                else if (playerPosition.X > Center.X + 32)
                {
                    spriteEffects = SpriteEffects.None;
                }
            }

            // The modifier scales elapsed time, so values above 1 bring throws sooner; the int
            // cast truncates each frame's step.
            attackTimer += (int)(elapsedTimeMilliseconds * MIRIZODifficultyEngine.GetInstance().Enemy_ElapsedTimeModifier);
            if (attackTimer > 750)
            {
                // Used for any difficulty not listed below.
                int baseAttackTimer = -500;
                switch (Game1.DifficultyLevel)
                {
                    case DifficultyLevel.Easy:
                        baseAttackTimer = -1300;
                        break;
                    case DifficultyLevel.Normal:
                        baseAttackTimer = -1100;
                        break;
                    case DifficultyLevel.Hard:
                        baseAttackTimer = -750;
                        break;
                    case DifficultyLevel.VeryHard:
                        baseAttackTimer = -500;
                        break;
                }
                // Next's upper bound is exclusive. On Normal the timer restarts in [-1100, -851],
                // so reaching the throw point at 676 takes about 1527 to 1776 ms of scaled time.
                attackTimer = Game1.RandomNumber.Next(baseAttackTimer, baseAttackTimer + 250);
                shotFired = false;
            }
            else if (attackTimer > 675 && !shotFired)
            {
                // The throw fires once per cycle, between 676 and 750, and shotFired blocks
                // repeats until the reset above clears it. If a single frame jumps the timer
                // straight past 750, the reset branch runs and that cycle throws nothing. The
                // barrel gets an X speed of 10 to 13 and a Y speed of -12 to -9, which is upward.
                Vector2 throwVelocity = new Vector2(Game1.RandomNumber.Next(10, 14), Game1.RandomNumber.Next(-12, -8));
                Vector2 throwOffset = new Vector2(60, -20);
                if (spriteEffects == SpriteEffects.FlipHorizontally)
                {
                    throwVelocity.X = throwVelocity.X * -1;
                    throwOffset.X = throwOffset.X * -1;
                }
                // Spawned 60 pixels ahead of and 20 pixels above the center, mirrored when facing
                // is flipped.
                EntityFactory.getInstance().makeE_Barrel(Center + throwOffset, throwVelocity);

                // The sound plays only within 1200 pixels of the player.
                if ((Center - Game1.Player.Center).Length() <= 1200)
                {
                    MIRIZOAudioEngine.GetInstance().PlaySound("kitteh_throw2");
                }
                shotFired = true;
            }

            animTimer += elapsedTimeMilliseconds;
            if (animTimer > 166)
            {
                animTimer = 0;
                // Toggles between idle frames 0 and 1; from frame 2 or 3 the toggle falls back to
                // 0.
                if (frameX == 0)
                {
                    frameX = 1;
                }
                else
                {
                    frameX = 0;
                }
            }

            // These checks come after the toggle and override it: above 400 shows wind-up frame 2,
            // above 675 shows throw frame 3. Once the timer restarts negative, idle toggling takes
            // over again.
            if (attackTimer > 400)
            {
                frameX = 2;
            }
            if (attackTimer > 675)
            {
                frameX = 3;
            }
            
            base.customUpdate(elapsedTimeMilliseconds);
        }

        public override void TakeDamage(int damageAmount, bool causesFlinching)
        {
            MIRIZOAudioEngine.GetInstance().PlaySound("hopper_hurt");
            int index = 0;
            // Four hurt particles spawn on every hit, whatever causesFlinching is. index picks one
            // of three 6-pixel-wide strips at X 31, 37 or 43.
            for (int i = 0; i < 4; i++)
            {
                index = Game1.RandomNumber.Next(0, 3);
                Vector2 dirVector = GetRandom360Vector2();
                ParticleFactory.getInstance().MakeGenericParticle(Center + dirVector * 32, dirVector * Game1.RandomNumber.Next(4, 11), game.CurrentLevel.EntityTexture, new Rectangle(31 + (index * 6), 244, 6, 17), 4, 1f, 255, 8, MathHelper.ToRadians(Game1.RandomNumber.Next(0, 360)), MathHelper.ToRadians(15), new Vector2(3, 9), 1, 0, false, 1f, Color.White);
            }
            base.TakeDamage(damageAmount, causesFlinching);
        }

        private void makeBloodGib()
        {
            // Random scale from 4.0 to 5.0 in steps of 0.1.
            float scale = Game1.RandomNumber.Next(40, 51) / 10f;
            Vector2 dirVector = GetRandom360Vector2();
            ParticleFactory.getInstance().MakeGenericParticle(Center + dirVector * 48, dirVector * Game1.RandomNumber.Next(5, 10), game.CurrentLevel.EntityTexture, new Rectangle(420, 66, 12, 12), scale, 0.975f, 224, 6, 0, 0, new Vector2(6, 6), 1, 0, false, 1f, Color.White);
        }

        private void makeBloodSplat(float initScale)
        {
            ParticleFactory.getInstance().MakeGenericParticle(Center, Vector2.Zero, game.CurrentLevel.EntityTexture, new Rectangle(432, 66, 60, 60), initScale, 1.025f, 224, 12, Vector2ToRadians(GetRandom360Vector2()), 0, new Vector2(30, 30), 1, 0, false, 0f, Color.White);
        }

        protected override void Die()
        {
            // Prevents the sound and particles from repeating if Die is called again after death.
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
            // Frame column frameX * 52 on the row at Y 49, drawn at four times scale around origin
            // (26, 27), mirrored by spriteEffects.
            spriteBatch.Draw(game.CurrentLevel.EntityTexture, drawCenter, new Rectangle(frameX * 52, 49, 52, 49), Color.White, 0, new Vector2(52 / 2, 27), 4, spriteEffects, 0);
            base.customDraw(spriteBatch);
        }
    }
}

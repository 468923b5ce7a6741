/*
 * A hopping enemy that waits on the ground for TIME_BETWEEN_HOPS of difficulty-scaled time, then
 * jumps toward the player. One hop in four is a faster pounce; the others are normal hops, with a
 * fixed higher lift and a 16-pixel raise when on a slope. In the air it picks a frame from its
 * vertical velocity, or while pouncing shows a pounce frame rotated along its velocity. Its facing
 * follows the sign of the launch's horizontal speed. Damage and death play sounds and spawn
 * particle bursts before the base handling.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Design;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;
using System;
using System.Timers;

namespace TimeGuy
{
    public class E_KittyNormal : Enemy
    {
        private const int TIME_BETWEEN_HOPS = 400;

        private int animTimer;
        private int jumpTimer;

        //Standard Variables
        private float rotation = 0f;

        //Animation-Purpose Variables
        private int frameX = 0;
        private SpriteEffects spriteEffects = SpriteEffects.None;
        /// <summary>
        /// Set only by a pounce and cleared on the next grounded update.
        /// </summary>
        private bool pouncing = false;

        public E_KittyNormal()
            : base()
        {
            collidesWithEntities = false;
            collidesWithTiles = true;

            width = 20 * (int)AmbientEntity.SCALE;
            height = 20 * (int)AmbientEntity.SCALE;
            Weight = 2.5f;

            Health = 15;
            MAX_HEALTH = 15;

            DAMAGE = 10;
            Knockback = 20;

            Invincible = false;
            Unflinching = false;

            moneyWorth = 10;
        }

        public override void Reset()
        {
            spriteEffects = SpriteEffects.None;
            pouncing = false;

            //Standard Reset Variables
            rotation = 0f;

            //Animation-Purpose Variables
            animTimer = 0;
            jumpTimer = 0;
            frameX = 0;
            
            base.Reset();
        }

        public override void customUpdate(int elapsedTimeMilliseconds)
        {
            if (onGround)
            {
                pouncing = false;
                rotation = 0;

                // Horizontal motion stops on landing; this downward velocity is set again every
                // grounded frame until a hop replaces it.
                Velocity = new Vector2(0, 5);

                // Frames 3 to 6 belong to the air, so they fall back to idle frame 0 on landing.
                if (frameX > 2)
                {
                    frameX = 0;
                }

                // Values of the modifier above 1 shorten the wait; the int cast truncates each
                // step.
                jumpTimer += (int)(elapsedTimeMilliseconds * MIRIZODifficultyEngine.GetInstance().Enemy_ElapsedTimeModifier);
                if (jumpTimer > TIME_BETWEEN_HOPS)
                {
                    jumpTimer = 0;

                    // Next(0, 4) yields 0 to 3, so a pounce has a one-in-four chance.
                    int pounceChanceIndex = Game1.RandomNumber.Next(0, 4);
                    if (pounceChanceIndex == 0)
                    {
                        MIRIZOAudioEngine.GetInstance().PlaySound("charger_angry");
                        // Pounce speeds are X 15 to 19 and Y -18 to -14.
                        Velocity = new Vector2(Game1.RandomNumber.Next(15, 20), Game1.RandomNumber.Next(-18, -13));
                        pouncing = true;
                    }
                    else if (onSlope)
                    {
                        // On a slope the kitty is first moved 16 pixels up, then launched with a
                        // fixed Y of -20 and an X of 6 to 11.
                        Move(new Vector2(0, -16), 1);
                        Velocity = new Vector2(Game1.RandomNumber.Next(6, 12), -20);
                        MIRIZOAudioEngine.GetInstance().PlaySound("hopper_jump");
                    }
                    else
                    {
                        // A flat-ground hop uses X 8 to 14 and Y -15 to -11.
                        Velocity = new Vector2(Game1.RandomNumber.Next(8, 15), Game1.RandomNumber.Next(-15, -10));
                        MIRIZOAudioEngine.GetInstance().PlaySound("hopper_jump");
                    }

                    Vector2 playerPosition = Game1.Player.Center;
                    // Every launch above has a positive X, so this flip alone sets the direction;
                    // a player at exactly the same X gets a rightward hop.
                    if (playerPosition.X < Center.X)
                    {
                        Velocity.X = Velocity.X * -1;
                    }

                    // The smallest launch X is 6, so X is never zero here and the facing always
                    // matches the hop direction.
                    if (Velocity.X > 0)
                    {
                        spriteEffects = SpriteEffects.None;
                    }
                    else
                    {
                        spriteEffects = SpriteEffects.FlipHorizontally;
                    }
                }

                animTimer += elapsedTimeMilliseconds;
                if (animTimer > 142)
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

                // Overrides the idle toggle with wind-up frame 2 for the last 100 ms before a hop,
                // since jumpTimer restarts at 0 on each hop.
                if (jumpTimer > 300)
                {
                    frameX = 2;
                }
            }
            else
            {
                if (pouncing)
                {
                    frameX = 6;
                    // The rotation follows the velocity on every airborne pounce frame and returns
                    // to 0 on landing.
                    rotation = Vector2ToRadians(Velocity);
                }
                else
                {
                    // Near the apex (|Y speed| at most 5) it shows frame 4, while rising frame 3,
                    // and while falling frame 5.
                    if (Math.Abs(Velocity.Y) <= 5)
                    {
                        frameX = 4;
                    }
                    else if (Velocity.Y < 0)
                    {
                        frameX = 3;
                    }
                    else
                    {
                        frameX = 5;
                    }
                }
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
            // Seven flying particles here, one fewer than the stationary kitties spawn.
            for (int i = 0; i < 7; i++)
            {
                index = Game1.RandomNumber.Next(0, 3);
                Vector2 dirVector = GetRandom360Vector2();
                ParticleFactory.getInstance().MakeGenericParticle(Center + dirVector * 32, dirVector * Game1.RandomNumber.Next(4, 11), game.CurrentLevel.EntityTexture, new Rectangle(31 + (index * 6), 244, 6, 17), 4, 1f, 255, 8, MathHelper.ToRadians(Game1.RandomNumber.Next(0, 360)), MathHelper.ToRadians(15), new Vector2(3, 9), 1, 0, false, 1f, Color.White);
            }

            base.Die();
        }

        public override void customDraw(SpriteBatch spriteBatch)
        {
            // Taken from the sheet's top row (Y 0) and drawn with rotation, so pounce frames tilt
            // along their velocity.
            spriteBatch.Draw(game.CurrentLevel.EntityTexture, drawCenter, new Rectangle(frameX * 52, 0, 52, 49), Color.White, rotation, new Vector2(52 / 2, 27), 4, spriteEffects, 0);
            base.customDraw(spriteBatch);
        }
    }
}

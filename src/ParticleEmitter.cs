/*
 * Emits particles at a fixed rate for an optional lifetime. SetParameters sets the rate and
 * lifetime, then each customUpdate counts both timers down by elapsed milliseconds and calls
 * spawnParticle whenever the spawn timer runs out. The base spawn and draw do nothing, so
 * subclasses supply the particles.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace TimeGuy
{
    public class ParticleEmitter : Entity
    {
        #region FIELDS
        protected Texture2D particleTexture;
        protected int particlesPerSec;
        protected int lifeTimer;
        protected int particleTimer = 0;
        #endregion
        public ParticleEmitter() : base()
        {
            particleTexture = game.Empty;
            Velocity = Vector2.Zero;
            Weight = 0;
            ignoreAllCollisions = true;
            collidesWithEntities = false;
            collidesWithTiles = false;
            alwaysUpdate = true;
        }

        public virtual void SetParameters(int particlesPerSec, int lifeTime)
        {
            Alive = true;
            this.particlesPerSec = particlesPerSec;
            this.lifeTimer = lifeTime;
        }

        #region UPDATE
        public override void customUpdate(int elapsedTimeMilliseconds)
        {
            //lifeTimer
            if (lifeTimer > 0)
            {
                // A lifeTime of zero or less skips this countdown, so the emitter stays alive
                // until something else ends it.
                lifeTimer -= elapsedTimeMilliseconds;
                if (lifeTimer <= 0)
                {
                    lifeTimer = 0;
                    Alive = false;
                }
            }
            //particleTimer, then spawn particle
            particleTimer -= elapsedTimeMilliseconds;
            // particleTimer starts at 0, so the first update spawns at once.
            if (particleTimer <= 0)
            {
                spawnParticle();
                // Integer division: 20 per second gives 50 ms. A rate above 1000 gives 0, so one
                // particle spawns per update, and a rate of 0 throws.
                particleTimer = 1000 / particlesPerSec;
            }
        }
        protected virtual void spawnParticle()
        {
        }
        #endregion
        #region DRAW

        public override void customDraw(SpriteBatch spriteBatch)
        {
        }
        #endregion
    }
}

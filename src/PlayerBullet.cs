using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TimeGuy
{
    /// <summary>
    /// A player's shot. It stops at walls and hurts the first enemy or destructible block it
    /// touches. An explosive one hurts everything within ExplosionRadius instead; a mine stops
    /// where it lands and waits for Detonate; a homing one turns toward the nearest enemy; a
    /// continuous one (flame) passes through enemies, hurting them every frame until Life runs out.
    /// </summary>
    public class PlayerBullet : Bullet
    {
        private const float HOMING_TURN = 0.12f;

        public int Damage;
        public int ExplosionRadius = 0;
        public bool Homing = false;
        public bool Continuous = false;
        /// <summary>
        /// Milliseconds left; 0 lives until it hits.
        /// </summary>
        public int Life = 0;

        private Color colour;
        private bool mine = false;
        private bool stuck = false;

        public PlayerBullet()
            : base()
        {
        }

        public void SetParameters(Vector2 center, Vector2 velocity, int damage, int size, Color colour)
        {
            width = size;
            height = size;
            Center = center;
            Damage = damage;
            this.colour = colour;
            SetParameters(velocity);
        }

        /// <summary>
        /// A mine falls, keeps updating off screen, and stops where it lands.
        /// </summary>
        public void MakeMine()
        {
            mine = true;
            Weight = 1;
            alwaysUpdate = true;
        }

        public override void customUpdate(int elapsedTimeMilliseconds)
        {
            if (Life > 0)
            {
                Life -= elapsedTimeMilliseconds;
                if (Life <= 0)
                {
                    Alive = false;
                    return;
                }
            }
            if (Homing)
            {
                steer();
            }
            if (!stuck)
            {
                base.customUpdate(elapsedTimeMilliseconds);
            }
            if (!Alive)
            {
                return;
            }

            foreach (Entity e in EntityFactory.ActiveEntities)
            {
                if ((e is Enemy || e is WorldEntity && !((WorldEntity)e).Passable) && checkForCollisions(e) != Vector2.Zero)
                {
                    // A mine hurts nothing until it goes off.
                    if (!mine)
                    {
                        Weapon.hit(e, Damage, Continuous);
                    }
                    // A flame passes through enemies.
                    if (Continuous && e is Enemy)
                    {
                        continue;
                    }
                    impact();
                    return;
                }
            }
        }

        /// <summary>
        /// Turns the velocity a little toward the nearest living enemy.
        /// </summary>
        private void steer()
        {
            Enemy nearest = null;
            float nearestDistance = float.MaxValue;
            foreach (Entity e in EntityFactory.ActiveEntities)
            {
                if (e is Enemy && !(e is E_HitBox))
                {
                    float distance = Vector2.Distance(e.Center, Center);
                    if (distance < nearestDistance)
                    {
                        nearestDistance = distance;
                        nearest = (Enemy)e;
                    }
                }
            }
            if (nearest != null)
            {
                Vector2 wanted = nearest.Center - Center;
                wanted.Normalize();
                float speed = Velocity.Length();
                Vector2 heading = Vector2.Lerp(Velocity / speed, wanted, HOMING_TURN);
                heading.Normalize();
                Velocity = heading * speed;
                rotation = Vector2ToRadians(Velocity);
            }
        }

        protected override void collidedWithTile(Vector2 adjVector)
        {
            impact();
        }

        private void impact()
        {
            if (mine)
            {
                stuck = true;
                Velocity = Vector2.Zero;
            }
            else if (ExplosionRadius > 0)
            {
                Detonate();
            }
            else
            {
                Alive = false;
            }
        }

        /// <summary>
        /// Explodes now: everything within ExplosionRadius is hurt.
        /// </summary>
        public void Detonate()
        {
            if (!Alive)
            {
                return;
            }
            Alive = false;
            foreach (Entity e in EntityFactory.ActiveEntities)
            {
                if (Vector2.Distance(e.Center, Center) <= ExplosionRadius + e.Radius / 2)
                {
                    Weapon.hit(e, Damage, false);
                }
            }
            MIRIZOAudioEngine.GetInstance().PlaySound("enemy_explosion");
            Game1.Camera.Shake(Vector2.Zero, 8);
            ParticleFactory.getInstance().MakeGenericParticle(Center, Vector2.Zero, ParticleFactory.particleLibrary, new Rectangle(0, 100, 34, 34), ExplosionRadius / 17f, 1.02f, 255, 20, 0, 0, new Vector2(17, 17), 1, 0, true, 0, Color.Orange);
        }

        public override void customDraw(SpriteBatch spriteBatch)
        {
            if (!Alive)
            {
                return;
            }
            spriteBatch.Draw(game.Empty, new Rectangle((int)MinX, (int)MinY, width, height), colour);
        }
    }
}

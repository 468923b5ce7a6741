/*
 * Base enemy state shared by subclasses. Reset refills Health from MAX_HEALTH, so MAX_HEALTH must
 * be set before EntityFactory.Add resets the enemy, as E_Barrel's constructor does. Damage goes in
 * through TakeDamage, which lets only one hit land per update, and then through
 * TakeDamage_RemainVulnerable. That method subtracts health, reports to the HUD, starts a flinch
 * and calls Die at zero. Each update clears the per-frame hit flag and works out drawCenter.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TimeGuy
{
    /// <summary>
    /// Base of every enemy: health, damage to the player on contact (see PlayerHitBox), style
    /// points when hit and money dropped when killed.
    /// </summary>
    public class Enemy : Entity
    {
        /// <summary>
        /// Flinch length in milliseconds, counted down by the elapsed time in customUpdate.
        /// </summary>
        private const int FLINCH_TIME = 120;

        public int Health;
        public int MAX_HEALTH;
        public int DAMAGE;
        public int Knockback;
        protected int moneyWorth = 0;

        protected bool Invincible = false;
        protected bool Unflinching = false;
        protected bool tookDamageThisFrame = false;

        /// <summary>
        /// Where subclasses draw: the centre, shaken while flinching.
        /// </summary>
        protected Vector2 drawCenter;

        private int flinchTimer = 0;

        public Enemy()
            : base()
        {
        }

        public override void Reset()
        {
            Health = MAX_HEALTH;
            tookDamageThisFrame = false;
            flinchTimer = 0;
            base.Reset();
        }

        public override void customUpdate(int elapsedTimeMilliseconds)
        {
            // Cleared at the start of each update, so TakeDamage accepts one hit from here until
            // this enemy's next update.
            tookDamageThisFrame = false;
            base.customUpdate(elapsedTimeMilliseconds);

            drawCenter = Center;
            if (flinchTimer > 0)
            {
                flinchTimer -= elapsedTimeMilliseconds;
                // While flinching, only the drawn position is moved sideways by a random Next(-4,
                // 5) offset; Center stays where it is.
                drawCenter.X += Game1.RandomNumber.Next(-4, 5);
            }
        }

        public override void customDraw(SpriteBatch spriteBatch)
        {
            if (Game1.DebugMode)
            {
                base.customDraw(spriteBatch);
            }
        }

        /// <summary>
        /// Counts once a frame, however many shots land.
        /// </summary>
        public virtual void TakeDamage(int damageAmount, bool causesFlinching)
        {
            if (tookDamageThisFrame)
            {
                return;
            }
            tookDamageThisFrame = true;
            TakeDamage_RemainVulnerable(damageAmount, causesFlinching);
        }

        /// <summary>
        /// For continuous damage: every call counts.
        /// </summary>
        public virtual void TakeDamage_RemainVulnerable(int damageAmount, bool causesFlinching)
        {
            if (!Alive)
            {
                return;
            }
            if (Invincible)
            {
                IJCHUDEngine.GetInstance().HitInvincibleEnemy();
                return;
            }

            Health -= damageAmount;
            IJCHUDEngine.GetInstance().HitEnemy();
            // Unflinching enemies still lose health but never start a flinch.
            if (causesFlinching && !Unflinching)
            {
                flinchTimer = FLINCH_TIME;
            }
            if (Health <= 0)
            {
                // Health is clamped to 0 so an overkill hit leaves no negative value.
                Health = 0;
                Die();
            }
        }

        protected virtual void Die()
        {
            Alive = false;
            IJCHUDEngine.GetInstance().KilledEnemy();
            if (moneyWorth > 0)
            {
                EntityFactory.getInstance().Add(new Money()).SetParameters(Center, moneyWorth);
            }
        }
    }
}

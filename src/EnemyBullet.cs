/*
 * After the base Bullet step, a live reflected shot looks for the first live Enemy it overlaps,
 * damages it and dies. An unreflected shot checks the first player's hitboxes, then the second
 * player's if there is one, and dies on the first overlap. Reset clears the reflected flag so a
 * reused shot is aimed at the players again.
 */
using Microsoft.Xna.Framework;

namespace TimeGuy
{
    /// <summary>
    /// An enemy's shot: it hurts the player it touches and dies, and dies on a wall. A reflectable
    /// one sent back by the katana hurts enemies instead.
    /// </summary>
    public class EnemyBullet : Bullet
    {
        private const int KNOCKBACK = 20;

        public int DAMAGE = 10;
        public bool reflectable = true;
        private bool reflected = false;

        public EnemyBullet()
            : base()
        {
        }

        public override void Reset()
        {
            reflected = false;
            base.Reset();
        }

        public bool Reflected
        {
            get { return reflected; }
        }

        public override void customUpdate(int elapsedTimeMilliseconds)
        {
            base.customUpdate(elapsedTimeMilliseconds);
            // The base step may already have ended the shot; a dead shot hurts nobody.
            if (!Alive)
            {
                return;
            }

            if (reflected)
            {
                foreach (Entity e in EntityFactory.ActiveEntities)
                {
                    // This goes through TakeDamage, so an enemy already hit this update ignores
                    // the damage, but the shot still dies and returns. Only the first overlapping
                    // enemy found is hurt.
                    if (e is Enemy && checkForCollisions(e) != Vector2.Zero)
                    {
                        ((Enemy)e).TakeDamage(DAMAGE, true);
                        Die();
                        return;
                    }
                }
                return;
            }

            // A shot that hits the first player stops here, so it never hurts both players.
            if (hitPlayer(Game1.Player))
            {
                return;
            }
            if (GameState_Playing.GetInstance().PLAYER_TWO != null)
            {
                hitPlayer(GameState_Playing.GetInstance().PLAYER_TWO);
            }
        }

        private bool hitPlayer(Player player)
        {
            foreach (PlayerHitBox hitBox in player.GetHitboxes)
            {
                if (checkForCollisions(hitBox) != Vector2.Zero)
                {
                    player.TakeDamage(DAMAGE, KNOCKBACK);
                    Die();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Sends the shot back along the given velocity, against the enemies.
        /// </summary>
        public void Reflect(Vector2 velocity)
        {
            reflected = true;
            SetParameters(velocity);
        }

        protected override void collidedWithTile(Vector2 adjVector)
        {
            Die();
        }

        protected virtual void Die()
        {
            Alive = false;
        }
    }
}

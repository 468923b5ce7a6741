using Microsoft.Xna.Framework;

namespace TimeGuy
{
    /// <summary>
    /// One of the three boxes a player is hit through, placed by the player each frame. An enemy
    /// touching it hurts the owner (Game1.Player when Owner is null).
    /// </summary>
    public class PlayerHitBox : Entity
    {
        public Player Owner;

        public PlayerHitBox()
            : base()
        {
            width = 44;
            height = 44;
            Weight = 0;
            collidesWithTiles = false;
            collidesWithEntities = false;
        }

        public override void customUpdate(int elapsedTimeMilliseconds)
        {
            Player player = Owner ?? Game1.Player;
            foreach (Entity e in EntityFactory.ActiveEntities)
            {
                if (e is Enemy && !e.IgnoreAllCollisions && checkForCollisions(e) != Vector2.Zero)
                {
                    player.TakeDamage(((Enemy)e).DAMAGE, ((Enemy)e).Knockback);
                }
            }
        }
    }
}

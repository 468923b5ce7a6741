/*
 * A pickup that starts with a random sideways and a fixed upward velocity, stops sliding once on
 * the ground, and on each update checks for overlap with player one or, when present, player two.
 * On contact it credits its worth to Game1.Player, plays a sound and marks itself dead.
 * SetParameters must run after construction to give it a position, worth and launch.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TimeGuy
{
    /// <summary>
    /// Dropped by enemies; it pops up, falls, and is collected when a player touches it.
    /// </summary>
    public class Money : Entity
    {
        private int worth;

        public Money()
            : base()
        {
            width = 24;
            height = 24;
            Weight = 1;
            collidesWithTiles = true;
            collidesWithEntities = false;
            // Players pass through it; it checks for them itself.
            ignoreAllCollisions = true;
        }

        public void SetParameters(Vector2 center, int worth)
        {
            this.worth = worth;
            Center = center;
            // The upper bound of Next is exclusive, so the sideways speed is a whole number from
            // -4 to 4.
            Velocity = new Vector2(Game1.RandomNumber.Next(-4, 5), -10);
        }

        public override void customUpdate(int elapsedTimeMilliseconds)
        {
            base.customUpdate(elapsedTimeMilliseconds);
            if (onGround)
            {
                Velocity.X = 0;
            }

            Player playerTwo = GameState_Playing.GetInstance().PLAYER_TWO;
            if (touches(Game1.Player) || (playerTwo != null && touches(playerTwo)))
            {
                // Credited to player one even when player two made the contact.
                Game1.Player.AddStat_Money(worth);
                MIRIZOAudioEngine.GetInstance().PlaySound("generic_pickup1");
                Alive = false;
            }
        }

        private bool touches(Player player)
        {
            // Any nonzero push-out vector from the collision test counts as contact.
            return checkForCollisions(player) != Vector2.Zero;
        }

        public override void customDraw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(game.Empty, new Rectangle((int)MinX, (int)MinY, width, height), Color.Gold);
        }
    }
}

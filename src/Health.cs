/*
 * A 32-pixel red square that falls with the tiles but ignores other entities; Die clears Alive and
 * plays the pickup sound.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TimeGuy
{
    /// <summary>
    /// A health pickup; the player collects it on contact (Player.onCollision).
    /// </summary>
    public class Health : Entity
    {
        public int HealthWorth = 20;

        public Health()
            : base()
        {
            width = 32;
            height = 32;
            Weight = 1;
            collidesWithTiles = true;
            collidesWithEntities = false;
        }

        public void Die()
        {
            Alive = false;
            MIRIZOAudioEngine.GetInstance().PlaySound("generic_pickup2");
        }

        public override void customDraw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(game.Empty, new Rectangle((int)MinX, (int)MinY, width, height), Color.Red);
        }
    }
}

/*
 * A hairball shot drawn at the scenery scale and turned each frame to face along its velocity.
 * Hitting players, reflection and dying on walls all come from EnemyBullet.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TimeGuy
{
    /// <summary>
    /// A hairball coughed by E_KittyHairball: it arcs under gravity.
    /// </summary>
    public class EB_Hairball : EnemyBullet
    {
        public EB_Hairball()
            : base()
        {
            width = 10 * (int)AmbientEntity.SCALE;
            height = 10 * (int)AmbientEntity.SCALE;
            Weight = 1;
        }

        public override void customUpdate(int elapsedTimeMilliseconds)
        {
            rotation = Vector2ToRadians(Velocity);
            base.customUpdate(elapsedTimeMilliseconds);
        }

        public override void customDraw(SpriteBatch spriteBatch)
        {
            // Origin (5, 5) is the middle of the 10x10 source cell, so the sprite spins about its
            // centre.
            spriteBatch.Draw(ParticleFactory.particleLibrary, Center, new Rectangle(0, 134, 10, 10), Color.OliveDrab, rotation, new Vector2(5, 5), AmbientEntity.SCALE, SpriteEffects.None, 0);
            base.customDraw(spriteBatch);
        }
    }
}

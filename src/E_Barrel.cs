using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TimeGuy
{
    /// <summary>
    /// A barrel thrown by E_KittyBarrel: it falls, hurts on contact, can be shot, and breaks into
    /// an explosion when it lands or dies.
    /// </summary>
    public class E_Barrel : Enemy
    {
        private float rotation = 0;

        public E_Barrel()
            : base()
        {
            collidesWithEntities = false;
            collidesWithTiles = true;

            width = 16 * (int)AmbientEntity.SCALE;
            height = 16 * (int)AmbientEntity.SCALE;
            Weight = 1.5f;

            MAX_HEALTH = 5;
            DAMAGE = 10;
            Knockback = 20;
        }

        public void SetParameters(Vector2 center, Vector2 velocity)
        {
            Center = center;
            Velocity = velocity;
        }

        public override void customUpdate(int elapsedTimeMilliseconds)
        {
            base.customUpdate(elapsedTimeMilliseconds);
            rotation += Velocity.X * 0.02f;
            if (onGround)
            {
                Die();
            }
        }

        protected override void Die()
        {
            if (!Alive)
            {
                return;
            }
            MIRIZOAudioEngine.GetInstance().PlaySound("barrel_break");
            EntityFactory.getInstance().Add(new EB_Explosion()).Center = Center;
            // Breaking on landing is no kill: only a shot barrel counts as one.
            if (onGround)
            {
                Alive = false;
                return;
            }
            base.Die();
        }

        public override void customDraw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(game.CurrentLevel.EntityTexture, drawCenter, new Rectangle(0, 147, 16, 16), Color.SaddleBrown, rotation, new Vector2(8, 8), AmbientEntity.SCALE, SpriteEffects.None, 0);
            base.customDraw(spriteBatch);
        }
    }
}

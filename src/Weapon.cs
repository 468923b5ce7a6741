using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TimeGuy
{
    /// <summary>
    /// A player's weapon. Player fires it when its cooldown is 0 and then waits COOLDOWN ms; a
    /// negative COOLDOWN is semi-automatic (see Player.incrementCooldownTimer). Arms and weapons
    /// have no art, so they are drawn as plain bars along the arm.
    /// </summary>
    public class Weapon
    {
        protected const int ARM_LENGTH = 44;
        protected static readonly Color WEAPON_COLOUR = new Color(64, 64, 64);

        public string Name;
        public int COOLDOWN;

        /// <summary>
        /// The muzzle, from the hand, in the arm's frame (the arm points along -Y).
        /// </summary>
        public Vector2 MUZZLE_POSITION = new Vector2(0, -24);

        protected Game1 game;
        protected string sound;
        protected Color colour = Color.White;

        public Weapon(string name, int cooldown, string sound)
        {
            game = Game1.GetInstance();
            Name = name;
            COOLDOWN = cooldown;
            this.sound = sound;
        }

        /// <summary>
        /// Direction is in screen space and need not be a unit vector. The base fires one shot.
        /// </summary>
        public virtual void Fire(Vector2 muzzle, Vector2 direction, Player owner)
        {
            shoot(muzzle, direction, 24, 4, 16);
            MIRIZOAudioEngine.GetInstance().PlaySound(sound);
        }

        public virtual void SecondaryAction()
        {
        }

        public virtual void DrawBackArm(SpriteBatch spriteBatch, Vector2 center, float rotation, SpriteEffects spriteEffects, Color colour)
        {
            drawArm(spriteBatch, center, rotation, colour);
        }

        public virtual void DrawFrontArm(SpriteBatch spriteBatch, Vector2 center, float rotation, SpriteEffects spriteEffects, Color colour)
        {
            drawArm(spriteBatch, center, rotation, colour);
            drawWeapon(spriteBatch, center, rotation);
        }

        protected void drawArm(SpriteBatch spriteBatch, Vector2 center, float rotation, Color colour)
        {
            spriteBatch.Draw(game.Empty, center, null, colour, rotation, new Vector2(0.5f, 1), new Vector2(12, ARM_LENGTH), SpriteEffects.None, 0);
        }

        /// <summary>
        /// The weapon reaches from the hand to the muzzle.
        /// </summary>
        protected void drawWeapon(SpriteBatch spriteBatch, Vector2 center, float rotation)
        {
            Vector2 hand = center + Vector2.Transform(new Vector2(0, -ARM_LENGTH), Matrix.CreateRotationZ(rotation));
            spriteBatch.Draw(game.Empty, hand, null, WEAPON_COLOUR, rotation, new Vector2(0.5f, 1), new Vector2(14, -MUZZLE_POSITION.Y), SpriteEffects.None, 0);
        }

        protected PlayerBullet shoot(Vector2 muzzle, Vector2 direction, float speed, int damage, int size)
        {
            if (direction != Vector2.Zero) direction.Normalize();
            PlayerBullet bullet = EntityFactory.getInstance().Add(new PlayerBullet());
            bullet.SetParameters(muzzle, direction * speed, damage, size, colour);
            return bullet;
        }

        /// <summary>
        /// The live entities touching the square of the given half-size around a point.
        /// </summary>
        protected static IEnumerable<Entity> touching(Vector2 point, int halfSize)
        {
            Rectangle area = new Rectangle((int)point.X - halfSize, (int)point.Y - halfSize, halfSize * 2, halfSize * 2);
            return EntityFactory.ActiveEntities.Where(e => area.Intersects(new Rectangle((int)e.MinX, (int)e.MinY, e.Width, e.Height)));
        }

        /// <summary>
        /// Damages every enemy, and every destructible block, touching the square of the given
        /// half-size around a point. Continuous damage uses TakeDamage_RemainVulnerable.
        /// </summary>
        protected static void strike(Vector2 point, int halfSize, int damage, bool continuous)
        {
            foreach (Entity e in touching(point, halfSize))
            {
                hit(e, damage, continuous);
            }
        }

        /// <summary>
        /// Damages an enemy or a destructible block; anything else is unharmed.
        /// </summary>
        internal static void hit(Entity e, int damage, bool continuous)
        {
            if (e is Enemy)
            {
                if (continuous)
                {
                    ((Enemy)e).TakeDamage_RemainVulnerable(damage, false);
                }
                else
                {
                    ((Enemy)e).TakeDamage(damage, true);
                }
            }
            else if (e is WorldEntity)
            {
                ((WorldEntity)e).TakeDamage(damage);
            }
        }
    }
}

/*
 * Alternates hands: every other shot leaves from the back hand's weapon instead of the given
 * muzzle through the base single shot, and both arms are drawn holding a weapon.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TimeGuy
{
    /// <summary>
    /// Pistols: fast shots from alternating hands.
    /// </summary>
    public class Weapon_Minigun : Weapon
    {
        private bool backHand = false;

        public Weapon_Minigun()
            : base("PISTOLS", 120, "robot_shoot")
        {
        }

        public override void Fire(Vector2 muzzle, Vector2 direction, Player owner)
        {
            // The flip comes first, so the first shot after construction leaves from the back
            // hand.
            backHand = !backHand;
            if (backHand)
            {
                muzzle = owner.BackHandWeapon;
            }
            base.Fire(muzzle, direction, owner);
        }

        public override void DrawBackArm(SpriteBatch spriteBatch, Vector2 center, float rotation, SpriteEffects spriteEffects, Color colour)
        {
            drawArm(spriteBatch, center, rotation, colour);
            drawWeapon(spriteBatch, center, rotation);
        }
    }
}

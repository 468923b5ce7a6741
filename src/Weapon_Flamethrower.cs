/*
 * Each fire call launches one flame, turned a random whole number of degrees off the aim, that
 * passes through enemies, hurting them every frame, and burns out after 400 ms.
 */
using Microsoft.Xna.Framework;

namespace TimeGuy
{
    /// <summary>
    /// A stream of short flames that burn through enemies every frame.
    /// </summary>
    public class Weapon_Flamethrower : Weapon
    {
        public Weapon_Flamethrower()
            : base("FLAMETHROWER", 60, "wormsFire1")
        {
            colour = Color.OrangeRed;
        }

        public override void Fire(Vector2 muzzle, Vector2 direction, Player owner)
        {
            // Next(-8, 9) excludes 9, so the turn runs from -8 to 8 degrees.
            PlayerBullet flame = shoot(muzzle, Vector2.Transform(direction, Matrix.CreateRotationZ(MathHelper.ToRadians(Game1.RandomNumber.Next(-8, 9)))), 12, 1, 32);
            flame.Continuous = true;
            flame.Life = 400;
            MIRIZOAudioEngine.GetInstance().PlaySound(sound);
        }
    }
}

/*
 * Fires one 24-pixel rocket at speed 14 and damage 12; its ExplosionRadius of 128 makes
 * PlayerBullet detonate it on the first wall, solid block or enemy it touches.
 */
using Microsoft.Xna.Framework;

namespace TimeGuy
{
    /// <summary>
    /// A slow rocket that explodes on impact.
    /// </summary>
    public class Weapon_Rocket : Weapon
    {
        public Weapon_Rocket()
            : base("ROCKET LAUNCHER", 700, "heli_missileShoot")
        {
            MUZZLE_POSITION = new Vector2(0, -40);
        }

        public override void Fire(Vector2 muzzle, Vector2 direction, Player owner)
        {
            shoot(muzzle, direction, 14, 12, 24).ExplosionRadius = 128;
            MIRIZOAudioEngine.GetInstance().PlaySound(sound);
        }
    }
}

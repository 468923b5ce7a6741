/*
 * Fires one shot at speed 14 and damage 5, marked Homing so that PlayerBullet steers it toward the
 * nearest enemy as it updates.
 */
using Microsoft.Xna.Framework;

namespace TimeGuy
{
    /// <summary>
    /// Shots that turn toward the nearest enemy.
    /// </summary>
    public class Weapon_Homing : Weapon
    {
        public Weapon_Homing()
            : base("HOMING", 250, "drone_spawn")
        {
            colour = Color.LawnGreen;
        }

        public override void Fire(Vector2 muzzle, Vector2 direction, Player owner)
        {
            shoot(muzzle, direction, 14, 5, 16).Homing = true;
            MIRIZOAudioEngine.GetInstance().PlaySound(sound);
        }
    }
}

/*
 * Each shot fans six pellets evenly over 30 degrees, each with its own random speed and a 350 ms
 * life.
 */
using Microsoft.Xna.Framework;

namespace TimeGuy
{
    /// <summary>
    /// Semi-automatic: a spread of short-lived pellets.
    /// </summary>
    public class Weapon_Shotgun : Weapon
    {
        private const int PELLETS = 6;
        private const float SPREAD_DEGREES = 30;

        public Weapon_Shotgun()
            : base("SHOTGUN", -600, "robot_shoot3")
        {
        }

        public override void Fire(Vector2 muzzle, Vector2 direction, Player owner)
        {
            for (int i = 0; i < PELLETS; i++)
            {
                // For i from 0 to 5 the angle runs -15, -9, -3, 3, 9, 15 degrees, a step of 30 /
                // 5.
                float angle = MathHelper.ToRadians(-SPREAD_DEGREES / 2 + SPREAD_DEGREES * i / (PELLETS - 1));
                // Next(20, 26) excludes 26, giving speeds from 20 to 25.
                shoot(muzzle, Vector2.Transform(direction, Matrix.CreateRotationZ(angle)), Game1.RandomNumber.Next(20, 26), 3, 12).Life = 350;
            }
            MIRIZOAudioEngine.GetInstance().PlaySound(sound);
        }
    }
}

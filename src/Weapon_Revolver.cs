using Microsoft.Xna.Framework;

namespace TimeGuy
{
    /// <summary>
    /// Semi-automatic: each shot instantly hits the nearest thing along the aim (a Ray).
    /// </summary>
    public class Weapon_Revolver : Weapon
    {
        private const int DAMAGE = 10;

        private Ray ray = new Ray();

        public Weapon_Revolver()
            : base("REVOLVER", -400, "robot_shoot2")
        {
        }

        public override void Fire(Vector2 muzzle, Vector2 direction, Player owner)
        {
            hit(ray.FindNearestCollision(muzzle, direction), DAMAGE, false);
            Weapon_Laser.DrawBeam(muzzle, direction, ray.Length, Color.LightYellow, 4);
            MIRIZOAudioEngine.GetInstance().PlaySound(sound);
        }
    }
}

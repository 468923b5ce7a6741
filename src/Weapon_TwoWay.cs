using Microsoft.Xna.Framework;

namespace TimeGuy
{
    /// <summary>
    /// Fires forward and, from the other end of the weapon, backward.
    /// </summary>
    public class Weapon_TwoWay : Weapon
    {
        public Weapon_TwoWay()
            : base("TWO-WAY", 150, "heli_miniFire")
        {
        }

        public override void Fire(Vector2 muzzle, Vector2 direction, Player owner)
        {
            shoot(muzzle, direction, 24, 4, 16);
            shoot(owner.FrontHandWeapon180, -direction, 24, 4, 16);
            MIRIZOAudioEngine.GetInstance().PlaySound(sound);
        }
    }
}

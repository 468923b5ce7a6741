using Microsoft.Xna.Framework;

namespace TimeGuy
{
    /// <summary>
    /// A shot that grows in size and damage with the style rank.
    /// </summary>
    public class Weapon_White : Weapon
    {
        public Weapon_White()
            : base("WHITE", 300, "mirrorLaser1")
        {
        }

        public override void Fire(Vector2 muzzle, Vector2 direction, Player owner)
        {
            int rank = IJCHUDEngine.GetInstance().StyleRank_WhiteBulletOnly;
            shoot(muzzle, direction, 20, 3 * rank, 10 * rank);
            MIRIZOAudioEngine.GetInstance().PlaySound(sound);
        }
    }
}

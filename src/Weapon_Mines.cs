/*
 * Thrown mines fall, stick where they land and hurt nothing until the secondary action detonates
 * every mine thrown since the last detonation, each hurting enemies and destructible blocks within
 * about 128 pixels for 20.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace TimeGuy
{
    /// <summary>
    /// Remote mines: thrown, they stick where they land; the secondary action sets them all off.
    /// </summary>
    public class Weapon_Mines : Weapon
    {
        /// <summary>
        /// Detonate returns at once for a mine that is no longer alive, so detonating the whole
        /// list is harmless.
        /// </summary>
        private List<PlayerBullet> mines = new List<PlayerBullet>();

        public Weapon_Mines()
            : base("REMOTE MINES", -500, "bug_shoot")
        {
            colour = Color.Red;
        }

        public override void Fire(Vector2 muzzle, Vector2 direction, Player owner)
        {
            PlayerBullet mine = shoot(muzzle, direction, 14, 20, 16);
            mine.ExplosionRadius = 128;
            mine.MakeMine();
            mines.Add(mine);
            MIRIZOAudioEngine.GetInstance().PlaySound(sound);
        }

        public override void SecondaryAction()
        {
            foreach (PlayerBullet mine in mines)
            {
                mine.Detonate();
            }
            mines.Clear();
        }
    }
}

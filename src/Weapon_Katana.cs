/*
 * Each slash damages enemies and destructible blocks in a square around a point REACH ahead of the
 * player, sends reflectable enemy shots there back along the aim, and shows a pale flash; the
 * negative COOLDOWN makes it semi-automatic.
 */
using Microsoft.Xna.Framework;

namespace TimeGuy
{
    /// <summary>
    /// A close slash in front of the player that also sends reflectable enemy shots back.
    /// </summary>
    public class Weapon_Katana : Weapon
    {
        private const int DAMAGE = 12;
        private const int REACH = 80;
        private const float REFLECT_SPEED = 16;

        public Weapon_Katana()
            : base("KATANA", -350, "mantis_whoosh")
        {
            MUZZLE_POSITION = new Vector2(0, -56);
        }

        public override void Fire(Vector2 muzzle, Vector2 direction, Player owner)
        {
            // A zero direction stays zero, so the slash then centres on the player himself.
            if (direction != Vector2.Zero) direction.Normalize();
            Vector2 point = owner.Center + direction * REACH;
            strike(point, REACH, DAMAGE, false);

            // This is the same 160-pixel square that strike used; shots found in it go back at
            // speed 16 along the normalised aim.
            foreach (Entity e in touching(point, REACH))
            {
                EnemyBullet shot = e as EnemyBullet;
                if (shot != null && shot.reflectable && !shot.Reflected)
                {
                    shot.Reflect(direction * REFLECT_SPEED);
                }
            }
            ParticleFactory.getInstance().MakeGenericParticle(point, Vector2.Zero, game.Empty, new Rectangle(0, 0, 1, 1), REACH * 2, 1, 160, 20, Entity.Vector2ToRadians(direction), 0, new Vector2(0.5f), 1, 0, true, 0, Color.LightSteelBlue);
            MIRIZOAudioEngine.GetInstance().PlaySound(sound);
        }
    }
}

/*
 * Fires a hitscan beam: Fire damages each entity the Ray returns along the aim, then DrawBeam
 * marks the path with particles, and the revolver reuses DrawBeam for its own shot.
 */
using Microsoft.Xna.Framework;

namespace TimeGuy
{
    /// <summary>
    /// A beam through every enemy before the first wall (a Ray).
    /// </summary>
    public class Weapon_Laser : Weapon
    {
        private const int DAMAGE = 8;

        private Ray ray = new Ray();

        public Weapon_Laser()
            : base("LASER", 500, "laserFire1")
        {
        }

        public override void Fire(Vector2 muzzle, Vector2 direction, Player owner)
        {
            foreach (Entity e in ray.FindAllCollisions(muzzle, direction))
            {
                // A single non-continuous hit per entity; anything that is neither an enemy nor a
                // block takes no damage.
                hit(e, DAMAGE, false);
            }
            DrawBeam(muzzle, direction, ray.Length, Color.Cyan, 8);
            MIRIZOAudioEngine.GetInstance().PlaySound(sound);
        }

        /// <summary>
        /// A line of fading particles from the muzzle, length long.
        /// </summary>
        public static void DrawBeam(Vector2 muzzle, Vector2 direction, float length, Color colour, float thickness)
        {
            // A zero direction is left as is, so every particle stacks at the muzzle.
            if (direction != Vector2.Zero) direction.Normalize();
            // Particles are thickness*2 wide and placed thickness*2 apart, so they touch end to
            // end: length 100 and thickness 8 gives steps 0 to 96, seven particles.
            for (float step = 0; step < length; step += thickness * 2)
            {
                ParticleFactory.getInstance().MakeGenericParticle(muzzle + direction * step, Vector2.Zero, Game1.GetInstance().Empty, new Rectangle(0, 0, 1, 1), thickness * 2, 1, 255, 25, 0, 0, new Vector2(0.5f), 1, 0, true, 0, colour);
            }
        }
    }
}

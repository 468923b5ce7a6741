using Microsoft.Xna.Framework;

namespace TimeGuy
{
    /// <summary>
    /// Saws whatever is just in front of the player, every few frames.
    /// </summary>
    public class Weapon_Chainsaw : Weapon
    {
        private const int REACH = 56;

        public Weapon_Chainsaw()
            : base("CHAINSAW", 50, "sBotRev")
        {
            MUZZLE_POSITION = new Vector2(0, -48);
        }

        public override void Fire(Vector2 muzzle, Vector2 direction, Player owner)
        {
            if (direction != Vector2.Zero) direction.Normalize();
            strike(owner.Center + direction * REACH, REACH, 2, true);
            MIRIZOAudioEngine.GetInstance().PlaySound(sound);
        }
    }
}

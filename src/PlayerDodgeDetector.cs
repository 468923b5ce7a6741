using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace TimeGuy
{
    /// <summary>
    /// A wide box around the dodging player: each enemy shot that passes through it during a dodge
    /// counts once as a dodged bullet.
    /// </summary>
    public class PlayerDodgeDetector : Entity
    {
        private List<Entity> dodged = new List<Entity>();

        public PlayerDodgeDetector()
            : base()
        {
            width = 240;
            height = 240;
            Weight = 0;
            collidesWithTiles = false;
            collidesWithEntities = false;
        }

        public override void customUpdate(int elapsedTimeMilliseconds)
        {
            if (!Game1.Player.InDodge)
            {
                dodged.Clear();
                return;
            }

            Center = Game1.Player.Center;
            foreach (Entity e in EntityFactory.ActiveEntities)
            {
                if (e is EnemyBullet && !dodged.Contains(e) && checkForCollisions(e) != Vector2.Zero)
                {
                    dodged.Add(e);
                    IJCHUDEngine.GetInstance().DodgedBullet();
                }
            }
        }
    }
}

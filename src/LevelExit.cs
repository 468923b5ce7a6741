/*
 * Defines an invisible level-exit marker: an entity that neither collides, updates nor draws, and
 * only holds a rectangle and the index of the next level, both set by SetParameters.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace TimeGuy
{
    public class LevelExit : Entity
    {
        private int nextLevel = 0;

        public LevelExit()
        {
            width = 64; height = 64;
            Weight = 0;
            collidesWithEntities = false; collidesWithTiles = false;
            ignoreAllCollisions = true;
        }
        public int NextLevel { get { return nextLevel; } }
        /// <summary>
        /// Copies the rectangle's size into width and height, then teleports the entity to the
        /// rectangle's X,Y corner.
        /// </summary>
        public void SetParameters(Rectangle dimensions, int nextLevel)
        {
            this.nextLevel = nextLevel;
            width = dimensions.Width; height = dimensions.Height;
            Teleport(new Vector2(dimensions.X, dimensions.Y));
        }

        public override void customUpdate(int elapsedTimeMilliseconds)
        {
        }

        public override void customDraw(SpriteBatch spriteBatch)
        {

        }
    }
}

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace TimeGuy
{
    /*
     * This entity is used for calculatingthe ray class to find collisions with the wall
     */
    public class TileEntity : Entity
    {
        public TileEntity()
        {
            // TileSize is cast to int, so any fractional part of the tile size is dropped from the
            // box.
            width = (int)Game1.TileSize;
            height = (int)Game1.TileSize;
        }
        public override void customUpdate(int elapsedTimeMilliseconds)
        {

        }

        public override void customDraw(SpriteBatch spriteBatch)
        {

        }
    }
}

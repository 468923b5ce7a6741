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
            width = Game1.TileSize;
            height = Game1.TileSize;
        }
        public override void customUpdate(int elapsedTimeMilliseconds)
        {

        }

        public override void customDraw(SpriteBatch spriteBatch)
        {

        }
    }
}

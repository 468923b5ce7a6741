using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TimeGuy
{
    /// <summary>
    /// A level read from a plain text map under Content/Levels: one character a 64-pixel tile.
    /// '.' is empty and 1..7 are the Grid_States codes. Letters stand on an empty tile: P the
    /// player's start, N, B and H the kitties (normal, barrel, hairball), C a camera zone, X the
    /// exit, + a health pickup, W a destructible block.
    /// </summary>
    public class Level
    {
        public enum GRID_ID_TYPE { GRID_ID_WALL = 1 }

        private const int CAMERA_ZONE_WIDTH = 8;
        private const int CAMERA_ZONE_HEIGHT = 6;
        private static readonly Color TILE_COLOUR = new Color(96, 96, 112);

        protected Game1 game;

        public int[,] Grid_Collision;
        public Texture2D EntityTexture;
        public string Music;
        public Vector2 startVector;
        public bool FirstTimeInLevel = false;

        /// <summary>
        /// The story mission, 0..6; -1 outside the story.
        /// </summary>
        public int LevelNumber;

        private List<string> map = new List<string>();

        public Level()
            : this(-1, null, "mission")
        {
        }

        protected Level(int levelNumber, string music, string mapName)
        {
            game = Game1.GetInstance();
            LevelNumber = levelNumber;
            Music = music;
            EntityTexture = game.LevelContent.Load<Texture2D>("Sprites/Level/entities");

            using (StreamReader reader = new StreamReader(TitleContainer.OpenStream("Content/Levels/" + mapName + ".txt")))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.Trim().Length > 0)
                    {
                        map.Add(line);
                    }
                }
            }

            Grid_Collision = new int[map.Count, map[0].Length];
            for (int i = 0; i < map.Count; i++)
            {
                for (int j = 0; j < map[i].Length; j++)
                {
                    char code = map[i][j];
                    if (code >= '1' && code <= '7')
                    {
                        Grid_Collision[i, j] = code - '0';
                    }
                    else if (code == 'P')
                    {
                        startVector = onTile(Game1.Player, i, j);
                    }
                }
            }
        }

        /// <summary>
        /// Plays the story mission of that number.
        /// </summary>
        public static void Play(int levelNumber)
        {
            Game1 game = Game1.GetInstance();
            switch (levelNumber)
            {
                case 0: game.PlayLevel<Level_Rooftop>(false); break;
                case 1: game.PlayLevel<Level_Lava>(false); break;
                case 2: game.PlayLevel<Level_Robot>(false); break;
                case 3: game.PlayLevel<Level_Train>(false); break;
                case 4: game.PlayLevel<Level_Lab>(false); break;
                case 5: game.PlayLevel<Level_Organic>(false); break;
                case 6: game.PlayLevel<Level_Final>(false); break;
            }
        }

        /// <summary>
        /// Clears the entities and places the map's anew; run each time the level is (re)started.
        /// </summary>
        public virtual void Reset()
        {
            EntityFactory.getInstance().Clear();
            for (int i = 0; i < map.Count; i++)
            {
                for (int j = 0; j < map[i].Length; j++)
                {
                    spawn(map[i][j], i, j);
                }
            }
        }

        protected virtual void spawn(char code, int i, int j)
        {
            EntityFactory factory = EntityFactory.getInstance();
            int size = Game1.TileSize;
            switch (code)
            {
                case 'N':
                    standOnTile(factory.Add(new E_KittyNormal()), i, j);
                    break;
                case 'B':
                    standOnTile(factory.Add(new E_KittyBarrel()), i, j);
                    break;
                case 'H':
                    standOnTile(factory.Add(new E_KittyHairball()), i, j);
                    break;
                case '+':
                    standOnTile(factory.Add(new Health()), i, j);
                    break;
                case 'W':
                    WorldEntity block = factory.Add(new WorldEntity());
                    block.Destructible = true;
                    standOnTile(block, i, j);
                    break;
                case 'C':
                    Rectangle zone = new Rectangle(j * size, i * size, CAMERA_ZONE_WIDTH * size, CAMERA_ZONE_HEIGHT * size);
                    factory.Add(new CameraZone()).SetParameters(zone, new Vector2(zone.Center.X, zone.Center.Y), 0.8f, 0.05f, 0.05f);
                    break;
                case 'X':
                    factory.Add(new LevelExit()).SetParameters(new Rectangle(j * size, (i - 1) * size, size, size * 2), LevelNumber + 1);
                    break;
            }
        }

        /// <summary>
        /// Puts the entity's feet on the bottom of tile (i, j), centred on it.
        /// </summary>
        protected void standOnTile(Entity entity, int i, int j)
        {
            entity.Teleport(onTile(entity, i, j));
        }

        /// <summary>
        /// The position (top-left) that stands the entity on tile (i, j).
        /// </summary>
        private static Vector2 onTile(Entity entity, int i, int j)
        {
            return new Vector2(j * Game1.TileSize + (Game1.TileSize - entity.Width) / 2, (i + 1) * Game1.TileSize - entity.Height - 1);
        }

        /// <summary>
        /// Tiles are plain filled rectangles (there is no tile art); a slope is drawn as eight
        /// columns following its surface. Only the tiles inside the camera view are drawn.
        /// </summary>
        public void customDraw(SpriteBatch spriteBatch)
        {
            Rectangle view = Game1.Camera.ViewArea;
            int size = Game1.TileSize;
            int minJ = MathHelper.Clamp(view.Left / size, 0, Grid_Collision.GetLength(1) - 1);
            int maxJ = MathHelper.Clamp(view.Right / size, 0, Grid_Collision.GetLength(1) - 1);
            int minI = MathHelper.Clamp(view.Top / size, 0, Grid_Collision.GetLength(0) - 1);
            int maxI = MathHelper.Clamp(view.Bottom / size, 0, Grid_Collision.GetLength(0) - 1);

            for (int i = minI; i <= maxI; i++)
            {
                for (int j = minJ; j <= maxJ; j++)
                {
                    int tile = Grid_Collision[i, j];
                    if (tile == (int)Grid_States.FULL_WALL)
                    {
                        spriteBatch.Draw(game.Empty, new Rectangle(j * size, i * size, size, size), TILE_COLOUR);
                    }
                    else if (tile > 1)
                    {
                        for (int k = 0; k < 8; k++)
                        {
                            int surface = (int)(surfaceHeight(tile, (k + 0.5f) / 8) * size);
                            spriteBatch.Draw(game.Empty, new Rectangle(j * size + k * size / 8, (i + 1) * size - surface, size / 8, surface), TILE_COLOUR);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Height of a slope's surface, 0..1 of a tile, at x (0..1) across it.
        /// </summary>
        private static float surfaceHeight(int tile, float x)
        {
            switch ((Grid_States)tile)
            {
                case Grid_States.SLOPE_0_45_DOWN: return x;
                case Grid_States.SLOPE_0_45_UP: return 1 - x;
                case Grid_States.SLOPE_22_5_DOWN: return x / 2;
                case Grid_States.SLOPE_22_5_DOWN_B: return 0.5f + x / 2;
                case Grid_States.SLOPE_22_5_UP: return 1 - x / 2;
                case Grid_States.SLOPE_22_5_UP_B: return 0.5f - x / 2;
            }
            return 0;
        }
    }
}

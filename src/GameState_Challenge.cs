/*
 * Challenge setup menu with six rows: arena, three opponent slots, START and BACK. Up and down
 * pick a row. Left and right either change the arena, held between 1 and the arena count, or cycle
 * the chosen slot's opponent through Level_Challenge.BOSS_NAMES with wrap-around. START hands the
 * choices to Game1.PlayChallenge. The choices stay in the singleton between visits, since Reset
 * only clears menuItem.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TimeGuy
{
    /// <summary>
    /// Choose an arena (1..7) and three opponents, then play them (Game1.PlayChallenge).
    /// </summary>
    public class GameState_Challenge : GameState
    {
        private static readonly string[] ARENAS = { "ROOFTOP", "LAVA", "ROBOT", "TRAIN", "LAB", "ORGANIC", "FINAL" };

        private static GameState_Challenge instance;

        /// <summary>
        /// A one-based arena number; mainDraw reads ARENAS[arena - 1].
        /// </summary>
        private int arena = 1;
        private int[] bosses = { 0, 1, 2 };

        private GameState_Challenge(Game1 game)
            : base(game)
        {
            menuMusic = "m_menu";
        }

        public static GameState_Challenge GetInstance()
        {
            if (instance == null)
            {
                instance = new GameState_Challenge(Game1.GetInstance());
            }
            return instance;
        }

        protected override void mainUpdate(GameTime gameTime)
        {
            moveSelection(6);

            // Left wins if both left and right are pressed in the same frame.
            int change = MenuLeft ? -1 : MenuRight ? 1 : 0;
            if (change != 0 && menuItem == 0)
            {
                arena = MathHelper.Clamp(arena + change, 1, ARENAS.Length);
                MIRIZOAudioEngine.GetInstance().PlaySound("menuMove2");
            }
            else if (change != 0 && menuItem <= 3)
            {
                int count = Level_Challenge.BOSS_NAMES.Length;
                // Adding count before the modulo keeps the index non-negative. If there are 5
                // names, index 0 with left gives (0 - 1 + 5) % 5 = 4.
                bosses[menuItem - 1] = (bosses[menuItem - 1] + change + count) % count;
                MIRIZOAudioEngine.GetInstance().PlaySound("menuMove2");
            }

            if (MenuOK && menuItem == 4)
            {
                MIRIZOAudioEngine.GetInstance().PlaySound("menuOK");
                game.PlayChallenge(bosses[0], bosses[1], bosses[2], arena);
            }
            else if (MenuOK && menuItem == 5 || MenuBack)
            {
                game.ChangeGameState(GameState_MainMenu.GetInstance());
            }
        }

        protected override void mainDraw(SpriteBatch spriteBatch)
        {
            string[] items =
            {
                "ARENA  < " + arena + " " + ARENAS[arena - 1] + " >",
                "OPPONENT 1  < " + Level_Challenge.BOSS_NAMES[bosses[0]] + " >",
                "OPPONENT 2  < " + Level_Challenge.BOSS_NAMES[bosses[1]] + " >",
                "OPPONENT 3  < " + Level_Challenge.BOSS_NAMES[bosses[2]] + " >",
                "START",
                "BACK",
            };
            drawMenu(spriteBatch, "CHALLENGE", items);
        }
    }
}

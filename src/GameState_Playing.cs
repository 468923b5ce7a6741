/*
 * Runs a level frame by frame over shared singletons: Game1.Player, Game1.Camera, the entity and
 * particle factories and the HUD engine. Reset must run before play so the level's entities are
 * spawned and the players placed. Each update first shows the level intro once, then lets a second
 * pad join, steps the players on real time and the world on scaled time, steers the camera, and
 * finally checks for the end of the level, handing off to another state or mini state. Drawing
 * takes two passes: the world through the camera, then the HUD in screen space.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace TimeGuy
{
    /// <summary>
    /// Runs Game1's CurrentLevel: the players, the entities, the particles, the camera and the
    /// HUD. A second pad pressing Start brings in PLAYER_TWO.
    /// </summary>
    public class GameState_Playing : GameState
    {
        private static GameState_Playing instance;

        /// <summary>
        /// Null until a second pad joins; nothing in this class sets it back to null.
        /// </summary>
        public Player PLAYER_TWO = null;
        public PlayerIndex ControllingPlayerTWO = PlayerIndex.Two;
        private GamePadState gpsTWO, pgpsTWO;

        private GameState_Playing(Game1 game)
            : base(game)
        {
        }

        public static GameState_Playing GetInstance()
        {
            if (instance == null)
            {
                instance = new GameState_Playing(Game1.GetInstance());
            }
            return instance;
        }

        /// <summary>
        /// Starts (or restarts) the current level: its entities placed anew, the players at the
        /// start, the level's music.
        /// </summary>
        public override void Reset()
        {
            // Taken from the level on each Reset because this one instance serves every level.
            menuMusic = game.CurrentLevel.Music;
            base.Reset();

            ParticleFactory.getInstance().Clear();
            game.CurrentLevel.Reset();
            Game1.Player.Reset();
            if (PLAYER_TWO != null)
            {
                PLAYER_TWO.Reset();
            }
            // The camera snaps to player one rather than drifting there from wherever it last was.
            Game1.Camera.Position = Game1.Player.Center;
        }

        protected override void mainUpdate(GameTime gameTime)
        {
            if (game.CurrentLevel.FirstTimeInLevel)
            {
                // Cleared first so the intro shows once; the return skips all simulation on that
                // frame.
                game.CurrentLevel.FirstTimeInLevel = false;
                SetMiniState(MiniGameState_LevelIntro.GetInstance());
                MiniGameState_LevelIntro.GetInstance().AddLinesForLevel(game.CurrentLevel.LevelNumber);
                return;
            }

            if (PLAYER_TWO == null)
            {
                lookForPlayerTwo();
            }

            // Milliseconds of this frame; at 16 ms and a TimeSpeed of 0.5 the entities below
            // advance by 8, the int cast dropping any fraction.
            int elapsed = gameTime.ElapsedGameTime.Milliseconds;
            Game1.Player.customUpdate(elapsed);
            if (PLAYER_TWO != null)
            {
                // The previous state is kept before polling so customUpdate can compare the two
                // for fresh presses.
                pgpsTWO = gpsTWO;
                gpsTWO = GamePad.GetState(ControllingPlayerTWO, GamePadDeadZone.Circular);
                PLAYER_TWO.customUpdate(elapsed, gpsTWO, pgpsTWO);
            }

            // The world's timers run at the global time speed; the player keeps its own.
            EntityFactory.getInstance().customUpdate((int)(elapsed * Game1.TimeSpeed));
            ParticleFactory.getInstance().customUpdate();

            Vector2 target = Game1.Player.Center;
            if (PLAYER_TWO != null)
            {
                // With two players the camera aims at their midpoint: centres (100, 200) and (300,
                // 400) give (200, 300).
                target = (target + PLAYER_TWO.Center) / 2;
            }
            Game1.Camera.customUpdate(target);
            IJCHUDEngine.GetInstance().customUpdate(gameTime);

            checkLevelEnd();
        }

        /// <summary>
        /// A pad other than player one's that presses Start joins as player two.
        /// </summary>
        private void lookForPlayerTwo()
        {
            // Pads are tried in index order, skipping player one's; the first connected one
            // holding Start joins.
            for (PlayerIndex index = PlayerIndex.One; index <= PlayerIndex.Four; index++)
            {
                if (index == Game1.ControllingPlayer)
                {
                    continue;
                }
                GamePadState state = GamePad.GetState(index);
                if (state.IsConnected && state.Buttons.Start == ButtonState.Pressed)
                {
                    ControllingPlayerTWO = index;
                    // Seeding gpsTWO with the join state means the first update sees Start as
                    // already held, so the press that joined is not read again as a fresh Start.
                    gpsTWO = state;
                    PLAYER_TWO = new Player();
                    PLAYER_TWO.COOP_ONLY_THIS_IS_PLAYER_TWO();
                    PLAYER_TWO.Reset();
                    Game1.SECOND_PLAYER_JOINED = true;
                    return;
                }
            }
        }

        private void checkLevelEnd()
        {
            // A challenge level ends only through its Cleared flag and saves before returning to
            // the challenge list; its exits are never checked.
            Level_Challenge challenge = game.CurrentLevel as Level_Challenge;
            if (challenge != null)
            {
                if (challenge.Cleared)
                {
                    MIRIZOSaveGameEngine.GetInstance().Save();
                    game.ChangeGameState(GameState_Challenge.GetInstance());
                }
                return;
            }

            foreach (Entity e in EntityFactory.ActiveEntities)
            {
                LevelExit exit = e as LevelExit;
                // Only player one is tested, with strict overlaps on all four sides, so merely
                // touching an exit's edge does not count.
                if (exit != null && Game1.Player.MaxY > exit.MinY && Game1.Player.MinY < exit.MaxY && Game1.Player.MaxX > exit.MinX && Game1.Player.MinX < exit.MaxX)
                {
                    exit.Alive = false;
                    // Arcade hands the exit's next level to the arcade state; other modes show the
                    // level-clear mini state over this one.
                    if (Game1.GameType == GameType.Arcade)
                    {
                        GameState_Arcade.GetInstance().ClearedLevel(exit.NextLevel);
                    }
                    else
                    {
                        SetMiniState(MiniGameState_LevelClear.GetInstance());
                    }
                    return;
                }
            }
        }

        protected override void mainDraw(SpriteBatch spriteBatch)
        {
            // World pass: the camera transform applies before the resolution scaling.
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied, SamplerState.PointClamp, DepthStencilState.Default, RasterizerState.CullNone, null, Game1.Camera.Transform * ResolutionHelper.getTransformationMatrix());
            // A solid backdrop fills just the visible area; later draws land on top in order:
            // tiles, entities, player two, player one, then particles.
            spriteBatch.Draw(game.Empty, Game1.Camera.ViewArea, new Color(24, 24, 40));
            game.CurrentLevel.customDraw(spriteBatch);
            EntityFactory.getInstance().customDraw(spriteBatch);
            if (PLAYER_TWO != null)
            {
                PLAYER_TWO.customDraw(spriteBatch);
            }
            Game1.Player.customDraw(spriteBatch);
            ParticleFactory.getInstance().customDraw(spriteBatch);
            spriteBatch.End();

            // HUD pass without the camera transform, so it stays fixed on screen.
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied, SamplerState.PointClamp, DepthStencilState.Default, RasterizerState.CullNone, null, ResolutionHelper.getTransformationMatrix());
            IJCHUDEngine.GetInstance().customDraw(spriteBatch);
            spriteBatch.End();
        }
    }
}

using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using TimeGuy;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TimeGuy.Tests
{
    /// <summary>
    /// One real Game1 for all tests, started under the X display of DISPLAY and run on a thread
    /// of its own (its OpenGL context belongs to that thread). Saves go to a temporary folder.
    /// </summary>
    public class GameFixture : IDisposable
    {
        public static readonly string SaveDir = Path.Combine(Path.GetTempPath(), "timeguy-tests-" + Guid.NewGuid().ToString("N"));

        private readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
        private readonly Thread thread;
        public Game1 Game;
        public GameState StartState;

        public GameFixture()
        {
            Environment.SetEnvironmentVariable("TIMEGUY_SAVE_DIR", SaveDir);
            thread = new Thread(() =>
            {
                foreach (Action action in work.GetConsumingEnumerable())
                {
                    action();
                }
            });
            thread.Start();
            Run(() =>
            {
                Game = new Game1();
                Game.RunOneFrame();
                StartState = Game.CurrentState;
                Mouse.SetPosition(0, 0);
            });
        }

        /// <summary>
        /// Runs the action on the game's thread and waits for it.
        /// </summary>
        public void Run(Action action)
        {
            Exception failure = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                work.Add(() =>
                {
                    try { action(); }
                    catch (Exception e) { failure = e; }
                    done.Set();
                });
                done.Wait();
            }
            if (failure != null)
            {
                throw new Exception("on the game thread", failure);
            }
        }

        public void Dispose()
        {
            Run(() => Game.Dispose());
            work.CompleteAdding();
            thread.Join();
        }
    }

    [CollectionDefinition("Game")]
    public class GameCollection : ICollectionFixture<GameFixture>
    {
    }

    /// <summary>
    /// Drives the game as a player would: input goes into Game1's input states and the current
    /// state updates; frames run Game1's own Update and Draw (fades included).
    /// </summary>
    [Collection("Game")]
    public abstract class GameTest
    {
        protected static readonly GameTime FRAME = new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(16));

        protected readonly GameFixture fixture;
        protected Game1 game;

        protected GameTest(GameFixture fixture)
        {
            this.fixture = fixture;
            game = fixture.Game;
        }

        protected void Run(Action action)
        {
            fixture.Run(action);
        }

        /// <summary>
        /// Runs real frames until the fade has finished.
        /// </summary>
        protected void Settle()
        {
            game.RunOneFrame();
            for (int i = 0; i < 200 && game.FadeAlpha != 0; i++)
            {
                game.RunOneFrame();
            }
        }

        /// <summary>
        /// One update of the current state with the keys newly pressed.
        /// </summary>
        protected void Press(params Keys[] keys)
        {
            Game1.pkbs = new KeyboardState();
            Game1.kbs = new KeyboardState(keys);
            Update();
            Game1.pkbs = Game1.kbs;
            Game1.kbs = new KeyboardState();
        }

        protected void Update()
        {
            game.CurrentState.CustomUpdate(FRAME);
        }

        /// <summary>
        /// Updates with the keys held down.
        /// </summary>
        protected void Hold(int frames, params Keys[] keys)
        {
            for (int i = 0; i < frames; i++)
            {
                Game1.kbs = new KeyboardState(keys);
                Update();
                Game1.pkbs = Game1.kbs;
            }
            Game1.kbs = new KeyboardState();
        }

        /// <summary>
        /// Plays story mission 1 on Normal, as LevelSelect and DifficultySelect do, and closes the
        /// intro it opens.
        /// </summary>
        protected void StartMission()
        {
            Game1.DifficultyLevel = DifficultyLevel.Normal;
            Game1.GameType = GameType.Story;
            Level.Play(0);
            Settle();
            Update();
            Assert.IsType<MiniGameState_LevelIntro>(game.CurrentState.CurrentMiniState);
            game.CurrentState.SetMiniState(null);
        }

        /// <summary>
        /// Puts the pointer on the back-buffer point and runs a frame, so Game1 reads it. Without a
        /// window manager the window may not sit where SDL thinks it does, so the pointer is moved
        /// by what reads back.
        /// </summary>
        protected void PointAt(Vector2 point)
        {
            Mouse.SetPosition((int)point.X, (int)point.Y);
            Point read = Mouse.GetState().Position;
            Mouse.SetPosition((int)(2 * point.X) - read.X, (int)(2 * point.Y) - read.Y);
            game.RunOneFrame();
        }

        /// <summary>
        /// Updates until the condition holds, at most the given number of frames.
        /// </summary>
        protected bool UpdateUntil(Func<bool> condition, int frames)
        {
            for (int i = 0; i < frames && !condition(); i++)
            {
                Update();
            }
            return condition();
        }

        /// <summary>
        /// Goes to the state through Game1's own change and fade.
        /// </summary>
        protected void GoTo(GameState state)
        {
            game.ChangeGameState(state);
            Settle();
        }
    }
}

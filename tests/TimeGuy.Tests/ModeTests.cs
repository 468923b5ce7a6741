/*
 * Drives the challenge and arcade modes through the shared test game from GameTest. Each test runs
 * its steps inside Run, jumps to a state with GoTo, feeds keys with Press and steps frames with
 * Update, Hold and Settle, then checks the resulting state, level, entities and save data.
 * Game1.CurrentData and the other Game1 members are static, so any test that changes progress
 * starts from a fresh SaveGameData and puts a fresh one back at the end. That keeps scores and
 * clears from leaking into later tests.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework.Input;
using TimeGuy;
using Xunit;

namespace TimeGuy.Tests
{
    public class ModeTests : GameTest
    {
        public ModeTests(GameFixture fixture) : base(fixture) { }

        [Fact]
        public void TheChallengeMenuPlaysTheChosenArenaAndOpponentsUntilTheyAreBeaten()
        {
            Run(() =>
            {
                Game1.CurrentData = new SaveGameData();
                // The key sequence depends on the challenge menu's layout. The assertions below
                // fix what it selects: the lava arena, with a barrel kitty, a normal kitty and a
                // hairball kitty in that boss order.
                GoTo(GameState_Challenge.GetInstance());
                Press(Keys.Right);
                Press(Keys.Down);
                Press(Keys.Right);
                Press(Keys.Down);
                Press(Keys.Left);
                Press(Keys.Down);
                Press(Keys.Down);
                Press(Keys.Enter);
                Settle();

                Assert.IsType<GameState_Playing>(game.CurrentState);
                Assert.Equal(GameType.Challenge, Game1.GameType);
                Level_Challenge arena = Assert.IsType<Level_Challenge_Lava>(game.CurrentLevel);
                Assert.IsType<E_KittyBarrel>(arena.Bosses[0]);
                Assert.IsType<E_KittyNormal>(arena.Bosses[1]);
                Assert.IsType<E_KittyHairball>(arena.Bosses[2]);
                // Thrown barrels are left out of the count, so only the three bosses are counted
                // even if a barrel is already in flight.
                Assert.Equal(3, EntityFactory.ActiveEntities.Count(e => e is Enemy && !(e is E_Barrel)));

                // Two of the three bosses down must not end the match: FadeAlpha is still 0 after
                // the update, so no transition has begun.
                arena.Bosses[0].TakeDamage_RemainVulnerable(100, false);
                arena.Bosses[1].TakeDamage_RemainVulnerable(100, false);
                Update();
                Assert.Equal(0, game.FadeAlpha);
                // The last boss down starts the return to the challenge menu, and Settle lets that
                // return finish.
                arena.Bosses[2].TakeDamage_RemainVulnerable(100, false);
                Update();
                Settle();
                Assert.IsType<GameState_Challenge>(game.CurrentState);
            });
        }

        [Theory]
        [InlineData(1, typeof(Level_Challenge_Rooftop))]
        [InlineData(2, typeof(Level_Challenge_Lava))]
        [InlineData(3, typeof(Level_Challenge_Robot))]
        [InlineData(4, typeof(Level_Challenge_Train))]
        [InlineData(5, typeof(Level_Challenge_Lab))]
        [InlineData(6, typeof(Level_Challenge_Organic))]
        [InlineData(7, typeof(Level_Challenge_Final))]
        [InlineData(-1, typeof(Level_Challenge_Debug))]
        [InlineData(0, typeof(Level_Challenge))]
        public void EachArenaNumberBuildsItsArenaWithTheThreeOpponents(int arena, Type level)
        {
            Run(() =>
            {
                // The first three arguments choose the opponents in order; per the assertion, 2
                // gives a hairball kitty and 0 a normal kitty. Arena 0 builds the base
                // Level_Challenge and -1 the debug arena.
                game.PlayChallenge(2, 2, 0, arena);
                Settle();
                Assert.IsType(level, game.CurrentLevel);
                Assert.Equal(new[] { typeof(E_KittyHairball), typeof(E_KittyHairball), typeof(E_KittyNormal) }, ((Level_Challenge)game.CurrentLevel).Bosses.Select(b => b.GetType()));
            });
        }

        [Fact]
        public void AnArcadeRunAddsEachMissionsMoneyAndEndsOnArcadeClearWithTheHighScore()
        {
            Run(() =>
            {
                Game1.CurrentData = new SaveGameData();
                GoTo(GameState_Arcade.GetInstance());
                // Two Enter presses on the arcade menu start a run on Normal, which begins on the
                // rooftop mission.
                Press(Keys.Enter);
                Press(Keys.Enter);
                Settle();
                Assert.Equal(GameType.Arcade, Game1.GameType);
                Assert.IsType<Level_Rooftop>(game.CurrentLevel);
                Update();
                // Drops the mini state shown as the level starts, so the following frames run
                // gameplay.
                game.CurrentState.SetMiniState(null);

                // Money gathered in a mission is carried in ArcadeMoneyTracker once the exit is
                // reached: 40 here, kept on into the lava mission.
                Game1.Player.AddStat_Money(40);
                LevelExit exit = EntityFactory.ActiveEntities.OfType<LevelExit>().Single();
                Game1.Player.Center = exit.Center;
                Update();
                Settle();
                Assert.IsType<Level_Lava>(game.CurrentLevel);
                Assert.Equal(40, Game1.Player.ArcadeMoneyTracker);

                // Jumps straight to mission 6, whose exit ends the arcade run instead of opening
                // another mission.
                Level.Play(6);
                Settle();
                Update();
                game.CurrentState.SetMiniState(null);
                // Frames pass before the exit is touched; the upload below is expected to carry a
                // run time above zero.
                Hold(10);
                Game1.Player.AddStat_Money(25);
                Game1.Player.Center = EntityFactory.ActiveEntities.OfType<LevelExit>().Single().Center;
                Update();
                Settle();

                // The score is the sum over missions, 40 + 25 = 65. It is saved under Normal, the
                // run is marked cleared, and the same score is uploaded with the difficulty index.
                Assert.IsType<GameState_ArcadeClear>(game.CurrentState);
                Assert.Equal(65, Game1.CurrentData.ArcadeModeScores[(int)DifficultyLevel.Normal]);
                Assert.True(Game1.CurrentData.ArcadeCleared[(int)DifficultyLevel.Normal]);
                OnlineLeaderboard.Entry upload = OnlineLeaderboard.Entries.Last();
                Assert.Equal(65, upload.Score);
                Assert.True(upload.Time > 0);
                Assert.Equal((int)DifficultyLevel.Normal, upload.Difficulty);

                Press(Keys.Enter);
                Settle();
                Assert.IsType<GameState_Arcade>(game.CurrentState);
                Game1.CurrentData = new SaveGameData();
            });
        }

        [Fact]
        public void AGameOverInArcadeEndsTheRunAndSavesTheScoreWithTimeZero()
        {
            Run(() =>
            {
                Game1.CurrentData = new SaveGameData();
                // A stored best of 10 is below this run's score, so the saved score must change.
                Game1.CurrentData.ArcadeModeScores[(int)DifficultyLevel.Normal] = 10;
                Game1.GameType = GameType.Arcade;
                Game1.Player.BeginArcadeMode();
                // Banks 20 from a cleared mission, then adds 15 of unbanked level money; game over
                // counts both, 20 + 15 = 35.
                Game1.Player.ArcadeModeClearedLevel(20, 1);
                Game1.Player.ClearLevelStats();
                Game1.Player.AddStat_Money(15);

                GoTo(GameState_GameOver.GetInstance());
                OnlineLeaderboard.Entry upload = OnlineLeaderboard.Entries.Last();
                Assert.Equal(35, upload.Score);
                // A run that ends in game over uploads time 0, unlike a cleared run.
                Assert.Equal(0, upload.Time);
                Assert.Equal(35, Game1.CurrentData.ArcadeModeScores[(int)DifficultyLevel.Normal]);

                // Enter on game over during arcade goes back to the arcade menu.
                Press(Keys.Enter);
                Settle();
                Assert.IsType<GameState_Arcade>(game.CurrentState);
                Game1.CurrentData = new SaveGameData();
            });
        }
    }
}

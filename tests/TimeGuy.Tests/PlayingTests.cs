/*
 * Checks play inside a mission on the shared test game. It covers menu flow into a mission, player
 * movement against floor, slope and wall, the kitty enemies and their shots, damage and money, hit
 * boxes, camera zones, pausing, death and the level exit. Most tests begin with StartMission,
 * clear the spawned entities and Hold frames so the player has landed before anything is measured.
 * Positions are written in 64-pixel tiles. WallJumpEnabled and CurrentData are static, so tests
 * that change them set them back.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using TimeGuy;
using Xunit;

namespace TimeGuy.Tests
{
    public class PlayingTests : GameTest
    {
        /// <summary>
        /// Top edge of floor tile row 12, which is 12 * 64 = 768 pixels; player and kitty heights
        /// below are measured from it.
        /// </summary>
        private const int FLOOR_TOP = 12 * 64;

        public PlayingTests(GameFixture fixture) : base(fixture) { }

        /// <summary>
        /// Adds the entity through the factory, sets its centre and returns it as its own type, so
        /// tests can read members of that type.
        /// </summary>
        private static T spawn<T>(T entity, Vector2 center) where T : Entity
        {
            EntityFactory.getInstance().Add(entity).Center = center;
            return entity;
        }

        [Fact]
        public void StoryPlaysTheChosenMissionOnTheChosenDifficultyAndThePlayerStandsOnTheFloorAndOnASlope()
        {
            Run(() =>
            {
                GoTo(GameState_MainMenu.GetInstance());
                // Enter on the main menu, then Down and Enter on the next screen, opens the
                // difficulty select; three Up presses then reach Easy.
                Press(Keys.Enter);
                Settle();
                Press(Keys.Down);
                Press(Keys.Enter);
                Assert.IsType<MiniGameState_DifficultySelect>(game.CurrentState.CurrentMiniState);
                for (int i = 0; i < 3; i++) Press(Keys.Up);
                Press(Keys.Enter);
                Settle();
                Assert.Equal(DifficultyLevel.Easy, Game1.DifficultyLevel);
                Assert.IsType<Level_Lava>(game.CurrentLevel);
                // The chosen mission loads as Level_Lava with LevelNumber 1.
                Assert.Equal(1, game.CurrentLevel.LevelNumber);
                Update();
                Assert.IsType<MiniGameState_LevelIntro>(game.CurrentState.CurrentMiniState);
                game.CurrentState.SetMiniState(null);
                Assert.Equal(3, EntityFactory.ActiveEntities.Count(e => e is Enemy));
                // The three enemies are counted, then removed so they cannot move or hurt the
                // player during the floor checks.
                EntityFactory.getInstance().Clear();
                Hold(60);
                Assert.True(Game1.Player.onGround);
                // After 60 frames the player's bottom edge rests on the floor top: 766 to 768,
                // allowing two pixels.
                Assert.InRange(Game1.Player.MaxY, FLOOR_TOP - 2, FLOOR_TOP);

                // The 22.5 degree ramp is at columns 6 and 7 of row 11.
                Game1.Player.Teleport(new Vector2(7 * 64 + 8, 8 * 64));
                // The teleport point x = 7 * 64 + 8 = 456, y = 512 drops the player onto the ramp.
                // The player's bottom then sits between 698 and 752, above the flat floor.
                Hold(40);
                Assert.True(Game1.Player.onGround);
                Assert.True(Game1.Player.onSlope);
                Assert.InRange(Game1.Player.MaxY, FLOOR_TOP - 70, FLOOR_TOP - 16);
            });
        }

        [Fact]
        public void ThePlayerJumpsDashesAndWallJumpsUnlessWallJumpIsOff()
        {
            Run(() =>
            {
                StartMission();
                // Thirty frames let the player land, so Space starts a ground jump with upward
                // speed above 20.
                Hold(30);
                Press(Keys.Space);
                Assert.False(Game1.Player.onGround);
                Assert.True(Game1.Player.Velocity.Y < -20);

                Hold(3);
                // Space with D, pressed three frames into the jump while still airborne, starts a
                // dodge to the right instead of a second jump.
                Press(Keys.Space, Keys.D);
                Assert.True(Game1.Player.InDodge);
                Assert.True(Game1.Player.Velocity.X > 15);
                // Let the buffered jump press run out.
                Hold(10);

                // In the air against the left face of the block at column 32.
                Game1.Player.Reset();
                // x = 32 * 64 - 50 = 1998, so holding D for three frames brings the player against
                // the block face at x = 2048.
                Game1.Player.Teleport(new Vector2(32 * 64 - 50, 8 * 64));
                Hold(3, Keys.D);
                // Against the wall, the same Space with D gives a wall jump: no dodge, pushed left
                // at 15 or more and upward faster than 15.
                Press(Keys.Space, Keys.D);
                Assert.False(Game1.Player.InDodge);
                Assert.True(Game1.Player.Velocity.X <= -15);
                Assert.True(Game1.Player.Velocity.Y < -15);

                // With wall jump off, the same press against the wall falls back to a dodge.
                Game1.CurrentData.WallJumpEnabled = false;
                Game1.Player.Reset();
                Game1.Player.Teleport(new Vector2(32 * 64 - 50, 8 * 64));
                Hold(3, Keys.D);
                Press(Keys.Space, Keys.D);
                // The setting is put back before the assert, so a failure cannot leave it off for
                // later tests.
                Game1.CurrentData.WallJumpEnabled = true;
                Assert.True(Game1.Player.InDodge);
            });
        }

        [Fact]
        public void TheKittiesHopThrowABarrelThatExplodesAndCoughAnArcingHairball()
        {
            Run(() =>
            {
                StartMission();
                EntityFactory.getInstance().Clear();
                Hold(30);
                // y = 768 - 41 = 727 is the centre height used below for kitties standing on the
                // floor.
                Vector2 floor = new Vector2(0, FLOOR_TOP - 41);

                E_KittyNormal hopper = spawn(new E_KittyNormal(), floor + new Vector2(10 * 64, 0));
                // Within 120 frames the normal kitty leaves the ground, moving left.
                Assert.True(UpdateUntil(() => hopper.Velocity.Y < 0, 120));
                Assert.True(hopper.Velocity.X < 0);

                // From the high platform toward the player, landing short of it: the explosion is
                // on screen but not spent on the player.
                EntityFactory.getInstance().Clear();
                // Places the player at x = 1152, with its centre 127 pixels above the floor top.
                // The barrel kitty goes on the high platform at x = 2464.
                Game1.Player.Teleport(new Vector2(18 * 64, FLOOR_TOP - 127));
                Hold(30);
                spawn(new E_KittyBarrel(), new Vector2(38 * 64 + 32, 7 * 64 - 41));
                // The flag is set first, so that the barrel breaking on landing can be checked
                // against it.
                MIRIZOAchievementEngine.GetInstance().IsSecretMission_7_EligibileForUnlock = true;
                Assert.True(UpdateUntil(() => EntityFactory.ActiveEntities.Any(e => e is E_Barrel), 120));
                Assert.True(UpdateUntil(() => EntityFactory.ActiveEntities.Any(e => e is EB_Explosion), 120));
                // A barrel breaking on landing is no kill; one the player breaks is.
                Assert.True(MIRIZOAchievementEngine.GetInstance().IsSecretMission_7_EligibileForUnlock);
                // A barrel made 300 pixels above the player and hit with TakeDamage(5, true)
                // counts as a kill, which clears the flag.
                EntityFactory.getInstance().makeE_Barrel(Game1.Player.Center + new Vector2(0, -300), Vector2.Zero);
                EntityFactory.ActiveEntities.OfType<E_Barrel>().Single().TakeDamage(5, true);
                Assert.False(MIRIZOAchievementEngine.GetInstance().IsSecretMission_7_EligibileForUnlock);

                EntityFactory.getInstance().Clear();
                // The hairball kitty stands 400 pixels right of the player on the floor. Its shot
                // starts moving up and left.
                spawn(new E_KittyHairball(), new Vector2(Game1.Player.Center.X + 400, floor.Y));
                Assert.True(UpdateUntil(() => EntityFactory.ActiveEntities.Any(e => e is EB_Hairball), 120));
                EB_Hairball hairball = EntityFactory.ActiveEntities.OfType<EB_Hairball>().First();
                float rising = hairball.Velocity.Y;
                Assert.True(rising < 0);
                Assert.True(hairball.Velocity.X < 0);
                Hold(5);
                // After five frames the vertical speed has grown, so the shot bends back down on
                // an arc.
                Assert.True(hairball.Velocity.Y > rising);
            });
        }

        [Fact]
        public void EnemiesAndTheirShotsHurtThePlayerOnContact()
        {
            Run(() =>
            {
                StartMission();
                EntityFactory.getInstance().Clear();
                Hold(30);
                int full = Game1.Player.MaxHealth;

                // A kitty touching the player costs 10 health.
                spawn(new E_KittyHairball(), Game1.Player.Center);
                Update();
                Assert.Equal(full - 10, Game1.Player.Health);

                EntityFactory.getInstance().Clear();
                // Reset restores full health, since each expected value is counted from full, and
                // the 30 frames let the player land again.
                Game1.Player.Reset();
                Hold(30);
                // The shot's third argument is its damage: touching the player costs exactly 16.
                EntityFactory.getInstance().makeEB_Hairball(Game1.Player.Center, Vector2.Zero, 16);
                Update();
                Assert.Equal(full - 16, Game1.Player.Health);
                // The shot is gone after the hit, and nothing else was spawned, so the entity list
                // is empty.
                Assert.Empty(EntityFactory.ActiveEntities);

                Game1.Player.Reset();
                Hold(30);
                spawn(new EB_Explosion(), Game1.Player.Center);
                Update();
                // An explosion on the player costs 8.
                Assert.Equal(full - 8, Game1.Player.Health);
            });
        }

        [Fact]
        public void AKilledEnemyGivesStyleAndDropsMoneyThePlayerCollects()
        {
            Run(() =>
            {
                StartMission();
                EntityFactory.getInstance().Clear();
                Hold(30);
                E_KittyHairball kitty = spawn(new E_KittyHairball(), Game1.Player.Center + new Vector2(300, -40));

                // Two hits of 5 leave the hairball kitty at 15, so it starts at 25. Each hit adds
                // one to the white-bullet style rank, which reaches 2.
                kitty.TakeDamage(5, true);
                kitty.TakeDamage(5, true);
                Assert.Equal(15, kitty.Health);
                Assert.Equal(2, IJCHUDEngine.GetInstance().StyleRank_WhiteBulletOnly);

                // The last 15 kills it, and the kill drops exactly one Money entity.
                kitty.TakeDamage_RemainVulnerable(15, false);
                Assert.False(kitty.Alive);
                Money money = EntityFactory.ActiveEntities.OfType<Money>().Single();

                // Moving the money onto the player collects it on the next update, adding 10 to
                // this level's total.
                money.Teleport(Game1.Player.Position);
                Update();
                Assert.False(money.Alive);
                Assert.Equal(10, Game1.Player.TotalMoneyGainedThisLevel);
            });
        }

        [Fact]
        public void AHitBoxPassesItsDamageToItsParentUnlessInvincible()
        {
            Run(() =>
            {
                StartMission();
                EntityFactory.getInstance().Clear();
                E_KittyHairball parent = spawn(new E_KittyHairball(), new Vector2(1000, 500));
                E_HitBox box = EntityFactory.getInstance().Add(new E_HitBox());
                // The box takes hits for the parent over a 40 by 40 area, and damage to it comes
                // off the parent: 25 - 5 - 5 = 15, then 15 - 3 = 12.
                box.SetParameters(parent, 40, 40);

                box.TakeDamage(5, true);
                box.TakeDamage(5, true);
                Assert.Equal(15, parent.Health);
                box.TakeDamage_RemainVulnerable(3, false);
                Assert.Equal(12, parent.Health);

                // With the extra arguments true and 10, the same 3-point hit no longer reaches the
                // parent.
                box.SetParameters(parent, 40, 40, true, 10);
                box.TakeDamage_RemainVulnerable(3, false);
                Assert.Equal(12, parent.Health);

                // Once the parent is dead, the box itself is removed on the next update.
                parent.TakeDamage_RemainVulnerable(12, false);
                box.PositionHitbox_RelativeToParentCenter(Vector2.Zero, 0, false, false);
                Update();
                Assert.False(box.Alive);
            });
        }

        [Fact]
        public void ACameraZoneOverridesTheCameraWhileThePlayerIsInside()
        {
            Run(() =>
            {
                StartMission();
                EntityFactory.getInstance().Clear();
                Hold(30);
                Vector2 spot = new Vector2(900, 300);
                // The zone covers x 0 to 600, from the top down to the floor, and asks for zoom
                // 0.5 centred on (900, 300). The player is inside it, so 40 frames bring the
                // camera within 0.02 of that zoom and 8 pixels of that point.
                EntityFactory.getInstance().Add(new CameraZone()).SetParameters(new Rectangle(0, 0, 600, FLOOR_TOP), spot, 0.5f, 0.2f, 0.2f);
                Hold(40);
                Assert.InRange(Game1.Camera.FinalZoom, 0.49f, 0.52f);
                Assert.InRange(Vector2.Distance(Game1.Camera.FinalPosition, spot), 0, 8);

                // x = 1200 is outside the zone, so the camera goes back to zoom 1.
                Game1.Player.Teleport(new Vector2(1200, FLOOR_TOP - 130));
                Hold(40);
                Assert.InRange(Game1.Camera.FinalZoom, 0.99f, 1.01f);
            });
        }

        [Fact]
        public void EscapePausesAndQuitSavesAndReturnsToLevelSelect()
        {
            Run(() =>
            {
                StartMission();
                // Escape opens the pause menu, and Enter after 30 frames closes it: the first item
                // resumes play.
                Press(Keys.Escape);
                Assert.IsType<MiniGameState_Pause>(game.CurrentState.CurrentMiniState);
                Hold(30);
                Press(Keys.Enter);
                Assert.Null(game.CurrentState.CurrentMiniState);

                Press(Keys.Escape);
                Hold(30);
                // Changed while paused. The third item then quits to level select, and the reload
                // below shows that quitting wrote this value to the save.
                Game1.CurrentData.ReticleColour = 13;
                Press(Keys.Down);
                Press(Keys.Down);
                Press(Keys.Enter);
                Settle();
                Assert.IsType<GameState_LevelSelect>(game.CurrentState);

                Game1.CurrentData = new SaveGameData();
                MIRIZOSaveGameEngine.GetInstance().Load();
                Assert.Equal(13, Game1.CurrentData.ReticleColour);
                Game1.CurrentData = new SaveGameData();
            });
        }

        [Fact]
        public void DeathLeadsToGameOverAndRetryRestartsTheLevel()
        {
            Run(() =>
            {
                StartMission();
                Hold(30);
                Vector2 start = Game1.Player.Position;
                // Moved 400 pixels from the start, so that the retry check can see the position
                // reset.
                Game1.Player.Teleport(start + new Vector2(400, 0));
                // An instant kill lands even in the hurt flight after a hit.
                Game1.Player.TakeDamage(10, 1);
                Game1.Player.InstantKill();
                Assert.True(Game1.Player.Dying);
                // Death starts a fade within 100 frames, and Settle lets it reach game over.
                Assert.True(UpdateUntil(() => game.FadeAlpha != 0, 100));
                Settle();
                Assert.IsType<GameState_GameOver>(game.CurrentState);

                // Enter retries: full health, back at the starting x, and one death counted for
                // the level.
                Press(Keys.Enter);
                Settle();
                Assert.IsType<GameState_Playing>(game.CurrentState);
                Assert.False(Game1.Player.Dying);
                Assert.Equal(Game1.Player.MaxHealth, Game1.Player.Health);
                Assert.Equal(start.X, Game1.Player.Position.X);
                Assert.Equal(1, Game1.Player.DeathsThisLevel);
            });
        }

        [Fact]
        public void TheExitLeadsToLevelClearWhichBanksTheMoneyAndMarksTheMissionCleared()
        {
            Run(() =>
            {
                Game1.CurrentData = new SaveGameData();
                StartMission();
                Hold(30);
                Game1.Player.AddStat_Money(50);
                LevelExit exit = EntityFactory.ActiveEntities.OfType<LevelExit>().Single();
                // The first mission's exit leads to level 1.
                Assert.Equal(1, exit.NextLevel);

                Game1.Player.Center = exit.Center;
                // Touching the exit moves the 50 gathered into saved money and records Normal as
                // mission 0's clear difficulty. It also zeroes the level's money total.
                Update();
                Assert.IsType<MiniGameState_LevelClear>(game.CurrentState.CurrentMiniState);
                Assert.Equal(50, Game1.CurrentData.Money);
                Assert.Equal((int)DifficultyLevel.Normal, Game1.CurrentData.LevelsCleared[0]);
                Assert.Equal(0, Game1.Player.TotalMoneyGainedThisLevel);

                Press(Keys.Enter);
                Settle();
                Assert.IsType<GameState_LevelSelect>(game.CurrentState);
                Game1.CurrentData = new SaveGameData();
            });
        }
    }
}

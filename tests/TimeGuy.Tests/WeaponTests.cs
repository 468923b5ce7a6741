/*
 * Integration tests that drive the running game frame by frame through the GameTest helpers (Run,
 * Hold, Update, Press, UpdateUntil) and check each weapon, weapon switching and selection, and the
 * shop by reading game state. Most weapon cases share one setup: a fresh save, a started mission
 * with slot one active, an emptied entity list, the player teleported to a fixed spot, and one
 * hairball kitty placed at an offset. Shots come either from simulated input (right stick through
 * Game1.gps, mouse through Game1.mouseState, keys through Press) or from calling a weapon's Fire
 * directly, which acts at once with no frame passing. Tests that change purchases or selections
 * put a new SaveGameData back at the end, so the shared global save starts clean for later tests.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using TimeGuy;
using Xunit;

namespace TimeGuy.Tests
{
    public class WeaponTests : GameTest
    {
        /// <summary>
        /// The kitty's starting health, so an assertion such as FULL - 10 reads as exactly 10
        /// damage taken.
        /// </summary>
        private const int FULL = 20;

        public WeaponTests(GameFixture fixture) : base(fixture) { }

        /// <summary>
        /// Starts the mission holding the weapon, with no entity but a hairball kitty (20 health,
        /// it stays put and coughs away from the player) at the given offset from the player.
        /// </summary>
        private E_KittyHairball startWithKitty(WeaponType weapon, Vector2 offset)
        {
            // The save must be replaced before StartMission so the mission begins with the Weapon1
            // set on the next line, not whatever an earlier test left there.
            Game1.CurrentData = new SaveGameData();
            Game1.CurrentData.Weapon1 = weapon;
            StartMission();
            // With slot one active, the weapon that fires is the one just stored in Weapon1.
            Game1.Player.weapon1Selected = true;
            // Cleared after StartMission, so the level's own entities are gone and only kitties
            // the tests add can be hit or move bullets out of the way.
            EntityFactory.getInstance().Clear();
            // Open floor, away from the walls.
            Game1.Player.Teleport(new Vector2(14 * 64, 12 * 64 - 127));
            // Thirty frames pass before the kitty is placed, so the offset is measured from the
            // player's center after those updates.
            Hold(30);
            return kittyAt(Game1.Player.Center + offset);
        }

        private static E_KittyHairball kittyAt(Vector2 center)
        {
            E_KittyHairball kitty = EntityFactory.getInstance().Add(new E_KittyHairball());
            kitty.Center = center;
            // The facing passed is +1 when the kitty is right of the player and -1 otherwise; an
            // offset of (300, 0) gives +1 and (-120, 0) gives -1, and an offset with no X
            // difference also gives -1.
            kitty.SetParameters(center.X > Game1.Player.Center.X ? 1 : -1);
            return kitty;
        }

        /// <summary>
        /// Aims with the right stick (Y up) for the given frames; the player fires whenever its
        /// cooldown allows.
        /// </summary>
        private void aim(Vector2 stick, int frames)
        {
            // Only the right thumbstick is set, so the player aims and fires without moving.
            Game1.gps = new GamePadState(new GamePadThumbSticks(Vector2.Zero, stick), new GamePadTriggers(), new GamePadButtons(), new GamePadDPad());
            Hold(frames);
            // Input goes back to a default state so frames after this call no longer aim or fire.
            Game1.gps = new GamePadState();
        }

        [Fact]
        public void TheMouseFiresTheCurrentWeaponAtTheCursor()
        {
            Run(() =>
            {
                E_KittyHairball kitty = startWithKitty(WeaponType.Pistols, new Vector2(300, -30));
                // The camera transform maps the world position to the screen point that a mouse
                // cursor over the kitty would report.
                Vector2 screen = Vector2.Transform(kitty.Center, Game1.Camera.Transform);
                PointAt(screen);

                // The left button is held for exactly one Update, which is enough to fire a single
                // shot.
                Game1.mouseState = new MouseState((int)screen.X, (int)screen.Y, 0, ButtonState.Pressed, ButtonState.Released, ButtonState.Released, ButtonState.Released, ButtonState.Released);
                Update();
                Game1.mouseState = new MouseState();
                // The mouse state and the cursor are both reset so later tests do not keep aiming
                // at this point.
                Mouse.SetPosition(0, 0);
                // The bullet must already exist after that one Update, before any further frames.
                Assert.Contains(EntityFactory.ActiveEntities, e => e is PlayerBullet);
                Assert.True(UpdateUntil(() => kitty.Health < FULL, 30));
            });
        }

        [Theory]
        [InlineData(WeaponType.Pistols)]
        [InlineData(WeaponType.RocketLauncher)]
        [InlineData(WeaponType.Revolver)]
        [InlineData(WeaponType.Laser)]
        [InlineData(WeaponType.Shotgun)]
        [InlineData(WeaponType.Katana)]
        [InlineData(WeaponType.Flamethrower)]
        [InlineData(WeaponType.RemoteMine)]
        [InlineData(WeaponType.Homing)]
        [InlineData(WeaponType.TwoWay)]
        [InlineData(WeaponType.Chainsaw)]
        [InlineData(WeaponType.White)]
        public void EachWeaponHurtsAnEnemyAsItsNameSays(WeaponType type)
        {
            Run(() =>
            {
                Vector2 right = new Vector2(1, 0);
                switch (type)
                {
                    case WeaponType.Pistols:
                    {
                        E_KittyHairball kitty = startWithKitty(type, new Vector2(300, 0));
                        aim(right, 1);
                        // Single requires one pistol shot to make exactly one bullet; its spawn
                        // point is kept for the comparison below.
                        Vector2 first = EntityFactory.ActiveEntities.OfType<PlayerBullet>().Single().Center;
                        Assert.True(UpdateUntil(() => kitty.Health < FULL, 30));
                        // Ten frames let the cooldown pass; the later Single also needs the first
                        // bullet to have been removed by its hit.
                        Hold(10);
                        aim(right, 1);
                        // The second shot must start from a different point than the first.
                        Assert.NotEqual(first, EntityFactory.ActiveEntities.OfType<PlayerBullet>().Single().Center);
                        break;
                    }
                    case WeaponType.RocketLauncher:
                    {
                        E_KittyHairball kitty = startWithKitty(type, new Vector2(300, 0));
                        // The second kitty is 90 units above the target and off the line of fire,
                        // so its damage can only come from the blast area.
                        E_KittyHairball beside = kittyAt(kitty.Center + new Vector2(0, -90));
                        aim(right, 1);
                        Assert.True(UpdateUntil(() => kitty.Health < FULL, 40));
                        Assert.True(beside.Health < FULL);
                        break;
                    }
                    case WeaponType.Revolver:
                    {
                        E_KittyHairball kitty = startWithKitty(type, new Vector2(300, 0));
                        aim(right, 1);
                        // Damage is applied within the same call, so this shot hits at once and
                        // deals exactly 10.
                        Assert.Equal(FULL - 10, kitty.Health);
                        // The player's own rocket in flight does not stop the next shot.
                        Hold(30);
                        // Fired directly from the front hand, this puts one of the player's
                        // rockets in flight between the two revolver shots.
                        new Weapon_Rocket().Fire(Game1.Player.FrontHandWeapon, right, Game1.Player);
                        aim(right, 1);
                        Assert.Equal(FULL - 20, kitty.Health);
                        // A shot aimed straight up reaches what is above.
                        E_KittyHairball above = kittyAt(Game1.Player.Center + new Vector2(0, -200));
                        // In world coordinates negative Y is up, unlike the stick, so (0, -1) aims
                        // at the kitty placed 200 units above.
                        new Weapon_Revolver().Fire(Game1.Player.Center, new Vector2(0, -1), Game1.Player);
                        Assert.Equal(FULL - 10, above.Health);
                        break;
                    }
                    case WeaponType.Laser:
                    {
                        E_KittyHairball kitty = startWithKitty(type, new Vector2(250, 0));
                        // The second kitty stands 200 units past the first on the same line, so
                        // hurting both within one shot shows the beam passes through enemies.
                        E_KittyHairball behind = kittyAt(kitty.Center + new Vector2(200, 0));
                        aim(right, 1);
                        Assert.True(kitty.Health < FULL);
                        Assert.True(behind.Health < FULL);
                        // A block the beam crosses is hit once a shot, not once an edge.
                        WorldEntity block = EntityFactory.getInstance().Add(new WorldEntity());
                        block.Destructible = true;
                        block.Center = Game1.Player.Center + new Vector2(120, 0);
                        // Two direct shots must leave the block standing; counting an entry and an
                        // exit per shot would double the hits.
                        new Weapon_Laser().Fire(Game1.Player.Center, right, Game1.Player);
                        new Weapon_Laser().Fire(Game1.Player.Center, right, Game1.Player);
                        Assert.True(block.Alive);
                        break;
                    }
                    case WeaponType.Shotgun:
                    {
                        E_KittyHairball kitty = startWithKitty(type, new Vector2(250, 0));
                        aim(right, 1);
                        // One trigger pull must produce exactly six pellets at once.
                        Assert.Equal(6, EntityFactory.ActiveEntities.Count(e => e is PlayerBullet));
                        Assert.True(UpdateUntil(() => kitty.Health < FULL, 30));
                        break;
                    }
                    case WeaponType.Katana:
                    {
                        E_KittyHairball kitty = startWithKitty(type, new Vector2(100, 0));
                        // The hairball starts ahead of the player and above, moving left toward it
                        // at 5 units a frame.
                        EntityFactory.getInstance().makeEB_Hairball(Game1.Player.Center + new Vector2(80, -90), new Vector2(-5, 0), 10);
                        EB_Hairball shot = EntityFactory.ActiveEntities.OfType<EB_Hairball>().Single();
                        aim(right, 1);
                        // The swing lands within that single frame and deals exactly 12.
                        Assert.Equal(FULL - 12, kitty.Health);
                        Assert.True(shot.Reflected);
                        // Reflection both sets the flag and turns the hairball's horizontal
                        // velocity positive, away from the player.
                        Assert.True(shot.Velocity.X > 0);
                        break;
                    }
                    case WeaponType.Flamethrower:
                    {
                        E_KittyHairball kitty = startWithKitty(type, new Vector2(150, 0));
                        aim(right, 8);
                        // Eight frames of fire must add up to at least 3 damage within 20 more
                        // frames.
                        Assert.True(UpdateUntil(() => kitty.Health <= FULL - 3, 20));
                        break;
                    }
                    case WeaponType.RemoteMine:
                    {
                        E_KittyHairball kitty = startWithKitty(type, new Vector2(160, 0));
                        // With stick Y up, (1, -0.5) throws the mine to the right and downward.
                        aim(new Vector2(1, -0.5f), 1);
                        // The mine counts as landed once its velocity is exactly zero.
                        Assert.True(UpdateUntil(() => EntityFactory.ActiveEntities.OfType<PlayerBullet>().Any(m => m.Velocity == Vector2.Zero), 60));
                        Hold(10);
                        // Ten frames after landing the kitty is untouched, so a resting mine does
                        // not go off by itself near an enemy.
                        Assert.Equal(FULL, kitty.Health);
                        Press(Keys.F);
                        Assert.True(kitty.Health < FULL);
                        // Detonation with F both hurts the kitty and removes the mine.
                        Assert.DoesNotContain(EntityFactory.ActiveEntities, e => e is PlayerBullet);

                        // A mine resting against a block leaves it whole; after a retry it no
                        // longer goes off.
                        WorldEntity block = EntityFactory.getInstance().Add(new WorldEntity());
                        block.Destructible = true;
                        block.Center = Game1.Player.Center + new Vector2(120, 0);
                        // Forty frames let the cooldown pass before the second throw.
                        Hold(40);
                        aim(right, 1);
                        Assert.True(UpdateUntil(() => EntityFactory.ActiveEntities.OfType<PlayerBullet>().Any(m => m.Velocity == Vector2.Zero), 30));
                        Vector2 mine = EntityFactory.ActiveEntities.OfType<PlayerBullet>().Single().Center;
                        Hold(10);
                        Assert.True(block.Alive);
                        // After the level reset, a kitty placed where the mine rested must survive
                        // pressing F.
                        game.CurrentLevel.Reset();
                        E_KittyHairball after = kittyAt(mine);
                        Press(Keys.F);
                        Assert.Equal(FULL, after.Health);
                        break;
                    }
                    case WeaponType.Homing:
                    {
                        E_KittyHairball kitty = startWithKitty(type, new Vector2(300, -100));
                        // The stick points straight up while the kitty is up and to the right, so
                        // the hit within 60 frames depends on the shot steering toward it.
                        aim(new Vector2(0, 1), 1);
                        Assert.True(UpdateUntil(() => kitty.Health < FULL, 60));
                        break;
                    }
                    case WeaponType.TwoWay:
                    {
                        E_KittyHairball kitty = startWithKitty(type, new Vector2(300, 0));
                        // This kitty is 120 units behind the player, so one shot must travel both
                        // ways to reach both kitties within 30 frames.
                        E_KittyHairball back = kittyAt(Game1.Player.Center + new Vector2(-120, 0));
                        aim(right, 1);
                        Assert.True(UpdateUntil(() => kitty.Health < FULL && back.Health < FULL, 30));
                        break;
                    }
                    case WeaponType.Chainsaw:
                    {
                        E_KittyHairball kitty = startWithKitty(type, new Vector2(90, 0));
                        aim(right, 7);
                        // Seven frames of contact at 90 units must total exactly 4 damage.
                        Assert.Equal(FULL - 4, kitty.Health);
                        break;
                    }
                    case WeaponType.White:
                    {
                        E_KittyHairball kitty = startWithKitty(type, new Vector2(300, 0));
                        aim(right, 1);
                        int small = EntityFactory.ActiveEntities.OfType<PlayerBullet>().Single().Width;
                        Assert.True(UpdateUntil(() => kitty.Health < FULL, 30));
                        // Thirty enemy hits reported to the HUD engine must make the next bullet
                        // wider than the first.
                        for (int i = 0; i < 30; i++) IJCHUDEngine.GetInstance().HitEnemy();
                        // Twenty frames let the cooldown pass, and the first bullet must be gone
                        // for Single to hold.
                        Hold(20);
                        aim(right, 1);
                        Assert.True(EntityFactory.ActiveEntities.OfType<PlayerBullet>().Single().Width > small);
                        break;
                    }
                }
            });
        }

        [Fact]
        public void ShotsBreakADestructibleBlockAndStopAtWalls()
        {
            Run(() =>
            {
                // The kitty is set 2000 units above, out of the line of fire, so the shots meet
                // only the block.
                startWithKitty(WeaponType.Revolver, new Vector2(0, -2000));
                WorldEntity block = EntityFactory.getInstance().Add(new WorldEntity());
                block.Destructible = true;
                block.Center = Game1.Player.Center + new Vector2(200, 0);
                new Weapon_Revolver().Fire(Game1.Player.Center, new Vector2(1, 0), Game1.Player);
                new Weapon_Revolver().Fire(Game1.Player.Center, new Vector2(1, 0), Game1.Player);
                new Weapon_Revolver().Fire(Game1.Player.Center, new Vector2(1, 0), Game1.Player);
                // Three direct revolver shots must be enough to destroy the block.
                Assert.False(block.Alive);

                new Weapon_Minigun().Fire(Game1.Player.Center, new Vector2(-1, 0), Game1.Player);
                // The minigun fires left, away from the block; every player bullet must disappear
                // within 20 frames, which the test takes as stopping at a wall.
                Assert.True(UpdateUntil(() => !EntityFactory.ActiveEntities.Any(e => e is PlayerBullet), 20));
            });
        }

        [Fact]
        public void SwitchingWeaponsChangesTheCurrentWeaponAndItsName()
        {
            Run(() =>
            {
                Game1.CurrentData = new SaveGameData();
                StartMission();
                Game1.Player.weapon1Selected = true;
                // With a default save, slot one holds the pistols, and names are shown in upper
                // case.
                Assert.Equal("PISTOLS", Game1.Player.CurrentWeaponName);
                // Q moves to the next weapon and E back, as the following asserts show.
                Press(Keys.Q);
                Assert.Equal(WeaponType.RocketLauncher, Game1.Player.CurrentWeapon);
                Assert.Equal("ROCKET LAUNCHER", Game1.Player.CurrentWeaponName);
                Press(Keys.E);
                Assert.Equal(WeaponType.Pistols, Game1.Player.CurrentWeapon);
            });
        }

        [Fact]
        public void WeaponSelectSetsTheWeaponsAmongTheOwnedOnes()
        {
            Run(() =>
            {
                Game1.CurrentData = new SaveGameData();
                // Weapons are owned by index in the enum, so this adds the shotgun to the default
                // save's weapons.
                Game1.CurrentData.WeaponsOwned[(int)WeaponType.Shotgun] = true;
                StartMission();
                Press(Keys.Escape);
                // The wait lets the pause menu settle before the cursor moves to its second entry
                // and opens weapon select.
                Hold(30);
                Press(Keys.Down);
                Press(Keys.Enter);
                Assert.IsType<MiniGameState_WeaponSelect>(game.CurrentState.CurrentMiniState);
                // The owned list keeps enum order: the default save's pistols and rocket launcher,
                // then the added shotgun.
                Assert.Equal(new[] { WeaponType.Pistols, WeaponType.RocketLauncher, WeaponType.Shotgun }, MiniGameState_WeaponSelect.GetInstance().OwnedWeapons);

                Press(Keys.Right);
                Assert.Equal(WeaponType.RocketLauncher, Game1.CurrentData.Weapon1);
                Press(Keys.Right);
                Assert.Equal(WeaponType.Shotgun, Game1.CurrentData.Weapon1);
                Press(Keys.Right);
                // Right wraps from the last owned weapon back to the first.
                Assert.Equal(WeaponType.Pistols, Game1.CurrentData.Weapon1);
                // Down moves the selection to slot two, so Left changes Weapon2 and leaves Weapon1
                // as set above.
                Press(Keys.Down);
                Press(Keys.Left);
                Assert.Equal(WeaponType.Pistols, Game1.CurrentData.Weapon2);

                Press(Keys.Escape);
                // Escape goes back to the pause menu rather than leaving it.
                Assert.IsType<MiniGameState_Pause>(game.CurrentState.CurrentMiniState);
                Game1.CurrentData = new SaveGameData();
            });
        }

        [Fact]
        public void TheShopBuysWhenTheMoneySufficesAndABoughtHealthBarRaisesMaxHealth()
        {
            Run(() =>
            {
                Game1.CurrentData = new SaveGameData();
                GoTo(GameState_Shop.GetInstance());
                // Money is set after entering the shop, and the first item is bought first.
                Game1.CurrentData.Money = 1500;
                Press(Keys.Enter);
                Assert.True(Game1.CurrentData.WeaponsOwned[(int)WeaponType.Revolver]);
                // The revolver costs 1000, taking 1500 down to 500.
                Assert.Equal(500, Game1.CurrentData.Money);

                Press(Keys.Enter);
                // A second Enter on an owned item charges nothing.
                Assert.Equal(500, Game1.CurrentData.Money);
                Press(Keys.Down);
                Press(Keys.Enter);
                Assert.False(Game1.CurrentData.WeaponsOwned[(int)WeaponType.Laser]);
                // The laser is the next item; with 500 left it is not bought and the money is
                // kept.
                Assert.Equal(500, Game1.CurrentData.Money);

                for (int i = 0; i < 5; i++) Press(Keys.Down);
                Press(Keys.Enter);
                // Five more Downs reach the health bar item, which costs the remaining 500 and
                // raises the count to 7.
                Assert.Equal(7, Game1.CurrentData.HealthBars);
                Assert.Equal(0, Game1.CurrentData.Money);

                StartMission();
                // Seven bars give 70 maximum health at the next mission, 10 for each bar.
                Assert.Equal(70, Game1.Player.MaxHealth);
                Game1.CurrentData = new SaveGameData();
            });
        }
    }
}

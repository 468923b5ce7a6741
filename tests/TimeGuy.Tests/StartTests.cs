/*
 * Checks the menus reached before play: the splash and asset loading, the path from the main menu
 * to Options and PC Options, and the reticle colour and controlling player settings. It also
 * covers key binding, the volume options and the wall jump toggle. Each test jumps to a state with
 * GoTo, drives it with Press, and checks Game1.CurrentData, the audio engine or the current state.
 * Menu items are reached by counting Down presses, so a change in a menu's item order changes
 * which item each test hits.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using TimeGuy;
using Xunit;

namespace TimeGuy.Tests
{
    public class StartTests : GameTest
    {
        public StartTests(GameFixture fixture) : base(fixture) { }

        [Fact]
        public void TheGameStartsOnTheSplashWithEveryAssetLoadedThenShowsTheMainMenu()
        {
            Run(() =>
            {
                // The state the game opened in must be the splash, with assets and save data
                // already loaded before any test runs.
                Assert.IsType<GameState_Splash>(fixture.StartState);
                Assert.NotNull(game.Empty);
                Assert.NotNull(game.GameFont);
                Assert.NotNull(ParticleFactory.particleLibrary);
                Assert.True(MIRIZOSaveGameEngine.GetInstance().SaveGamesLoaded);

                GoTo(GameState_Splash.GetInstance());
                Press(Keys.Enter);
                Settle();
                Assert.IsType<GameState_MainMenu>(game.CurrentState);
            });
        }

        [Fact]
        public void TheMainMenuReachesOptionsAndPCOptionsAndBack()
        {
            Run(() =>
            {
                GoTo(GameState_MainMenu.GetInstance());
                // Four Down presses on the main menu reach Options; six more on Options reach PC
                // Options. Escape backs out one screen at a time.
                for (int i = 0; i < 4; i++) Press(Keys.Down);
                Press(Keys.Enter);
                Settle();
                Assert.IsType<GameState_Options>(game.CurrentState);

                for (int i = 0; i < 6; i++) Press(Keys.Down);
                Press(Keys.Enter);
                Settle();
                Assert.IsType<GameState_PCOptions>(game.CurrentState);

                Press(Keys.Escape);
                Settle();
                Assert.IsType<GameState_Options>(game.CurrentState);
                Press(Keys.Escape);
                Settle();
                Assert.IsType<GameState_MainMenu>(game.CurrentState);
            });
        }

        [Fact]
        public void PCOptionsKeepsTheReticleColourWithinRangeAndSwitchesTheControllingPlayer()
        {
            Run(() =>
            {
                GoTo(GameState_PCOptions.GetInstance());
                // From 19, three Right presses stop at 20; from 1, two Left presses stop at 0. The
                // colour is held within 0 to 20.
                Game1.CurrentData.ReticleColour = 19;
                Press(Keys.Down);
                Press(Keys.Right);
                Press(Keys.Right);
                Press(Keys.Right);
                Assert.Equal(20, Game1.CurrentData.ReticleColour);
                Game1.CurrentData.ReticleColour = 1;
                Press(Keys.Left);
                Press(Keys.Left);
                Assert.Equal(0, Game1.CurrentData.ReticleColour);

                Press(Keys.Down);
                // On the next row, Right sets controller Four and Enter then sets One.
                Press(Keys.Right);
                Assert.Equal(PlayerIndex.Four, Game1.ControllingPlayer);
                Press(Keys.Enter);
                Assert.Equal(PlayerIndex.One, Game1.ControllingPlayer);

                // On a 1000x720 screen the picture is scaled by 0.78125 and centred 79 pixels down:
                // pointing at BACK (virtual 640, 560) and choosing goes back to Options.
                ResolutionHelper.SetResolution(1000, 720, false);
                GoTo(GameState_PCOptions.GetInstance());
                // Worked through: 1000 / 1280 = 0.78125, so x 640 * 0.78125 = 500, and y 560 *
                // 0.78125 = 437.5, plus 79 gives the 516 aimed at.
                PointAt(new Vector2(500, 516));
                Press(Keys.Enter);
                // The display mode's resolution and full screen come back, and the pointer moves
                // to the corner, before Settle. Later tests then start with neither this window
                // size nor a pointer over a menu item.
                ResolutionHelper.SetResolution(game.GraphicsDevice.DisplayMode.Width, game.GraphicsDevice.DisplayMode.Height, true);
                Mouse.SetPosition(0, 0);
                Settle();
                Assert.IsType<GameState_Options>(game.CurrentState);
            });
        }

        [Fact]
        public void KeyConfigBindsTheNextKeyPressedAndEscapeKeepsTheOldOne()
        {
            Run(() =>
            {
                GoTo(GameState_PCOptions.GetInstance());
                Press(Keys.Enter);
                Settle();
                Assert.IsType<GameState_KeyConfig>(game.CurrentState);

                // Enter arms the first row, the jump key, and the next key pressed becomes its
                // binding. Escape while armed keeps the current binding.
                Press(Keys.Enter);
                Press(Keys.K);
                Assert.Equal(Keys.K, Game1.CurrentData.Keys_Win_Jump);

                Press(Keys.Enter);
                Press(Keys.Escape);
                Assert.Equal(Keys.K, Game1.CurrentData.Keys_Win_Jump);
                // Put back to Space, which other tests press to jump.
                Game1.CurrentData.Keys_Win_Jump = Keys.Space;

                // Nine Down presses reach the item that returns to PC Options.
                for (int i = 0; i < 9; i++) Press(Keys.Down);
                Press(Keys.Enter);
                Settle();
                Assert.IsType<GameState_PCOptions>(game.CurrentState);
            });
        }

        [Fact]
        public void OptionsChangeTheVolumesAppliedToTheAudioEngineAndTheToggles()
        {
            Run(() =>
            {
                GoTo(GameState_Options.GetInstance());
                // Volume moves in steps of one: 6 - 1 = 5 reaches the audio engine as 0.5. 10 is
                // the top, so Right leaves SFX at 10, which is 1.0.
                Game1.CurrentData.MusicVolume = 6;
                Press(Keys.Left);
                Assert.Equal(5, Game1.CurrentData.MusicVolume);
                Assert.Equal(0.5f, MIRIZOAudioEngine.GetInstance().MusicVolume, 3);

                Press(Keys.Down);
                Game1.CurrentData.SFXVolume = 10;
                Press(Keys.Right);
                Assert.Equal(10, Game1.CurrentData.SFXVolume);
                Assert.Equal(1f, MIRIZOAudioEngine.GetInstance().SFXVolume, 3);

                Press(Keys.Down);
                // Two rows further down is the wall jump toggle, and Enter and Right each flip it.
                Press(Keys.Down);
                Assert.True(Game1.CurrentData.WallJumpEnabled);
                Press(Keys.Enter);
                Assert.False(Game1.CurrentData.WallJumpEnabled);
                Press(Keys.Right);
                Assert.True(Game1.CurrentData.WallJumpEnabled);
            });
        }
    }
}

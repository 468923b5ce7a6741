using Microsoft.Xna.Framework.Input;
using TimeGuy;
using Xunit;

namespace TimeGuy.Tests
{
    public class StartTests : GameTest
    {
        public StartTests(GameFixture fixture) : base(fixture) { }

        [Fact]
        public void TheGameStartsOnTheSplashWithEveryAssetLoaded()
        {
            Run(() =>
            {
                Assert.IsType<GameState_Splash>(game.CurrentState);
                Assert.NotNull(game.Empty);
                Assert.NotNull(game.GameFont);
                Assert.NotNull(ParticleFactory.particleLibrary);
                Assert.True(MIRIZOSaveGameEngine.GetInstance().SaveGamesLoaded);

                Press(Keys.Enter);
                Settle();
                Assert.IsType<GameState_MainMenu>(game.CurrentState);
            });
        }
    }
}

/*
 * Checks that MIRIZOSaveGameEngine writes Game1.CurrentData to disk and reads it back. It covers a
 * full round trip, a load with no file, and a hand-written file that lacks most fields. saveFiles
 * finds every savegame.sav under the fixture's save folder, however deep the engine nests it, so
 * tests can delete or overwrite the file.
 */
using System.IO;
using Microsoft.Xna.Framework.Input;
using TimeGuy;
using Xunit;

namespace TimeGuy.Tests
{
    public class SaveTests : GameTest
    {
        public SaveTests(GameFixture fixture) : base(fixture) { }

        private static string[] saveFiles()
        {
            // Returns an empty array when the folder is missing, so callers can loop over the
            // result without checking.
            return Directory.Exists(GameFixture.SaveDir) ? Directory.GetFiles(GameFixture.SaveDir, "savegame.sav", SearchOption.AllDirectories) : new string[0];
        }

        [Fact]
        public void SettingsAndProgressSurviveSaveThenLoad()
        {
            Run(() =>
            {
                Game1.CurrentData = new SaveGameData();
                Game1.CurrentData.ReticleColour = 7;
                Game1.CurrentData.Money = 1234;
                Game1.CurrentData.LevelsCleared[2] = (int)DifficultyLevel.Hard;
                Game1.CurrentData.Keys_Win_Jump = Keys.K;
                Game1.CurrentData.MusicVolume = 3;
                MIRIZOSaveGameEngine.GetInstance().Save();

                Game1.CurrentData = new SaveGameData();
                // The audio engine is set to full music volume before loading, so the 0.3 checked
                // below must come from the load: stored 3 becomes 3 / 10.
                MIRIZOAudioEngine.GetInstance().SetMusicVolume(1);
                MIRIZOSaveGameEngine.GetInstance().Load();

                Assert.Equal(7, Game1.CurrentData.ReticleColour);
                Assert.Equal(1234, Game1.CurrentData.Money);
                Assert.Equal((int)DifficultyLevel.Hard, Game1.CurrentData.LevelsCleared[2]);
                // An index never written keeps its default of -1.
                Assert.Equal(-1, Game1.CurrentData.LevelsCleared[1]);
                Assert.Equal(Keys.K, Game1.CurrentData.Keys_Win_Jump);
                Assert.Equal(0.3f, MIRIZOAudioEngine.GetInstance().MusicVolume, 3);
                Game1.CurrentData = new SaveGameData();
            });
        }

        [Fact]
        public void LoadWithNoFileGivesTheDefaults()
        {
            Run(() =>
            {
                Game1.CurrentData.ReticleColour = 9;
                // Saving first makes sure a file exists, so the delete really leaves none. The
                // colour 9 must then not come back.
                MIRIZOSaveGameEngine.GetInstance().Save();
                foreach (string file in saveFiles()) File.Delete(file);

                MIRIZOSaveGameEngine.GetInstance().Load();
                Assert.Equal(0, Game1.CurrentData.ReticleColour);
                Assert.Equal(new SaveGameData().Keys_Win_Jump, Game1.CurrentData.Keys_Win_Jump);
                Assert.True(MIRIZOSaveGameEngine.GetInstance().SaveGamesLoaded);
            });
        }

        [Fact]
        public void AFileMissingAFieldKeepsThatFieldsDefault()
        {
            Run(() =>
            {
                MIRIZOSaveGameEngine.GetInstance().Save();
                // Save creates the file first; it is then replaced with XML holding only two
                // fields.
                File.WriteAllText(saveFiles()[0], "<?xml version=\"1.0\"?><SaveGameData><ReticleColour>5</ReticleColour><Money>40</Money></SaveGameData>");

                MIRIZOSaveGameEngine.GetInstance().Load();
                Assert.Equal(5, Game1.CurrentData.ReticleColour);
                Assert.Equal(40, Game1.CurrentData.Money);
                // Fields absent from the file keep SaveGameData's defaults: music 6, health bars 6
                // and weapon 1 owned.
                Assert.Equal(6, Game1.CurrentData.MusicVolume);
                Assert.Equal(6, Game1.CurrentData.HealthBars);
                Assert.True(Game1.CurrentData.WeaponsOwned[1]);
                Game1.CurrentData = new SaveGameData();
            });
        }
    }
}

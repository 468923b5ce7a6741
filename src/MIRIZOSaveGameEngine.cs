/*
 * Keeps one save-game handler that reads and writes Game1.CurrentData as XML in a storage
 * container. Load and Save act at once when a connected device is held; otherwise they open the
 * device selector, and findStorageDevice finishes the request, choosing load or save by the state
 * string. load also passes the stored volumes to the audio engine and raises SaveGamesLoaded.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework.Storage;
using System.Xml.Serialization;

namespace TimeGuy
{
    public class MIRIZOSaveGameEngine
    {
        #region Constants

        private const string GAME_NAME = "Bleed";
        private const string SAVE_FILE_NAME = "savegame.sav";
        private const string OPTIONS_FILE_NAME = "options.sav";

        #endregion

        #region Fields

        private StorageDevice storageDevice;
        private static MIRIZOSaveGameEngine instance;
        private bool saveGamesLoaded = false;

        #endregion

        #region Properties

        private MIRIZOSaveGameEngine()
        {
        }

        /// <summary>
        /// Creates the single instance on first call; the private constructor leaves this as the
        /// only way to get one.
        /// </summary>
        public static MIRIZOSaveGameEngine GetInstance()
        {
            if (instance == null)
            {
                instance = new MIRIZOSaveGameEngine();
            }

            return instance;
        }

        public bool SaveGamesLoaded
        {
            get
            {
                return saveGamesLoaded;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// When EndShowSelector returns null, nothing is read or written and SaveGamesLoaded keeps
        /// its value.
        /// </summary>
        private void findStorageDevice(IAsyncResult result)
        {
            storageDevice = StorageDevice.EndShowSelector(result);

            if (storageDevice != null)
            {
                if (result.AsyncState.Equals("loadRequest"))
                {
                    load();
                }
                else if (result.AsyncState.Equals("saveRequest"))
                {
                    save();
                }
            }
        }

        public void Load()
        {
            if ((storageDevice == null) || (!storageDevice.IsConnected))
            {
                StorageDevice.BeginShowSelector(new AsyncCallback(findStorageDevice), "loadRequest");
            }
            else
            {
                load();
            }
        }

        public void Save()
        {
            if ((storageDevice == null) || (!storageDevice.IsConnected))
            {
                StorageDevice.BeginShowSelector(new AsyncCallback(findStorageDevice), "saveRequest");
            }
            else
            {
                save();
            }
        }

        private void load()
        {
            // Every load starts fresh progress, fills it from the save file when there is one
            // (fields the file lacks keep their defaults), and still sets the loaded flag, so
            // callers waiting on SaveGamesLoaded proceed.
            Game1.CurrentData = new SaveGameData();
            // BeginOpenContainer followed at once by EndOpenContainer opens the container
            // synchronously; disposal closes it.
            using (StorageContainer container = storageDevice.EndOpenContainer(storageDevice.BeginOpenContainer(GAME_NAME, null, null)))
            {
                if (container.FileExists(SAVE_FILE_NAME))
                {
                    using (Stream stream = container.OpenFile(SAVE_FILE_NAME, FileMode.Open))
                    {
                        Game1.CurrentData = (SaveGameData)new XmlSerializer(typeof(SaveGameData)).Deserialize(stream);
                    }
                }
            }
            // Stored volumes are divided by 10, so a stored 7 becomes 0.7.
            MIRIZOAudioEngine.GetInstance().SetMusicVolume(Game1.CurrentData.MusicVolume / 10f);
            MIRIZOAudioEngine.GetInstance().SetSFXVolume(Game1.CurrentData.SFXVolume / 10f);
            saveGamesLoaded = true;
        }

        private void save()
        {
            // Opens the container the same way as load and serialises all of Game1.CurrentData to
            // the save file in one pass.
            using (StorageContainer container = storageDevice.EndOpenContainer(storageDevice.BeginOpenContainer(GAME_NAME, null, null)))
            using (Stream stream = container.CreateFile(SAVE_FILE_NAME))
            {
                new XmlSerializer(typeof(SaveGameData)).Serialize(stream, Game1.CurrentData);
            }
        }

        #endregion
    }
}

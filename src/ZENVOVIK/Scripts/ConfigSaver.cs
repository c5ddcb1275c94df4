/*
 * Holds the saved progress as one shared instance. LoadIfNotExists creates it once and fills it
 * from config.xml under the persistent data path when that file exists, and SaveConfig writes the
 * parameters back to the same file as XML.
 */
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

namespace ZENVOVIK {
    public class ConfigSaver
    {
        #region Singleton
        public static ConfigSaver CONFIG_SAVER = null;
        #endregion

        // What is saved: 1 = unlocked. A new config has the first car and the first track unlocked and no cash.
        public class Parameters
        {
            /// <summary>
            /// The track list also uses the car slot count: 16 entries, with only entry 0 set.
            /// </summary>
            public int[] listOfUnlockedCars = ConfigSaver.FirstUnlocked();
            public int[] listOfUnlockedTracks = ConfigSaver.FirstUnlocked();
            public int actualTotalCash = 0;
        }

        #region Public Vars
        public Parameters parameters = new Parameters();
        #endregion

        #region Methods
        private static int[] FirstUnlocked()
        {
            int[] list = new int[BasicDefines.MAX_SAVED_CARS];
            list[0] = 1;
            return list;
        }
        private static string GetConfigPath()
        {
            return Path.Combine(Application.persistentDataPath, "config.xml");
        }
        public static void LoadIfNotExists()
        {
            // Later calls do nothing, so the file is read at most once per run.
            if (ConfigSaver.CONFIG_SAVER == null)
            {
                ConfigSaver.CONFIG_SAVER = new ConfigSaver();
                if (File.Exists(ConfigSaver.GetConfigPath()))
                {
                    using (FileStream stream = File.OpenRead(ConfigSaver.GetConfigPath()))
                    {
                        // The instance is assigned before reading, so if a broken file makes
                        // Deserialize throw, CONFIG_SAVER keeps the defaults and no later call
                        // tries again.
                        ConfigSaver.CONFIG_SAVER.parameters = (Parameters)new XmlSerializer(typeof(Parameters)).Deserialize(stream);
                    }
                }
            }
        }
        public void SaveConfig()
        {
            // File.Create replaces any earlier file.
            using (FileStream stream = File.Create(ConfigSaver.GetConfigPath()))
            {
                new XmlSerializer(typeof(Parameters)).Serialize(stream, this.parameters);
            }
        }
        #endregion
    }
}

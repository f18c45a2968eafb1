using System;
using System.IO;
using System.Xml.Serialization;
using PrideTra;

namespace Toolbar.Managers
{
    /// <summary>
    /// The user's toolbar settings, kept as XML in the settings file.
    /// </summary>
    public class UserSettings
    {
        /// <summary>
        /// The site the requests go to; copied into Globals.Host at start and at login.
        /// </summary>
        public string Host = Globals.DefaultHost;
        /// <summary>
        /// "Keep me logged in": the login is kept in Username and Password, and the next start
        /// logs in with it at once.
        /// </summary>
        public bool SaveLoginInfo = false;
        public string Username = "";
        public string Password = "";
        public bool HideRandom = false;
        public bool HideRecentlyAdded = false;
        public bool HideRecommended = false;
        public bool HideTopTen = false;
        public bool SortFolderItems = false;
        public bool EnableHotKeys = true;
    }

    /// <summary>
    /// Loads and saves the settings in a file in the Calbenia folder (CalbeniaIO).
    /// </summary>
    public class UserSettingsManager
    {
        public const string SettingsFileName = "settings.xml";

        private UserSettings settings = new UserSettings();

        public UserSettings Settings
        {
            get { return settings; }
        }

        /// <summary>
        /// A missing, empty or unreadable file leaves the defaults.
        /// </summary>
        public void Load()
        {
            // ReadFromFile cannot make the Calbenia folder and would retry for seconds before
            // giving up, so a first start, with no file yet, keeps the defaults at once.
            if (!File.Exists(CalbeniaIO.GetCalbeniaDirectory() + "/" + SettingsFileName))
            {
                settings = new UserSettings();
                return;
            }

            string text;
            CalbeniaIO.ReadFromFile(SettingsFileName, false, out text);

            if (String.IsNullOrEmpty(text) || text.Trim() == "")
            {
                settings = new UserSettings();
                return;
            }

            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(UserSettings));
                using (StringReader reader = new StringReader(text))
                {
                    settings = (UserSettings)serializer.Deserialize(reader);
                }
            }
            catch (InvalidOperationException)
            {
                settings = new UserSettings();
            }
        }

        /// <summary>
        /// Replaces the whole file with the current settings.
        /// </summary>
        public bool Save()
        {
            XmlSerializer serializer = new XmlSerializer(typeof(UserSettings));
            using (StringWriter writer = new StringWriter())
            {
                serializer.Serialize(writer, settings);
                return CalbeniaIO.WriteToFile(writer.ToString(), SettingsFileName, FileMode.Create);
            }
        }
    }
}

/*
 * Application settings: the constructor computes default folders under the program folder, the
 * temp folder and the user's Documents (or profile) folder. Every settable path and flag stores
 * through the inherited Set helper with its backing field. Folder properties without setters are
 * recomputed from PritezaDataPath on each read. Changes in CurrentUserSettings are forwarded
 * through the inherited OnSettingChanged.
 */
using System;
using System.IO;
using Priteza.Framework.Settings;

namespace Priteza.Framework.UI
{
    public class PritezaSettings : SettingsStore
    {
        public static class RealtimeRenderingMethod
        {
            /// <summary>
            /// Exposes RenderingModes.RealTime under this nested name.
            /// </summary>
            public const int Realtime = RenderingModes.RealTime;
        }

        private string m_pritezaPath;
        private string m_pritezaDataPath;
        private string m_tempPath;
        private string m_projectsPath;
        private string m_picturesPath;
        private string m_customOutputPictureFolder;
        private string m_onlineUploadFolder;
        private bool m_useCustomOutputPictureFolder;
        /// <summary>
        /// 3D tiles are on by default, and bumped borders are off.
        /// </summary>
        private bool m_use3DTiles = true;
        private bool m_useBumpedBorders;

        public PritezaSettings()
        {
            // The program folder, whose Data subfolder holds the data files.
            m_pritezaPath = AppDomain.CurrentDomain.BaseDirectory;
            m_pritezaDataPath = Path.Combine(m_pritezaPath, "Data");
            m_tempPath = Path.Combine(Path.GetTempPath(), "Priteza");
            string documents = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            // Falls back to the user profile when Documents resolves to an empty string. The
            // projects folder is then, for example, <Documents>\Priteza\Projects.
            if (string.IsNullOrEmpty(documents))
                documents = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            m_projectsPath = Path.Combine(documents, "Priteza", "Projects");
            m_picturesPath = Path.Combine(documents, "Priteza", "Pictures");
            // The custom output folder starts as the pictures folder. It only takes effect once
            // UseCustomOutputPictureFolder, false by default, is turned on.
            m_customOutputPictureFolder = m_picturesPath;
            UserSettingsFile = Path.Combine(documents, "Priteza", "UserSettings.txt");
            m_onlineUploadFolder = Path.Combine(documents, "Priteza", "Uploads");
            CurrentUserSettings = new UserSettings();
            // Relays every user-setting change as this store's own change.
            CurrentUserSettings.SettingChanged += (sender, e) => OnSettingChanged(e);
        }

        public UserSettings CurrentUserSettings { get; }

        public string UserSettingsFile { get; }

        public string PritezaPath { get => m_pritezaPath; set => Set(ref m_pritezaPath, value); }

        public string PritezaDataPath { get => m_pritezaDataPath; set => Set(ref m_pritezaDataPath, value); }

        /// <summary>
        /// Computed on each read, so it follows later changes to PritezaDataPath.
        /// </summary>
        public string HandlesPath
        {
            get { return Path.Combine(PritezaDataPath, "Handles"); }
        }

        public string MaterialLibraryPath
        {
            get { return Path.Combine(PritezaDataPath, "MaterialLibrary"); }
        }

        public string TempPath { get => m_tempPath; set => Set(ref m_tempPath, value); }

        public string ProjectsPath { get => m_projectsPath; set => Set(ref m_projectsPath, value); }

        public string PicturesPath { get => m_picturesPath; set => Set(ref m_picturesPath, value); }

        public bool UseCustomOutputPictureFolder { get => m_useCustomOutputPictureFolder; set => Set(ref m_useCustomOutputPictureFolder, value); }

        public string CustomOutputPictureFolder { get => m_customOutputPictureFolder; set => Set(ref m_customOutputPictureFolder, value); }

        // Where the online upload (its stand-in in stubs/) receives the files.
        public string OnlineUploadFolder { get => m_onlineUploadFolder; set => Set(ref m_onlineUploadFolder, value); }

        public bool Use3DTiles { get => m_use3DTiles; set => Set(ref m_use3DTiles, value); }

        public bool UseBumpedBorders { get => m_useBumpedBorders; set => Set(ref m_useBumpedBorders, value); }
    }
}

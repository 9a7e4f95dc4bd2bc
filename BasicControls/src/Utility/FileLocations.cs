/*
 * Keeps the last folders used for saving device files and for support email in persisted
 * application settings, falling back to the user's personal documents folder when the stored
 * folder no longer exists. The Set methods return a folder that exists and store any fallback
 * without saving it; the Save methods store a path and persist all settings at once.
 */
using System;
using System.IO;

namespace Utility
{
    public static class FileLocations
    {
        public static string Mydocuments
        {
            get
            {
                return _Mydocuments;
            }

            private set
            {
                _Mydocuments = value;
            }
        }

        /// <summary>
        /// Read once, when the class is first used.
        /// </summary>
        private static string _Mydocuments = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        public static string SetDefaultPath()
        {
            if (Directory.Exists(global::BasicControls.Properties.Settings.Default.PreviousPath))
            {
                return global::BasicControls.Properties.Settings.Default.PreviousPath;
            }

            // The fallback is assigned without Save, so it is written only when a later Save call
            // persists the settings.
            return global::BasicControls.Properties.Settings.Default.PreviousPath = Mydocuments;
        }

        public static void SavePreviousPath(string PreviousPath)
        {
            // The path is stored without checking that it exists; SetDefaultPath replaces it later
            // if it does not.
            global::BasicControls.Properties.Settings.Default.PreviousPath = PreviousPath;
            global::BasicControls.Properties.Settings.Default.Save();
        }

        public static string SetDefaultEmailSupportPath()
        {
            if (Directory.Exists(global::BasicControls.Properties.Settings.Default.EmailSupportPath))
            {
                return global::BasicControls.Properties.Settings.Default.EmailSupportPath;
            }

            return global::BasicControls.Properties.Settings.Default.EmailSupportPath = Mydocuments;
        }

        public static void SaveDefaultEmailSupportPath(string PreviousPath)
        {
            global::BasicControls.Properties.Settings.Default.EmailSupportPath = PreviousPath;
            global::BasicControls.Properties.Settings.Default.Save();
        }
    }


}

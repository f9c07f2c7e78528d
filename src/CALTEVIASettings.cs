/*
 * Finds or creates a settings folder under the APPDATA directory, seeds a default XML settings
 * file, and loads or saves the prefix and suffix strings through the general table of a Settings
 * dataset. Callers construct it, call CheckPaths to fill the folder and file paths, and then call
 * GetSettings; SaveSettings writes back over row 0 of the general table. Every file operation
 * swallows its errors, so on failure the fields keep their current values.
 */
using System;

using System.IO;

namespace AlbumMaker
{
    public class CALTEVIASettings
    {
        private string settingsfoldername = String.Empty;
        private string settingsfilename = String.Empty;

        private string settingsfolderpath = String.Empty;
        private string settingsfilepath = String.Empty;

        public String GetFolderName
        {
            get { return settingsfoldername; }
        }
        public String GetFolderPath
        {
            get { return settingsfolderpath; }
        }
        public String GetFileName
        {
            get { return settingsfilename; }
        }
        public String GetFilePath
        {
            get { return settingsfilepath; }
        }

        public bool FolderPathExists()
        {
            return Directory.Exists(settingsfolderpath);
        }





        /// <summary>
        /// These defaults go into the seed row and stay in place when no stored file can be read.
        /// </summary>
        public string strSuffixCALTEVIA = "_TaltaLor";
        public string strPrefixCALTEVIA = "(audio) ";

        public Settings settings = new Settings();

        public CALTEVIASettings(string settingsfoldername, string settingsfilename)
        {
            this.settingsfoldername = settingsfoldername;
            this.settingsfilename = settingsfilename;
        }


        /// <summary>
        /// Returns the settings file path, or an empty string when APPDATA is unset or empty or the
        /// folder can be neither found nor created; the folder path is still set in the last case.
        /// </summary>
        public string CheckPaths()
        {


            // get paths
            if (Environment.GetEnvironmentVariable("APPDATA") != null)
            {

                if (!Environment.GetEnvironmentVariable("APPDATA").Equals(""))
                {
                    String appdatastring = Environment.GetEnvironmentVariable("APPDATA");
                    settingsfolderpath = Path.Combine(appdatastring, settingsfoldername);
                    if (!FolderPathExists())
                    {
                        try
                        {
                            Directory.CreateDirectory(settingsfolderpath);
                        }
                        catch
                        {
                        }
                    }
                    // The check is repeated because the empty catch above hides a failed create;
                    // the file path is set only for a folder that exists.
                    if (FolderPathExists())
                    {
                        settingsfilepath = Path.Combine(settingsfolderpath, settingsfilename);
                    }
                }
            }

            return settingsfilepath;
        }


        public void GetSettings()
        {
            try
            {
                // This checks settingsfilename relative to the working directory, not the APPDATA
                // path, and seeds a default file there. A folder that can't be written keeps no seed
                // and the stored file is still read below.
                if (!File.Exists(settingsfilename))
                {

                    Settings.generalRow settingsRow = settings.general.NewgeneralRow();
                    settingsRow.prefix = strPrefixCALTEVIA;
                    settingsRow.suffix = strSuffixCALTEVIA;
                    settings.general.AddgeneralRow(settingsRow);


                    try
                    {
                        settings.WriteXml(settingsfilename);
                    }
                    catch
                    {
                    }
                }


                // The working-directory seed is copied into the APPDATA folder only when no stored
                // file is there, so saved settings are not replaced by defaults; if the seed was
                // never written, the copy throws and the outer catch skips the read.
                if (Directory.Exists(GetFolderPath))
                {


                    if (!File.Exists(settingsfilepath))
                    {
                        File.Copy(settingsfilename, GetFilePath, false);
                    }

                }

                // CheckPaths must run first. With an empty settingsfilepath this throws and the
                // empty catch keeps the defaults. The seed row is dropped first, so that row 0 is
                // the stored one.
                settings.general.Clear();
                settings.ReadXml(settingsfilepath, System.Data.XmlReadMode.Auto);




                // Only row 0 is used; any later rows in the file are ignored.
                if (settings.general.Count > 0)
                {
                    if (settings.general[0].prefix != null)
                    {
                        strPrefixCALTEVIA = settings.general[0].prefix;
                    }
                    if (settings.general[0].suffix != null)
                    {
                        strSuffixCALTEVIA = settings.general[0].suffix;
                    }

                }


            }
            catch
            {

            }
        }

        public void SaveSettings(string prefix, string suffix)
        {
            try
            {
                // An empty general table makes this index throw, and an empty file path makes
                // WriteXml throw; both end in the catch with nothing saved.
                if (settings.general[0] != null)
                {
                    settings.general[0].suffix = suffix;
                    settings.general[0].prefix = prefix;
                    settings.WriteXml(GetFilePath);
                }
            }
            catch
            {
            }


        }

    }
}

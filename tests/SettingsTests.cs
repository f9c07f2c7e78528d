/*
 * Saves a prefix and suffix under a fresh APPDATA folder and reads them back with a second
 * CALTEVIASettings; each instance calls CheckPaths, then GetSettings, before use.
 */
using System;
using AlbumMaker;
using Xunit;

public class SettingsTests
{
    [Fact]
    public void SavedPrefixAndSuffixComeBackInANewSettings()
    {
        Environment.SetEnvironmentVariable("APPDATA", TestFiles.TempDir());
        CALTEVIASettings saved = new CALTEVIASettings(MP3AlbumReader.AppDataMit, MP3AlbumReader.settingsfilename);
        saved.CheckPaths();
        saved.GetSettings();
        saved.SaveSettings("[mine] ", "_Mine");

        CALTEVIASettings read = new CALTEVIASettings(MP3AlbumReader.AppDataMit, MP3AlbumReader.settingsfilename);
        read.CheckPaths();
        read.GetSettings();

        Assert.Equal("[mine] ", read.strPrefixCALTEVIA);
        Assert.Equal("_Mine", read.strSuffixCALTEVIA);
    }
}

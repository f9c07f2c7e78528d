/*
 * Runs the built programs through TestFiles.Run and checks what they leave on disk. A folder
 * argument packs its mp3 files into one album whose tag holds title, album and artist frames. The
 * -script form, with -input and -output, unpacks an album back to the original track bytes.
 * Settings stored under the APPDATA folder change the prefix and suffix in the album's name.
 */
using System.IO;
using System.Text;
using AlbumMaker;
using Xunit;

/// <summary>
/// Runs both built programs, v3.61 (src) and v3.52 (v352), on their command lines.
/// </summary>
public class ProgramTests
{
    /// <summary>
    /// Two tracks of 30 and 20 frames in a folder named Gold, which the album tests expect as title
    /// and album name.
    /// </summary>
    private static string Gold(out string waterloo, out string queen)
    {
        string gold = Path.Combine(TestFiles.TempDir(), "Gold");
        Directory.CreateDirectory(gold);
        waterloo = TestFiles.Track(gold, "Abba - Waterloo.mp3", 30, 1);
        queen = TestFiles.Track(gold, "Abba - Dancing Queen.mp3", 20, 2);
        return gold;
    }

    /// <summary>
    /// With the layout TestFiles.Track writes (ID, size 0 0 0 5, two flag bytes, encoding 0, Song),
    /// these offsets fit a start just past the ID. Then start + 3 is the last size byte and start +
    /// 7 the first text byte. The size counts the encoding byte, hence the - 1, and only its lowest
    /// byte is read.
    /// </summary>
    private static string TagText(byte[] album, string frame)
    {
        int start = ID3v2.GetTagStart(frame, album);
        // ISO-8859-1 maps each byte to one character, so a one-byte é or ö reads back as in Café
        // or Björk.
        return Encoding.GetEncoding("ISO-8859-1").GetString(album, start + 7, album[start + 3] - 1);
    }

    [Theory]
    [InlineData("src", "MP3AlbumMaker")]
    [InlineData("v352", "MP3AlbumMaker352")]
    public void AFolderArgumentPacksTheFolder(string project, string program)
    {
        string waterloo, queen;
        string gold = Gold(out waterloo, out queen);

        // The run must exit with code 0; Run throws instead if the program is still open after a
        // minute.
        Assert.Equal(0, TestFiles.Run(TestFiles.TempDir(), project, program, gold));

        // The expected name puts (audio) and _TaltaLor around the tracks' artist and the folder
        // name.
        byte[] album = File.ReadAllBytes(Path.Combine(gold, "(audio) Abba - Gold_TaltaLor.mp3"));
        Assert.Equal("ID3", Encoding.ASCII.GetString(album, 0, 3));
        Assert.Equal("Gold", TagText(album, "TIT2"));
        Assert.Equal("Gold", TagText(album, "TALB"));
        Assert.Equal("Abba", TagText(album, "TPE1"));
    }

    [Theory]
    [InlineData("src", "MP3AlbumMaker")]
    [InlineData("v352", "MP3AlbumMaker352")]
    public void ScriptInputUnpacksTheAlbumIntoOutput(string project, string program)
    {
        string waterloo, queen;
        string gold = Gold(out waterloo, out queen);
        string album = Path.Combine(gold, "(audio) Abba - Gold_TaltaLor.mp3");
        // A TIT2 frame: ID, size bytes 0 0 0 5, two flag bytes, encoding byte 0, then the four
        // letters of Gold.
        TestFiles.Album(album, Encoding.ASCII.GetBytes("TIT2\0\0\0\u0005\0\0\0Gold"), waterloo, queen);
        string work = TestFiles.TempDir();
        string output = Path.Combine(work, "out");

        // -output is relative; it is expected under work, the working folder Run gives the
        // program.
        Assert.Equal(0, TestFiles.Run(work, project, program, "-script", "-input=" + album, "-output=out"));

        Assert.Equal(File.ReadAllBytes(waterloo), File.ReadAllBytes(Path.Combine(output, "Abba - Waterloo.mp3")));
        Assert.Equal(File.ReadAllBytes(queen), File.ReadAllBytes(Path.Combine(output, "Abba - Dancing Queen.mp3")));
    }

    [Theory]
    [InlineData("src", "MP3AlbumMaker")]
    [InlineData("v352", "MP3AlbumMaker352")]
    public void AccentedNamesKeepTheTagAndTableLayout(string project, string program)
    {
        string cafe = Path.Combine(TestFiles.TempDir(), "Café");
        Directory.CreateDirectory(cafe);
        string joga = TestFiles.Track(cafe, "Björk - Jóga.mp3", 30, 1);
        string army = TestFiles.Track(cafe, "Björk - Army of Me.mp3", 20, 2);

        Assert.Equal(0, TestFiles.Run(TestFiles.TempDir(), project, program, cafe));

        string path = Path.Combine(cafe, "(audio) Björk - Café_TaltaLor.mp3");
        byte[] album = File.ReadAllBytes(path);
        Assert.Equal("Café", TagText(album, "TALB"));
        Assert.Equal("Björk", TagText(album, "TPE1"));
        int tag;
        using (FileStream stream = File.OpenRead(path))
        {
            tag = ID3v2.getID3v2Length(stream);
        }
        // the tag, the marker bytes, ten blank frames, the count, 501 bytes a track, the tracks
        long tracks = new FileInfo(joga).Length + new FileInfo(army).Length;
        // Ten blank frames of 417 bytes give 4170 and the count field 12. Each table entry takes
        // 501 bytes, however long the accented names are in UTF-8.
        Assert.Equal(tag + 5 + 4170 + 12 + 2 * 501 + tracks, album.Length);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void StoredPrefixAndSuffixNameTheAlbum(bool seedCannotBeWritten)
    {
        string work = TestFiles.TempDir();
        // Run sets APPDATA to work, so the settings file is written where the program looks under
        // APPDATA.
        Directory.CreateDirectory(Path.Combine(work, MP3AlbumReader.AppDataMit));
        File.WriteAllText(Path.Combine(work, MP3AlbumReader.AppDataMit, MP3AlbumReader.settingsfilename),
            "<?xml version=\"1.0\" standalone=\"yes\"?>\n<Settings>\n  <general>\n    <prefix>[mine] </prefix>\n    <suffix>_Mine</suffix>\n  </general>\n</Settings>");
        if (seedCannotBeWritten)
        {
            // a folder stands where the default file would be written in the working folder
            Directory.CreateDirectory(Path.Combine(work, MP3AlbumReader.settingsfilename));
        }
        string waterloo, queen;
        string gold = Gold(out waterloo, out queen);

        Assert.Equal(0, TestFiles.Run(work, "src", "MP3AlbumMaker", gold));

        // Both cases expect the stored [mine] and _Mine in the name, so a folder blocking the
        // default file does not stop the stored settings being used.
        Assert.True(File.Exists(Path.Combine(gold, "[mine] Abba - Gold_Mine.mp3")));
    }
}

using System.IO;
using System.Text;
using AlbumMaker;
using Xunit;

/// <summary>
/// Runs both built programs, v3.61 (src) and v3.52 (v352), on their command lines.
/// </summary>
public class ProgramTests
{
    private static string Gold(out string waterloo, out string queen)
    {
        string gold = Path.Combine(TestFiles.TempDir(), "Gold");
        Directory.CreateDirectory(gold);
        waterloo = TestFiles.Track(gold, "Abba - Waterloo.mp3", 30, 1);
        queen = TestFiles.Track(gold, "Abba - Dancing Queen.mp3", 20, 2);
        return gold;
    }

    private static string TagText(byte[] album, string frame)
    {
        int start = ID3v2.GetTagStart(frame, album);
        return Encoding.UTF8.GetString(album, start + 7, album[start + 3] - 1);
    }

    [Theory]
    [InlineData("src", "MP3AlbumMaker")]
    [InlineData("v352", "MP3AlbumMaker352")]
    public void AFolderArgumentPacksTheFolder(string project, string program)
    {
        string waterloo, queen;
        string gold = Gold(out waterloo, out queen);

        Assert.Equal(0, TestFiles.Run(TestFiles.TempDir(), project, program, gold));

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
        TestFiles.Album(album, Encoding.ASCII.GetBytes("TIT2\0\0\0\u0005\0\0\0Gold"), waterloo, queen);
        string work = TestFiles.TempDir();
        string output = Path.Combine(work, "out");

        Assert.Equal(0, TestFiles.Run(work, project, program, "-script", "-input=" + album, "-output=out"));

        Assert.Equal(File.ReadAllBytes(waterloo), File.ReadAllBytes(Path.Combine(output, "Abba - Waterloo.mp3")));
        Assert.Equal(File.ReadAllBytes(queen), File.ReadAllBytes(Path.Combine(output, "Abba - Dancing Queen.mp3")));
    }
}

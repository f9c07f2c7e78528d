using System.IO;
using AlbumMaker;
using Xunit;

public class AlbumReaderTests
{
    [Theory]
    [InlineData("cover.png", "AlbumArt.png")]
    [InlineData("cover.jpg", "AlbumArt.jpg")]
    public void ExtractExtrasWritesTheCoverFromTheTag(string cover, string art)
    {
        string dir = TestFiles.TempDir();
        string picture = Path.Combine(dir, cover);
        File.WriteAllBytes(picture, TestFiles.Frames(new byte[] { 0x89, 0x50, 0x4E, 0x47 }, 1500, 1, 4));
        string track = TestFiles.Track(dir, "Abba - Waterloo.mp3", 10, 5);
        string album = Path.Combine(dir, "album.mp3");
        TestFiles.Album(album, MIOMP3Tags.tag_writer_Image(picture, MIOMP3Tags.TAG_IMAGE_PICTURETYPE_FRONT), track);
        string output = Path.Combine(dir, "out");
        bool abort = false;

        string[] tracks = new AlbumReader().read_Album(album, output, false, ref abort, false, null, null, null, null, true);

        Assert.Equal(new[] { "Abba - Waterloo.mp3" }, tracks);
        Assert.Equal(File.ReadAllBytes(picture), File.ReadAllBytes(Path.Combine(output, art)));
    }
}

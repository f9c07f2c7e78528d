/*
 * Builds an album file with TestFiles.Album, unpacks it with read_Album into a new output folder
 * and compares what comes out with the source bytes. One test puts a cover picture in the album's
 * tag and expects it back as AlbumArt with the cover's extension. The other expects tracks with
 * accented names back byte for byte, replacing a larger file already in the output folder.
 */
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
        // A 1500-byte picture whose first four bytes are the given ones and the rest random from
        // seed 4; only its bytes are compared, so its content need not be a real image.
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

    [Fact]
    public void UnpackWritesEachTrackWholeUnderItsAccentedName()
    {
        string dir = TestFiles.TempDir();
        string joga = TestFiles.Track(dir, "Björk - Jóga.mp3", 10, 1);
        string army = TestFiles.Track(dir, "Björk - Army of Me.mp3", 12, 2);
        string album = Path.Combine(dir, "album.mp3");
        TestFiles.Album(album, new byte[20], joga, army);
        string output = Path.Combine(dir, "out");
        Directory.CreateDirectory(output);
        // an older, longer file of the same name is replaced, not written over
        File.WriteAllBytes(Path.Combine(output, "Björk - Jóga.mp3"), new byte[20000]);
        bool abort = false;

        string[] tracks = new AlbumReader().read_Album(album, output, false, ref abort, false, null, null, null, null, false);

        Assert.Equal(new[] { "Björk - Jóga.mp3", "Björk - Army of Me.mp3" }, tracks);
        // Equal bytes also prove the 20000-byte file was replaced, since the track is 10 frames of
        // 417 bytes plus a small tag.
        Assert.Equal(File.ReadAllBytes(joga), File.ReadAllBytes(Path.Combine(output, "Björk - Jóga.mp3")));
        Assert.Equal(File.ReadAllBytes(army), File.ReadAllBytes(Path.Combine(output, "Björk - Army of Me.mp3")));
    }
}

/*
 * Writes small files of a tag followed by frames, reads them with MP3Header and checks the
 * bitrate, frame length, VBR fields and blank frame. Read asserts that a frame header was found,
 * so each test using it fails early on a file with none. The last test calls ReadMP3Information
 * itself to see it return false.
 */
using System;
using System.IO;
using System.Text;
using AlbumMaker;
using Xunit;

public class MP3HeaderTests
{
    private static MP3Header Read(params byte[][] parts)
    {
        string path = Path.Combine(TestFiles.TempDir(), "track.mp3");
        File.WriteAllBytes(path, TestFiles.Join(parts));
        MP3Header header = new MP3Header();
        Assert.True(header.ReadMP3Information(path));
        return header;
    }

    private static byte[] Blank(byte[] head, int length)
    {
        byte[] blank = new byte[length];
        Array.Copy(head, blank, 4);
        return blank;
    }

    [Fact]
    public void ReadsTheFirstFrameAfterTheTag()
    {
        // 417 = 144000 * 128 / 44100 with no padding; the tag's 300 bytes are skipped, not scanned
        // for a header.
        MP3Header header = Read(TestFiles.Tag(new byte[300]), TestFiles.Frames(TestFiles.Header, 417, 5, 1));

        Assert.Equal(128, header.intBitRate);
        Assert.Equal(417, header.intFrameLength);
        Assert.False(header.hasVBR);
        Assert.Null(header.bVBRFrame);
        Assert.Equal(Blank(TestFiles.Header, 417), header.bBlankFrame);
    }

    [Fact]
    public void Mpeg2FramesUseTheirOwnBitrateAndLength()
    {
        // MPEG-2 layer III, bitrate index 8 (64 kbit/s), 22.05 kHz, padded: 72000 * 64 / 22050 + 1
        byte[] head = { 0xFF, 0xF3, 0x82, 0x00 };

        MP3Header header = Read(TestFiles.Tag(new byte[10]), TestFiles.Frames(head, 209, 3, 3));

        Assert.Equal(64, header.intBitRate);
        Assert.Equal(209, header.intFrameLength);
    }

    [Theory]
    [InlineData(0x00, 36, "Xing")] // stereo: after 32 bytes of side information
    [InlineData(0xC0, 21, "Xing")] // mono: after 17
    [InlineData(0x00, 36, "VBRI")]
    public void VbrHeaderMakesTheFirstFrameTheVbrFrame(byte mode, int offset, string name)
    {
        // 0xFB is MPEG-1 layer III; the top two bits of the fourth byte give the channel mode,
        // both set meaning mono.
        byte[] head = { 0xFF, 0xFB, 0x90, mode };
        byte[] frames = TestFiles.Frames(head, 417, 3, 2);
        // The text lands in the first frame: 4 header bytes plus 32 or 17 of side information for
        // Xing, or byte 36 for VBRI.
        Encoding.ASCII.GetBytes(name).CopyTo(frames, offset);

        MP3Header header = Read(TestFiles.Tag(new byte[20]), frames);

        byte[] first = new byte[417];
        Array.Copy(frames, first, 417);
        Assert.True(header.hasVBR);
        Assert.Equal(first, header.bVBRFrame);
        Assert.Equal(Blank(head, 417), header.bBlankFrame);
    }

    [Fact]
    public void AnAlbumsMarkerBytesAreSkippedForItsFirstBlankFrame()
    {
        // FF 00 FF 00 FF, then FF FB: the FF FF pair syncs but is layer I
        MP3Header header = Read(TestFiles.Tag(new byte[50]), new byte[] { 255, 0, 255, 0, 255 }, Blank(TestFiles.Header, 417));

        Assert.Equal(Blank(TestFiles.Header, 417), header.bBlankFrame);
    }

    [Fact]
    public void AFileWithoutFramesIsNoMP3()
    {
        string path = Path.Combine(TestFiles.TempDir(), "none.mp3");
        // The only windows here that start with 0xFF are these two. FB F0 has bitrate index 15,
        // and FD has layer index 2, not layer III. The zeros after them never sync.
        File.WriteAllBytes(path, TestFiles.Join(TestFiles.Tag(new byte[10]), new byte[] { 0xFF, 0xFB, 0xF0, 0, 0xFF, 0xFD, 0x90, 0 }, new byte[500]));

        Assert.False(new MP3Header().ReadMP3Information(path));
    }
}

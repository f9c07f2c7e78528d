/*
 * Checks that shuffleTable keeps every row a TracksRow with its cells together, and that TrimFrom
 * removes a part once, only at the chosen end, ignoring case.
 */
using System.Collections.Generic;
using AlbumMaker;
using SELRARIA.Utility;
using Xunit;

public class AlbumTests
{
    [Fact]
    public void ShuffledTracksStayTracksRows()
    {
        Album album = new Album();
        for (int i = 0; i < 5; i++)
        {
            Album.TracksRow row = album.Tracks.NewTracksRow();
            row.TrackName = "Track " + i + ".mp3";
            row.TrackFullName = "/music/Track " + i + ".mp3";
            row.TrackLength = 1000 + i;
            album.Tracks.AddTracksRow(row);
        }

        MP3AlbumReader.shuffleTable(album.Tracks);

        List<long> lengths = new List<long>();
        foreach (Album.TracksRow row in album.Tracks)
        {
            // Each full name was built from its own track name, so this fails if a shuffle mixed
            // cells of different rows.
            Assert.Equal("/music/" + row.TrackName, row.TrackFullName);
            lengths.Add(row.TrackLength);
        }
        // Sorted because the order after the shuffle is random; all five lengths must still be
        // there, once each.
        lengths.Sort();
        Assert.Equal(new long[] { 1000, 1001, 1002, 1003, 1004 }, lengths);
    }

    [Theory]
    [InlineData("Gold_TaltaLor", "_taltalor", true, "Gold")]
    [InlineData("(AUDIO) Gold", "(audio) ", false, "Gold")]
    [InlineData("Gold.mp3.mp3", ".mp3", true, "Gold.mp3")]
    [InlineData("_TaltaLor Gold", "_TaltaLor", true, "_TaltaLor Gold")]
    [InlineData("Gold", "(audio) ", false, "Gold")]
    public void TrimFromRemovesThePartOnceAtItsEnd(string text, string part, bool fromEnd, string trimmed)
    {
        Assert.Equal(trimmed, TrimStringFromString.TrimFrom(text, part, fromEnd));
    }
}

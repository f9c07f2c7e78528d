using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using AlbumMaker;

/// <summary>
/// Makes the MP3 tracks and albums the tests read, and runs the built programs under Mono.
/// </summary>
static class TestFiles
{
    /// <summary>
    /// MPEG-1 layer III, 128 kbit/s, 44.1 kHz, stereo, no padding: 417 bytes a frame.
    /// </summary>
    public static readonly byte[] Header = { 0xFF, 0xFB, 0x90, 0x00 };

    public static string TempDir()
    {
        string dir = Path.Combine(Path.GetTempPath(), "albumtests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    /// <summary>
    /// An ID3v2.3 tag around the given frames, sized as the program sizes its own.
    /// </summary>
    public static byte[] Tag(byte[] frames)
    {
        byte[] size = CALTEVIAByteOperations.GetByteLengthFromInt(frames.Length, 128);
        return Join(new byte[] { (byte)'I', (byte)'D', (byte)'3', 3, 0, 0 }, size, frames);
    }

    /// <summary>
    /// count frames with the given header and length, filled with bytes from seed.
    /// </summary>
    public static byte[] Frames(byte[] header, int length, int count, int seed)
    {
        Random random = new Random(seed);
        byte[] frames = new byte[length * count];
        random.NextBytes(frames);
        for (int i = 0; i < frames.Length; i += length)
        {
            Array.Copy(header, 0, frames, i, 4);
        }
        return frames;
    }

    /// <summary>
    /// A track: a small tag holding a TIT2 frame, then frames of Header.
    /// </summary>
    public static string Track(string dir, string name, int count, int seed)
    {
        byte[] title = Join(Encoding.ASCII.GetBytes("TIT2"), new byte[] { 0, 0, 0, 5, 0, 0, 0 }, Encoding.ASCII.GetBytes("Song"));
        string path = Path.Combine(dir, name);
        File.WriteAllBytes(path, Join(Tag(title), Frames(Header, 417, count, seed)));
        return path;
    }

    /// <summary>
    /// An album as the program lays it out: the tag, the marker bytes, ten blank frames, the track
    /// count, one entry of 501 bytes of UTF-8 a track, then the tracks.
    /// </summary>
    public static void Album(string path, byte[] tagFrames, params string[] tracks)
    {
        StringBuilder table = new StringBuilder(tracks.Length.ToString().PadRight(12));
        MemoryStream data = new MemoryStream();
        foreach (string track in tracks)
        {
            byte[] bytes = File.ReadAllBytes(track);
            string size = (bytes.Length / 10000.0).ToString(System.Globalization.CultureInfo.InvariantCulture);
            string entry = size + "[][]0[][]" + Path.GetFileName(track);
            table.Append(entry.PadRight(501 - Encoding.UTF8.GetByteCount(entry) + entry.Length));
            data.Write(bytes, 0, bytes.Length);
        }
        byte[] blanks = new byte[417 * 10];
        for (int i = 0; i < blanks.Length; i += 417)
        {
            Array.Copy(Header, 0, blanks, i, 4);
        }
        File.WriteAllBytes(path, Join(Tag(tagFrames), new byte[] { 255, 0, 255, 0, 255 }, blanks, Encoding.UTF8.GetBytes(table.ToString()), data.ToArray()));
    }

    public static byte[] Join(params byte[][] parts)
    {
        MemoryStream joined = new MemoryStream();
        foreach (byte[] part in parts)
        {
            joined.Write(part, 0, part.Length);
        }
        return joined.ToArray();
    }

    /// <summary>
    /// Runs a built program (project folder and assembly name) as a user would: under Mono with
    /// MONO_IOMAP=all, on this process's display, in the folder work, which is also its APPDATA.
    /// </summary>
    public static int Run(string work, string project, string program, params string[] args)
    {
        string testDir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
        string root = testDir;
        while (!File.Exists(Path.Combine(root, "src", "MP3AlbumMaker.csproj")))
        {
            root = Path.GetDirectoryName(root);
        }
        string configuration = Path.GetFileName(Path.GetDirectoryName(testDir));
        string exe = Path.Combine(root, project, "bin", configuration, "net48", program + ".exe");

        ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + exe + "\" \"" + string.Join("\" \"", args) + "\"");
        start.UseShellExecute = false;
        start.WorkingDirectory = work;
        start.EnvironmentVariables["MONO_IOMAP"] = "all";
        start.EnvironmentVariables["APPDATA"] = work;
        Process process = Process.Start(start);
        if (!process.WaitForExit(60000))
        {
            process.Kill();
            throw new TimeoutException(program + " did not exit; a message box may be open");
        }
        return process.ExitCode;
    }
}

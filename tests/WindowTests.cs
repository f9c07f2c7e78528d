using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using AlbumMaker;
using Xunit;

/// <summary>
/// The v3.61 window, made in the test's own process as Main makes it.
/// </summary>
public class WindowTests
{
    private static T Member<T>(MP3AlbumReader window, string name)
    {
        return (T)typeof(MP3AlbumReader).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(window);
    }

    [Fact]
    public void ClearTakesBothCoverPicturesOffTheWindow()
    {
        using (MP3AlbumReader window = new MP3AlbumReader(new string[0]))
        {
            PictureBox front = Member<PictureBox>(window, "pictureBoxCoverPack");
            PictureBox back = Member<PictureBox>(window, "pictureBoxCoverPackBack");
            front.Image = new Bitmap(1, 1);
            back.Image = new Bitmap(1, 1);

            typeof(MP3AlbumReader).GetMethod("btnClear_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(window, new object[] { null, null });

            Assert.Null(front.Image);
            Assert.Null(back.Image);
        }
    }
}

/*
 * Creates the main windows in the test process and drives them by reflection, reading private
 * fields and calling private handlers by name. The tests check that Clear removes both cover
 * images. They check that a pack failing on a track shows a Pack Error box, leaves no album and
 * gives the buttons back. They also check where a cover is placed in a wider panel.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using AlbumMaker;
using Xunit;

/// <summary>
/// The v3.61 and v3.52 windows, made in the test's own process as Main makes them.
/// </summary>
public class WindowTests
{
    private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

    private static T Member<T>(Form window, string name)
    {
        // GetField with these flags finds private fields declared on the window's own type only; a
        // wrong name gives null and then a NullReferenceException.
        return (T)window.GetType().GetField(name, Private).GetValue(window);
    }

    private static void Call(Form window, string name, params object[] args)
    {
        window.GetType().GetMethod(name, Private).Invoke(window, args);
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

            Call(window, "btnClear_Click", null, null);

            Assert.Null(front.Image);
            Assert.Null(back.Image);
        }
    }

    [Theory]
    [InlineData(typeof(MP3AlbumReader), false)]
    [InlineData(typeof(MP3AlbumReader), true)]
    [InlineData(typeof(Form1), true)]
    public void APackThatCannotReadATrackStopsAndGivesTheWindowBack(Type type, bool firstHasNoFrames)
    {
        using (Form window = (Form)Activator.CreateInstance(type, new object[] { new string[0] }))
        {
            string gold = Path.Combine(TestFiles.TempDir(), "Gold");
            Directory.CreateDirectory(gold);
            string first = TestFiles.Track(gold, "Abba - Waterloo.mp3", 5, 1);
            if (firstHasNoFrames)
            {
                // 2000 zero bytes hold no 0xFF, so no frame header is found and the first track
                // cannot be read.
                File.WriteAllBytes(first, new byte[2000]);
            }
            string second = TestFiles.Track(gold, "Abba - Dancing Queen.mp3", 5, 2);
            // Cast to object so the string array goes in as the one argument instead of being
            // spread as the params array.
            Call(window, "add_file_to_list", (object)new[] { first, second });
            if (!firstHasNoFrames)
            {
                // moved away after it was added
                File.Delete(second);
            }
            string album = Member<string>(window, "strwritePath");

            // the error is shown in a message box, which is read and closed
            string caption = null;
            // A Windows Forms timer ticks on this thread's message loop, which the modal box keeps
            // running, so it can close the box while btnPack_Click waits on it.
            Timer timer = new Timer();
            timer.Interval = 200;
            timer.Tick += delegate
            {
                foreach (Form open in Application.OpenForms)
                {
                    if (open.Modal)
                    {
                        caption = open.Text;
                        open.Close();
                        break;
                    }
                }
            };
            timer.Start();
            Call(window, "btnPack_Click", null, EventArgs.Empty);
            timer.Stop();

            // The caption shows the error box appeared. The file at strwritePath must be absent,
            // and the buttons back at Go and enabled.
            Assert.Equal("Pack Error", caption);
            Assert.False(File.Exists(album));
            Assert.Equal("Go", Member<Button>(window, "btnPack").Text);
            Assert.True(Member<Button>(window, "btnClear").Enabled);
        }
    }

    [Fact]
    public void ACoverFitsAPanelWiderThanItself()
    {
        // With a 400 by 100 size and 2.0, the expected rectangle is 200 wide and 100 high, leaving
        // 100 free on each side.
        Rectangle r = PictureBoxSizer.GetImageRectangle(new Rectangle(), new Size(400, 100), 2.0f);

        Assert.Equal(new Rectangle(100, 0, 200, 100), r);
    }
}

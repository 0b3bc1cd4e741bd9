/*
 * Runs Program.Main as the command line would. The full run writes two PNG files, and an
 * Application.Idle handler takes the image of the first open form and then closes it. Closing ends
 * Application.Run, so Main returns 0 and the grabbed pixels can be checked.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace DipStych.Tests
{
    /// <summary>
    /// The start, from the command line to the preview
    /// </summary>
    public class ProgramTests
    {
        [Fact]
        public void NoImageOrAnUnreadableOneExitsWithAnError()
        {
            // Options alone add no image, so Main prints the usage and returns 1.
            Assert.Equal(1, Program.Main(new[] { "-h", "-f", "10" }));
            Assert.Equal(1, Program.Main(new[] { Path.Combine(Path.GetTempPath(), "no such image.png") }));
        }

        [Fact]
        public void PreviewsTheStychOfTheNamedImagesWithTheOptions()
        {
            string strFirst = Path.GetTempFileName();
            string strSecond = Path.GetTempFileName();
            ImageStychTests.Solid(400, 300, Color.Red).Save(strFirst, ImageFormat.Png);
            ImageStychTests.Solid(200, 100, Color.Blue).Save(strSecond, ImageFormat.Png);
            Bitmap bmp = null;
            // Takes the previewed image and closes the window once it is open
            EventHandler idle = null;
            idle = delegate
            {
                // Idle can fire before the viewer exists, and returning early keeps the handler
                // for a later pass.
                if (Application.OpenForms.Count == 0)
                    return;
                Application.Idle -= idle;
                bmp = (Bitmap)((PictureBox)Application.OpenForms[0].Controls[0]).Image;
                Application.OpenForms[0].Close();
            };
            Application.Idle += idle;
            Assert.Equal(0, Program.Main(new[] { "-h", "-r", "-f", "10", "-m", "515", "-c", "Lime", strFirst, strSecond }));
            // These settings match the maximum-size test, and pixel 5, 80 falls in the 10 px left
            // frame, drawn in Lime.
            Assert.Equal(new Size(515, 160), bmp.Size);
            Assert.Equal(Color.Lime.ToArgb(), bmp.GetPixel(5, 80).ToArgb());
            Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(100, 80).ToArgb());
            Assert.Equal(Color.Blue.ToArgb(), bmp.GetPixel(500, 80).ToArgb());
            File.Delete(strFirst);
            File.Delete(strSecond);
        }
    }
}

using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace DipStych.Tests
{
    /// <summary>
    /// The preview window, under Xvfb. The tests share the registry key VIEW.
    /// </summary>
    public class frmViewerTests
    {
        /// <summary>
        /// A viewer whose test can end a resize as the user does
        /// </summary>
        class ResizedViewer : frmViewer
        {
            public ResizedViewer(Image ImageToBeViewed) : base(ImageToBeViewed) { }
            public void EndResize() { OnResizeEnd(EventArgs.Empty); }
        }

        /// <summary>
        /// Asserts that the picture box fills the client area less BORDER on every side
        /// </summary>
        static void AssertPictureFits(Form frm)
        {
            PictureBox pic = (PictureBox)frm.Controls[0];
            Assert.Equal(new Rectangle(5, 5, frm.ClientSize.Width - 10, frm.ClientSize.Height - 10), pic.Bounds);
        }

        [Fact]
        public void ShowsTheImageFittedToTheWindow()
        {
            Image img = ImageStychTests.Solid(40, 30, Color.Red);
            using (frmViewer frm = new frmViewer(img))
            {
                Assert.Same(img, ((PictureBox)frm.Controls[0]).Image);
                AssertPictureFits(frm);
            }
        }

        [Fact]
        public void PictureFollowsTheWindowAfterAResize()
        {
            using (ResizedViewer frm = new ResizedViewer(ImageStychTests.Solid(40, 30, Color.Red)))
            {
                frm.Show();
                frm.Size = new Size(frm.Width + 120, frm.Height + 80);
                frm.EndResize();
                AssertPictureFits(frm);
            }
        }

        [Fact]
        public void ClosedBoundsComeBackInTheNextViewer()
        {
            Application.UserAppDataRegistry.DeleteSubKeyTree("VIEW", false);
            Rectangle rctSaved = new Rectangle(300, 200, 500, 400);
            frmViewer frm = new frmViewer(ImageStychTests.Solid(40, 30, Color.Red));
            frm.Show();
            Application.DoEvents();
            // With no saved bounds the system places the window
            Assert.Equal(FormStartPosition.WindowsDefaultLocation, frm.StartPosition);
            frm.Bounds = rctSaved;
            frm.Close();
            frm = new frmViewer(ImageStychTests.Solid(40, 30, Color.Red));
            frm.Show();
            Application.DoEvents();
            Assert.Equal(rctSaved, frm.Bounds);
            frm.Close();
        }
    }
}

using System.Drawing;
using Xunit;

// The viewer and the start share one registry key and one message loop
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DipStych.Tests
{
    /// <summary>
    /// Each job of ImageStych, through the class as a caller uses it
    /// </summary>
    public class ImageStychTests
    {
        /// <summary>
        /// A picture of one colour with a resolution, as an image file has
        /// </summary>
        internal static Bitmap Solid(int iWidth, int iHeight, Color clr, float fHres = 96, float fVres = 96)
        {
            Bitmap bmp = new Bitmap(iWidth, iHeight);
            using (Graphics gr = Graphics.FromImage(bmp))
                gr.Clear(clr);
            bmp.SetResolution(fHres, fVres);
            return bmp;
        }

        /// <summary>
        /// Makes the stych of the given images with the given settings
        /// </summary>
        static Bitmap Stych(ImageStych stych, params Image[] images)
        {
            foreach (Image Img in images)
                stych.AddImage(Img);
            return (Bitmap)stych.GetStych();
        }

        /// <summary>
        /// Asserts the colour at x, y along and across the stitch axis
        /// </summary>
        static void AssertColour(Color clr, Bitmap bmp, int x, int y, bool bHorizontal = true)
        {
            Assert.Equal(clr.ToArgb(), (bHorizontal ? bmp.GetPixel(x, y) : bmp.GetPixel(y, x)).ToArgb());
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void StychFramesEachImageAtItsOffsetAlongTheAxis(bool bHorizontal)
        {
            // The vertical stych is the horizontal one with width and height swapped
            Bitmap bmp = Stych(new ImageStych(Color.White, 5, 0, bHorizontal, false),
                bHorizontal ? Solid(30, 20, Color.Red) : Solid(20, 30, Color.Red),
                bHorizontal ? Solid(10, 40, Color.Blue) : Solid(40, 10, Color.Blue));
            // 30 + 10 + 3 frames along by 40 + 2 frames across
            Assert.Equal(bHorizontal ? new Size(55, 50) : new Size(50, 55), bmp.Size);
            AssertColour(Color.White, bmp, 0, 0, bHorizontal);
            AssertColour(Color.Red, bmp, 20, 10, bHorizontal);
            AssertColour(Color.White, bmp, 37, 10, bHorizontal);
            AssertColour(Color.Blue, bmp, 45, 40, bHorizontal);
            // Beside the smaller image
            AssertColour(Color.White, bmp, 20, 35, bHorizontal);
            AssertColour(Color.White, bmp, 52, 47, bHorizontal);
        }

        [Fact]
        public void ResizeGivesEveryImageTheTallestHeightOrWidestWidth()
        {
            Bitmap bmp = Stych(new ImageStych(Color.White, 10, 0, true, true),
                Solid(400, 300, Color.Red), Solid(200, 100, Color.Blue));
            // The class's own example: 400 + 600 wide and 300 tall, with frames
            Assert.Equal(new Size(1030, 320), bmp.Size);
            AssertColour(Color.White, bmp, 415, 300);
            AssertColour(Color.Blue, bmp, 1015, 305);
            bmp = Stych(new ImageStych(Color.White, 10, 0, false, true),
                Solid(400, 300, Color.Red), Solid(200, 100, Color.Blue));
            // 400 wide, 300 + 200 tall
            Assert.Equal(new Size(420, 530), bmp.Size);
            AssertColour(Color.Blue, bmp, 405, 515);
        }

        [Fact]
        public void MaximumSizeScalesThePicturesButNotTheFrames()
        {
            ImageStych stych = new ImageStych(Color.White, 10, 515, true, true);
            Bitmap bmp = Stych(stych, Solid(400, 300, Color.Red), Solid(200, 100, Color.Blue));
            Assert.Equal(new Size(515, 160), bmp.Size);
            // Drawn 194 and 291 wide, 140 tall, with 10 px frames
            AssertColour(Color.White, bmp, 5, 80);
            AssertColour(Color.Red, bmp, 200, 145);
            AssertColour(Color.White, bmp, 209, 80);
            AssertColour(Color.Blue, bmp, 500, 80);
            AssertColour(Color.White, bmp, 510, 80);
            AssertColour(Color.White, bmp, 300, 155);
            // A taller stych is enlarged to the maximum along its height
            stych.SetHorizontal(false);
            stych.SetMaxSize(1060);
            bmp = (Bitmap)stych.GetStych();
            // 420x530 scaled to 1060 tall; the pictures 820 wide and 618 and 412 tall
            Assert.Equal(new Size(840, 1060), bmp.Size);
            AssertColour(Color.Red, bmp, 825, 625);
            AssertColour(Color.Blue, bmp, 825, 1045);
            AssertColour(Color.White, bmp, 835, 500);
        }

        [Fact]
        public void OutputTakesTheFinestResolutionAndTheCurrentSettings()
        {
            ImageStych stych = new ImageStych(Color.White, 10, 0, true, false);
            Bitmap bmp = Stych(stych, Solid(10, 10, Color.Red, 72, 300), Solid(10, 10, Color.Blue, 150, 96));
            Assert.Equal(150, bmp.HorizontalResolution);
            Assert.Equal(300, bmp.VerticalResolution);
            stych.ClearImages();
            stych.SetFrameWidth(0);
            stych.SetColour(Color.Black);
            bmp = Stych(stych, Solid(20, 10, Color.Blue, 72, 72));
            Assert.Equal(new Size(20, 10), bmp.Size);
            Assert.Equal(72, bmp.HorizontalResolution);
            AssertColour(Color.Blue, bmp, 0, 0);
        }
    }
}

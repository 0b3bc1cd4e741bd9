using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

namespace DipStych
{
    /// <summary>
    /// Joins the added images along one axis into a single new bitmap. Settings can change between
    /// calls, and each GetStych reads the current images and settings.
    /// </summary>
    public class ImageStych
	{
        #region Private variables
		/// <summary>
		/// Holds references to the caller's images. They are never copied or disposed here, so they
		/// must stay usable until GetStych has run.
		/// </summary>
		private ArrayList images = new ArrayList();
		/// <summary>
		/// Filled behind and between all images. The parameterless constructor leaves it at the
		/// default Color.
		/// </summary>
		private Color clr;
        /// <summary>
        /// Used both as the gap between neighbouring images and as the border round the outside. So
        /// n images get n + 1 gaps along the stitch axis and 2 across it.
        /// </summary>
        private int intFrameWidth;
        /// <summary>
        /// True lays images left to right, false top to bottom.
        /// </summary>
        private bool bHorizontal;
        /// <summary>
        /// When set, each image is scaled to the tallest height (horizontal) or the widest width
        /// (vertical), keeping its aspect ratio.
        /// </summary>
        private bool bResize;
        /// <summary>
        /// Zero or negative keeps the natural size. A positive value becomes the exact length of
        /// the output's longer side, so a small stych is enlarged as well as a large one shrunk.
        /// </summary>
        private int iMaxImageSize;
        #endregion

        #region Constructors
        /// <summary>
		/// Creates a new ImageStych class with default parameters 
		/// (default colour, no border, vertical, no resizing and no maximum size)
		/// </summary>
		public ImageStych()
		{}
		/// <summary>
		/// Creates a new ImageStych class
		/// </summary>
		/// <param name="BackgroundColour">The background colour of the new image</param>
		/// <param name="SpaceBetweenPictures">The space in pixels between the images</param>
		/// <param name="MaxSize">The maximum size in pixels of the image</param>
        /// <param name="Horizontal">wether the images should be stych together horizontally or vertically</param>
        /// <param name="Resize">wether the images hould be resized</param>
        public ImageStych(Color BackgroundColour, int SpaceBetweenPictures, int MaxSize, bool Horizontal, bool Resize)
        {
            //Sets all the variables needed
            clr = BackgroundColour;
            intFrameWidth = SpaceBetweenPictures;
            iMaxImageSize = MaxSize;
            bHorizontal = Horizontal;
            bResize = Resize;
		}
        #endregion

        #region Functions and subroutines
        #region Manipulating stored images
        /// <summary>
        /// Adds an image to the stych
        /// </summary>
        /// <param name="Img">The image you wish to add to the stych</param>
		public void AddImage(Image Img)
		{
            //Adds the image to the stych
			images.Add(Img);
		}

        /// <summary>
        /// Clears all the images stored ready to make a new stych
        /// </summary>
		public void ClearImages()
		{
            //Clears the images
			images.Clear();
		}
        #endregion
        #region Background Colour
        /// <summary>
        /// Sets the background colour of the stych
        /// </summary>
        /// <param name="Colour">The new colour</param>
        public void SetColour(Color Colour)
        {
            clr = Colour;
        }

        /// <summary>
        /// Returns the background colour of the stych
        /// </summary>
        /// <returns>The background colour of the stych</returns>
        public Color GetColour()
        {
            return clr;
        }
        #endregion
        #region Space between pictures
        /// <summary>
        /// Sets the space between the pictures
        /// </summary>
        /// <param name="FrameWidth">The new size in pixels</param>
        public void SetFrameWidth(int FrameWidth)
        {
            intFrameWidth = FrameWidth;
        }

        /// <summary>
        /// Returns the space in pixels
        /// </summary>
        /// <returns>The space in pixels</returns>
        public int GetFrameWidth()
        {
            return intFrameWidth;
        }
        #endregion
        #region Orientation
        /// <summary>
        /// Set wether to stych vertically of horizontally
        /// </summary>
        /// <param name="Horizontal">The stych should be horizontal?</param>
        public void SetHorizontal(bool Horizontal)
        {
            bHorizontal = Horizontal;
        }

        /// <summary>
        /// Returns wether to stych vertically or horizontally
        /// </summary>
        /// <returns>The stych should be stych horizontally?</returns>
        public bool GetHorizontal()
        {
            return bHorizontal;
        }
        #endregion
        #region Resizing
        /// <summary>
        /// Set wether to resize the images before they are stychd
        /// </summary>
        /// <param name="Resize">Should the images be resized?</param>
        public void SetResizeImages(bool Resize)
        {
            bResize = Resize;
        }

        /// <summary>
        /// Returns wether you are going to resize the images before they are stych
        /// </summary>
        /// <returns>Are you planning on resizing the images?</returns>
        public bool GetResizeImages()
        {
            return bResize;
        }
        #endregion
        #region Maximum size
        /// <summary>
        /// Sets the maximum width/height of the image
        /// </summary>
        /// <param name="MaxSize">New maximum size in pixels</param>
        public void SetMaxSize(int MaxSize)
        {
            // Takes effect at the next GetStych; see iMaxImageSize for how the value is applied.
            iMaxImageSize = MaxSize;
        }

        /// <summary>
        /// Gets the maximum width/height in pixels of the image
        /// </summary>
        /// <returns>Maximum size in pixels</returns>
        public int GetMaxSize()
        {
            return iMaxImageSize;
        }
        #endregion

        /// <summary>
        /// Calculates the stych and produces a new image
        /// </summary>
        /// <returns>A new Image containing the Images stych together</returns>
        public Image GetStych()
        {
            //Create variables
            int iWidth = 0;
            // Summed along the stitch axis, while the other axis is then set to the largest image
            // dimension. Neither includes the frame gaps.
            int iHeight = 0;
            // Output size including frames. Example, horizontal with resize, images 400x300 and
            // 200x100, frame 10: heights scale to 300 and widths become 400 and 600, so iWidth is
            // 1000 and iHeight is 300. With no maximum the output is 1030x320. With a maximum of
            // 515 it is 515 x (320*515/1030) = 515x160.
            int iNewWidth;
            int iNewHeight;
            // Maxima across all images, taken before any scaling. Resize uses them as the shared
            // height or width.
            int iMaxHeight = 0;
            int iMaxWidth = 0;
            // Drawn size of the current image. With a maximum set, only the picture area is
            // rescaled and frames stay at intFrameWidth pixels. In the example the drawn widths
            // are 400*485/1000 = 194 and 600*485/1000 = 291, and the height is 300*140/300 = 140.
            int iImgWidth, iImgHeight;
            // Starts at zero and keeps the largest DPI found. The output bitmap is given it, so
            // its physical size follows the finest source.
            float fHres = 0;
            float fVres = 0;
            // Returned to the caller, who owns it and must dispose it. The 24-bit format has no
            // alpha channel.
            Bitmap bmp;
            //For each image in the stych
            foreach (Image Img in images)
            {
                //Finds the biggest height
                if (Img.Height > iMaxHeight)
                    iMaxHeight = Img.Height;
                //Finds the biggest width
                if (Img.Width > iMaxWidth)
                    iMaxWidth = Img.Width;
                //Finds the biggest horizontal resolution
                if (Img.HorizontalResolution > fHres)
                    fHres = Img.HorizontalResolution;
                //Finds the biggest vertical resolution
                if (Img.VerticalResolution > fVres)
                    fVres = Img.VerticalResolution;
            }
            //For each image in the stych
            foreach (Image Img in images)
            {
                //If the reisze is set to true and the stych is horizontal
                //the width is equal to the image width times the tallest height divided by the original height
                if (bResize && bHorizontal)
                    iWidth += Img.Width * iMaxHeight / Img.Height;
                //If the resize is not set and the stych is horizontal
                //the width is equal to the image width
                else if (!bResize && bHorizontal)
                    iWidth += Img.Width;
                //If the reisze is set to true and the stych is vertical
                //the height is equal to the image height times the widest width divided by the original width
                else if (bResize && !bHorizontal)
                    iHeight += Img.Height * iMaxWidth / Img.Width;
                //If the resize is not set and the stych is vertical
                //the height is equal to the image height
                else if (!bResize && !bHorizontal)
                    iHeight += Img.Height;
            }
            //Sets the height or width that was not summed up to the largest one found
            if (bHorizontal)
                iHeight = iMaxHeight;
            else
                iWidth = iMaxWidth;
            //If the iMaxImageSize is not zero
            if (iMaxImageSize > 0)
            {
                //If the width is greater or equal to the height, each with its frames
                if (iWidth + intFrameWidth * (bHorizontal ? images.Count + 1 : 2) >= iHeight + intFrameWidth * (bHorizontal ? 2 : images.Count + 1))
                {
                    //the reuslting image width will be the set max
                    iNewWidth = iMaxImageSize;
                    //if the stych is horizontal
                    if (bHorizontal)
                        //the height is equal to the height plus twice the frame width, times the newwidth divided by the set width plus the frame widths, for image
                        iNewHeight = (iHeight + intFrameWidth * 2) * iMaxImageSize / (iWidth + intFrameWidth * (images.Count + 1));
                    //if the stych is vertival
                    else
                        //the height is equal to the height plus totalnumber of frames times the iNewWidth divided by the set width plus twice frame width
                        iNewHeight = (iHeight + intFrameWidth * (images.Count + 1)) * iMaxImageSize / (iWidth + intFrameWidth * 2);
                }
                //If the height is greater than the width
                else
                {
                    //the height of the image is the max height
                    iNewHeight = iMaxImageSize;
                    //if the stych is horizontal
                    if (bHorizontal)
                        //the width is equal to the set width plus total frame widths times the iNewHeight divided by the set height plus twice the frame widths
                        iNewWidth = (iWidth + intFrameWidth * (images.Count + 1)) * iMaxImageSize / (iHeight + intFrameWidth * 2);
                    //if the stych is vertical
                    else
                        //the width is equal to the width plus twice the frame widths times the iNewHeight divided by the set height plus the frame widths for each image
                        iNewWidth = (iWidth + intFrameWidth * 2) * iMaxImageSize / (iHeight + intFrameWidth * (images.Count + 1));
                }
            }
            //If no max is set
            else
            {
                //set the new height and width variables to the default values
                //the default widht/height is always the variable width/height 
                //of the stych until you set something, in which case, then
                //the class will resize it for you
                //if the stych is horizontal
                if (bHorizontal)
                {
                    //the height is the set height plus double the frame size
                    iNewHeight = iHeight + intFrameWidth * 2;
                    //the width is the width plus the frame width for each image
                    iNewWidth = iWidth + intFrameWidth * (images.Count + 1);
                }
                //if the stych is vertical
                else
                {
                    //the height is the heigth plus the frame width for each image
                    iNewHeight = iHeight + intFrameWidth * (images.Count + 1);
                    //the width is the set width plus 2 times the frame width
                    iNewWidth = iWidth + intFrameWidth * 2;
                }
            }
            //Makes a new image with the variale width and height with 24-bit colour
            bmp = new Bitmap(iNewWidth, iNewHeight, PixelFormat.Format24bppRgb);
            //sets the resolution of the image to the max found in all the images lated
            bmp.SetResolution(fHres, fVres);
            //get the graphics of the new image
            Graphics gr = Graphics.FromImage(bmp);
            {
                //clears it to make it become the specified background colour
                gr.Clear(clr);
                //sets the image quality to the highest possible: this can be changed but at the expense of speed
                gr.InterpolationMode = InterpolationMode.HighQualityBicubic;
                //sets the start positions of the first image
                int x = intFrameWidth;
                //the X and Y of the first image is translated to the space set in the frames
                int y = intFrameWidth;
                //for each image in the stych
                foreach (Image Img in images)
                {
                    //if the stych is horizontal
                    if (bHorizontal)
                    {
                        //if the image is resizable
                        if (bResize)
                        {
                            //the width of the image is set to the original width times the maximum height devided 
                            //this means that all the images will be as tall as the tallest one
                            iImgWidth = Img.Width * iMaxHeight / Img.Height;
                            //the height of the image is the height of the highest image
                            iImgHeight = iMaxHeight;
                        }
                        //if you do not want to resize the images
                        else
                        {
                            //set the image width to the original width
                            iImgWidth = Img.Width;
                            //set the new height to the original height
                            iImgHeight = Img.Height;
                        }
                        //if you did find a size to maximise the image to
                        if (iMaxImageSize > 0)
                        {
                            //the width of the images is the same amout as the original width
                            //times the new width minus the thickness of the space multiplied by the images devided
                            //by the width found adding all the heights together
                            iImgWidth = iImgWidth * (iNewWidth - intFrameWidth * (images.Count + 1)) / iWidth;
                            //the height of the images is the same amout as the original height
                            //times the new height minus the thickness of the space multiplied by the images devided
                            //by the height found adding all the heights together
                            iImgHeight = iImgHeight * (iNewHeight - intFrameWidth * 2) / iHeight;
                        }
                        //it tells the graphic to write the image at given point with given width and height
                        gr.DrawImage
                            (
                             Img,
                             new Rectangle(x, intFrameWidth, iImgWidth, iImgHeight),
                             new Rectangle(0, 0, Img.Width, Img.Height),
                             GraphicsUnit.Pixel
                            );
                        //the next X is move along the image's new width and the space width
                        x += iImgWidth;
                        // Every image is followed by one gap. After the last image that trailing
                        // gap forms the right border counted in images.Count + 1.
                        x += intFrameWidth;
                    }
                    //if the stych is vertical
                    else
                    {
                        //if the user wants the images resized
                        if (bResize)
                        {
                            //the height of the image is the original height multiplied by the width of 
                            //the widest image divided by the original width, so that
                            //the width of the image is the width of the widest image
                            iImgHeight = Img.Height * iMaxWidth / Img.Width;
                            // All images share the widest width, so the column has straight edges.
                            iImgWidth = iMaxWidth;
                        }
                        //if you do not want to resize the images
                        else
                        {
                            //the height and width are unchanged from the original
                            iImgWidth = Img.Width;
                            iImgHeight = Img.Height;
                        }
                        //if a maximum size is set
                        if (iMaxImageSize > 0)
                        {
                            //this scales the width/height to the maximum size
                            iImgWidth = iImgWidth * (iNewWidth - intFrameWidth * 2) / iWidth;
                            // Scaled by the same factor as the output height over the summed image
                            // heights, so the pictures fill the space left after the frames.
                            // Integer division truncates, so a few pixels of background may remain
                            // at the end.
                            iImgHeight = iImgHeight * (iNewHeight - intFrameWidth * (images.Count + 1)) / iHeight;
                        }
                        //this does the same as the first draw image but 
                        //instead of going along the width,
                        //it goes along the height
                        gr.DrawImage
                            (
                             Img,
                             new Rectangle(intFrameWidth, y, iImgWidth, iImgHeight),
                             new Rectangle(0, 0, Img.Width, Img.Height),
                             GraphicsUnit.Pixel
                            );
                        //This translates +Y by the image height plus the frame
                        y += iImgHeight;
                        // Every image is followed by one gap, and the last one forms the bottom
                        // border.
                        y += intFrameWidth;
                    }
                }
                //Disposes of the graphics
                gr.Dispose();
                //returns the new image
                return bmp;
            }
		}
        #endregion
	}
}

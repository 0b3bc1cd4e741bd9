using System;
using System.Drawing;
using System.Windows.Forms;

namespace DipStych
{
    /// <summary>
    /// Starts the program: styches the images named on the command line and previews the result.
    /// </summary>
    public class Program
    {
        /// <summary>
        /// Reads the options and image files in order, makes the stych and shows it in a frmViewer
        /// </summary>
        /// <param name="args">-h, -r, -f N, -m N, -c COLOUR and the image files</param>
        /// <returns>0 once the preview is closed, 1 when no image is named or one cannot be opened</returns>
        [STAThread]
        public static int Main(string[] args)
        {
            //Starts with the default parameters, which each option then changes
            ImageStych stych = new ImageStych();
            //Counts the images added
            int iImages = 0;
            //For each argument on the command line
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "-h":
                        stych.SetHorizontal(true);
                        break;
                    case "-r":
                        stych.SetResizeImages(true);
                        break;
                    //The options with a value take the next argument
                    case "-f":
                        stych.SetFrameWidth(int.Parse(args[++i]));
                        break;
                    case "-m":
                        stych.SetMaxSize(int.Parse(args[++i]));
                        break;
                    case "-c":
                        stych.SetColour(ColorTranslator.FromHtml(args[++i]));
                        break;
                    //Every other argument is an image file
                    default:
                        try
                        {
                            stych.AddImage(Image.FromFile(args[i]));
                            iImages++;
                        }
                        catch (Exception)
                        {
                            Console.Error.WriteLine("Cannot open the image " + args[i]);
                            return 1;
                        }
                        break;
                }
            }
            //With no image there is nothing to stych
            if (iImages == 0)
            {
                Console.Error.WriteLine("Usage: DipStych.exe [-h] [-r] [-f N] [-m N] [-c COLOUR] IMAGE...");
                return 1;
            }
            //Previews the stych until the window is closed
            Application.Run(new frmViewer(stych.GetStych()));
            return 0;
        }
    }
}

/*
 * Shows an image in a resizable preview tool window, where a zooming picture box is kept inset
 * from the client area by a fixed margin. Both constructors build the controls first and then
 * restore the window's position and size from the per-user application registry subkey "VIEW",
 * which also refits the picture box. Closing the form writes the current position and size back to
 * that same subkey.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DipStych
{
	public class frmViewer : System.Windows.Forms.Form
	{
        /// <summary>
        /// Margin in pixels between the picture box and each client edge; it is subtracted twice
        /// per dimension, so a 292x273 client gives a 282x263 box.
        /// </summary>
        private const int BORDER = 5;

		private System.Windows.Forms.PictureBox pictureBox1;
		private System.ComponentModel.IContainer components;
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DipStych.frmViewer));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(6, 8);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(282, 261);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // frmViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 273);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmViewer";
            this.Text = "Preview";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmViewerFormClosing);
            this.ResizeEnd += new System.EventHandler(this.FrmViewerResizeEnd);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

		}

        public frmViewer()
        {
            InitializeComponent();
            LoadPreviousDimensionsAndResize();
        }

        public frmViewer(Image ImageToBeViewed)
        {
            InitializeComponent();
            LoadPreviousDimensionsAndResize();
            // If either exception below is thrown, the user gets a message and the picture box
            // shows its built-in error image instead.
            try
            {
                pictureBox1.Image = ImageToBeViewed;
            }
            catch (System.OutOfMemoryException)
            {
                MessageBox.Show("The image being previewed is too large.\nTry using fewer images.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                pictureBox1.Image = pictureBox1.ErrorImage;
            }
            catch (System.ArgumentException)
            {
                MessageBox.Show("I'm not sure what causes this error");
                pictureBox1.Image = pictureBox1.ErrorImage;
            }
        }

        /// <summary>
        /// Refits the picture box once, when the user finishes dragging the border.
        /// </summary>
        void FrmViewerResizeEnd(object sender, EventArgs e)
        {
            ResizePictureToFitOnForm();
        }


        void FrmViewerFormClosing(object sender, FormClosingEventArgs e)
        {
            // CreateSubKey also opens the key when it already exists, so each close overwrites the
            // four saved values.
            Microsoft.Win32.RegistryKey viewerWindowSettings = Application.UserAppDataRegistry.CreateSubKey("VIEW");
            viewerWindowSettings.SetValue("VIEW_X", this.Left);
            viewerWindowSettings.SetValue("VIEW_Y", this.Top);
            viewerWindowSettings.SetValue("VIEW_WIDTH", this.Width);
            viewerWindowSettings.SetValue("VIEW_HEIGHT", this.Height);
            // Writes the values and releases the key's handle
            viewerWindowSettings.Close();
        }

        void LoadPreviousDimensionsAndResize()
        {
            Microsoft.Win32.RegistryKey viewerWindowSettings = Application.UserAppDataRegistry.OpenSubKey("VIEW");
            if (viewerWindowSettings != null)
            {
                // Keeps the saved position when the window is shown, rather than the system's
                StartPosition = FormStartPosition.Manual;
                // All four values are read back without a null check and parsed from their string
                // form, so they must all be present, as the closing handler writes them together.
                Left = int.Parse(viewerWindowSettings.GetValue("VIEW_X").ToString());
                Top = int.Parse(viewerWindowSettings.GetValue("VIEW_Y").ToString());
                Width = int.Parse(viewerWindowSettings.GetValue("VIEW_WIDTH").ToString());
                Height = int.Parse(viewerWindowSettings.GetValue("VIEW_HEIGHT").ToString());
                // Releases the key's handle
                viewerWindowSettings.Close();
            }
            // Runs even when no saved key exists, so the designer's picture box is still refit to
            // the margin.
            ResizePictureToFitOnForm();
        }

        void ResizePictureToFitOnForm()
        {
            pictureBox1.Top = BORDER;
            pictureBox1.Left = BORDER;
            pictureBox1.Size = new Size(ClientSize.Width - 2 * BORDER, ClientSize.Height - 2 * BORDER);
        }
    }
}

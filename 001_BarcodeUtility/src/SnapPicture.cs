using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace BarcodeUtility
{
    /// <summary>Shows the picture the scanner takes of what it has in view, saved as a JPEG file.</summary>
    public class SnapPicture : Form
    {
        private readonly PictureBox picture = new PictureBox();

        public SnapPicture()
        {
            Text = "Snap Picture";
            ClientSize = new Size(640, 480);
            picture.Dock = DockStyle.Fill;
            picture.SizeMode = PictureBoxSizeMode.Zoom;
            Controls.Add(picture);
        }

        /// <summary>Takes the scanner's picture, shows it and saves it as a JPEG file.</summary>
        public void Capture(string FileName)
        {
            Program.mf.MyBarcode.SnapBarcodeImage("");
            picture.Image = (Image)Program.mf.MyBarcode.CurrentImage;
            picture.Refresh();
            using (FileStream file = File.Create(FileName))
            {
                picture.Image.Save(file, ImageFormat.Jpeg);
            }
        }
    }
}

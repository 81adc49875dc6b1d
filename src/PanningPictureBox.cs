using System.Drawing;
using System.Windows.Forms;

namespace SolriRo
{
    /// <summary>
    /// A PictureBox that draws its image moved up and left by Pan, so Pan is the image point
    /// shown at the top-left corner of the box.
    /// </summary>
    public class PanningPictureBox : PictureBox
    {
        public Point Pan { get; set; }

        protected override void OnPaint(PaintEventArgs pe)
        {
            if (Image != null)
                pe.Graphics.DrawImage(Image, -Pan.X, -Pan.Y, Image.Width, Image.Height);
        }
    }
}

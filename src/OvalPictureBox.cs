/*
 * Clips a PictureBox to the ellipse filling its bounds, rebuilding the region on every resize so
 * the shape tracks the size.
 */
#region

using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

#endregion

namespace CheckInClient
{
    /// <summary>
    ///     Special class to make a picturebox circle-shaped
    /// </summary>
    internal class OvalPictureBox : PictureBox
    {
        public OvalPictureBox()
        {
            BackColor = Color.DarkGray;
        }

        protected override void OnResize(System.EventArgs e)
        {
            base.OnResize(e);
            using (GraphicsPath path = new GraphicsPath())
            {
                // Subtracting one keeps the ellipse's right and bottom edges inside the control.
                path.AddEllipse(new Rectangle(0, 0, Width - 1, Height - 1));
                Region = new Region(path);
            }
        }
    }
}

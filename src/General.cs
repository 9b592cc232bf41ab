using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;

namespace CheckInClient
{
    class General
    {
        [DllImport("user32.dll")]
        public static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);

        /// <summary>
        /// The file is read into a copy of the given size, so it is not kept locked.
        /// </summary>
        public static Image resizeImageFromFile(string path, int width, int height)
        {
            using (Image image = Image.FromFile(path))
            {
                return new Bitmap(image, width, height);
            }
        }

        /// <summary>
        /// A relative path, such as Resources/register.png, is read as a file.
        /// </summary>
        public static Image resizeImageFromURL(string url, int width, int height)
        {
            if (!Uri.IsWellFormedUriString(url, UriKind.Absolute))
            {
                return resizeImageFromFile(url, width, height);
            }
            using (WebClient client = new WebClient())
            using (Image image = Image.FromStream(new MemoryStream(client.DownloadData(url))))
            {
                return new Bitmap(image, width, height);
            }
        }
    }
}

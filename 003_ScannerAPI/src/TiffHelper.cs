using System;
using System.Drawing;
using System.IO;

namespace AlmeRia
{
    public static class TiffHelper
    {
        // The image the scanner's bytes hold (TIFF or any format GDI+ reads); null when they hold none
        public static Image TryFromData(byte[] data)
        {
            try
            {
                // Null data also ends in null, since ArgumentNullException derives from
                // ArgumentException.
                using (MemoryStream stream = new MemoryStream(data))
                using (Image image = Image.FromStream(stream))
                {
                    // Copied because Image.FromStream needs its stream kept open, and this one is
                    // disposed here.
                    return new Bitmap(image);
                }
            }
            catch (ArgumentException)
            {
                return null;
            }
        }
    }
}

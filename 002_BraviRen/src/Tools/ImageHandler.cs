using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace BraviRen.Tools
{
    /// <summary>
    /// Saves pictures resized to fit a box, as JPEG of a given quality.
    /// </summary>
    public class ImageHandler
    {
        /// <summary>
        /// Scales the image to fit maxWidth x maxHeight keeping its proportions, and writes it as
        /// JPEG with the given quality (0 to 100) to filePath, creating its folder when needed.
        /// </summary>
        public void Save(Bitmap image, int maxWidth, int maxHeight, int quality, string filePath)
        {
            double ratio = Math.Min((double)maxWidth / image.Width, (double)maxHeight / image.Height);
            int iWidth = Math.Max(1, (int)(image.Width * ratio));
            int iHeight = Math.Max(1, (int)(image.Height * ratio));

            using (Bitmap resized = new Bitmap(iWidth, iHeight, PixelFormat.Format24bppRgb))
            {
                using (Graphics graphics = Graphics.FromImage(resized))
                {
                    graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    graphics.Clear(Color.White);
                    graphics.DrawImage(image, 0, 0, iWidth, iHeight);
                }

                ImageCodecInfo jpeg = ImageCodecInfo.GetImageEncoders().First(codec => codec.FormatID == ImageFormat.Jpeg.Guid);
                using (EncoderParameters parameters = new EncoderParameters(1))
                {
                    parameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, Math.Max(0, Math.Min(100, quality)));
                    string strFolder = Path.GetDirectoryName(Path.GetFullPath(filePath));
                    Directory.CreateDirectory(strFolder);
                    resized.Save(filePath, jpeg, parameters);
                }
            }
        }
    }
}

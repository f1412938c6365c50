// Stand-in for the Atlas server: converts user photos (data URLs, image formats, size).
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace CALBEREL.Atlas.User
{
    public static class ATPhotoHelper
    {
        /// <summary>The image formats the callers ask for.</summary>
        public enum ImageFormats
        {
            Png,
        }

        /// <summary>The bytes of a data URL ("data:image/png;base64,...") or of plain base64 text; null for an empty text.</summary>
        public static byte[] ConvertFromDataUrl(string a_dataUrl)
        {
            if (string.IsNullOrWhiteSpace(a_dataUrl))
            {
                return null;
            }

            string text = a_dataUrl.Trim();
            if (text.StartsWith("data:", StringComparison.OrdinalIgnoreCase))
            {
                int comma = text.IndexOf(',');
                if (comma < 0 || text.IndexOf(";base64", 0, comma, StringComparison.OrdinalIgnoreCase) < 0)
                {
                    throw new FormatException("The photo is no base64 data URL.");
                }

                text = text.Substring(comma + 1);
            }

            return Convert.FromBase64String(text);
        }

        /// <summary>The photo as data URL of the given format; null for no photo.</summary>
        public static string ConvertToDataUrl(byte[] a_photo, ImageFormats a_format)
        {
            if (a_photo == null || a_photo.Length == 0)
            {
                return null;
            }

            return string.Format("data:image/{0};base64,{1}", a_format.ToString().ToLowerInvariant(), Convert.ToBase64String(a_photo));
        }

        /// <summary>
        /// The photo in the given format, scaled down so that neither side exceeds a_maxSize pixels; null for no
        /// photo or bytes that are no image.
        /// </summary>
        public static byte[] FormatPhoto(byte[] a_photo, int a_maxSize, ImageFormats a_format)
        {
            if (a_photo == null || a_photo.Length == 0)
            {
                return null;
            }

            try
            {
                using (var input = new MemoryStream(a_photo))
                using (Image image = Image.FromStream(input))
                {
                    double scale = Math.Min(1.0, (double)a_maxSize / Math.Max(image.Width, image.Height));
                    int width = Math.Max(1, (int)Math.Round(image.Width * scale));
                    int height = Math.Max(1, (int)Math.Round(image.Height * scale));
                    using (var scaled = new Bitmap(width, height))
                    using (var output = new MemoryStream())
                    {
                        using (Graphics graphics = Graphics.FromImage(scaled))
                        {
                            graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                            graphics.DrawImage(image, 0, 0, width, height);
                        }

                        scaled.Save(output, ImageFormat.Png);
                        return output.ToArray();
                    }
                }
            }
            catch (ArgumentException)
            {
                // no image data
                return null;
            }
            catch (Exception) when (IsPng(a_photo))
            {
                // without the graphics library (GDI+) an image in the wanted format (PNG) stays as it is
                return a_photo;
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static bool IsPng(byte[] a_photo)
        {
            return a_photo.Take(8).SequenceEqual(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A });
        }
    }
}

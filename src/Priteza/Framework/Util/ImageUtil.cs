/*
 * Static GDI+ image helpers: JPEG saving with a quality setting, gzip detection and unpacking of a
 * stream, and loading an image that can be detached from its stream. There are also helpers for
 * fitting an image into a box, adding margins, scaling alpha, and saving to a rewound memory
 * stream. ResizeImage and AddMargins return new 32-bit ARGB bitmaps, while ChangeOpacity edits its
 * bitmap in place.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;

namespace Priteza.Framework.Util
{
    public static class ImageUtil
    {
        public static void SaveJpeg(string fileName, Image image, int quality)
        {
            // Searches the installed encoders for JPEG. Without one, the plain JPEG save runs,
            // which applies no quality setting.
            ImageCodecInfo jpeg = Array.Find(ImageCodecInfo.GetImageEncoders(), c => c.FormatID == ImageFormat.Jpeg.Guid);
            if (jpeg == null)
            {
                image.Save(fileName, ImageFormat.Jpeg);
                return;
            }
            using (var parameters = new EncoderParameters(1))
            {
                // Quality is clamped to 0..100, so 150 is saved as 100.
                parameters.Param[0] = new EncoderParameter(Encoder.Quality, (long)Math.Max(0, Math.Min(100, quality)));
                image.Save(fileName, jpeg, parameters);
            }
        }

        public static Stream DecodeStream(Stream stream)
        {
            // Reading two header bytes and then rewinding needs a readable, seekable stream;
            // otherwise null is returned.
            if (stream == null || !stream.CanRead || !stream.CanSeek)
                return null;
            long start = stream.Position;
            int b1 = stream.ReadByte();
            int b2 = stream.ReadByte();
            stream.Position = start;
            // 0x1F 0x8B is the gzip signature. Any other start returns null, with the stream back
            // at its original position.
            if (b1 != 0x1F || b2 != 0x8B)
                return null;
            var decoded = new MemoryStream();
            // leaveOpen is true, so the caller's stream stays open. The whole decompressed output
            // is buffered in memory and rewound.
            using (var gzip = new GZipStream(stream, CompressionMode.Decompress, true))
                gzip.CopyTo(decoded);
            decoded.Position = 0;
            return decoded;
        }

        public static Image ReadImageFromStream(Stream stream, bool detach)
        {
            // GDI+ needs the source stream for as long as the image lives. With detach, the pixels
            // are copied into a new Bitmap so the stream can be closed.
            Image image = Image.FromStream(stream);
            if (!detach)
                return image;
            var copy = new Bitmap(image);
            image.Dispose();
            return copy;
        }

        public static Image ResizeImage(Image image, int width, int height)
        {
            var result = new Bitmap(Math.Max(1, width), Math.Max(1, height), PixelFormat.Format32bppArgb);
            if (image == null)
                return result;
            // Keeps the aspect ratio and centers the picture. For example, 200x100 into 50x50
            // gives scale 0.25, so the image is drawn 50x25 at (0, 12), leaving transparent bands.
            double scale = Math.Min((double)result.Width / image.Width, (double)result.Height / image.Height);
            int w = (int)Math.Round(image.Width * scale);
            int h = (int)Math.Round(image.Height * scale);
            using (Graphics g = Graphics.FromImage(result))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.DrawImage(image, (result.Width - w) / 2, (result.Height - h) / 2, w, h);
            }
            return result;
        }

        public static Image AddMargins(Image image, int margin)
        {
            // A new ARGB bitmap starts fully transparent, so the margin band stays see-through on
            // every side.
            var result = new Bitmap(image.Width + 2 * margin, image.Height + 2 * margin, PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(result))
                g.DrawImage(image, margin, margin, image.Width, image.Height);
            return result;
        }

        // Multiplies the alpha of every pixel by the opacity (0..1), in place.
        public static void ChangeOpacity(Bitmap bitmap, float opacity)
        {
            for (int y = 0; y < bitmap.Height; y++)
            {
                for (int x = 0; x < bitmap.Width; x++)
                {
                    Color c = bitmap.GetPixel(x, y);
                    // Alpha 200 at opacity 0.5 becomes 100. Opacity is clamped, so any value above
                    // 1 leaves alpha unchanged.
                    bitmap.SetPixel(x, y, Color.FromArgb((int)Math.Round(c.A * Math.Max(0f, Math.Min(1f, opacity))), c));
                }
            }
        }

        public static Stream GetMemoryStreamFromImage(Image image, ImageFormat format)
        {
            var stream = new MemoryStream();
            image.Save(stream, format);
            // Rewound so the caller can read from the start; the caller owns the stream and
            // disposes it.
            stream.Position = 0;
            return stream;
        }
    }
}

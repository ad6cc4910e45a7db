/*
 * Fades and scales a watermark image from a file and draws it on a picture at one of nine
 * alignment spots. Apply reads the shared Instance's properties and returns false, drawing
 * nothing, when no file name is set or the file does not exist.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Priteza.ImageFilter
{
    public class Watermarker
    {
        public static Watermarker Instance { get; } = new Watermarker();

        public string WatermarkFilename { get; set; }

        public ContentAlignment Position { get; set; } = ContentAlignment.BottomRight;

        public int OffsetX { get; set; }

        public int OffsetY { get; set; }

        public int Transparency { get; set; }

        public float ScaleRatio { get; set; } = 0.2f;

        public bool Apply(Image picture)
        {
            if (string.IsNullOrEmpty(WatermarkFilename) || !File.Exists(WatermarkFilename))
                return false;
            using (var watermark = Image.FromFile(WatermarkFilename))
            using (Graphics graphics = Graphics.FromImage(picture))
            using (var attributes = new ImageAttributes())
            {
                // A picture 1000 wide with ratio 0.2 and a 400×100 watermark gives 200×50; the
                // aspect ratio is kept.
                int width = Math.Max(1, (int)(picture.Width * ScaleRatio));
                int height = Math.Max(1, width * watermark.Height / watermark.Width);
                int column = Position.ToString().EndsWith("Left") ? 0 : Position.ToString().EndsWith("Center") ? 1 : 2;
                int row = Position.ToString().StartsWith("Top") ? 0 : Position.ToString().StartsWith("Middle") ? 1 : 2;
                // Offsets push in from the near edge and are unused in a centred column or row;
                // BottomRight, offset 20, 1000 wide gives x 780.
                int x = column == 0 ? OffsetX : column == 1 ? (picture.Width - width) / 2 : picture.Width - width - OffsetX;
                int y = row == 0 ? OffsetY : row == 1 ? (picture.Height - height) / 2 : picture.Height - height - OffsetY;
                // Transparency 30 gives an alpha factor of 0.7; values are held to 0..100.
                attributes.SetColorMatrix(new ColorMatrix { Matrix33 = 1 - Math.Max(0, Math.Min(100, Transparency)) / 100f });
                graphics.DrawImage(watermark, new Rectangle(x, y, width, height), 0, 0, watermark.Width, watermark.Height, GraphicsUnit.Pixel, attributes);
            }
            return true;
        }
    }
}

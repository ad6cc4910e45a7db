/*
 * Effects that rewrite a bitmap's colour bytes in place: inversion, grayscale, an edge map and a
 * 3×3 mean removal. None of them change alpha. Each public method hands a lambda to Process, which
 * locks the bitmap as 32-bit ARGB, copies it into a byte array, runs the lambda and copies the
 * bytes back.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace Priteza.ImageFilter
{
    // Picture effects worked in place on a bitmap's pixels.
    public static class PritezaImageFilter
    {
        /// <summary>
        /// x steps four bytes per pixel up to width × 4, so padding at a row's end is not touched;
        /// inverting twice gives back the picture.
        /// </summary>
        public static void Invert(Bitmap bitmap)
        {
            Process(bitmap, (pixels, width, height, stride) =>
            {
                for (int y = 0; y < height; y++)
                    for (int x = 0; x < width * 4; x += 4)
                        for (int c = 0; c < 3; c++)
                            pixels[y * stride + x + c] = (byte)(255 - pixels[y * stride + x + c]);
            });
        }

        public static void GrayScale(Bitmap bitmap)
        {
            Process(bitmap, (pixels, width, height, stride) =>
            {
                for (int y = 0; y < height; y++)
                    for (int x = 0; x < width * 4; x += 4)
                    {
                        int i = y * stride + x;
                        // The weights for blue, green and red add up to 1, so the sum stays in
                        // 0..255; pure red 255 gives 76.
                        byte gray = (byte)(0.114 * pixels[i] + 0.587 * pixels[i + 1] + 0.299 * pixels[i + 2]);
                        pixels[i] = pixels[i + 1] = pixels[i + 2] = gray;
                    }
            });
        }

        // Edges: each pixel becomes the largest difference across it (pixels under threshold go black).
        public static void EdgeDetectDifference(Bitmap bitmap, byte threshold)
        {
            Process(bitmap, (pixels, width, height, stride) =>
            {
                // Reads come from this copy, so pixels written earlier in the pass do not feed
                // their neighbours.
                var source = (byte[])pixels.Clone();
                // The one-pixel border keeps its values; for a picture under three pixels wide or
                // high nothing changes.
                for (int y = 1; y < height - 1; y++)
                    for (int x = 1; x < width - 1; x++)
                        for (int c = 0; c < 3; c++)
                        {
                            Func<int, int, int> at = (dx, dy) => source[(y + dy) * stride + (x + dx) * 4 + c];
                            // Compares opposite neighbours across the pixel, per channel: left 10
                            // and right 200 give 190.
                            int max = Math.Max(Math.Max(Math.Abs(at(-1, -1) - at(1, 1)), Math.Abs(at(1, -1) - at(-1, 1))),
                                Math.Max(Math.Abs(at(0, -1) - at(0, 1)), Math.Abs(at(-1, 0) - at(1, 0))));
                            pixels[y * stride + x * 4 + c] = (byte)(max < threshold ? 0 : max);
                        }
            });
        }

        public static void MeanRemoval(Bitmap bitmap, int weight)
        {
            Process(bitmap, (pixels, width, height, stride) =>
            {
                var source = (byte[])pixels.Clone();
                // The kernel sums to weight − 8, so with weight above 8 flat areas keep their
                // level (weight 9: 9v − 8v = v); the divisor never drops below 1.
                int factor = Math.Max(1, weight - 8);
                for (int y = 1; y < height - 1; y++)
                    for (int x = 1; x < width - 1; x++)
                        for (int c = 0; c < 3; c++)
                        {
                            int sum = 0;
                            for (int dy = -1; dy <= 1; dy++)
                                for (int dx = -1; dx <= 1; dx++)
                                    sum += source[(y + dy) * stride + (x + dx) * 4 + c] * (dx == 0 && dy == 0 ? weight : -1);
                            pixels[y * stride + x * 4 + c] = (byte)Math.Max(0, Math.Min(255, sum / factor));
                        }
            });
        }

        // Hands the pixels (32 bits, BGRA) to filter and writes them back.
        private static void Process(Bitmap bitmap, Action<byte[], int, int, int> filter)
        {
            var rectangle = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
            BitmapData data = bitmap.LockBits(rectangle, ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
            try
            {
                var pixels = new byte[data.Stride * data.Height];
                Marshal.Copy(data.Scan0, pixels, 0, pixels.Length);
                filter(pixels, data.Width, data.Height, data.Stride);
                Marshal.Copy(pixels, 0, data.Scan0, pixels.Length);
            }
            finally
            {
                // Runs even if the filter throws; the bitmap then keeps its old pixels.
                bitmap.UnlockBits(data);
            }
        }
    }
}

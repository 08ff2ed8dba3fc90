/*
 * Makes new images from given ones (scaled, grey, black-and-white, 32x32 icon, QR code) and reads
 * an animated GIF's play time. CreateQrCodeImage passes the PNG it renders through Resize to reach
 * the asked size, and an icon from CreateIconFromImage is freed later through DestroyIconImage.
 * BitmapTo1Bpp and GetGifDuration trace their failures and return null instead of throwing.
 */
using QRCoder;
using StandardPure;
using StandardUtilities;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

namespace GUIs
{
    /// <summary>
    /// Image helpers: resizing, grey and 1-bit copies, icons, QR codes and GIF play time.
    /// </summary>
    public static class ImageHelper
    {
        /// <summary>
        /// A copy scaled to fit width x height. With keepRatio the proportions stay; with
        /// allowEnlarge false an image smaller than that keeps its size.
        /// </summary>
        public static Image Resize(Image image, int width, int height, bool keepRatio, bool allowEnlarge)
        {
            // A null image or a size of zero or less gives back the same object rather than a
            // copy, so only the other paths return a new Bitmap the caller owns.
            if (image == null || width <= 0 || height <= 0)
                return image;
            int newWidth = width, newHeight = height;
            if (keepRatio)
            {
                // The smaller of the two scale factors makes the whole image fit, e.g. 400x200
                // into 100x100 gives min(0.25, 0.5) = 0.25 and so 100x50.
                double ratio = Math.Min((double)width / image.Width, (double)height / image.Height);
                // With enlarging off, a 50x50 image into 100x100 would get ratio 2, which is
                // capped to 1 so the copy stays 50x50.
                if (!allowEnlarge && ratio > 1)
                    ratio = 1;
                // Math.Max keeps each side at least 1 pixel, since a very thin image can scale
                // below one and a zero-sized Bitmap cannot be made.
                newWidth = Math.Max(1, (int)(image.Width * ratio));
                newHeight = Math.Max(1, (int)(image.Height * ratio));
            }
            else if (!allowEnlarge)
            {
                // Without keepRatio each side is capped on its own, so a 300x50 image into 100x100
                // becomes 100x50 and is stretched out of proportion.
                newWidth = Math.Min(width, image.Width);
                newHeight = Math.Min(height, image.Height);
            }
            var result = new Bitmap(newWidth, newHeight);
            using (var g = Graphics.FromImage(result))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.DrawImage(image, 0, 0, newWidth, newHeight);
            }
            return result;
        }

        public static Image MakeGrayscale(Bitmap original)
        {
            var result = new Bitmap(original.Width, original.Height);
            using (var g = Graphics.FromImage(result))
            using (var attributes = new ImageAttributes())
            {
                // Each output channel is the same weighted sum of red, green and blue, giving
                // grey, while the fourth row keeps alpha unchanged.
                attributes.SetColorMatrix(new ColorMatrix(new[]
                {
                    new float[] { .3f, .3f, .3f, 0, 0 },
                    new float[] { .59f, .59f, .59f, 0, 0 },
                    new float[] { .11f, .11f, .11f, 0, 0 },
                    new float[] { 0, 0, 0, 1, 0 },
                    new float[] { 0, 0, 0, 0, 1 },
                }));
                g.DrawImage(original, new Rectangle(0, 0, original.Width, original.Height), 0, 0, original.Width, original.Height, GraphicsUnit.Pixel, attributes);
            }
            return result;
        }

        /// <summary>
        /// A black and white copy: pixels darker than half brightness are black. Null on failure.
        /// </summary>
        public static Bitmap BitmapTo1Bpp(Bitmap original)
        {
            try
            {
                var result = new Bitmap(original.Width, original.Height, PixelFormat.Format1bppIndexed);
                var data = result.LockBits(new Rectangle(0, 0, result.Width, result.Height), ImageLockMode.WriteOnly, PixelFormat.Format1bppIndexed);
                try
                {
                    // One zeroed row buffer of Stride bytes is filled and copied in per scan line;
                    // Stride can be wider than the pixel bytes because of padding.
                    var row = new byte[data.Stride];
                    for (int y = 0; y < original.Height; y++)
                    {
                        Array.Clear(row, 0, row.Length);
                        for (int x = 0; x < original.Width; x++)
                        {
                            var c = original.GetPixel(x, y);
                            // A set bit is palette index 1, white in the default 1-bpp palette, so
                            // transparent and bright pixels become white and the rest stays black.
                            // Pixel x goes into byte x/8 with the highest bit first, e.g. x = 10
                            // sets mask 0x20 in byte 1.
                            if (c.A < 128 || c.GetBrightness() >= 0.5f)
                                row[x >> 3] |= (byte)(0x80 >> (x & 7));
                        }
                        Marshal.Copy(row, 0, data.Scan0 + y * data.Stride, row.Length);
                    }
                }
                finally
                {
                    // Unlocking in finally releases the bits even when reading a pixel throws.
                    result.UnlockBits(data);
                }
                return result;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(ImageHelper), false);
                return null;
            }
        }

        /// <summary>
        /// An icon of the image; null for no image.
        /// </summary>
        public static Icon CreateIconFromImage(Image image)
        {
            if (image == null)
                return null;
            using (var bitmap = new Bitmap(image, 32, 32))
            {
                // GetHicon makes an unmanaged handle that disposing the Icon does not free;
                // DestroyIconImage frees it.
                return Icon.FromHandle(bitmap.GetHicon());
            }
        }

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool DestroyIcon(IntPtr handle);

        /// <summary>
        /// Frees the handle that CreateIconFromImage took; where the system has no user32 the icon
        /// is only disposed.
        /// </summary>
        public static void DestroyIconImage(Icon icon)
        {
            if (icon == null)
                return;
            try
            {
                DestroyIcon(icon.Handle);
            }
            catch (Exception)
            {
                // When the user32 call itself cannot run, disposing is the only cleanup left.
                icon.Dispose();
            }
        }

        public static Image CreateQrCodeImage(string data, int width, int height)
        {
            using (var generator = new QRCodeGenerator())
            using (var qrData = generator.CreateQrCode(data, QRCodeGenerator.ECCLevel.Q))
            {
                // The QR code is drawn at 10 pixels per module, then scaled to the requested size.
                var png = new PngByteQRCode(qrData).GetGraphic(10);
                using (var ms = new MemoryStream(png))
                using (var img = Image.FromStream(ms))
                {
                    return Resize(img, width, height, true, true);
                }
            }
        }

        /// <summary>
        /// The play time of an animated GIF: the sum of its frame delays, a frame without a delay
        /// counting defaultFrameDelayMs. Null for an image without frames.
        /// </summary>
        public static TimeSpan? GetGifDuration(Image image, int defaultFrameDelayMs)
        {
            try
            {
                if (image == null)
                    return null;
                int frames = image.GetFrameCount(FrameDimension.Time);
                // A single-frame image has no play time, so it also gives null.
                if (frames <= 1)
                    return null;
                var delays = image.GetPropertyItem(0x5100).Value; // frame delays, 1/100 s each
                long totalMs = 0;
                for (int i = 0; i < frames; i++)
                {
                    // Each delay is a 4-byte integer, multiplied by 10 to make milliseconds;
                    // delays of 5 and 0 with a default of 100 sum to 50 + 100 = 150 ms.
                    int delay = BitConverter.ToInt32(delays, i * 4) * 10;
                    totalMs += delay > 0 ? delay : defaultFrameDelayMs;
                }
                return TimeSpan.FromMilliseconds(totalMs);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(ImageHelper), false);
                return null;
            }
        }
    }
}

using System.Drawing;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using DalsaNo.ElementCommonInformation.Property;

namespace DalsaNo.Utilities
{
    /// <summary>
    /// Conversions between WPF images and Windows Forms images.
    /// </summary>
    public static class ImageUtils
    {
        /// <summary>
        /// A 16x16 icon of the image (for a Windows Forms window); a pack URI that names no resource
        /// throws here.
        /// </summary>
        public static Icon ToIcon16(BitmapSource source)
        {
            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(source));
            using (var stream = new MemoryStream())
            {
                encoder.Save(stream);
                using (var image = new Bitmap(stream))
                using (var bitmap = new Bitmap(image, 16, 16))
                    return Icon.FromHandle(bitmap.GetHicon());
            }
        }
    

        /// <summary>
        /// The image as a WPF image (for the host's ribbon); null for no image.
        /// </summary>
        public static ImageSource BitmapToImageSource(Bitmap bitmap) => bitmap?.ToImageSource();

        /// <summary>
        /// Replaces the image with a copy that carries the badge in its lower right quarter.
        /// </summary>
        public static void AddUpdateImage(ref Image image, Bitmap badge)
        {
            var badged = new Bitmap(image);
            using (var graphics = Graphics.FromImage(badged))
                graphics.DrawImage(badge, badged.Width / 2, badged.Height / 2, badged.Width / 2, badged.Height / 2);
            image = badged;
        }
    }
}

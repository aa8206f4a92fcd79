using System;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace SeldaNix.ApplicationCore.DTOs
{
    /// <summary>
    /// An application's icon, carried as a base64 encoded image.
    /// </summary>
    public class AppIcon
    {
        public AppIcon()
        {
        }

        public AppIcon(string base64)
        {
            Base64 = base64;
        }

        /// <summary>
        /// Copies the icon of <paramref name="other"/>; a null one gives an empty icon.
        /// </summary>
        public AppIcon(AppIcon other)
        {
            Base64 = other?.Base64;
        }

        /// <summary>
        /// Gets the base64 encoded image; null when there is no icon.
        /// </summary>
        public string Base64 { get; }

        /// <summary>
        /// Gets the image decoded from <see cref="Base64"/>; null when there is no icon.
        /// </summary>
        public ImageSource ImageSource
        {
            get
            {
                if (string.IsNullOrEmpty(Base64))
                {
                    return null;
                }

                var image = new BitmapImage();
                image.BeginInit();
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.StreamSource = new MemoryStream(Convert.FromBase64String(Base64));
                image.EndInit();
                image.Freeze();
                return image;
            }
        }
    }
}

using System;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using SeldaNix.Common.UI.Controls;

namespace SeldaNix.AppUI.Commands
{
    /// <summary>
    /// The shell window's "Open Account Profile" command, showing the account's profile image.
    /// </summary>
    public sealed class OpenAccountProfileCommandProxy : ShellWindowCommandProxy, IOpenAccountProfileCommandProxy
    {
        private ImageSource profileImage;

        public static readonly RoutedUICommand OpenAccountProfile = new RoutedUICommand("Open Account Profile", nameof(OpenAccountProfile), typeof(BlueWindow));

        public OpenAccountProfileCommandProxy(BlueWindow window) : base(window, OpenAccountProfile)
        {
        }

        /// <inheritdoc />
        public ImageSource ProfileImage
        {
            get => profileImage;
            private set => SetProperty(ref profileImage, value);
        }

        /// <summary>
        /// Loads the image on the window's dispatcher; a null or empty URI removes it.
        /// </summary>
        public void SetProfileImage(string uri)
        {
            Window.Dispatcher.Invoke(() =>
            {
                ProfileImage = string.IsNullOrEmpty(uri) ? null : new BitmapImage(new Uri(uri, UriKind.RelativeOrAbsolute));
            });
        }
    }
}

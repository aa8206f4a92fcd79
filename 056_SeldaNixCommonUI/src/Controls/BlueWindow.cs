using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;

namespace SeldaNix.Common.UI.Controls
{
	/// <summary>
	/// The application's main window: a title bar with a logo, text, a secure icon and overlay content,
	/// a taskbar icon and a splash screen image.
	/// </summary>
	public class BlueWindow : Window
	{
		public static readonly DependencyProperty IsSecureIconVisibleProperty = DependencyProperty.Register("IsSecureIconVisible", typeof(bool), typeof(BlueWindow), new PropertyMetadata(false));
		public static readonly DependencyProperty TitleBarTextVisibilityProperty = DependencyProperty.Register("TitleBarTextVisibility", typeof(Visibility), typeof(BlueWindow), new PropertyMetadata(Visibility.Visible));
		public static readonly DependencyProperty IsTitleOverlayContentVisibleProperty = DependencyProperty.Register("IsTitleOverlayContentVisible", typeof(bool), typeof(BlueWindow), new PropertyMetadata(false));
		public static readonly DependencyProperty TitleOverlayContentProperty = DependencyProperty.Register("TitleOverlayContent", typeof(object), typeof(BlueWindow), new PropertyMetadata(null));
		public static readonly DependencyProperty TitleLogoProperty = DependencyProperty.Register("TitleLogo", typeof(ImageSource), typeof(BlueWindow), new PropertyMetadata(null));
		public static readonly DependencyProperty SplashScreenImageProperty = DependencyProperty.Register("SplashScreenImage", typeof(ImageSource), typeof(BlueWindow), new PropertyMetadata(null));

		/// <summary>
		/// The window's style is BlueWindow's own, in Themes/Generic.xaml.
		/// </summary>
		static BlueWindow() => DefaultStyleKeyProperty.OverrideMetadata(typeof(BlueWindow), new FrameworkPropertyMetadata(typeof(BlueWindow)));

		/// <summary>
		/// The title bar's command buttons: each item offers its routed Command and its IsVisible,
		/// IsEnabled and IsChecked state (the account profile's also a ProfileImage).
		/// </summary>
		public ObservableCollection<object> TitleBarCommands { get; } = new ObservableCollection<object>();

		public bool IsSecureIconVisible
		{
			get => (bool)GetValue(IsSecureIconVisibleProperty);
			set => SetValue(IsSecureIconVisibleProperty, value);
		}

		public Visibility TitleBarTextVisibility
		{
			get => (Visibility)GetValue(TitleBarTextVisibilityProperty);
			set => SetValue(TitleBarTextVisibilityProperty, value);
		}

		public bool IsTitleOverlayContentVisible
		{
			get => (bool)GetValue(IsTitleOverlayContentVisibleProperty);
			set => SetValue(IsTitleOverlayContentVisibleProperty, value);
		}

		public object TitleOverlayContent
		{
			get => GetValue(TitleOverlayContentProperty);
			set => SetValue(TitleOverlayContentProperty, value);
		}

		public ImageSource TitleLogo
		{
			get => (ImageSource)GetValue(TitleLogoProperty);
			set => SetValue(TitleLogoProperty, value);
		}

		public ImageSource SplashScreenImage
		{
			get => (ImageSource)GetValue(SplashScreenImageProperty);
			set => SetValue(SplashScreenImageProperty, value);
		}

		/// <summary>
		/// Shows the image in the title bar; null or empty data removes it.
		/// </summary>
		public void SetTitleLogo(byte[] logo) => TitleLogo = ToImage(logo);

		/// <summary>
		/// Uses the image as the window's taskbar icon; null or empty data keeps the default icon.
		/// </summary>
		public void SetTaskbarLogo(byte[] logo) => Icon = ToImage(logo);

		public void SetSplashScreen(byte[] logo) => SplashScreenImage = ToImage(logo);

		/// <summary>
		/// Blinks the title bar button of the command, an item of <see cref="TitleBarCommands"/>.
		/// </summary>
		public void FlashTitleBarCommand(object command)
		{
			var button = (GetTemplateChild("PART_TitleBarCommands") as ItemsControl)?.ItemContainerGenerator.ContainerFromItem(command) as UIElement;
			button?.BeginAnimation(OpacityProperty, new DoubleAnimation(0.2, TimeSpan.FromMilliseconds(250)) { AutoReverse = true, RepeatBehavior = new RepeatBehavior(3) });
		}

		private static ImageSource ToImage(byte[] data)
		{
			if (data == null || data.Length == 0)
			{
				return null;
			}

			var image = new BitmapImage();
			image.BeginInit();
			image.CacheOption = BitmapCacheOption.OnLoad;
			image.StreamSource = new MemoryStream(data);
			image.EndInit();
			image.Freeze();
			return image;
		}
	}
}

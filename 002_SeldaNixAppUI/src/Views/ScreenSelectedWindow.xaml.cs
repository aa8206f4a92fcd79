/*
 * Self-closing notice window that is its own data context, so its XAML binds straight to Text and
 * WindowVerticalAlignment. On load, a zero timeout closes it at once; any other timeout starts a
 * dispatcher timer for that interval and keeps the window out of screen capture. The first tick
 * stops and drops the timer and closes the window, and a mouse press closes it sooner.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using SeldaNix.AppUI.DTOs.Collaboration;
using SeldaNix.Windows.Common.Utilities;

namespace SeldaNix.AppUI.Views
{
	/// <summary>
	/// Interaction logic for ScreenSelectedWindow.xaml
	/// </summary>
	public partial class ScreenSelectedWindow
	{
		#region dependency properties

		public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
			"Text", typeof (string), typeof (ScreenSelectedWindow));

		public static readonly DependencyProperty WindowVerticalAlignmentProperty =
			DependencyProperty.Register(nameof(ScreenSelectedWindow.WindowVerticalAlignment),
				typeof (WindowVerticalPosition), typeof (ScreenSelectedWindow));

		#endregion dependency properties

		private readonly TimeSpan showTimeout;
		private DispatcherTimer dispatcherTimer;

		public string Text
		{
			get { return (string)GetValue(TextProperty); }
			set { SetValue(TextProperty, value); }
		}

		public WindowVerticalPosition WindowVerticalAlignment
		{
			get { return (WindowVerticalPosition)GetValue(WindowVerticalAlignmentProperty); }
			set { SetValue(WindowVerticalAlignmentProperty, value); }
		}

		public ScreenSelectedWindow(TimeSpan timeout, WindowVerticalPosition windowVerticalLayout = WindowVerticalPosition.Center)
		{
			this.showTimeout = timeout;
			this.WindowVerticalAlignment = windowVerticalLayout;
			this.InitializeComponent();
			this.DataContext = this;
			this.Loaded += this.OnWindowLoaded;
		}

		private void OnWindowLoaded(object sender, RoutedEventArgs e)
		{
			// With a zero timeout the window closes as soon as it loads, and the capture exclusion
			// below never runs.
			if (this.showTimeout == TimeSpan.Zero)
			{
				this.Close();
				return;
			}

			this.dispatcherTimer = new DispatcherTimer { Interval = this.showTimeout };
			this.dispatcherTimer.Tick += this.OnDispatcherTimerTick;
			this.dispatcherTimer.IsEnabled = true;
			WindowUtilities.ExcludeWindowFromCapture(this);
		}

		private void OnDispatcherTimerTick(object sender, EventArgs e)
		{
			// A DispatcherTimer fires again every Interval until it is stopped, so stopping it
			// here keeps Close from being called twice.
			this.dispatcherTimer?.Stop();
			this.dispatcherTimer = null;
			this.Close();
		}

		/// <summary>
		/// Any mouse button closes the window, and the base handler is not called.
		/// </summary>
		protected override void OnMouseDown(MouseButtonEventArgs e)
		{
			this.Close();
		}
	}
}

/*
 * Shows a border overlay that is excluded from capture and leaves the topmost layer while a mouse
 * drag is under way anywhere on the desktop. Loaded creates a global mouse hook and subscribes to
 * drag start and finish. A drag start clears Topmost, and a drag finish restores it and takes
 * focus. Unloaded unsubscribes and disposes the hook, logging failures instead of rethrowing them.
 */
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.Windows.Common.Utilities;
using Gma.System.MouseKeyHook;
using System;
using System.Windows;
using System.Windows.Forms;

namespace SeldaNix.AppUI.Views
{
    /// <summary>
    /// Interaction logic for BorderWindow.xaml
    /// </summary>
    public partial class BorderWindow : Window
    {
        /// <summary>
        /// Created on Loaded and disposed on Unloaded; it stays null before Loaded or if creation
        /// fails.
        /// </summary>
        IKeyboardMouseEvents mouseHook;

        public static readonly DependencyProperty OverlayBorderThicknessProperty
            = DependencyProperty.Register(nameof(OverlayBorderThickness)
                , typeof(double)
                , typeof(BorderWindow)
                , new PropertyMetadata(6d)
                );

        public double OverlayBorderThickness
        {
            get => (double)GetValue(OverlayBorderThicknessProperty);

            set => SetValue(OverlayBorderThicknessProperty, value);
        }

        public static readonly DependencyProperty OverlayBorderMarginProperty
            = DependencyProperty.Register(nameof(OverlayBorderMargin)
                , typeof(Thickness)
                , typeof(BorderWindow)
                , new PropertyMetadata(new Thickness(1d))
                );

        public Thickness OverlayBorderMargin
        {
            get => (Thickness)GetValue(OverlayBorderMarginProperty);

            set => SetValue(OverlayBorderMarginProperty, value);
        }

        /// <summary>
        /// The default is looked up once at registration, with white as the fallback; the as-cast
        /// yields null if the resource is not a SolidColorBrush.
        /// </summary>
        public static readonly DependencyProperty BorderColorProperty =
            DependencyProperty.Register(nameof(BorderColor)
                , typeof(System.Windows.Media.Brush)
                , typeof(BorderWindow)
                , new PropertyMetadata(AppUI.Themes.ThemeResourceLocator.FindBrushResource("OverlayWindow.ActiveBorderBrush", System.Windows.Media.Colors.White)
                                            as System.Windows.Media.SolidColorBrush)
                );

        public System.Windows.Media.Brush BorderColor
        {
            get => (System.Windows.Media.Brush)GetValue(BorderColorProperty);

            set => SetValue(BorderColorProperty, value);
        }

        private readonly ILogger logger = new LazyLogger<BorderWindow>();

        public BorderWindow()
        {
            // The handlers are attached before InitializeComponent so they are in place before the
            // window can load.
            Loaded += BorderWindow_Loaded;
            Unloaded += BorderWindow_Unloaded;

            InitializeComponent();
        }

        private void BorderWindow_Unloaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing and Dispose are wrapped separately, so a failure in one still lets the
            // other run; failures are logged at Info level.
            try
            {
                mouseHook.MouseDragStarted -= new MouseEventHandler(MouseDragStarted);
                mouseHook.MouseDragFinished -= new MouseEventHandler(MouseDragFinished);
            }
            catch (Exception ex)
            {
                logger.Info($"Exception during mouse events unsubscription {ex}");
            }

            try
            {
                mouseHook.Dispose();
            }
            catch (Exception ex)
            {
                logger.Info($"Exception during disposing {ex}");
            }
        }

        private void BorderWindow_Loaded(object sender, RoutedEventArgs e)
        {
            logger.Info($"Border Window loaded: [Top:{Top}, Left:{Left}] [Width:{Width}, Height:{Height}]");

            WindowUtilities.ExcludeWindowFromCapture(this); // exclude the window from being sent as the video share.

            try
            {
                // GlobalEvents hooks mouse input system-wide, so drags in other applications also
                // raise these events.
                mouseHook = Gma.System.MouseKeyHook.Hook.GlobalEvents();
                mouseHook.MouseDragStarted += new MouseEventHandler(MouseDragStarted);
                mouseHook.MouseDragFinished += new MouseEventHandler(MouseDragFinished);
            }
            catch (Exception ex)
            {
                logger.Info($"Exception during mouse events subscription {ex}");
            }
        }

        private void MouseDragFinished(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Topmost = true;
            Focus();
        }

        private void MouseDragStarted(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Clearing Topmost during a drag lets other windows stack above the border until
            // MouseDragFinished restores it.
            Topmost = false;
        }
    }
}

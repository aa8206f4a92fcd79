/*
 * Hosts an annotation canvas in a resizable window and keeps a separate floating toolbar window
 * tied to it. The constructor subscribes weakly to lifecycle events. SourceInitialized builds and
 * shows the toolbar, Loaded captures the native handle and fades the sharing indicator,
 * ContentRendered sends Ctrl+T so the key handler focuses the toolbar, and Closed removes every
 * subscription and closes the toolbar. The toolbar's offset is stored as fractions of the window
 * size: moves reapply it, while resizes and finished drags clamp it inside the window and
 * recompute it. The save handler renders the canvas to a PNG file.
 */
using SeldaNix.AppUI.AppState.WhiteboardSession.Annotations;
using SeldaNix.AppUI.Interfaces.Annotation;
using SeldaNix.AppUI.ViewModels;
using SeldaNix.Common.UI.Interfaces;
using SeldaNix.Common.UI.Services;
using SeldaNix.Whiteboarding;
using SeldaNix.Whiteboarding.Toolbar;
using Prism.Events;
using System.IO;
using System.Linq;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Forms = System.Windows.Forms;

namespace SeldaNix.AppUI.Views
{
    /// <summary>
    /// Interaction logic for AnnotationWindow.xaml.
    /// </summary>
    public partial class AnnotationWindow : Window, IAnnotationWindow, IWindowStateService
    {
        /// <summary>
        /// Toolbar offset from this window's left edge as a fraction of the window's width; for
        /// example window Left 100, Width 1000 and toolbar Left 130 give 0.03.
        /// </summary>
        private float xDisplacementRatio;
        /// <summary>
        /// Same as the horizontal ratio but measured against Top and Height; both ratios are
        /// written only by SetToolbarWindowDisplacementFactors.
        /// </summary>
        private float yDisplacementRatio;
        /// <summary>
        /// Created in InitializeToolbar when SourceInitialized fires, so it is null before then;
        /// the handlers that can run earlier check for null.
        /// </summary>
        private AnnotationToolbarWindow toolbarWindow;
        private AnnotationToolbar toolbar;

        public AnnotationWindow(AnnotationViewModel dataContext)
        {
            var screen = Forms.Screen.AllScreens
                              .ToList()
                              .First();

            // AllowsTransparency can be changed only before the window is shown, so the chrome is
            // configured here in the constructor.
            InitializeWindow();

            InitializeComponent();

            // A null view model leaves DataContext as it is rather than clearing it.
            if (dataContext != null)
            {
                DataContext = dataContext;
            }

            // The weak subscriptions are each removed again in OnAnnotationWindowClosed.
            // SourceInitialized fires before Loaded, so the toolbar already exists when the handle
            // and animation are set up.
            WeakEventManager<Window, RoutedEventArgs>.AddHandler(this, "Loaded", new System.EventHandler<RoutedEventArgs>(OnAnnotationWindowLoaded));
            WeakEventManager<Window, System.EventArgs>.AddHandler(this, "SourceInitialized", new System.EventHandler<System.EventArgs>(OnAnnotationWindowSourceInitialized));
            WeakEventManager<Window, System.EventArgs>.AddHandler(this, "Closed", new System.EventHandler<System.EventArgs>(OnAnnotationWindowClosed));
            WeakEventManager<Window, System.EventArgs>.AddHandler(this, "LocationChanged", new System.EventHandler<System.EventArgs>(OnAnnotationWindowLocationChanged));
            WeakEventManager<Window, System.EventArgs>.AddHandler(this, "ContentRendered", new System.EventHandler<System.EventArgs>(OnAnnotationWindowContentRendered));
        }

        private void OnAnnotationWindowLoaded(object sender, RoutedEventArgs e)
        {
            // Handle stays zero until this runs.
            Handle = GetWindowHandle();
            StartSplashScreenAnimation();
        }

        private void OnAnnotationWindowSourceInitialized(object sender, System.EventArgs e)
        {
            InitializeToolbar();
        }

        private void OnAnnotationWindowClosed(object sender, System.EventArgs e)
        {
            // RemoveHandler matches on the delegate's target and method, so these new delegate
            // instances remove the ones added earlier. The toolbar handlers are removed first,
            // then the window's own handlers.
            WeakEventManager<AnnotationToolbar, DragDeltaEventArgs>.RemoveHandler(toolbar, "DragDelta", new System.EventHandler<DragDeltaEventArgs>(OnToolbarDragDelta));
            WeakEventManager<AnnotationToolbar, DragCompletedEventArgs>.RemoveHandler(toolbar, "DragCompleted", new System.EventHandler<DragCompletedEventArgs>(OnToolbarDragCompleted));
            WeakEventManager<AnnotationToolbar, RoutedEventArgs>.RemoveHandler(toolbar, "SessionEnded", new System.EventHandler<RoutedEventArgs>(OnToolbarSessionEnded));

            WeakEventManager<Window, RoutedEventArgs>.RemoveHandler(this, "Loaded", new System.EventHandler<RoutedEventArgs>(OnAnnotationWindowLoaded));
            WeakEventManager<Window, System.EventArgs>.RemoveHandler(this, "SourceInitialized", new System.EventHandler<System.EventArgs>(OnAnnotationWindowSourceInitialized));
            WeakEventManager<Window, System.EventArgs>.RemoveHandler(this, "Closed", new System.EventHandler<System.EventArgs>(OnAnnotationWindowClosed));
            WeakEventManager<Window, System.EventArgs>.RemoveHandler(this, "LocationChanged", new System.EventHandler<System.EventArgs>(OnAnnotationWindowLocationChanged));
            WeakEventManager<Window, System.EventArgs>.RemoveHandler(this, "ContentRendered", new System.EventHandler<System.EventArgs>(OnAnnotationWindowContentRendered));

            // Null-conditional because toolbarWindow is still null if SourceInitialized never ran.
            toolbarWindow?.Close();
        }

        private void OnAnnotationWindowLocationChanged(object sender, System.EventArgs e)
        {
            if (toolbarWindow != null)
            {
                // Reapplies the stored fractions to the new position; for example a ratio of 0.03
                // with Width 1000 puts the toolbar 30 units right of the window's new Left.
                toolbarWindow.Left = this.Left + (this.xDisplacementRatio * this.Width);
                toolbarWindow.Top = this.Top + (this.yDisplacementRatio * this.Height);
            }
        }

        private void OnAnnotationWindowContentRendered(object sender, System.EventArgs e)
        {
            // Sends Ctrl+T as keystrokes to the focused window once content is drawn;
            // OnAnnotationWindowKeyDown answers that exact chord by focusing the canvas toolbar.
            Forms.SendKeys.SendWait("^t");
        }

        private void OnToolbarDragCompleted(object sender, DragCompletedEventArgs e)
        {
            if (toolbarWindow != null)
            {
                // Clamping happens only when a drag ends, so the toolbar can be dragged outside
                // the window and snaps back inside on release.
                AdjustToolbarPosition();
            }
        }

        private void OnToolbarDragDelta(object sender, DragDeltaEventArgs e)
        {
            // This handler is attached only after toolbarWindow is assigned, so it is non-null
            // here; the window moves by the drag distance.
            toolbarWindow.Left += e.HorizontalChange;
            toolbarWindow.Top += e.VerticalChange;
        }

        private void OnToolbarSessionEnded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Closing this window raises Closed, whose handler also closes the toolbar window.
            Close();
        }

        private void OnAnnotationWindowKeyDown(object sender, KeyEventArgs e)
        {
            // Modifiers must equal Control exactly, so Ctrl+Shift+T does not match.
            if (e.Key == Key.T && Keyboard.Modifiers == ModifierKeys.Control)
            {
                AnnotationCanvas.Toolbar.Focus();
            }
        }

        private void OnSaveAnnotationClicked(object sender, RoutedEventArgs e)
        {
            // Cancelling the dialog leaves an empty path, which skips both rendering and writing.
            string fileSavePath = GetFileSavePath();

            if (!string.IsNullOrEmpty(fileSavePath))
            {
                BitmapFrame bitmapFrame = GetAnnotationSnapShot();
                SaveToPNG(fileSavePath, bitmapFrame);
            }
        }

        private string GetFileSavePath()
        {
            Forms.SaveFileDialog dlg = new Forms.SaveFileDialog
            {
                Filter = "PNG (*.png) | *.png"
            };

            // The dialog result is ignored; the caller relies on FileName being empty after a
            // cancel.
            dlg.ShowDialog();

            return dlg.FileName;
        }

        private BitmapFrame GetAnnotationSnapShot()
        {
            // The size is truncated to whole pixels at 96 DPI, one pixel per device-independent
            // unit; for example a canvas 800.6 wide gives an 800-pixel image.
            RenderTargetBitmap snapShot = new RenderTargetBitmap(
                (int)AnnotationCanvas.ActualWidth,
                (int)AnnotationCanvas.ActualHeight,
                96, // dpi
                96, // dpi
                PixelFormats.Default);

            snapShot.Render(AnnotationCanvas);
            return BitmapFrame.Create(snapShot);
        }

        private void SaveToPNG(string fileName, BitmapFrame bitmapFrame)
        {
            PngBitmapEncoder png = new PngBitmapEncoder();
            png.Frames.Add(bitmapFrame);

            // FileMode.Create replaces any existing file of that name, and the using block closes
            // the stream even if encoding throws.
            using (Stream stream = File.Open(fileName, FileMode.Create))
            {
                png.Save(stream);
            }
        }

        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);

            // A resize changes the window's bounds, so the toolbar is clamped back inside and its
            // ratios are recomputed for the new size.
            if (toolbarWindow != null)
            {
                AdjustToolbarPosition();
            }
        }

        #region IAnnotationWindow
        public void Clear()
        {
            AnnotationCanvas.Clear();
        }

        /// <summary>
        /// Native window handle, filled in on Loaded by GetWindowHandle; it is zero before that.
        /// </summary>
        public nint Handle { get; set; }
        #endregion IAnnotationWindow

        /// <summary>
        /// Gap in units between the window's left edge and the toolbar, used for the initial
        /// placement and when a drag leaves the toolbar past the left edge.
        /// </summary>
        private readonly int toolbarMargin = 30;

        /// <summary>
        /// Identifies the <see cref="PlaceholderText"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty PlaceholderTextProperty = DependencyProperty.Register(
            nameof(PlaceholderText),
            typeof(string),
            typeof(AnnotationWindow),
            new PropertyMetadata(Properties.Resources.AnnotationTextItemPlaceholderText, PlaceholderTextChanged));

        /// <summary>
        /// Property-changed callbacks do not fire for the registered default, so InitializeToolbar
        /// also copies the initial value to the canvas.
        /// </summary>
        private static void PlaceholderTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            AnnotationWindow window = d as AnnotationWindow;
            if (window == null)
            {
                return;
            }

            window.AnnotationCanvas.PlaceholderText = window.PlaceholderText;
        }

        public string PlaceholderText
        {
            get => (string)GetValue(PlaceholderTextProperty);
            set => SetValue(PlaceholderTextProperty, value);
        }

        /// <summary>
        /// Identifies the <see cref="EndToolbarButtonText"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty EndToolbarButtonTextProperty = DependencyProperty.Register(
            nameof(EndToolbarButtonText),
            typeof(string),
            typeof(AnnotationWindow),
            new PropertyMetadata(Properties.Resources.AnnotationEndToolbarButtonText, EndButtonTextChanged));

        /// <summary>
        /// Before the toolbar exists the change is dropped here; InitializeToolbar then copies the
        /// current value when it builds the toolbar, so the value is not lost.
        /// </summary>
        private static void EndButtonTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            AnnotationWindow window = d as AnnotationWindow;
            if (window == null || window.toolbar == null)
            {
                return;
            }

            window.toolbar.EndToolbarButtonText = window.EndToolbarButtonText;
        }

        public string EndToolbarButtonText
        {
            get => (string)GetValue(EndToolbarButtonTextProperty);
            set => SetValue(EndToolbarButtonTextProperty, value);
        }

        /// <summary>
        /// Unlike the placeholder and end-button properties, this one has no change callback; its
        /// value is only read back through the property.
        /// </summary>
        public static readonly DependencyProperty SharingIndicatorHeaderProperty = DependencyProperty.Register(
            nameof(SharingIndicatorHeader),
            typeof(string),
            typeof(AnnotationWindow),
            new PropertyMetadata(Properties.Resources.AnnotationShareScreenIndicatorText));

        public string SharingIndicatorHeader
        {
            get => (string)GetValue(SharingIndicatorHeaderProperty);
            set => SetValue(SharingIndicatorHeaderProperty, value);
        }

        /// <summary>
        /// Identifies the <see cref="SharingIndicatorSubHeader"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty SharingIndicatorSubHeaderProperty = DependencyProperty.Register(
            nameof(SharingIndicatorSubHeader),
            typeof(string),
            typeof(AnnotationWindow),
            new PropertyMetadata(Properties.Resources.AnnotationYouAreSharingText));

        public string SharingIndicatorSubHeader
        {
            get => (string)GetValue(SharingIndicatorSubHeaderProperty);
            set => SetValue(SharingIndicatorSubHeaderProperty, value);
        }

        private void StartSplashScreenAnimation()
        {
            // PlayDuration is in seconds and AnimationDuration in milliseconds.
            const int PlayDuration = 2;
            const int AnimationDuration = 800;

            var storyboard = new System.Windows.Media.Animation.Storyboard();

            // "stay" animation
            var opacity = new System.Windows.Media.Animation.DoubleAnimation
            {
                From = 1,
                To = 1,
                Duration = new Duration(
                    System.TimeSpan.FromSeconds(PlayDuration)),
                AutoReverse = false
            };
            // The target name is resolved in this window's name scope when the storyboard begins;
            // this first animation holds the indicator fully opaque for two seconds.
            System.Windows.Media.Animation.Storyboard.SetTargetName(opacity, "SharingIndicator");
            System.Windows.Media.Animation.Storyboard.SetTargetProperty(opacity, new System.Windows.PropertyPath(Border.OpacityProperty));
            storyboard.Children.Add(opacity);

            // "fade out" animation
            opacity = new System.Windows.Media.Animation.DoubleAnimation
            {
                From = 1,
                To = 0,
                BeginTime = System.TimeSpan.FromSeconds(PlayDuration),
                Duration = new Duration(
                    System.TimeSpan.FromMilliseconds(AnimationDuration))
            };
            // This animation starts when the hold ends and fades from 1 to 0 over 800 ms, so the
            // indicator is gone 2.8 seconds after Loaded. The default HoldEnd fill keeps it at 0
            // afterwards.
            System.Windows.Media.Animation.Storyboard.SetTargetName(opacity, "SharingIndicator");
            System.Windows.Media.Animation.Storyboard.SetTargetProperty(opacity, new System.Windows.PropertyPath(Border.OpacityProperty));
            storyboard.Children.Add(opacity);

            storyboard.Begin(this);
        }

        private void InitializeToolbar()
        {
            // Builds the toolbar in its own top-level window and hands the same toolbar instance
            // to the canvas.
            toolbarWindow = new AnnotationToolbarWindow();
            toolbar = new AnnotationToolbar
            {
                EndToolbarButtonText = EndToolbarButtonText
            };

            toolbarWindow.Content = toolbar;
            AnnotationCanvas.Toolbar = toolbar;
            // Copies the current placeholder because its change callback fires only on later
            // changes.
            AnnotationCanvas.PlaceholderText = PlaceholderText;

            // This Makes sure that toolbar window is always on top of it's parent window
            toolbarWindow.Owner = this;

            // Whiteboard share shouldnt show the toolbar
            toolbarWindow.SourceInitialized += (o, args) => ServiceLocator<IContentShareWindowExclusionService>.Instance.SetExclusionFlags(toolbarWindow, ContentShareExclusionFlags.ScreenShare | ContentShareExclusionFlags.WindowShare | ContentShareExclusionFlags.TabShare);

            // The exclusion handler is attached before Show because Show is where the toolbar
            // window's SourceInitialized fires and its handle first exists.
            toolbarWindow.Show();
            // The drag and session handlers are attached only once toolbarWindow is assigned, and
            // OnToolbarDragDelta relies on that.
            WeakEventManager<AnnotationToolbar, DragDeltaEventArgs>.AddHandler(toolbar, "DragDelta", new System.EventHandler<DragDeltaEventArgs>(OnToolbarDragDelta));
            WeakEventManager<AnnotationToolbar, DragCompletedEventArgs>.AddHandler(toolbar, "DragCompleted", new System.EventHandler<DragCompletedEventArgs>(OnToolbarDragCompleted));
            WeakEventManager<AnnotationToolbar, RoutedEventArgs>.AddHandler(toolbar, "SessionEnded", new System.EventHandler<RoutedEventArgs>(OnToolbarSessionEnded));
            // This runs after Show, so ActualHeight is the toolbar's shown size rather than zero.
            // It centres the toolbar vertically: for example window Top 0, height 800 and toolbar
            // height 200 give Top 300. It is then set 30 units in from the left edge.
            toolbarWindow.Top = this.Top + (this.ActualHeight - toolbarWindow.ActualHeight) / 2;
            toolbarWindow.Left = this.Left + toolbarMargin;

            // Records the starting offset as ratios so that later window moves keep the toolbar in
            // the same relative spot.
            SetToolbarWindowDisplacementFactors();
        }

        private void SetToolbarWindowDisplacementFactors()
        {
            // Divides the toolbar's offset from the window's corner by the window's size; for
            // example toolbar Top 300, window Top 0 and Height 800 give 0.375.
            xDisplacementRatio = ((float)toolbarWindow.Left - (float)Left) / (float)Width;
            yDisplacementRatio = ((float)toolbarWindow.Top - (float)Top) / (float)Height;
        }

        private void AdjustToolbarPosition()
        {
            // A toolbar past the left edge is put back at the margin, while the other three edges
            // are clamped flush.
            if (toolbarWindow.Left < this.Left)
            {
                toolbarWindow.Left = this.Left + toolbarMargin;
            }

            // For example, with window Left 0 and Width 1000, a toolbar 200 wide at Left 900 moves
            // to Left 800.
            if (toolbarWindow.Left + toolbarWindow.ActualWidth > this.Left + this.Width)
            {
                toolbarWindow.Left = this.Left + this.Width - toolbarWindow.ActualWidth;
            }

            if (toolbarWindow.Top < this.Top)
            {
                toolbarWindow.Top = this.Top;
            }

            // The bottom check uses the height of the toolbar content, not of the toolbar window.
            if(toolbarWindow.Top + toolbar.ActualHeight > this.Top + this.Height)
            {
                toolbarWindow.Top = this.Top + this.Height - toolbar.ActualHeight;
            }

            // The ratios are recomputed from the clamped position so the next window move keeps
            // it. Focus then returns keyboard focus to this window after the toolbar interaction.
            SetToolbarWindowDisplacementFactors();
            Focus();
        }

        private void InitializeWindow()
        {
            Background = SystemColors.WindowBrush;

            AllowsTransparency = false;
            ResizeMode = ResizeMode.CanResize;
            WindowStyle = WindowStyle.SingleBorderWindow;
            WindowState = WindowState.Normal;
        }

        private nint GetWindowHandle()
        {
            var window = Window.GetWindow(this);
            // Window.GetWindow can return null, and in that case IntPtr.Zero is returned without
            // asking WindowInteropHelper.
            return window == null ? System.IntPtr.Zero : new WindowInteropHelper(window).Handle;
        }
    }
}

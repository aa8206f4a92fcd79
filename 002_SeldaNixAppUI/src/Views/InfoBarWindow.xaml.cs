using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using SeldaNix.Windows.Common.Utilities;

namespace SeldaNix.AppUI.Views
{
    /// <summary>
    /// Interaction logic for InfoBarWindow.xaml
    /// </summary>
    public partial class InfoBarWindow
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public InfoBarWindow()
        {
            // Subscribed before the markup is loaded so the handler is already attached once the
            // window gets its handle and loads.
            Loaded += Window_Loaded;
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs on Loaded because the window needs a native handle before it can be excluded
            // from screen capture.
            WindowUtilities.ExcludeWindowFromCapture(this);
        }

        #region LeftLimit

        /// <summary>
        /// Dependency property for the LeftLimit property using Register and DependencyProperty
        /// </summary>
        public static readonly DependencyProperty LeftLimitProperty = DependencyProperty.Register("LeftLimit", typeof(int), typeof(InfoBarWindow), new UIPropertyMetadata(0));

        /// <summary>
        /// Horizontal Screen position of the object
        /// </summary>
        public int LeftLimit
        {
            get { return (int)GetValue(LeftLimitProperty); }
            set { SetValue(LeftLimitProperty, value); }
        }

        #endregion

        #region RightLimit

        /// <summary>
        /// Dependency property for the RightLimit property using Register and DependencyProperty
        /// </summary>
        public static readonly DependencyProperty RightLimitProperty = DependencyProperty.Register("RightLimit", typeof(int), typeof(InfoBarWindow), new UIPropertyMetadata(0));

        /// <summary>
        /// Horizontal Screen position of the object
        /// </summary>
        public int RightLimit
        {
            get { return (int)GetValue(RightLimitProperty); }
            set { SetValue(RightLimitProperty, value); }
        }

        #endregion
        
        /// <summary>
        /// Event for when a drag completes
        /// </summary>
        public event EventHandler<DragDeltaEventArgs> OnDragCompleted;

        /// <summary>
        /// Event handler for drag and drop.  This will be for the case when someone drags and drops this control.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GenericInformationBar_OnDragInitiated(object sender, DragDeltaEventArgs e)
        {
            // Clamps the bar's horizontal drag between LeftLimit and RightLimit. With LeftLimit 0,
            // RightLimit 1000 and Width 200, Left ranges from 0 to 800.
            if (this.Left + e.HorizontalChange < this.LeftLimit)
            {
                this.Left = this.LeftLimit;
            }
            else if (this.Left + this.Width + e.HorizontalChange > this.RightLimit)
            {
                // Pins the right edge to RightLimit. If RightLimit minus Width is below LeftLimit,
                // this can put Left past the left limit.
                this.Left = this.RightLimit - this.Width;
            }
            else
            {
                this.Left = this.Left + e.HorizontalChange;
            }

            // Raised after every drag delta, clamped or not, so listeners can read the final Left
            // value.
            OnDragCompleted?.Invoke(sender,e);
        }
    }
}

/*
 * Provides an items control with dependency properties for the brushes of a selected item and for
 * a drag-adorner switch, paired with a default style keyed by its own type. It derives from
 * ItemsControl, which has no selection of its own, so the selected-item brushes take effect only
 * through whatever template or item containers read them.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;


using SeldaNix.Windows.Common;
using System.Windows.Controls.Primitives;
using System.Windows.Automation;
using System.Windows.Automation.Peers;

namespace SeldaNix.Common.UI.Controls
{
    /// <summary>
    /// Implements a list control that exposes specific selected item background and foreground brushes.
    /// </summary>
    public class ExtendedListView : System.Windows.Controls.ItemsControl
    {
        /// <summary>
        /// Both defaults are single brush instances held in the property metadata, so every
        /// ExtendedListView that leaves these properties unset shares the same objects.
        /// </summary>
        public static readonly DependencyProperty SelectedItemBackgroundProperty = DependencyProperty.Register("SelectedItemBackground", typeof(SolidColorBrush), typeof(ExtendedListView), new PropertyMetadata((SolidColorBrush)new SolidColorBrush(Color.FromRgb(0, 167, 244))));
        public static readonly DependencyProperty SelectedItemForegroundProperty = DependencyProperty.Register("SelectedItemForeground", typeof(SolidColorBrush), typeof(ExtendedListView), new PropertyMetadata((SolidColorBrush)new SolidColorBrush(Colors.White)));

        public static readonly DependencyProperty UseDefaultDragAdornerProperty = DependencyProperty.Register("UseDefaultDragAdorner", typeof(bool), typeof(ExtendedListView), new PropertyMetadata(false));

        static ExtendedListView()
        {
            // Points WPF at a default style keyed by ExtendedListView rather than the ItemsControl
            // one.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(ExtendedListView),
                    new FrameworkPropertyMetadata(typeof(ExtendedListView)));
        }

        public ExtendedListView()
        {
            // Keeps Tab from stopping on the list itself, so keyboard focus moves to the focusable
            // content inside it.
            IsTabStop = false;
        }

        /// <summary>
        /// Gets or sets the background when the item is selected.
        /// </summary>
        public SolidColorBrush SelectedItemBackground
        {
            get
            {
                return (SolidColorBrush)GetValue(SelectedItemBackgroundProperty);
            }
            set
            {
                SetValue(SelectedItemBackgroundProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the foreground when the item is selected.
        /// </summary>
        public SolidColorBrush SelectedItemForeground
        {
            get
            {
                return (SolidColorBrush)GetValue(SelectedItemForegroundProperty);
            }
            set
            {
                SetValue(SelectedItemForegroundProperty, value);
            }
        }

        public bool UseDefaultDragAdorner
        {
            get
            {
                return (bool)GetValue(UseDefaultDragAdornerProperty);
            }
            set
            {
                SetValue(UseDefaultDragAdornerProperty, value);
            }
        }
    }
}

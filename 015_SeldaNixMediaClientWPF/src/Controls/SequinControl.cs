/*
 * An ItemsControl with a LayoutMode dependency property that defaults to ConstantPresence. The
 * static constructor registers the property and points default style lookup at a theme style keyed
 * by this type.
 */
using System.Windows;
using System.Windows.Controls;
using SeldaNix.MediaClient.WPF.DTOs;

namespace SeldaNix.MediaClient.WPF.Controls {
    public class SequinControl : ItemsControl {
        public static readonly DependencyProperty LayoutModeProperty;

        static SequinControl() {
            LayoutModeProperty = DependencyProperty.Register("LayoutMode", typeof(LayoutMode), typeof(SequinControl), new PropertyMetadata(LayoutMode.ConstantPresence));
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SequinControl), new FrameworkPropertyMetadata(typeof(SequinControl)));
        }

        public LayoutMode LayoutMode {
            get { return (LayoutMode)GetValue(LayoutModeProperty); }
            set { SetValue(LayoutModeProperty, value); }
        }
    }
}

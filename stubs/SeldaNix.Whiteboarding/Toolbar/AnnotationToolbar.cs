// Stand-in for the whiteboarding subsystem's annotation toolbar: a grip to drag it by and a button
// that ends the session, raising the routed events the App UI's annotation window listens to.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace SeldaNix.Whiteboarding.Toolbar
{
    /// <summary>
    /// The annotation toolbar. Dragging its grip raises <see cref="DragDelta"/> and
    /// <see cref="DragCompleted"/>; its end button raises <see cref="SessionEnded"/>.
    /// </summary>
    public class AnnotationToolbar : UserControl
    {
        public static readonly RoutedEvent DragDeltaEvent = Thumb.DragDeltaEvent.AddOwner(typeof(AnnotationToolbar));

        public static readonly RoutedEvent DragCompletedEvent = Thumb.DragCompletedEvent.AddOwner(typeof(AnnotationToolbar));

        public static readonly RoutedEvent SessionEndedEvent = EventManager.RegisterRoutedEvent(
            nameof(SessionEnded), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(AnnotationToolbar));

        private readonly Button endButton;

        public AnnotationToolbar()
        {
            var grip = new Thumb { Width = 12, Cursor = System.Windows.Input.Cursors.SizeAll };
            endButton = new Button { Margin = new Thickness(4), Padding = new Thickness(8, 2, 8, 2) };
            endButton.Click += (s, e) => RaiseEvent(new RoutedEventArgs(SessionEndedEvent, this));

            var panel = new StackPanel { Orientation = Orientation.Horizontal };
            panel.Children.Add(grip);
            panel.Children.Add(endButton);
            Content = panel;
            Focusable = true;
        }

        /// <summary>
        /// Raised while the toolbar is dragged by its grip (bubbled up from the grip).
        /// </summary>
        public event DragDeltaEventHandler DragDelta
        {
            add => AddHandler(DragDeltaEvent, value);
            remove => RemoveHandler(DragDeltaEvent, value);
        }

        /// <summary>
        /// Raised when a drag of the toolbar ends.
        /// </summary>
        public event DragCompletedEventHandler DragCompleted
        {
            add => AddHandler(DragCompletedEvent, value);
            remove => RemoveHandler(DragCompletedEvent, value);
        }

        /// <summary>
        /// Raised when the user ends the annotation session.
        /// </summary>
        public event RoutedEventHandler SessionEnded
        {
            add => AddHandler(SessionEndedEvent, value);
            remove => RemoveHandler(SessionEndedEvent, value);
        }

        /// <summary>
        /// Gets or sets the caption of the end button.
        /// </summary>
        public string EndToolbarButtonText
        {
            get => endButton.Content as string;
            set => endButton.Content = value;
        }
    }
}

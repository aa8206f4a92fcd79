/*
 * Attaches to a FrameworkElement and, on a left-button press, moves its window with DragMove.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace SeldaNix.AppUI.Behaviors
{
    /// <summary>
    /// Moves the window that holds the element while the left mouse button drags the element.
    /// </summary>
    public class DragMoveBehavior<T> : Behavior<T> where T : FrameworkElement
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.MouseLeftButtonDown += OnMouseLeftButtonDown;
        }

        protected override void OnDetaching()
        {
            // Unsubscribes so a detached behaviour no longer moves the window.
            AssociatedObject.MouseLeftButtonDown -= OnMouseLeftButtonDown;
            base.OnDetaching();
        }

        private void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The element may itself be the window; if it is neither a window nor inside one, the
            // result is null and nothing happens.
            var window = AssociatedObject as Window ?? Window.GetWindow(AssociatedObject);
            // DragMove throws when the left button is not down, so the press is checked first.
            if (window != null && e.ButtonState == MouseButtonState.Pressed)
            {
                window.DragMove();
            }
        }
    }
}

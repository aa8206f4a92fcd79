/*
 * Binds the generic DragMoveBehavior to UserControl hosts, adding no members.
 */
using System.Windows.Controls;

namespace SeldaNix.AppUI.Behaviors
{
    public class UCDragMoveBehavior : DragMoveBehavior<UserControl>
    {
    }
}

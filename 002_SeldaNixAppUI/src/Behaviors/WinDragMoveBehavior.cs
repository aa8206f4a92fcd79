/*
 * Binds the generic DragMoveBehavior to Window hosts, adding no members.
 */
using System.Windows;

namespace SeldaNix.AppUI.Behaviors
{
    public class WinDragMoveBehavior : DragMoveBehavior<Window>
    {
    }
}

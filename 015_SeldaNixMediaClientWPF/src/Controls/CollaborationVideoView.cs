/*
 * Declares three delegate types for collaboration mouse events, each taking a sender plus its own
 * event-args type for plain, button or wheel input.
 */
using SeldaNix.MediaClient.WPF.EventArgs;

namespace SeldaNix.MediaClient.WPF.Controls
{
    public delegate void CollaborationMouseEventHandler(object sender, CollaborationMouseEventArgs e);

    public delegate void CollaborationMouseButtonEventHandler(object sender, CollaborationMouseButtonEventArgs e);

    public delegate void CollaborationMouseWheelEventHandler(object sender, CollaborationMouseWheelEventArgs e);
}

/*
 * Declares the signature for handlers of tray menu events.
 */
namespace SeldaNix.Detector.TrayMenu
{
    public delegate void TrayMenuHandler(object sender, TrayMenuEventArgs args);
}

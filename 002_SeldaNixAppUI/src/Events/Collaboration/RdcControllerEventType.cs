/*
 * Event kinds for the RdcController: Unloaded and MessageSent.
 */
namespace SeldaNix.AppUI.Events.Collaboration
{
    public enum RdcControllerEventType
    {
        Unloaded,
        MessageSent
    }
}

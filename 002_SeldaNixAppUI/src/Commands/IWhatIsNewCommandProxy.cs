/*
 * Shell command proxy that adds one request to flash its icon.
 */
namespace SeldaNix.AppUI.Commands
{
    public interface IWhatIsNewCommandProxy : IShellWindowCommandProxy
    {
        void FlashIcon();
    }
}

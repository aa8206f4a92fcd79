using SeldaNix.Common.UI.Interfaces;

namespace SeldaNix.AppUI.Interfaces.TeleHealth
{
    /// <summary>
    /// Window contract for telehealth sessions; starting a share depends on the consent prompt.
    /// </summary>
    public interface ITeleHealthWindow : IWindowStateService
    {
        /// <summary>
        /// Show the warning confirmation that TeleHealth users have to consent to before content share can be started.
        /// </summary>
        /// <returns>True if the user accepted, false otherwise</returns>
        bool ShowStartSharingConfirmation();
    }
}

namespace SeldaNix.AppUI.Modules.TeleHealth
{
    /// <summary>
    /// The names the TeleHealth UI module rejects its promises with, on the codes of
    /// <see cref="TeleHealthModuleErrorCode"/>.
    /// </summary>
    public enum TeleHealthUIErrorCodes
    {
        GenericError = TeleHealthModuleErrorCode.Unknown,
        InvalidData = TeleHealthModuleErrorCode.InvalidInput,
        InternalError = TeleHealthModuleErrorCode.UnexpectedException,
        WindowInternalError = TeleHealthModuleErrorCode.UnexpectedTeleHealthManagerException,
        WindowAlreadyOpening = TeleHealthModuleErrorCode.AlreadyOpening,
        WindowAlreadyClosing = TeleHealthModuleErrorCode.AlreadyClosing,
        WindowOpenFailed = TeleHealthModuleErrorCode.OpenFailed,
        WindowCloseError = TeleHealthModuleErrorCode.ClosedFailed
    }
}

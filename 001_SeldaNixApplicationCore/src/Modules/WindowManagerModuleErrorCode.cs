namespace SeldaNix.ApplicationCore.Modules
{
    /// <summary>
    /// Defines the various error coded listed by WindowManagerModule.
    /// </summary>
    public enum WindowManagerModuleErrorCode
    {
        /// <summary>
        /// Codes are grouped by hundreds: 50 for availability, 100 for input, 200s for lookup and
        /// 250s for menu operations. Keep new codes inside their group.
        /// </summary>
        None = 0,

        /// <summary>
        /// The module is not available.
        /// </summary>
        NullWindowManager = 50,

        /// <summary>
        /// The menu position parameter is out of range.
        /// </summary>
        InputError = 100,

        /// <summary>
        /// The root menu was not found.
        /// </summary>
        RootMenuNotFound = 200,

        /// <summary>
        /// The menu with the specified menuItemId not found.
        /// </summary>
        MenuItemNotFound = 201,

        /// <summary>
        /// The specified menu item could not be appended to the target menu.
        /// </summary>
        AppendMenuElementError = 251,

        /// <summary>
        /// The specified menu item could not be inserted into the target menu.
        /// </summary>
        InsertMenuElementError = 252,

        /// <summary>
        /// The specified menu item could not be removed from the target menu.
        /// </summary>
        RemoveMenuElementError = 253,

        /// <summary>
        /// Resetting menu items failed.
        /// </summary>
        ResetMenuError = 254,

        /// <summary>
        /// Setting menu item state failed.
        /// </summary>
        SetMenuStateError = 255,

        /// <summary>
        /// Getting menu information failed.
        /// </summary>
        GetMenuInfoError = 256,

        /// <summary>
        /// The window or one of its managers is not available.
        /// </summary>
        InvalidWindow = 51,

        /// <summary>
        /// An argument is missing or not valid.
        /// </summary>
        InvalidArgument = 101,

        /// <summary>
        /// The operation failed unexpectedly.
        /// </summary>
        Critical = 500
    }
}

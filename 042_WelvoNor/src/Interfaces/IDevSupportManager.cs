namespace WelvoNor.Interfaces
{

    /// <summary>
    /// The interface for dev support.
    /// </summary>
    internal interface IDevSupportManager
    {
        /// <summary>
        /// Show DevSupport window.
        /// </summary>
        void ShowDevSupportWindow();

        /// <summary>
        /// Close DevSupport window.
        /// </summary>
        void CloseDevSupportWindow();
    }
}

#region Using Directives

using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;

#endregion

namespace SeldaNix.MediaClient.Events
{
    /// <summary>
    /// Display device event.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class DisplayDeviceEventArgs : EventArgs
    {
        #region Properties

        /// <summary>
        /// Indicates if the local layout has changed
        /// </summary>
        public bool LayoutChanged { get; set; }

        /// <summary>
        /// Indicates if sharing should end.
        /// </summary>
        public bool EndSharing { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public DisplayDeviceEventArgs()
        {
        }

        /// <summary>
        /// Vector constructor.
        /// </summary>
        /// <param name="layoutChanged">The layout change status</param>
        /// <param name="endSharing">Indicates if sharing should end</param>
        public DisplayDeviceEventArgs(bool layoutChanged, bool endSharing)
        {
            // The two flags are independent; any of the four combinations can be carried, for
            // example a layout change without ending sharing.
            LayoutChanged = layoutChanged;
            EndSharing = endSharing;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="original">The original data.</param>
        /// <remarks>
        /// Note that null is equivalent to the default constructor.
        /// </remarks>
        public DisplayDeviceEventArgs(DisplayDeviceEventArgs original)
        {
            // A null original leaves both flags false, as the default constructor does.
            if (original == null)
            {
                // Matches default constructor results
                return;
            }

            // Both fields are bools, so the copy shares nothing with the original.
            LayoutChanged = original.LayoutChanged;
            EndSharing = original.EndSharing;
        }
        #endregion
    }
}

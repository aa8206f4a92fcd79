namespace SeldaNix.MediaClient.Events
{
    using SeldaNix.MediaClient.DTOs;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Serialization;
    using System;

    /// <summary>
    /// Holds arguments of Data Channel Proxy connection status change event.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class DCPConnectionStatusEventArgs : EventArgs
    {
        /// <summary>
        /// Data Channel Proxy connection status.
        /// </summary>
        public DCPConnectionStatus ConnectionStatus { get; set; }

        /// <summary>
        /// Initializes a new instance of the DCPConnectionStatusEventArgs class.
        /// </summary>
        public DCPConnectionStatusEventArgs()
        {
        }

        /// <summary>
        /// Initializes a new instance of the DCPConnectionStatusEventArgs class. 
        /// </summary>
        /// <param name="connectionStatus">Data Channel Proxy connection status</param>
        public DCPConnectionStatusEventArgs(DCPConnectionStatus connectionStatus)
        {
            // Plain assignment; the enum value is copied as is, with no check that it is a defined
            // member of DCPConnectionStatus.
            this.ConnectionStatus = connectionStatus;
        }

        /// <summary>
        /// Initializes a new instance of the DCPConnectionStatusEventArgs class.
        /// </summary>
        /// <param name="original">Copy constructor argument</param>
        public DCPConnectionStatusEventArgs(DCPConnectionStatusEventArgs original)
        {
            // A null original leaves ConnectionStatus at the enum's default value of zero instead
            // of throwing, so copying null yields a default-initialized instance.
            if (original == null)
            {
                return;
            }

            // An enum is a value type, so this assignment alone gives the copy its own status.
            this.ConnectionStatus = original.ConnectionStatus;
        }
    }
}

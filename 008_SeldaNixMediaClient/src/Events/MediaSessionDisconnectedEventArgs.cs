#region Using Directives

using SeldaNix.MediaClient.DTOs;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;

#endregion

namespace SeldaNix.MediaClient.Events
{
    /// <summary>
    /// Media session disconnected event data.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class MediaSessionDisconnectedEventArgs : EventArgs
    {
        #region Properties

        /// <summary>
        /// Result of the media session termination.
        /// </summary>
        public Result Result { get; }

        /// <summary>
        /// Disconnect details are kept in their own object, separate from the termination result.
        /// </summary>
        public MediaSessionDisconnectInfo DisconnectInfo { get; }

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="result">Result of the media session termination.</param>
        /// <param name="disconnectInfo">Disconnect details.</param>
        public MediaSessionDisconnectedEventArgs(IResult result, MediaSessionDisconnectInfo disconnectInfo)
        {
            // The result is wrapped in a new Result, while disconnectInfo is stored as passed, by
            // reference.
            Result = new Result(result);
            DisconnectInfo = disconnectInfo;

        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="original">The original data.</param>
        /// <remarks>
        /// Note that null leaves all values unset.
        /// </remarks>
        public MediaSessionDisconnectedEventArgs(MediaSessionDisconnectedEventArgs original)
        {
            // A null original leaves both Result and DisconnectInfo null; this class has no
            // default constructor.
            if (original == null)
            {
                return;
            }

            Result = new Result(original.Result);
            // The copy builds its own Result and MediaSessionDisconnectInfo instead of sharing the
            // original's.
            DisconnectInfo = new MediaSessionDisconnectInfo(original.DisconnectInfo);
        }

        #endregion
    }
}

#region Using Directives

using SeldaNix.MediaClient.DTOs;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;

#endregion

namespace SeldaNix.MediaClient.Events
{
    /// <summary>
    /// Information about active video capture.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class VideoCaptureEventArgs : EventArgs
    {
        /// <summary>
        /// Capture info.
        /// </summary>
        public VideoCaptureInfo CaptureInfo { get; }
        #region Constructors

        /// <summary>
        /// Creates capture info event data.
        /// </summary>
        public VideoCaptureEventArgs(VideoCaptureInfo captureInfo)
        {
            // The argument is copied into a new VideoCaptureInfo, so later changes to the caller's
            // object do not reach this event.
            CaptureInfo = new VideoCaptureInfo(captureInfo);
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="original">The original data.</param>
        /// <remarks>
        /// Note that null arguments result in default values.
        /// </remarks>
        public VideoCaptureEventArgs(VideoCaptureEventArgs original)
        {
            // A null original leaves CaptureInfo null, which is not a state the other constructor
            // produces.
            if (original == null)
            {
                return;
            }

            // Each copy gets its own VideoCaptureInfo instance.
            CaptureInfo = new VideoCaptureInfo(original.CaptureInfo);
        }

        #endregion
    }
}

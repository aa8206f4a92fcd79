#region Using Directives

using SeldaNix.MediaClient.DTOs;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;

#endregion

namespace SeldaNix.MediaClient.Events
{
    /// <summary>
    /// Media Client Deinitialized event data.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class MediaClientDeinitializedEventArgs : EventArgs
    {
        #region Properties

        public Result Result { get; }

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public MediaClientDeinitializedEventArgs()
        {
            // A default-built event reports the shared successful result.
            Result = Result.SuccessfulResult;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="result">Result of deinitialization.</param>
        public MediaClientDeinitializedEventArgs(IResult result)
        {
            // The caller's result is wrapped in a new Result.
            Result = new Result(result);
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="original">The original data.</param>
        /// <remarks>
        /// Note that null leaves the result unset.
        /// </remarks>
        public MediaClientDeinitializedEventArgs(MediaClientDeinitializedEventArgs original)
        {
            // With a null original Result stays null, unlike the default constructor, which sets
            // it to success.
            if (original == null)
            {
                return;
            }

            // A new Result is built, so the copy does not hold the original's instance.
            Result = new Result(original.Result);
        }

        #endregion
    }
}

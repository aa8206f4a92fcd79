namespace WelvoNor.Interfaces
{
    using System;
    using WelvoNor.DTOs;
    using SeldaNix.MediaClient.Interfaces;
    using SeldaNix.MediaClient.WPF.Controls;
    using SeldaNix.MediaClient.DTOs;

    ///<summary>
    /// Describes the errors that may occur during any video bindings operation
    /// </summary>
    public interface IVideoBindingEventEmitter
    {

        /// <summary>
        /// Reports failure from trying to setup a binding with a video view and a stream
        /// </summary>
        /// <param name="view">An instance of <see cref="VideoControl"/>.</param>
        /// <param name="streamKey">An instance of <see cref="StreamKey"/>.</param>
        /// <param name="exception">An instance of <see cref="Exception"/>.</param>
        /// <param name="errorCode">The error code.</param>
        void OnFailure(VideoControl view, StreamKey streamKey, Exception exception, int errorCode);

        /// <summary>
        /// Reports failure from trying to setup a binding with a video view and a media stream key
        /// </summary>
        /// <param name="view">An instance of <see cref="VideoControl"/>.</param>
        /// <param name="mediaStreamKey">An instance of <see cref="MediaStreamKey"/>.</param>
        /// <param name="exception">An instance of <see cref="Exception"/>.</param>
        /// <param name="errorCode">The error code.</param>
        void OnFailure(VideoControl view, MediaStreamKey mediaStreamKey, Exception exception, int errorCode);

        /// <summary>
        /// Reports failure from trying to setup a binding with a video view and a participant key
        /// </summary>
        /// <param name="view">An instance of <see cref="VideoControl"/>.</param>
        /// <param name="participantKey">An instance of <see cref="CSRCKey"/>.</param>
        /// <param name="exception">An instance of <see cref="Exception"/>.</param>
        /// <param name="errorCode">The error code.</param>
        void OnFailure(VideoControl view, CSRCKey participantKey, Exception exception, int errorCode);

        /// <summary>
        /// Reports failure from trying to setup a binding with a video view and no stream
        /// </summary>
        /// <param name="view">An instance of <see cref="VideoControl"/>.</param>
        /// <param name="bindingSettings">An instance of <see cref="VideoBindingSettings"/>.</param>
        /// <param name="exception">An instance of <see cref="Exception"/>.</param>
        /// <param name="errorCode">The error code.</param>
        void OnFailure(VideoControl view, VideoBindingSettings bindingSettings, Exception exception, int errorCode);
    }
}

/*
 * Sets the video preview mirror mode through the client using the MediaClientAsyncCommandBaseImpl
 * pattern, where this class supplies only a CommandName and the single awaited call in
 * InvokeAsyncImpl.
 */
using System;
using System.Threading.Tasks;

using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Events;
using SeldaNix.MediaClient.Interfaces;

namespace SeldaNix.MediaClient.Commands
{
#pragma warning disable CS1591
	public sealed class MediaClientSetVideoPreviewMirrorModeCommand : MediaClientAsyncCommandBaseImpl
    {
        /// <summary>
        /// Fixed at construction and passed unchanged to SetVideoPreviewMirrorModeAsync.
        /// </summary>
        public MirrorViewMode MirrorViewMode { get; }

		protected override string CommandName => "SetVideoPreviewMirrorModeAsync";

		public MediaClientSetVideoPreviewMirrorModeCommand(IMediaClient mediaClient, MirrorViewMode mirrorViewMode) : base(mediaClient)
        {
           MirrorViewMode = mirrorViewMode;
        }

        protected sealed override async Task InvokeAsyncImpl()
        {
            await GetMediaClient().SetVideoPreviewMirrorModeAsync(MirrorViewMode);
        }
    }
#pragma warning restore CS1591
}

/*
 * Builds a short history text for a media stream, choosing its source by the stream's category.
 */
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Interfaces;
using System;

namespace SeldaNix.MediaClient.Extensions
{
	public static class ParticipantStreamExtensions
	{
		public static string GetMediaStreamHistory(this IMediaStream mediaStream)
		{
			if (mediaStream != null)
			{
				if (mediaStream.StreamCategory == StreamCategory.MediaStream)
				{
					// A MediaStream yields R plus its stream index, e.g. index 3 gives "R3".
					return String.Format("R{0}", mediaStream.MediaStreamKey.StreamIndex);
				}
				else if (mediaStream.StreamCategory == StreamCategory.Participant)
				{
					if (mediaStream is IParticipantStream participantStream)
					{
						return participantStream.MediaStreamHistoryString;
					}
				}
			}

			// Null streams, other categories and participant-category objects that are not
			// IParticipantStream all end with an empty string.
			return String.Empty;
		}
	}
}

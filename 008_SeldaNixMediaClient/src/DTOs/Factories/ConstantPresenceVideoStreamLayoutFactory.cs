using System;
using System.Collections.Generic;

namespace SeldaNix.MediaClient.DTOs.Factories
{
	/// <summary>
	/// Constant Presence Video Stream Layout Factory
	/// </summary>
	public static class ConstantPresenceVideoStreamLayoutFactory
	{
		/// <summary>
		/// Friendly name for the Constant Presence Layout
		/// </summary>
		public const string LayoutFriendlyName = "ConstantPresence";

		/// <summary>
		/// Default tag for the Constant Presence Layout
		/// </summary>
		public const string DefaultLayoutTag = "Default";

		/// <summary>
		/// Layout Profile for Constant Presence
		/// </summary>
		public const VideoLayoutProfile LayoutProfile = VideoLayoutProfile.ConstantPresence;

		/// <summary>
		/// Default Number of streams for Constant Presence
		/// </summary>
		public const uint DefaultStreamCount = 25;

		/// <summary>
		/// Maximum Number of streams for Constant Presence
		/// </summary>
		public const uint MaximumStreamCount = 25;

		/// <summary>
		/// Speaker Group for the 1x2 case
		/// </summary>
		public static readonly IReadOnlyDictionary<VideoQualityIndex, VideoStreamConstraints> SpeakerGroup_1X2_VideoConstraints = new Dictionary<VideoQualityIndex, VideoStreamConstraints>()
		{
			{ VideoQualityIndex.QualityIndex4, new VideoStreamConstraints(VideoQualityConstraint.Resolution360P, VideoFrameRateConstraint.FrameRate30, VideoQualityConstraint.Resolution180P, VideoFrameRateConstraint.FrameRate7) },
			{ VideoQualityIndex.QualityIndex3, new VideoStreamConstraints(VideoQualityConstraint.Resolution360P, VideoFrameRateConstraint.FrameRate30, VideoQualityConstraint.Resolution180P, VideoFrameRateConstraint.FrameRate7) },
			{ VideoQualityIndex.QualityIndex2, new VideoStreamConstraints(VideoQualityConstraint.Resolution360P, VideoFrameRateConstraint.FrameRate15, VideoQualityConstraint.Resolution180P, VideoFrameRateConstraint.FrameRate7) },
			{ VideoQualityIndex.QualityIndex1, new VideoStreamConstraints(VideoQualityConstraint.Resolution360P, VideoFrameRateConstraint.FrameRate15, VideoQualityConstraint.Resolution180P, VideoFrameRateConstraint.FrameRate7) }
		};

		/// <summary>
		/// Speaker Group for the 2x2 case
		/// </summary>
		public static readonly IReadOnlyDictionary<VideoQualityIndex, VideoStreamConstraints> SpeakerGroup_2X2_VideoConstraints = new Dictionary<VideoQualityIndex, VideoStreamConstraints>()
		{
			{ VideoQualityIndex.QualityIndex4, new VideoStreamConstraints(VideoQualityConstraint.Resolution360P, VideoFrameRateConstraint.FrameRate15, VideoQualityConstraint.Resolution180P, VideoFrameRateConstraint.FrameRate7) },
			{ VideoQualityIndex.QualityIndex3, new VideoStreamConstraints(VideoQualityConstraint.Resolution360P, VideoFrameRateConstraint.FrameRate15, VideoQualityConstraint.Resolution180P, VideoFrameRateConstraint.FrameRate7) },
			{ VideoQualityIndex.QualityIndex2, new VideoStreamConstraints(VideoQualityConstraint.Resolution360P, VideoFrameRateConstraint.FrameRate15, VideoQualityConstraint.Resolution180P, VideoFrameRateConstraint.FrameRate7) },
			{ VideoQualityIndex.QualityIndex1, new VideoStreamConstraints(VideoQualityConstraint.Resolution180P, VideoFrameRateConstraint.FrameRate30, VideoQualityConstraint.Default, VideoFrameRateConstraint.Default) }
		};

		/// <summary>
		/// Speaker Group for the 2x3 case
		/// </summary>
		public static readonly IReadOnlyDictionary<VideoQualityIndex, VideoStreamConstraints> SpeakerGroup_2X3_VideoConstraints = new Dictionary<VideoQualityIndex, VideoStreamConstraints>()
		{
			{ VideoQualityIndex.QualityIndex4, new VideoStreamConstraints(VideoQualityConstraint.Resolution180P, VideoFrameRateConstraint.FrameRate30, VideoQualityConstraint.Default, VideoFrameRateConstraint.Default) },
			{ VideoQualityIndex.QualityIndex3, new VideoStreamConstraints(VideoQualityConstraint.Resolution180P, VideoFrameRateConstraint.FrameRate30, VideoQualityConstraint.Default, VideoFrameRateConstraint.Default) },
			{ VideoQualityIndex.QualityIndex2, new VideoStreamConstraints(VideoQualityConstraint.Resolution180P, VideoFrameRateConstraint.FrameRate15, VideoQualityConstraint.Default, VideoFrameRateConstraint.Default) },
			{ VideoQualityIndex.QualityIndex1, new VideoStreamConstraints(VideoQualityConstraint.Resolution180P, VideoFrameRateConstraint.FrameRate15, VideoQualityConstraint.Default, VideoFrameRateConstraint.Default) }
		};

		/// <summary>
		/// Speaker Group for the 3x3 case
		/// </summary>
		public static readonly IReadOnlyDictionary<VideoQualityIndex, VideoStreamConstraints> SpeakerGroup_3X3_VideoConstraints = new Dictionary<VideoQualityIndex, VideoStreamConstraints>()
		{
			{ VideoQualityIndex.QualityIndex4, new VideoStreamConstraints(VideoQualityConstraint.Resolution180P, VideoFrameRateConstraint.FrameRate15, VideoQualityConstraint.Default, VideoFrameRateConstraint.Default) },
			{ VideoQualityIndex.QualityIndex3, new VideoStreamConstraints(VideoQualityConstraint.Resolution180P, VideoFrameRateConstraint.FrameRate15, VideoQualityConstraint.Default, VideoFrameRateConstraint.Default) },
			{ VideoQualityIndex.QualityIndex2, new VideoStreamConstraints(VideoQualityConstraint.Resolution180P, VideoFrameRateConstraint.FrameRate7, VideoQualityConstraint.Default, VideoFrameRateConstraint.Default) },
			{ VideoQualityIndex.QualityIndex1, new VideoStreamConstraints(VideoQualityConstraint.Resolution180P, VideoFrameRateConstraint.FrameRate7, VideoQualityConstraint.Default, VideoFrameRateConstraint.Default) }
		};

		/// <summary>
		/// Speaker Group for the 4x3 1-4 case
		/// </summary>
		public static readonly IReadOnlyDictionary<VideoQualityIndex, VideoStreamConstraints> SpeakerGroup_4X3_1_to_4_VideoConstraints = new Dictionary<VideoQualityIndex, VideoStreamConstraints>()
		{
			{ VideoQualityIndex.QualityIndex4, new VideoStreamConstraints(VideoQualityConstraint.Resolution180P, VideoFrameRateConstraint.FrameRate15, VideoQualityConstraint.Default, VideoFrameRateConstraint.Default) },
			{ VideoQualityIndex.QualityIndex3, new VideoStreamConstraints(VideoQualityConstraint.Resolution180P, VideoFrameRateConstraint.FrameRate15, VideoQualityConstraint.Default, VideoFrameRateConstraint.Default) },
			{ VideoQualityIndex.QualityIndex2, new VideoStreamConstraints(VideoQualityConstraint.Resolution90P, VideoFrameRateConstraint.FrameRate15, VideoQualityConstraint.Default, VideoFrameRateConstraint.Default) },
			{ VideoQualityIndex.QualityIndex1, new VideoStreamConstraints(VideoQualityConstraint.Resolution90P, VideoFrameRateConstraint.FrameRate15, VideoQualityConstraint.Default, VideoFrameRateConstraint.Default) }
		};

		/// <summary>
		/// Speaker Group for the 4x3 5-12 case
		/// </summary>
		public static readonly IReadOnlyDictionary<VideoQualityIndex, VideoStreamConstraints> SpeakerGroup_4X3_5_to_12_VideoConstraints = new Dictionary<VideoQualityIndex, VideoStreamConstraints>()
		{
			{ VideoQualityIndex.QualityIndex4, new VideoStreamConstraints(VideoQualityConstraint.Resolution180P, VideoFrameRateConstraint.FrameRate7, VideoQualityConstraint.Default, VideoFrameRateConstraint.Default) },
			{ VideoQualityIndex.QualityIndex3, new VideoStreamConstraints(VideoQualityConstraint.Resolution180P, VideoFrameRateConstraint.FrameRate7, VideoQualityConstraint.Default, VideoFrameRateConstraint.Default) },
			{ VideoQualityIndex.QualityIndex2, new VideoStreamConstraints(VideoQualityConstraint.Resolution90P, VideoFrameRateConstraint.FrameRate7, VideoQualityConstraint.Default, VideoFrameRateConstraint.Default) },
			{ VideoQualityIndex.QualityIndex1, new VideoStreamConstraints(VideoQualityConstraint.Resolution90P, VideoFrameRateConstraint.FrameRate7, VideoQualityConstraint.Default, VideoFrameRateConstraint.Default) }
		};

		/// <summary>
		/// Speaker Group for the 4x4 1-4 case
		/// </summary>
		public static readonly IReadOnlyDictionary<VideoQualityIndex, VideoStreamConstraints> SpeakerGroup_4X4_1_to_4_VideoConstraints = new Dictionary<VideoQualityIndex, VideoStreamConstraints>()
		{
			{ VideoQualityIndex.QualityIndex4, new VideoStreamConstraints(VideoQualityConstraint.Resolution180P, VideoFrameRateConstraint.FrameRate15, VideoQualityConstraint.Default, VideoFrameRateConstraint.Default) },
			{ VideoQualityIndex.QualityIndex3, new VideoStreamConstraints(VideoQualityConstraint.Resolution180P, VideoFrameRateConstraint.FrameRate15, VideoQualityConstraint.Default, VideoFrameRateConstraint.Default) },
			{ VideoQualityIndex.QualityIndex2, new VideoStreamConstraints(VideoQualityConstraint.Resolution90P, VideoFrameRateConstraint.FrameRate15, VideoQualityConstraint.Default, VideoFrameRateConstraint.Default) },
			{ VideoQualityIndex.QualityIndex1, new VideoStreamConstraints(VideoQualityConstraint.Resolution90P, VideoFrameRateConstraint.FrameRate15, VideoQualityConstraint.Default, VideoFrameRateConstraint.Default) }
		};

		/// <summary>
		/// Speaker Group for the 4x4 5-16 case
		/// </summary>
		public static readonly IReadOnlyDictionary<VideoQualityIndex, VideoStreamConstraints> SpeakerGroup_4X4_5_to_16_VideoConstraints = new Dictionary<VideoQualityIndex, VideoStreamConstraints>()
		{
			{ VideoQualityIndex.QualityIndex4, new VideoStreamConstraints(VideoQualityConstraint.Resolution90P, VideoFrameRateConstraint.FrameRate15, VideoQualityConstraint.Default, VideoFrameRateConstraint.Default) },
			{ VideoQualityIndex.QualityIndex3, new VideoStreamConstraints(VideoQualityConstraint.Resolution90P, VideoFrameRateConstraint.FrameRate15, VideoQualityConstraint.Default, VideoFrameRateConstraint.Default) },
			{ VideoQualityIndex.QualityIndex2, new VideoStreamConstraints(VideoQualityConstraint.Resolution90P, VideoFrameRateConstraint.FrameRate7, VideoQualityConstraint.Default, VideoFrameRateConstraint.Default) },
			{ VideoQualityIndex.QualityIndex1, new VideoStreamConstraints(VideoQualityConstraint.Resolution90P, VideoFrameRateConstraint.FrameRate7, VideoQualityConstraint.Default, VideoFrameRateConstraint.Default) }
		};

		/// <summary>
		/// Speaker Group for the 5x4 1-5 case
		/// </summary>
		public static readonly IReadOnlyDictionary<VideoQualityIndex, VideoStreamConstraints> SpeakerGroup_5X4_1_to_5_VideoConstraints = new Dictionary<VideoQualityIndex, VideoStreamConstraints>()
		{
			{ VideoQualityIndex.QualityIndex4, new VideoStreamConstraints(VideoQualityConstraint.Resolution180P, VideoFrameRateConstraint.FrameRate15, VideoQualityConstraint.Default, VideoFrameRateConstraint.Default) },
			{ VideoQualityIndex.QualityIndex3, new VideoStreamConstraints(VideoQualityConstraint.Resolution180P, VideoFrameRateConstraint.FrameRate15, VideoQualityConstraint.Default, VideoFrameRateConstraint.Default) },
			{ VideoQualityIndex.QualityIndex2, new VideoStreamConstraints(VideoQualityConstraint.Resolution90P, VideoFrameRateConstraint.FrameRate15, VideoQualityConstraint.Default, VideoFrameRateConstraint.Default) },
			{ VideoQualityIndex.QualityIndex1, new VideoStreamConstraints(VideoQualityConstraint.Resolution90P, VideoFrameRateConstraint.FrameRate15, VideoQualityConstraint.Default, VideoFrameRateConstraint.Default) }
		};

		/// <summary>
		/// Speaker Group for the 5x4 6-15 case
		/// </summary>
		public static readonly IReadOnlyDictionary<VideoQualityIndex, VideoStreamConstraints> SpeakerGroup_5X4_6_to_15_VideoConstraints = new Dictionary<VideoQualityIndex, VideoStreamConstraints>()
		{
			{ VideoQualityIndex.QualityIndex4, new VideoStreamConstraints(VideoQualityConstraint.Resolution90P, VideoFrameRateConstraint.FrameRate15, VideoQualityConstraint.Default, VideoFrameRateConstraint.Default) },
			{ VideoQualityIndex.QualityIndex3, new VideoStreamConstraints(VideoQualityConstraint.Resolution90P, VideoFrameRateConstraint.FrameRate15, VideoQualityConstraint.Default, VideoFrameRateConstraint.Default) },
			{ VideoQualityIndex.QualityIndex2, new VideoStreamConstraints(VideoQualityConstraint.Resolution90P, VideoFrameRateConstraint.FrameRate7, VideoQualityConstraint.Default, VideoFrameRateConstraint.Default) },
			{ VideoQualityIndex.QualityIndex1, new VideoStreamConstraints(VideoQualityConstraint.Resolution90P, VideoFrameRateConstraint.FrameRate7, VideoQualityConstraint.Default, VideoFrameRateConstraint.Default) }
		};

		/// <summary>
		/// Speaker Group for the 5x4 16-20 case
		/// </summary>
		public static readonly IReadOnlyDictionary<VideoQualityIndex, VideoStreamConstraints> SpeakerGroup_5X4_16_to_20_VideoConstraints = new Dictionary<VideoQualityIndex, VideoStreamConstraints>()
		{
			{ VideoQualityIndex.QualityIndex4, new VideoStreamConstraints(VideoQualityConstraint.Resolution90P, VideoFrameRateConstraint.FrameRate7, VideoQualityConstraint.Default, VideoFrameRateConstraint.Default) },
			{ VideoQualityIndex.QualityIndex3, new VideoStreamConstraints(VideoQualityConstraint.Resolution90P, VideoFrameRateConstraint.FrameRate7, VideoQualityConstraint.Default, VideoFrameRateConstraint.Default) },
			{ VideoQualityIndex.QualityIndex2, new VideoStreamConstraints(VideoQualityConstraint.Resolution90P, VideoFrameRateConstraint.FrameRate7, VideoQualityConstraint.Default, VideoFrameRateConstraint.Default) },
			{ VideoQualityIndex.QualityIndex1, new VideoStreamConstraints(VideoQualityConstraint.Resolution90P, VideoFrameRateConstraint.FrameRate7, VideoQualityConstraint.Default, VideoFrameRateConstraint.Default) }
		};

		/// <summary>
		/// Speaker Group for the 5x5 case
		/// </summary>
		public static readonly IReadOnlyDictionary<VideoQualityIndex, VideoStreamConstraints> SpeakerGroup_5X5_VideoConstraints = new Dictionary<VideoQualityIndex, VideoStreamConstraints>()
		{
			{ VideoQualityIndex.QualityIndex4, new VideoStreamConstraints(VideoQualityConstraint.Resolution90P, VideoFrameRateConstraint.FrameRate15, VideoQualityConstraint.Default, VideoFrameRateConstraint.Default) },
			{ VideoQualityIndex.QualityIndex3, new VideoStreamConstraints(VideoQualityConstraint.Resolution90P, VideoFrameRateConstraint.FrameRate15, VideoQualityConstraint.Default, VideoFrameRateConstraint.Default) },
			{ VideoQualityIndex.QualityIndex2, new VideoStreamConstraints(VideoQualityConstraint.Resolution90P, VideoFrameRateConstraint.FrameRate7, VideoQualityConstraint.Default, VideoFrameRateConstraint.Default) },
			{ VideoQualityIndex.QualityIndex1, new VideoStreamConstraints(VideoQualityConstraint.Resolution90P, VideoFrameRateConstraint.FrameRate7, VideoQualityConstraint.Default, VideoFrameRateConstraint.Default) }
		};

		/// <summary>
		/// Create Video Stream Parameters Collection with the Constant Presence settings
		/// </summary>
		/// <param name="videoQualityIndex">Camera Quality Index to just use for layout specification.</param>
		/// <returns>VideoStreamParametersCollection object containing all the required Video Stream Parameters</returns>
		public static VideoStreamParametersCollection CreateVideoStreamParametersCollection(VideoQualityIndex videoQualityIndex)
		{
			// DefaultStreamCount equals MaximumStreamCount, so this builds all 25 streams.
			return CreateVideoStreamParametersCollection(videoQualityIndex, DefaultStreamCount);
		}

		/// <summary>
		/// Create Video Stream Parameters Collection with the Constant Presence settings
		/// </summary>
		/// <param name="videoQualityIndex">Camera Quality Index to just use for layout specification.</param>
		/// <param name="streamCount">Number of streams desired for the layout.</param>
		/// <returns>VideoStreamParametersCollection object containing all the required Video Stream Parameters</returns>
		public static VideoStreamParametersCollection CreateVideoStreamParametersCollection(VideoQualityIndex videoQualityIndex, uint streamCount)
		{
			// The count is checked before zero is remapped, so any value from 0 to 25 is accepted
			// and anything above 25 throws.
			if (streamCount > MaximumStreamCount)
			{
				throw new ArgumentException($"An invalid stream count {streamCount} was specified.  Stream Count must be less than or equal to {MaximumStreamCount}", nameof(streamCount));
			}

			// Zero is treated as a request for the maximum, 25 streams, rather than an empty
			// collection.
			if (streamCount == 0)
			{
				streamCount = MaximumStreamCount;
			}

			var videoStreamParametersCollection = new VideoStreamParametersCollection();

			// The stream ids are 1-based and contiguous, from 1 to streamCount, which matches the
			// 1-based membership ranges used by the occupancy groups.
			for (uint i = 1; i <= streamCount; i++)
			{
				// Every stream gets the same fixed parameters apart from its id. The quality index
				// plays no part in this collection.
				videoStreamParametersCollection.Add(new VideoStreamParameters(i, 0, 1, 0));
			}

			return videoStreamParametersCollection;
		}

		/// <summary>
		/// Create the 1x2 Speaker Group
		/// </summary>
		/// <param name="videoQualityIndex">The quality index to use</param>
		/// <returns>1x2 Speaker Group</returns>
		public static VideoStreamSpeakerGroup Create_1X2_SpeakerGroup(VideoQualityIndex videoQualityIndex)
		{
			return Create_1X2_SpeakerGroup(videoQualityIndex, new VideoStreamRange(1, 2));
		}

		/// <summary>
		/// Create the 1x2 Speaker Group with the specific membership range
		/// </summary>
		/// <param name="videoQualityIndex">The quality index to use</param>
		/// <param name="membershipRange">The membership range</param>
		/// <returns>1x2 Speaker Group</returns>
		public static VideoStreamSpeakerGroup Create_1X2_SpeakerGroup(VideoQualityIndex videoQualityIndex, VideoStreamRange membershipRange)
		{
			// The shared constraints are deep-copied so that a caller who changes the returned
			// group cannot alter the static table used by every later call. Looking up a quality
			// index that has no entry in the table throws KeyNotFoundException.
			return new VideoStreamSpeakerGroup(1, "1X2", SpeakerGroup_1X2_VideoConstraints[videoQualityIndex].DeepCopy(), membershipRange ?? new VideoStreamRange(1, 2));
		}

		/// <summary>
		/// Create the 2x2 Speaker Group
		/// </summary>
		/// <param name="videoQualityIndex">The quality index to use</param>
		/// <returns>2x2 Speaker Group</returns>
		public static VideoStreamSpeakerGroup Create_2X2_SpeakerGroup(VideoQualityIndex videoQualityIndex)
		{
			return Create_2X2_SpeakerGroup(videoQualityIndex, new VideoStreamRange(1, 4));
		}

		/// <summary>
		/// Create the 2x2 Speaker Group with the specific membership range
		/// </summary>
		/// <param name="videoQualityIndex">The quality index to use</param>
		/// <param name="membershipRange">The membership range</param>
		/// <returns>2x2 Speaker Group</returns>
		public static VideoStreamSpeakerGroup Create_2X2_SpeakerGroup(VideoQualityIndex videoQualityIndex, VideoStreamRange membershipRange)
		{
			return new VideoStreamSpeakerGroup(1, "2X2", SpeakerGroup_2X2_VideoConstraints[videoQualityIndex].DeepCopy(), membershipRange ?? new VideoStreamRange(1, 4));
		}

		/// <summary>
		/// Create the 2x3 Speaker Group
		/// </summary>
		/// <param name="videoQualityIndex">The quality index to use</param>
		/// <returns>2x3 Speaker Group</returns>
		public static VideoStreamSpeakerGroup Create_2X3_SpeakerGroup(VideoQualityIndex videoQualityIndex)
		{
			return Create_2X3_SpeakerGroup(videoQualityIndex, new VideoStreamRange(1, 6));
		}

		/// <summary>
		/// Create the 2x3 Speaker Group with the specific membership range
		/// </summary>
		/// <param name="videoQualityIndex">The quality index to use</param>
		/// <param name="membershipRange">The membership range</param>
		/// <returns>2x3 Speaker Group</returns>
		public static VideoStreamSpeakerGroup Create_2X3_SpeakerGroup(VideoQualityIndex videoQualityIndex, VideoStreamRange membershipRange)
		{
			return new VideoStreamSpeakerGroup(1, "2X3", SpeakerGroup_2X3_VideoConstraints[videoQualityIndex].DeepCopy(), membershipRange ?? new VideoStreamRange(1, 6));
		}

		/// <summary>
		/// Create the 3x3 Speaker Group
		/// </summary>
		/// <param name="videoQualityIndex">The quality index to use</param>
		/// <returns>3x3 Speaker Group</returns>
		public static VideoStreamSpeakerGroup Create_3X3_SpeakerGroup(VideoQualityIndex videoQualityIndex)
		{
			return Create_3X3_SpeakerGroup(videoQualityIndex, new VideoStreamRange(1, 9));
		}

		/// <summary>
		/// Create the 3x3 Speaker Group with the specific membership range
		/// </summary>
		/// <param name="videoQualityIndex">The quality index to use</param>
		/// <param name="membershipRange">The membership range</param>
		/// <returns>3x3 Speaker Group</returns>
		public static VideoStreamSpeakerGroup Create_3X3_SpeakerGroup(VideoQualityIndex videoQualityIndex, VideoStreamRange membershipRange)
		{
			return new VideoStreamSpeakerGroup(1, "3X3", SpeakerGroup_3X3_VideoConstraints[videoQualityIndex].DeepCopy(), membershipRange ?? new VideoStreamRange(1, 9));
		}

		/// <summary>
		/// Create the 4x3 1-4 Speaker Group
		/// </summary>
		/// <param name="videoQualityIndex">The quality index to use</param>
		/// <returns>4x3 1-4 Speaker Group</returns>
		public static VideoStreamSpeakerGroup Create_4X3_1_to_4_SpeakerGroup(VideoQualityIndex videoQualityIndex)
		{
			return Create_4X3_1_to_4_SpeakerGroup(videoQualityIndex, new VideoStreamRange(1, 4));
		}

		/// <summary>
		/// Create the 4x3 1-4 Speaker Group with the specific membership range
		/// </summary>
		/// <param name="videoQualityIndex">The quality index to use</param>
		/// <param name="membershipRange">The membership range</param>
		/// <returns>4x3 1-4 Speaker Group</returns>
		public static VideoStreamSpeakerGroup Create_4X3_1_to_4_SpeakerGroup(VideoQualityIndex videoQualityIndex, VideoStreamRange membershipRange)
		{
			return new VideoStreamSpeakerGroup(1, "4X3[1,4]", SpeakerGroup_4X3_1_to_4_VideoConstraints[videoQualityIndex].DeepCopy(), membershipRange ?? new VideoStreamRange(1, 4));
		}

		/// <summary>
		/// Create the 4x3 5-12 Speaker Group
		/// </summary>
		/// <param name="videoQualityIndex">The quality index to use</param>
		/// <returns>4x3 5-12 Speaker Group</returns>
		public static VideoStreamSpeakerGroup Create_4X3_5_to_12_SpeakerGroup(VideoQualityIndex videoQualityIndex)
		{
			return Create_4X3_5_to_12_SpeakerGroup(videoQualityIndex, new VideoStreamRange(5, 12));
		}

		/// <summary>
		/// Create the 4x3 5-12 Speaker Group with the specific membership range
		/// </summary>
		/// <param name="videoQualityIndex">The quality index to use</param>
		/// <param name="membershipRange">The membership range</param>
		/// <returns>4x3 5-12 Speaker Group</returns>
		public static VideoStreamSpeakerGroup Create_4X3_5_to_12_SpeakerGroup(VideoQualityIndex videoQualityIndex, VideoStreamRange membershipRange)
		{
			return new VideoStreamSpeakerGroup(2, "4X3[5,12]", SpeakerGroup_4X3_5_to_12_VideoConstraints[videoQualityIndex].DeepCopy(), membershipRange ?? new VideoStreamRange(5, 12));
		}

		/// <summary>
		/// Create the 4x4 1-4 Speaker Group
		/// </summary>
		/// <param name="videoQualityIndex">The quality index to use</param>
		/// <returns>4x4 1-4 Speaker Group</returns>
		public static VideoStreamSpeakerGroup Create_4X4_1_to_4_SpeakerGroup(VideoQualityIndex videoQualityIndex)
		{
			return Create_4X4_1_to_4_SpeakerGroup(videoQualityIndex, new VideoStreamRange(1, 4));
		}

		/// <summary>
		/// Create the 4x4 1-4 Speaker Group with the specific membership range
		/// </summary>
		/// <param name="videoQualityIndex">The quality index to use</param>
		/// <param name="membershipRange">The membership range</param>
		/// <returns>4x4 1-4 Speaker Group</returns>
		public static VideoStreamSpeakerGroup Create_4X4_1_to_4_SpeakerGroup(VideoQualityIndex videoQualityIndex, VideoStreamRange membershipRange)
		{
			return new VideoStreamSpeakerGroup(1, "4X4[1,4]", SpeakerGroup_4X4_1_to_4_VideoConstraints[videoQualityIndex].DeepCopy(), membershipRange ?? new VideoStreamRange(1, 4));
		}

		/// <summary>
		/// Create the 4x4 5-16 Speaker Group
		/// </summary>
		/// <param name="videoQualityIndex">The quality index to use</param>
		/// <returns>4x4 5-16 Speaker Group</returns>
		public static VideoStreamSpeakerGroup Create_4X4_5_to_16_SpeakerGroup(VideoQualityIndex videoQualityIndex)
		{
			return Create_4X4_5_to_16_SpeakerGroup(videoQualityIndex, new VideoStreamRange(5, 16));
		}

		/// <summary>
		/// Create the 4x4 5-16 Speaker Group with the specific membership range
		/// </summary>
		/// <param name="videoQualityIndex">The quality index to use</param>
		/// <param name="membershipRange">The membership range</param>
		/// <returns>4x4 5-16 Speaker Group</returns>
		public static VideoStreamSpeakerGroup Create_4X4_5_to_16_SpeakerGroup(VideoQualityIndex videoQualityIndex, VideoStreamRange membershipRange)
		{
			return new VideoStreamSpeakerGroup(2, "4X4[5,16]", SpeakerGroup_4X4_5_to_16_VideoConstraints[videoQualityIndex].DeepCopy(), membershipRange ?? new VideoStreamRange(5, 16));
		}

		/// <summary>
		/// Create the 5x4 1-5 Speaker Group
		/// </summary>
		/// <param name="videoQualityIndex">The quality index to use</param>
		/// <returns>5x4 1-5 Speaker Group</returns>
		public static VideoStreamSpeakerGroup Create_5X4_1_to_5_SpeakerGroup(VideoQualityIndex videoQualityIndex)
		{
			return Create_5X4_1_to_5_SpeakerGroup(videoQualityIndex, new VideoStreamRange(1, 5));
		}

		/// <summary>
		/// Create the 5x4 1-5 Speaker Group with the specific membership range
		/// </summary>
		/// <param name="videoQualityIndex">The quality index to use</param>
		/// <param name="membershipRange">The membership range</param>
		/// <returns>5x4 1-5 Speaker Group</returns>
		public static VideoStreamSpeakerGroup Create_5X4_1_to_5_SpeakerGroup(VideoQualityIndex videoQualityIndex, VideoStreamRange membershipRange)
		{
			return new VideoStreamSpeakerGroup(1, "5X4[1,5]", SpeakerGroup_5X4_1_to_5_VideoConstraints[videoQualityIndex].DeepCopy(), membershipRange ?? new VideoStreamRange(1, 5));
		}

		/// <summary>
		/// Create the 5x4 6-15 Speaker Group
		/// </summary>
		/// <param name="videoQualityIndex">The quality index to use</param>
		/// <returns>5x4 6-15 Speaker Group</returns>
		public static VideoStreamSpeakerGroup Create_5X4_6_to_15_SpeakerGroup(VideoQualityIndex videoQualityIndex)
		{
			return Create_5X4_6_to_15_SpeakerGroup(videoQualityIndex, new VideoStreamRange(6, 15));
		}

		/// <summary>
		/// Create the 5x4 6-15 Speaker Group with the specific membership range
		/// </summary>
		/// <param name="videoQualityIndex">The quality index to use</param>
		/// <param name="membershipRange">The membership range</param>
		/// <returns>5x4 6-15 Speaker Group</returns>
		public static VideoStreamSpeakerGroup Create_5X4_6_to_15_SpeakerGroup(VideoQualityIndex videoQualityIndex, VideoStreamRange membershipRange)
		{
			return new VideoStreamSpeakerGroup(2, "5X4[6,15]", SpeakerGroup_5X4_6_to_15_VideoConstraints[videoQualityIndex].DeepCopy(), membershipRange ?? new VideoStreamRange(6, 15));
		}

		/// <summary>
		/// Create the 5x4 16-20 Speaker Group
		/// </summary>
		/// <param name="videoQualityIndex">The quality index to use</param>
		/// <returns>5x4 16-20 Speaker Group</returns>
		public static VideoStreamSpeakerGroup Create_5X4_16_to_20_SpeakerGroup(VideoQualityIndex videoQualityIndex)
		{
			return Create_5X4_16_to_20_SpeakerGroup(videoQualityIndex, new VideoStreamRange(16, 20));
		}

		/// <summary>
		/// Create the 5x4 16-20 Speaker Group with the specific membership range
		/// </summary>
		/// <param name="videoQualityIndex">The quality index to use</param>
		/// <param name="membershipRange">The membership range</param>
		/// <returns>5x4 16-20 Speaker Group</returns>
		public static VideoStreamSpeakerGroup Create_5X4_16_to_20_SpeakerGroup(VideoQualityIndex videoQualityIndex, VideoStreamRange membershipRange)
		{
			// Id 3 is used only by the 5X4 grid, the only grid in this class with three tiers.
			return new VideoStreamSpeakerGroup(3, "5X4[16,20]", SpeakerGroup_5X4_16_to_20_VideoConstraints[videoQualityIndex].DeepCopy(), membershipRange ?? new VideoStreamRange(16, 20));
		}

		/// <summary>
		/// Create the 5x5 Speaker Group
		/// </summary>
		/// <param name="videoQualityIndex">The quality index to use</param>
		/// <returns>5x5 Speaker Group</returns>
		public static VideoStreamSpeakerGroup Create_5X5_SpeakerGroup(VideoQualityIndex videoQualityIndex)
		{
			return Create_5X5_SpeakerGroup(videoQualityIndex, new VideoStreamRange(1, 25));
		}

		/// <summary>
		/// Create the 5x5 Speaker Group with the specific membership range
		/// </summary>
		/// <param name="videoQualityIndex">The quality index to use</param>
		/// <param name="membershipRange">The membership range</param>
		/// <returns>5x5 Speaker Group</returns>
		public static VideoStreamSpeakerGroup Create_5X5_SpeakerGroup(VideoQualityIndex videoQualityIndex, VideoStreamRange membershipRange)
		{
			// The default range covers the whole 5X5 grid, from 1 to MaximumStreamCount.
			return new VideoStreamSpeakerGroup(1, "5X5", SpeakerGroup_5X5_VideoConstraints[videoQualityIndex].DeepCopy(), membershipRange ?? new VideoStreamRange(1, 25));
		}

		/// <summary>
		/// Create the 1x2 VideoStreamOccupancyGroup
		/// </summary>
		/// <param name="videoQualityIndex">The quality index to use</param>
		/// <returns>1x2 VideoStreamOccupancyGroup</returns>
		public static VideoStreamOccupancyGroup Create_1X2_VideoStreamOccupancyGroup(VideoQualityIndex videoQualityIndex)
		{
			return Create_1X2_VideoStreamOccupancyGroup(videoQualityIndex, new VideoStreamRange(1, 2));
		}

		/// <summary>
		/// Create the 1x2 VideoStreamOccupancyGroup with the specific membership range
		/// </summary>
		/// <param name="videoQualityIndex">The quality index to use</param>
		/// <param name="membershipRange">The membership range</param>
		/// <returns>1x2 VideoStreamOccupancyGroup</returns>
		public static VideoStreamOccupancyGroup Create_1X2_VideoStreamOccupancyGroup(VideoQualityIndex videoQualityIndex, VideoStreamRange membershipRange)
		{
			// The default is resolved once so that the occupancy group and the speaker group are
			// built from the same value.
			var membershipRangeValue = membershipRange ?? new VideoStreamRange(1, 2);

			// The same range object is passed to both the occupancy group and its single speaker
			// group, so both cover identical members. A null range falls back to [1,2] once, here,
			// for both.
			return new VideoStreamOccupancyGroup(1, "Gallery(1X2)", membershipRangeValue, new VideoStreamSpeakerGroupCollection()
			{
				Create_1X2_SpeakerGroup(videoQualityIndex, membershipRangeValue)
			});
		}

		/// <summary>
		/// Create the 2x2 VideoStreamOccupancyGroup
		/// </summary>
		/// <param name="videoQualityIndex">The quality index to use</param>
		/// <returns>2x2 VideoStreamOccupancyGroup</returns>
		public static VideoStreamOccupancyGroup Create_2X2_VideoStreamOccupancyGroup(VideoQualityIndex videoQualityIndex)
		{
			return Create_2X2_VideoStreamOccupancyGroup(videoQualityIndex, new VideoStreamRange(1, 4));
		}

		/// <summary>
		/// Create the 2x2 VideoStreamOccupancyGroup with the specific membership range
		/// </summary>
		/// <param name="videoQualityIndex">The quality index to use</param>
		/// <param name="membershipRange">The membership range</param>
		/// <returns>2x2 VideoStreamOccupancyGroup</returns>
		public static VideoStreamOccupancyGroup Create_2X2_VideoStreamOccupancyGroup(VideoQualityIndex videoQualityIndex, VideoStreamRange membershipRange)
		{
			var membershipRangeValue = membershipRange ?? new VideoStreamRange(1, 4);

			return new VideoStreamOccupancyGroup(2, "Gallery(2X2)", membershipRangeValue, new VideoStreamSpeakerGroupCollection()
			{
				Create_2X2_SpeakerGroup(videoQualityIndex, membershipRangeValue)
			});
		}

		/// <summary>
		/// Create the 2x3 VideoStreamOccupancyGroup
		/// </summary>
		/// <param name="videoQualityIndex">The quality index to use</param>
		/// <returns>2x3 VideoStreamOccupancyGroup</returns>
		public static VideoStreamOccupancyGroup Create_2X3_VideoStreamOccupancyGroup(VideoQualityIndex videoQualityIndex)
		{
			return Create_2X3_VideoStreamOccupancyGroup(videoQualityIndex, new VideoStreamRange(1, 6));
		}

		/// <summary>
		/// Create the 2x3 VideoStreamOccupancyGroup with the specific membership range
		/// </summary>
		/// <param name="videoQualityIndex">The quality index to use</param>
		/// <param name="membershipRange">The membership range</param>
		/// <returns>2x3 VideoStreamOccupancyGroup</returns>
		public static VideoStreamOccupancyGroup Create_2X3_VideoStreamOccupancyGroup(VideoQualityIndex videoQualityIndex, VideoStreamRange membershipRange)
		{
			var membershipRangeValue = membershipRange ?? new VideoStreamRange(1, 6);

			return new VideoStreamOccupancyGroup(3, "Gallery(2X3)", membershipRangeValue, new VideoStreamSpeakerGroupCollection()
			{
				Create_2X3_SpeakerGroup(videoQualityIndex, membershipRangeValue)
			});
		}

		/// <summary>
		/// Create the 3x3 VideoStreamOccupancyGroup
		/// </summary>
		/// <param name="videoQualityIndex">The quality index to use</param>
		/// <returns>3x3 VideoStreamOccupancyGroup</returns>
		public static VideoStreamOccupancyGroup Create_3X3_VideoStreamOccupancyGroup(VideoQualityIndex videoQualityIndex)
		{
			return Create_3X3_VideoStreamOccupancyGroup(videoQualityIndex, new VideoStreamRange(1, 9));
		}

		/// <summary>
		/// Create the 3x3 VideoStreamOccupancyGroup with the specific membership range
		/// </summary>
		/// <param name="videoQualityIndex">The quality index to use</param>
		/// <param name="membershipRange">The membership range</param>
		/// <returns>3x3 VideoStreamOccupancyGroup</returns>
		public static VideoStreamOccupancyGroup Create_3X3_VideoStreamOccupancyGroup(VideoQualityIndex videoQualityIndex, VideoStreamRange membershipRange)
		{
			var membershipRangeValue = membershipRange ?? new VideoStreamRange(1, 9);

			return new VideoStreamOccupancyGroup(4, "Gallery(3X3)", membershipRangeValue, new VideoStreamSpeakerGroupCollection()
			{
				Create_3X3_SpeakerGroup(videoQualityIndex, membershipRangeValue)
			});
		}

		/// <summary>
		/// Create the 4x3 VideoStreamOccupancyGroup
		/// </summary>
		/// <param name="videoQualityIndex">The quality index to use</param>
		/// <returns>4x3 VideoStreamOccupancyGroup</returns>
		public static VideoStreamOccupancyGroup Create_4X3_VideoStreamOccupancyGroup(VideoQualityIndex videoQualityIndex)
		{
			return Create_4X3_VideoStreamOccupancyGroup(videoQualityIndex, new VideoStreamRange(1, 12));
		}

		/// <summary>
		/// Create the 4x3 VideoStreamOccupancyGroup with the specific membership range
		/// </summary>
		/// <param name="videoQualityIndex">The quality index to use</param>
		/// <param name="membershipRange">The membership range</param>
		/// <returns>4x3 VideoStreamOccupancyGroup</returns>
		public static VideoStreamOccupancyGroup Create_4X3_VideoStreamOccupancyGroup(VideoQualityIndex videoQualityIndex, VideoStreamRange membershipRange)
		{
			var membershipRangeValue = membershipRange ?? new VideoStreamRange(1, 12);

			var speakerGroupCollection = new VideoStreamSpeakerGroupCollection();

			// The number of members chosen here decides how many speaker groups are added below.
			// Both sub-ranges are still built from 1 and 5 upward rather than from
			// membershipRangeValue.Minimum.
			var streamCount = membershipRangeValue.GetInclusiveCount();

			if (streamCount >= 1)
			{
				// The first speaker group is clamped to the range maximum, so a 4X3 range of [1,3]
				// gets a single speaker group [1,3]. For a range of [1,11] the two groups are
				// [1,4] and [5,11].
				speakerGroupCollection.Add(Create_4X3_1_to_4_SpeakerGroup(videoQualityIndex, new VideoStreamRange(1, Math.Min(membershipRangeValue.Maximum, 4))));
			}

			// The second speaker group is added only when the count reaches 5, so that its range
			// [5, max] never ends up with a maximum below its minimum.
			if (streamCount >= 5)
			{
				speakerGroupCollection.Add(Create_4X3_5_to_12_SpeakerGroup(videoQualityIndex, new VideoStreamRange(5, Math.Min(membershipRangeValue.Maximum, 12))));
			}

			// Occupancy id 5 follows 1X2, 2X2, 2X3 and 3X3 in the ascending order built by
			// CreateVideoStreamOccupancyGroupCollection.
			return new VideoStreamOccupancyGroup(5, "Gallery(4X3)", membershipRangeValue, speakerGroupCollection);
		}

		/// <summary>
		/// Create the 4x4 VideoStreamOccupancyGroup
		/// </summary>
		/// <param name="videoQualityIndex">The quality index to use</param>
		/// <returns>4x4 VideoStreamOccupancyGroup</returns>
		public static VideoStreamOccupancyGroup Create_4X4_VideoStreamOccupancyGroup(VideoQualityIndex videoQualityIndex)
		{
			return Create_4X4_VideoStreamOccupancyGroup(videoQualityIndex, new VideoStreamRange(1, 16));
		}

		/// <summary>
		/// Create the 4x4 VideoStreamOccupancyGroup with the specific membership range
		/// </summary>
		/// <param name="videoQualityIndex">The quality index to use</param>
		/// <param name="membershipRange">The membership range</param>
		/// <returns>4x4 VideoStreamOccupancyGroup</returns>
		public static VideoStreamOccupancyGroup Create_4X4_VideoStreamOccupancyGroup(VideoQualityIndex videoQualityIndex, VideoStreamRange membershipRange)
		{
			var membershipRangeValue = membershipRange ?? new VideoStreamRange(1, 16);

			var speakerGroupCollection = new VideoStreamSpeakerGroupCollection();

			var streamCount = membershipRangeValue.GetInclusiveCount();

			if (streamCount >= 1)
			{
				// As in the 4X3 case, the first group is capped at 4. For a 4X4 range of [1,14]
				// the groups are [1,4] and [5,14].
				speakerGroupCollection.Add(Create_4X4_1_to_4_SpeakerGroup(videoQualityIndex, new VideoStreamRange(1, Math.Min(membershipRangeValue.Maximum, 4))));
			}

			// The [5, max] group is built only once a fifth member exists, so its maximum is never
			// below its minimum.
			if (streamCount >= 5)
			{
				speakerGroupCollection.Add(Create_4X4_5_to_16_SpeakerGroup(videoQualityIndex, new VideoStreamRange(5, Math.Min(membershipRangeValue.Maximum, 16))));
			}

			// Occupancy id 6 sits between the 4X3 grid (5) and the 5X4 grid (7).
			return new VideoStreamOccupancyGroup(6, "Gallery(4X4)", membershipRangeValue, speakerGroupCollection);
		}

		/// <summary>
		/// Create the 5x4 VideoStreamOccupancyGroup
		/// </summary>
		/// <param name="videoQualityIndex">The quality index to use</param>
		/// <returns>5x4 VideoStreamOccupancyGroup</returns>
		public static VideoStreamOccupancyGroup Create_5X4_VideoStreamOccupancyGroup(VideoQualityIndex videoQualityIndex)
		{
			return Create_5X4_VideoStreamOccupancyGroup(videoQualityIndex, new VideoStreamRange(1, 20));
		}

		/// <summary>
		/// Create the 5x4 VideoStreamOccupancyGroup with the specific membership range
		/// </summary>
		/// <param name="videoQualityIndex">The quality index to use</param>
		/// <param name="membershipRange">The membership range</param>
		/// <returns>5x4 VideoStreamOccupancyGroup</returns>
		public static VideoStreamOccupancyGroup Create_5X4_VideoStreamOccupancyGroup(VideoQualityIndex videoQualityIndex, VideoStreamRange membershipRange)
		{
			var membershipRangeValue = membershipRange ?? new VideoStreamRange(1, 20);

			var speakerGroupCollection = new VideoStreamSpeakerGroupCollection();

			var streamCount = membershipRangeValue.GetInclusiveCount();

			if (streamCount >= 1)
			{
				// The 5X4 grid splits into three tiers rather than two. For a range of [1,18] they
				// are [1,5], [6,15] and [16,18].
				speakerGroupCollection.Add(Create_5X4_1_to_5_SpeakerGroup(videoQualityIndex, new VideoStreamRange(1, Math.Min(membershipRangeValue.Maximum, 5))));
			}

			// The second tier starts at 6, because the first tier holds five members here, not
			// four as in the 4X3 and 4X4 grids.
			if (streamCount >= 6)
			{
				speakerGroupCollection.Add(Create_5X4_6_to_15_SpeakerGroup(videoQualityIndex, new VideoStreamRange(6, Math.Min(membershipRangeValue.Maximum, 15))));
			}

			// The third tier exists only from 16 members onward. It takes speaker group id 3 and
			// the lowest frame rates in this class.
			if (streamCount >= 16)
			{
				speakerGroupCollection.Add(Create_5X4_16_to_20_SpeakerGroup(videoQualityIndex, new VideoStreamRange(16, Math.Min(membershipRangeValue.Maximum, 20))));
			}

			// Occupancy id 7 is the 5X4 grid; only 5X5 (8) comes after it.
			return new VideoStreamOccupancyGroup(7, "Gallery(5X4)", membershipRangeValue, speakerGroupCollection);
		}

		/// <summary>
		/// Create the 5x5 VideoStreamOccupancyGroup
		/// </summary>
		/// <param name="videoQualityIndex">The quality index to use</param>
		/// <returns>5x5 VideoStreamOccupancyGroup</returns>
		public static VideoStreamOccupancyGroup Create_5X5_VideoStreamOccupancyGroup(VideoQualityIndex videoQualityIndex)
		{
			return Create_5X5_VideoStreamOccupancyGroup(videoQualityIndex, new VideoStreamRange(1, 25));
		}

		/// <summary>
		/// Create the 5x5 VideoStreamOccupancyGroup with the specific membership range
		/// </summary>
		/// <param name="videoQualityIndex">The quality index to use</param>
		/// <param name="membershipRange">The membership range</param>
		/// <returns>5x5 VideoStreamOccupancyGroup</returns>
		public static VideoStreamOccupancyGroup Create_5X5_VideoStreamOccupancyGroup(VideoQualityIndex videoQualityIndex, VideoStreamRange membershipRange)
		{
			var membershipRangeValue = membershipRange ?? new VideoStreamRange(1, 25);

			// The 5X5 grid uses one speaker group across all 25 members, with no tiering.
			return new VideoStreamOccupancyGroup(8, "Gallery(5X5)", membershipRangeValue, new VideoStreamSpeakerGroupCollection()
			{
				Create_5X5_SpeakerGroup(videoQualityIndex, membershipRangeValue)
			});
		}

		/// <summary>
		/// Create the Constant Presence VideoStreamOccupancyGroupCollection
		/// </summary>
		/// <param name="videoQualityIndex">Camera Quality Index to just use for layout specification.</param>
		/// <returns>VideoStreamOccupancyGroupCollection object containing all the required Occupancy Groups</returns>
		public static VideoStreamOccupancyGroupCollection CreateVideoStreamOccupancyGroupCollection(VideoQualityIndex videoQualityIndex)
		{
			// Uses the default of 25, which adds all eight occupancy groups.
			return CreateVideoStreamOccupancyGroupCollection(videoQualityIndex, DefaultStreamCount);
		}

		/// <summary>
		/// Create the Constant Presence VideoStreamOccupancyGroupCollection
		/// </summary>
		/// <param name="videoQualityIndex">Camera Quality Index to just use for layout specification.</param>
		/// <param name="streamCount">Number of streams desired for the layout.</param>
		/// <returns>VideoStreamOccupancyGroupCollection object containing all the required Occupancy Groups</returns>
		public static VideoStreamOccupancyGroupCollection CreateVideoStreamOccupancyGroupCollection(VideoQualityIndex videoQualityIndex, uint streamCount)
		{
			// Only indices that are defined and not reserved pass this check. The constraint
			// tables hold entries for QualityIndex1 to QualityIndex4, and a lookup for any other
			// value would throw KeyNotFoundException further down.
			if (videoQualityIndex == VideoQualityIndex.None || !Enum.IsDefined(typeof(VideoQualityIndex), videoQualityIndex))
			{
				throw new ArgumentException($"An invalid or unsupported VideoQualityIndex was specified", nameof(videoQualityIndex));
			}

			// The count is checked before zero is mapped to the maximum, so the only accepted
			// range is 0 to 25.
			if (streamCount > MaximumStreamCount)
			{
				throw new ArgumentException($"An invalid stream count {streamCount} was specified.  Stream Count must be less than or equal to {MaximumStreamCount}", nameof(streamCount));
			}

			// A count of zero means the full layout, so zero and 25 produce the same collection.
			if (streamCount == 0)
			{
				streamCount = MaximumStreamCount;
			}

			var videoStreamOccupancyGroupCollection = new VideoStreamOccupancyGroupCollection();

			if (streamCount >= 1)
			{
				// Each threshold below opens the next larger grid once the count passes the
				// capacity of the previous one (2, 4, 6, 9, 12, 16, 20). Every grid's range starts
				// at 1 and is capped by Math.Min, so a count of 11 yields 1X2 [1,2], 2X2 [1,4],
				// 2X3 [1,6], 3X3 [1,9] and 4X3 [1,11], and no larger grid. The groups are added
				// smallest first, giving occupancy ids 1 to 8 in ascending order.
				videoStreamOccupancyGroupCollection.Add(Create_1X2_VideoStreamOccupancyGroup(videoQualityIndex, new VideoStreamRange(1, Math.Min(streamCount, 2))));
			}

			if (streamCount >= 3)
			{
				// From 3 members, the 2X2 grid is added next to 1X2. A count of 3 gives it the
				// range [1,3].
				videoStreamOccupancyGroupCollection.Add(Create_2X2_VideoStreamOccupancyGroup(videoQualityIndex, new VideoStreamRange(1, Math.Min(streamCount, 4))));
			}

			if (streamCount >= 5)
			{
				videoStreamOccupancyGroupCollection.Add(Create_2X3_VideoStreamOccupancyGroup(videoQualityIndex, new VideoStreamRange(1, Math.Min(streamCount, 6))));
			}

			if (streamCount >= 7)
			{
				videoStreamOccupancyGroupCollection.Add(Create_3X3_VideoStreamOccupancyGroup(videoQualityIndex, new VideoStreamRange(1, Math.Min(streamCount, 9))));
			}

			if (streamCount >= 10)
			{
				videoStreamOccupancyGroupCollection.Add(Create_4X3_VideoStreamOccupancyGroup(videoQualityIndex, new VideoStreamRange(1, Math.Min(streamCount, 12))));
			}

			if (streamCount >= 13)
			{
				videoStreamOccupancyGroupCollection.Add(Create_4X4_VideoStreamOccupancyGroup(videoQualityIndex, new VideoStreamRange(1, Math.Min(streamCount, 16))));
			}

			if (streamCount >= 17)
			{
				videoStreamOccupancyGroupCollection.Add(Create_5X4_VideoStreamOccupancyGroup(videoQualityIndex, new VideoStreamRange(1, Math.Min(streamCount, 20))));
			}

			if (streamCount >= 21)
			{
				// Only counts from 21 to 25 reach the 5X5 grid.
				videoStreamOccupancyGroupCollection.Add(Create_5X5_VideoStreamOccupancyGroup(videoQualityIndex, new VideoStreamRange(1, Math.Min(streamCount, 25))));
			}

			return videoStreamOccupancyGroupCollection;
		}

		/// <summary>
		/// Create the Constant Presence Layout Specification with the specified camera quality
		/// </summary>
		/// <param name="videoQualityIndex">Camera Quality Index to just use for layout specification.</param>
		/// <returns>VideoStreamLayoutSettings object containing the Constant Presence Layout</returns>
		public static VideoStreamLayoutSettings CreateVideoStreamLayoutSettings(VideoQualityIndex videoQualityIndex)
		{
			// With 25 streams, every grid from 1X2 up to 5X5 is included.
			return CreateVideoStreamLayoutSettings(videoQualityIndex, DefaultStreamCount);
		}

		/// <summary>
		/// Create the Constant Presence Layout Specification with the specified camera quality and number of streams
		/// </summary>
		/// <param name="videoQualityIndex">Camera Quality Index to just use for layout specification.</param>
		/// <param name="streamCount">Number of streams desired for the layout.</param>
		/// <returns>VideoStreamLayoutSettings object containing the Constant Presence Layout</returns>
		public static VideoStreamLayoutSettings CreateVideoStreamLayoutSettings(VideoQualityIndex videoQualityIndex, uint streamCount)
		{
			// The same validation as in CreateVideoStreamOccupancyGroupCollection runs here first,
			// so an invalid argument throws before either collection is built.
			if (videoQualityIndex == VideoQualityIndex.None || !Enum.IsDefined(typeof(VideoQualityIndex), videoQualityIndex))
			{
				throw new ArgumentException($"An invalid or unsupported VideoQualityIndex was specified", nameof(videoQualityIndex));
			}

			// The parameters collection repeats this check, but doing it here keeps the
			// quality-index error first when both arguments are invalid.
			if (streamCount > MaximumStreamCount)
			{
				throw new ArgumentException($"An invalid stream count {streamCount} was specified.  Stream Count must be less than or equal to {MaximumStreamCount}", nameof(streamCount));
			}

			// Both collections receive the original count. Each one maps zero to 25 on its own, so
			// the stream parameters and the occupancy groups always agree on the number of
			// streams.
			return new VideoStreamLayoutSettings(LayoutFriendlyName, DefaultLayoutTag, videoQualityIndex, CreateVideoStreamParametersCollection(videoQualityIndex, streamCount), CreateVideoStreamOccupancyGroupCollection(videoQualityIndex, streamCount));
		}
	}
}

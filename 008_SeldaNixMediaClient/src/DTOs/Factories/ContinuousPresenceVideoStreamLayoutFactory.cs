/*
 * Builds the stream settings for a continuous-presence video layout, in which stream 1 is a
 * "Speaker" group and streams 2 and up form a "Thumbnails" group, with at most six streams in all.
 * CreateVideoStreamLayoutSettings checks the quality index and stream count, then joins two
 * results built from the same count: a parameters collection with one entry per stream id, and an
 * occupancy-group collection. The occupancy collection holds one "Basic" group that covers every
 * stream and contains the Speaker and Thumbnails speaker groups. Each speaker group takes its
 * video constraints from a static table keyed by quality index. The overloads without a count pass
 * six, so they yield the full six-stream layout.
 */
namespace SeldaNix.MediaClient.DTOs.Factories
{
    using System;
    using System.Collections.Generic;


    public static class ContinuousPresenceVideoStreamLayoutFactory
    {
        /// <summary>
        /// Name identifier for the layout
        /// </summary>
        public const string LayoutFriendlyName = nameof(VideoLayoutProfile.ContinuousPresence);

        /// <summary>
        /// Default Tag for the layout for a platform if a tag is not configured or the name cannot be detected
        /// </summary>
        public const string DefaultLayoutTag = "Default";

        /// <summary>
        /// Predefined Video Layout Profile name that can be cast to the proper VideoLayoutProfile type
        /// </summary>
        public const VideoLayoutProfile LayoutProfile = VideoLayoutProfile.ContinuousPresence;

        /// <summary>
        /// Used when a caller passes a stream count of zero. It equals MaximumStreamCount, so a
        /// defaulted layout is always the full-size one.
        /// </summary>
        public const uint DefaultStreamCount = 6;

        /// <summary>
        /// Upper bound checked by every public entry point that takes a count. Any larger value
        /// throws ArgumentException rather than being clamped.
        /// </summary>
        public const uint MaximumStreamCount = 6;


        #region Constants for Speaker SpeakerGroup

        /// <summary>
        /// Name given to the group built by Create_Speaker_SpeakerGroup, which always holds only
        /// stream 1.
        /// </summary>
        public static readonly string SpeakerSpeakerGroupName = "Speaker";

        /// <summary>
        /// VideoStreamOccupancyGroup to define SpeakerGroup for Speaker
        /// </summary>
        public static readonly IReadOnlyDictionary<VideoQualityIndex, VideoStreamConstraints> SpeakerGroup_Speaker_VideoConstraints =
                new Dictionary<VideoQualityIndex, VideoStreamConstraints>()
                {
                    // HIGH
                    {
                        VideoQualityIndex.QualityIndex4, 
                        new VideoStreamConstraints(
                               VideoQualityConstraint.Resolution720P, VideoFrameRateConstraint.FrameRate30,
                               VideoQualityConstraint.Resolution180P, VideoFrameRateConstraint.FrameRate7
                               )
                    },

                    // GOOD
                    {
                        VideoQualityIndex.QualityIndex3, 
                        new VideoStreamConstraints(
                               VideoQualityConstraint.Resolution720P, VideoFrameRateConstraint.FrameRate30,
                               VideoQualityConstraint.Resolution180P, VideoFrameRateConstraint.FrameRate7
                               )
                    },
                    // FAIR
                    {
                        VideoQualityIndex.QualityIndex2, 
                        new VideoStreamConstraints(
                               VideoQualityConstraint.Resolution360P, VideoFrameRateConstraint.FrameRate30,
                               VideoQualityConstraint.Resolution180P, VideoFrameRateConstraint.FrameRate7
                               )
                    },

                    // POOR
                    {
                        VideoQualityIndex.QualityIndex1, 
                        new VideoStreamConstraints(
                               VideoQualityConstraint.Resolution360P, VideoFrameRateConstraint.FrameRate15,
                               VideoQualityConstraint.Resolution180P, VideoFrameRateConstraint.FrameRate7
                               )
                    },

                };

        #endregion

        #region Constants for Thumbnail Speaker Group

        /// <summary>
        /// Name given to the group built by Create_Thumbnails_SpeakerGroup, which holds streams 2
        /// through the stream count.
        /// </summary>
        public static readonly string ThumbnailsSpeakerGroupName = "Thumbnails";

        /// <summary>
        /// VideoStreamOccupancyGroup to define SpeakerGroup for Thumbnails.
        /// Note: Stream counts here are ignored by layout apis since the occupancy group covers the streams themselves 
        /// </summary>
        public static readonly IReadOnlyDictionary<VideoQualityIndex, VideoStreamConstraints> SpeakerGroup_Thumbnails_VideoConstraints =
                new Dictionary<VideoQualityIndex, VideoStreamConstraints>()
                {
                    // HIGH
                    {
                        VideoQualityIndex.QualityIndex4, 
                        new VideoStreamConstraints(
                                        VideoQualityConstraint.Resolution90P, VideoFrameRateConstraint.FrameRate15,
                                        VideoQualityConstraint.Default, VideoFrameRateConstraint.Default
                                        )
                    },

                    // GOOD
                    {
                        VideoQualityIndex.QualityIndex3, 
                        new VideoStreamConstraints(
                                        VideoQualityConstraint.Resolution90P, VideoFrameRateConstraint.FrameRate15, 
                                        VideoQualityConstraint.Default, VideoFrameRateConstraint.Default
                                        )
                    },
                    // FAIR
                    {
                        VideoQualityIndex.QualityIndex2, 
                        new VideoStreamConstraints(
                                        VideoQualityConstraint.Resolution90P, VideoFrameRateConstraint.FrameRate15,
                                        VideoQualityConstraint.Default, VideoFrameRateConstraint.Default
                                        )
                    },

                    // POOR
                    {
                        VideoQualityIndex.QualityIndex1, 
                        new VideoStreamConstraints(
                                        VideoQualityConstraint.Resolution90P, VideoFrameRateConstraint.FrameRate7,
                                        VideoQualityConstraint.Default, VideoFrameRateConstraint.Default
                                        )
                    },
                };

        #endregion


        #region OccupancyGroup
        /// <summary>
        /// Name of the single occupancy group, which spans every stream in the layout.
        /// </summary>
        public static readonly string BasicOccupancyGroupName = "Basic";

        #endregion


        public static VideoStreamParametersCollection CreateVideoStreamParametersCollection()
        {
            // Passes DefaultStreamCount, so the result has six entries with ids 1 to 6.
            return CreateVideoStreamParametersCollection(DefaultStreamCount);
        }

        public static VideoStreamParametersCollection CreateVideoStreamParametersCollection(uint streamCount)
        {
            // This check runs before zero is replaced by the default, so only counts of 7 or more
            // are rejected here.
            if (streamCount > MaximumStreamCount)
            {
                throw new ArgumentException($@"An invalid stream count {streamCount} was specified.  Stream Count must be less than or equal to {MaximumStreamCount}", nameof(streamCount));
            }

            // Zero means "not specified" and becomes 6. Every count that reaches the next steps is
            // therefore between 1 and 6.
            if (streamCount == 0)
            {
                // use default
                streamCount = DefaultStreamCount;
            }

            VideoStreamParametersCollection videoStreamParametersCollection = new VideoStreamParametersCollection();

            // After defaulting, this is always true, so stream id 1 is always present. Its third
            // argument is 1, the same number as the Speaker group's id.
            if (streamCount >= 1)
            {
                videoStreamParametersCollection.Add(new VideoStreamParameters(1, 0, 1, 0));
            }

            // Example: streamCount 3 gives id 1 with third argument 1, then ids 2 and 3 with third
            // argument 2, the same number as the Thumbnails group's id. Ids are contiguous and
            // start at 1.
            if (streamCount > 1)
            {
                // create the rest of the stream parameters
                for (uint id = 2; id <= streamCount; id++)
                {
                    videoStreamParametersCollection.Add(new VideoStreamParameters(id, 0, 2, 0));
                }
            }

            return videoStreamParametersCollection;
        }
            

        /// <summary>
        /// Builds group id 1 with an occupancy range of exactly 1 to 1. The dictionary lookup
        /// throws KeyNotFoundException for an index other than QualityIndex1 to QualityIndex4. The
        /// table entry goes through DeepCopy before being handed over, because the static table is
        /// shared by every call.
        /// </summary>
        public static VideoStreamSpeakerGroup Create_Speaker_SpeakerGroup(VideoQualityIndex videoQualityIndex)
        {
            return new VideoStreamSpeakerGroup(
                               1,
                               SpeakerSpeakerGroupName,                                                                  // Name="Speaker"
                               SpeakerGroup_Speaker_VideoConstraints[videoQualityIndex].DeepCopy(),                      // VideoConstraints
                               new VideoStreamRange(1, 1)                                                                // Occupancy 
                               );

        }

        /// <summary>
        /// Builds group id 2, which occupies streams 2 up to the stream count. This method does no
        /// validation of its own, and Math.Min caps the upper end at six. Example: streamCount 4
        /// gives range 2 to 4, and streamCount 9 gives 2 to 6. A count below 2 is never passed to
        /// it by Create_Basic_OccupancyGroup.
        /// </summary>
        public static VideoStreamSpeakerGroup Create_Thumbnails_SpeakerGroup(VideoQualityIndex videoQualityIndex, uint streamCount)
        {
            return new VideoStreamSpeakerGroup(
                               2,                                          
                               ThumbnailsSpeakerGroupName,  
                               SpeakerGroup_Thumbnails_VideoConstraints[videoQualityIndex].DeepCopy(),                     // VideoConstraints
                               new VideoStreamRange(2, Math.Min(streamCount, MaximumStreamCount))                          // Occupancy                                                   
                               );
        }


        public static VideoStreamOccupancyGroup Create_Basic_OccupancyGroup(VideoQualityIndex videoQualityIndex)
        {
            // Passes MaximumStreamCount, so both speaker groups are created and the occupancy
            // spans streams 1 to 6.
            return Create_Basic_OccupancyGroup(videoQualityIndex, MaximumStreamCount);
        }

        /// <summary>
        /// Does not replace zero with the default. Within this class, zero only reaches it after
        /// CreateVideoStreamOccupancyGroupCollection has already turned zero into six.
        /// </summary>
        public static VideoStreamOccupancyGroup Create_Basic_OccupancyGroup(VideoQualityIndex videoQualityIndex, uint streamCount)
        {
            if (streamCount > MaximumStreamCount)
            {
                throw new ArgumentException($@"An invalid stream count {streamCount} was specified.  Stream Count must be less than or equal to {MaximumStreamCount}", nameof(streamCount));
            }

            VideoStreamSpeakerGroupCollection speakerGroups = new VideoStreamSpeakerGroupCollection();

            if (streamCount >= 1)
            {
                // With exactly one stream, this is the only speaker group, and the Thumbnails
                // group is left out.
                speakerGroups.Add(Create_Speaker_SpeakerGroup(videoQualityIndex));
            }

            // We only need a thumbnails group if we have more than 1 stream
            if (streamCount >= 2)
            {
                speakerGroups.Add(Create_Thumbnails_SpeakerGroup(videoQualityIndex, streamCount));
            }

            // The occupancy covers the Speaker stream and all the thumbnail streams together.
            // Example: streamCount 4 gives 1 to 4, which is the union of the Speaker range 1 to 1
            // and the Thumbnails range 2 to 4.
            VideoStreamRange occupancy = new VideoStreamRange(1, Math.Min(streamCount, MaximumStreamCount));
            return new VideoStreamOccupancyGroup(1, BasicOccupancyGroupName, occupancy, speakerGroups);
        }


        public static VideoStreamOccupancyGroupCollection CreateVideoStreamOccupancyGroupCollection(VideoQualityIndex videoQualityIndex)
        {
            // Passes MaximumStreamCount, which gives the same result as passing zero, because zero
            // also becomes six.
            return CreateVideoStreamOccupancyGroupCollection(videoQualityIndex, MaximumStreamCount);
        }


        public static VideoStreamOccupancyGroupCollection CreateVideoStreamOccupancyGroupCollection(VideoQualityIndex videoQualityIndex, 
                                                                                                    uint streamCount)
        {
            // Rejects None and any value not declared in the enum. A declared value that is not
            // one of the four table keys passes this check but fails later at the dictionary
            // lookup.
            if ((videoQualityIndex == VideoQualityIndex.None) ||
                (!Enum.IsDefined(typeof(VideoQualityIndex), videoQualityIndex)))
            {
                throw new ArgumentException("An invalid or unsupported VideoQualityIndex was specified", nameof(videoQualityIndex));
            }

            if (streamCount > MaximumStreamCount)
            {
                throw new ArgumentException($@"An invalid stream count {streamCount} was specified.  Stream Count must be less than or equal to {MaximumStreamCount}", nameof(streamCount));
            }

            // Zero is replaced by the default here before it is handed to
            // Create_Basic_OccupancyGroup, so that group always gets a count from 1 to 6.
            if (streamCount == 0)
            {
                // use default
                streamCount = DefaultStreamCount;
            }

            // The collection always holds exactly one occupancy group, the Basic one.
            return new VideoStreamOccupancyGroupCollection
            {
                Create_Basic_OccupancyGroup(videoQualityIndex, streamCount)
            };
        }


        public static VideoStreamLayoutSettings CreateVideoStreamLayoutSettings(VideoQualityIndex videoQualityIndex)
        {
            return CreateVideoStreamLayoutSettings(videoQualityIndex, MaximumStreamCount);
        }

        public static VideoStreamLayoutSettings CreateVideoStreamLayoutSettings(VideoQualityIndex videoQualityIndex, 
                                                                                uint streamCount)
        {
            // Runs the same checks as CreateVideoStreamOccupancyGroupCollection, so a bad argument
            // fails here before any object is built.
            if ((videoQualityIndex == VideoQualityIndex.None) || 
                (!Enum.IsDefined(typeof(VideoQualityIndex), videoQualityIndex)))
            {
                throw new ArgumentException("An invalid or unsupported VideoQualityIndex was specified", nameof(videoQualityIndex));
            }

            if (streamCount > MaximumStreamCount)
            {
                throw new ArgumentException($@"An invalid stream count {streamCount} was specified.  Stream Count must be less than or equal to {MaximumStreamCount}", nameof(streamCount));
            }

            // The same count goes to both builders. Zero is allowed through and is defaulted to
            // six separately inside each builder, so the parameter ids and the occupancy ranges
            // still match. The name and tag are always LayoutFriendlyName and DefaultLayoutTag,
            // whatever the count or quality.
            return new VideoStreamLayoutSettings(LayoutFriendlyName, DefaultLayoutTag, videoQualityIndex,
                                                 CreateVideoStreamParametersCollection(streamCount),
                                                 CreateVideoStreamOccupancyGroupCollection(videoQualityIndex, streamCount)
                                                 );
        }
    }
}

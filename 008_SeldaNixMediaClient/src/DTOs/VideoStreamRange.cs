/*
 * Describes a uint range that rejects zero at either bound in addition to the base validity check,
 * and counts the values it spans inclusively.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.MediaClient.DTOs
{
    [Serializable]
    [JsonObject(NamingStrategyType = typeof (CamelCaseNamingStrategy))]
    public class VideoStreamRange : Range<uint>, ICopyable<VideoStreamRange>
    {
        public VideoStreamRange()
        {
        }

        [JsonConstructor]
        public VideoStreamRange(uint minimum, uint maximum)
            : base(minimum, maximum)
        {
        }

        public VideoStreamRange(VideoStreamRange original)
        {
            if (original == null)
                return;

            Minimum = original.Minimum;
            Maximum = original.Maximum;
        }

        public override bool IsValid()
        {
            // Because the bounds are uint, <= 0 only catches zero.
            if (Minimum <= 0 || Maximum <= 0)
                return false;

            return base.IsValid();
        }

        public uint GetInclusiveCount()
        {
            if (!IsValid())
                return 0;

            // Both bounds are counted: a valid range with Minimum 3 and Maximum 7 gives (7 - 3) +
            // 1 = 5, and an invalid range gives 0.
            return (Maximum - Minimum) + 1;
        }

        public VideoStreamRange DeepCopy()
        {
            return new VideoStreamRange(this);
        }
    }
}

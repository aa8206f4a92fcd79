/*
 * Converts between a flat VideoStreamConstraintsCollection, holding one entry per participant, and
 * speaker groups that pair one constraint with a participant range. Runs of consecutive entries
 * with equal hash codes form a group: GetSpeakerGroupCount sizes the groups, SplitGroups fills
 * them, and ToSpeakerGroups numbers them. The AddSpeakerGroup overloads go the other way,
 * expanding one constraint into repeated entries. Each stored entry is a DeepCopy, so no two
 * entries share a reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SeldaNix.MediaClient.DTOs.Extensions
{
    public static class VideoStreamConstraintsExtensions
    {
        public static int GetSpeakerGroupCount(this VideoStreamConstraintsCollection value)
        {
            if (value == null || value.Count == 0) { return 0; }

            int speakerGroupCount = 0;
            int last = 0;
            // Only changes between neighbours count, so hashes A, A, B, A give three groups: equal
            // entries that are not adjacent end up in separate groups.
            foreach (int codeHash in value.Select(item => item.GetHashCode()))
            {
                if (last != codeHash) { speakerGroupCount++; }
                last = codeHash;
            }

            return speakerGroupCount;
        }

        public static List<List<VideoStreamConstraints>> SplitGroups(this VideoStreamConstraintsCollection value)
        {
            if (value == null || value.Count == 0) { return new List<List<VideoStreamConstraints>>(); }

            // Pre-allocate for speed
            int totalGroups = GetSpeakerGroupCount(value);
            var groups = new List<VideoStreamConstraints>[totalGroups];
            for (int idx = 0; idx < groups.Length; idx++) { groups[idx] = new List<VideoStreamConstraints>(); }

            int groupIdx = 0;
            int last = value[0].GetHashCode();
            foreach (var constraint in value)
            {
                int codeHash = constraint.GetHashCode();
                // A new hash moves on to the next pre-allocated list; entries never go back to an
                // earlier group.
                if (last != codeHash) { groupIdx++; }
                last = codeHash;

                // Make sure we don't end up with a group of same references
                groups[groupIdx].Add(constraint.DeepCopy());
            }

            // Clone out for safety
            var result = new List<List<VideoStreamConstraints>>();
            foreach (var group in groups)
            {
                // Each group is copied into a new list, so the returned lists are not the array's
                // own instances.
                result.Add(new List<VideoStreamConstraints>(group));
            }

            return result;
        }

        public static VideoStreamSpeakerGroupCollection ToSpeakerGroups(this VideoStreamConstraintsCollection value)
        {
            if (value == null || value.Count == 0) { return new VideoStreamSpeakerGroupCollection(); }

            var speakerGroups = new VideoStreamSpeakerGroupCollection();
            var groups = value.SplitGroups();

            uint id = 1;
            uint minParticipant = 1;
            foreach (var group in groups)
            {
                if (group != null && group.Count > 0)
                {
                    // Ranges are consecutive and 1-based: groups of 3 and 2 entries give ranges
                    // 1–3 and 4–5, with ids 1 and 2.
                    var participantRange = new VideoStreamRange(minParticipant, minParticipant + (uint)group.Count - 1);
                    // The group is represented by its first entry only; the other entries share
                    // its hash and are treated as the same constraint.
                    var constraint = group.FirstOrDefault();
                    constraint = constraint != null ? constraint.DeepCopy() : new VideoStreamConstraints();
                    var speakerGroup = new VideoStreamSpeakerGroup(id, id.ToString(),  constraint, participantRange);
                    speakerGroups.Add(speakerGroup);

                    minParticipant += (uint)group.Count;
                    id++;
                }
            }

            return speakerGroups;
        }

        public static void AddSpeakerGroup(this VideoStreamConstraintsCollection value, VideoStreamConstraints videoStreamConstraints, uint quantity)
        {
            // A null collection is ignored before the argument check, so a null constraint does
            // not throw in that case; a quantity of 0 adds nothing.
            if (value == null) { return; }

            if (videoStreamConstraints == null) { throw new ArgumentNullException(nameof(videoStreamConstraints), "Video stream constraints argument is required!"); }

            // We are clearly copying data here.
            // We don't want this collection storing the same reference
            for (uint idx = 0; idx < quantity; idx++)
            {
                value.Add(videoStreamConstraints.DeepCopy());
            }
        }

        public static void AddSpeakerGroup(this VideoStreamConstraintsCollection value, VideoStreamSpeakerGroup speakerGroup)
        {
            if (value == null) { return; }

            if (speakerGroup == null) { throw new ArgumentNullException(nameof(speakerGroup), "The speaker group argument is required!"); }
            if (!speakerGroup.IsValid()) { throw new ArgumentException("The speaker group is not valid!", nameof(speakerGroup)); }

            // A range of 4–6 gives 3 entries, reversing what ToSpeakerGroups derived from a group
            // of three.
            var totalParticipants = speakerGroup.MembershipRange.Maximum - speakerGroup.MembershipRange.Minimum + 1;
            for (int idx = 0; idx < totalParticipants; idx++)
            {
                value.Add(speakerGroup.Constraints.DeepCopy());
            }
        }
    }
}

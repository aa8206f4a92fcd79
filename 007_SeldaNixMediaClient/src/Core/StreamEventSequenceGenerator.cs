/*
 * Holds five static SequenceNumberGenerator instances, one for each kind of stream or participant
 * event: attach/detach, update, source-updated, participant attach/detach and participant update.
 * Every reader of a field gets that same shared instance.
 */
namespace SeldaNix.MediaClient.Core
{
    public static class StreamEventSequenceGenerator
    {
        public static readonly SequenceNumberGenerator AttachDetachSequenceNumberGenerator = new SequenceNumberGenerator();
        public static readonly SequenceNumberGenerator UpdateSequenceNumberGenerator = new SequenceNumberGenerator();
        public static readonly SequenceNumberGenerator SourceUpdatedSequenceNumberGenerator = new SequenceNumberGenerator();
        public static readonly SequenceNumberGenerator ParticipantAttachDetachSequenceNumberGenerator = new SequenceNumberGenerator();
        public static readonly SequenceNumberGenerator ParticipantUpdateSequenceNumberGenerator = new SequenceNumberGenerator();
    }
}

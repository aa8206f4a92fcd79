using SeldaNix.MediaClient.Interfaces;

namespace SeldaNix.MediaClient.DTOs.Extensions
{
    /// <summary>
    /// A common set of participant stream extension methods
    /// </summary>
    public static class ParticipantStreamExtensions
    {
        /// <summary>
        /// Convert the collection of participant streams to a collection of media streams
        /// </summary>
        /// <param name="value">the value to convert</param>
        /// <returns>the collection of media streams</returns>
        public static MediaStreamCollection ToMediaStreamCollection(this ParticipantStreamCollection value)
        {
            // A null input gives an empty collection rather than null, so callers can iterate the
            // result without checking.
            if (value == null)
            {
                return new MediaStreamCollection();
            }

            MediaStreamCollection result = new MediaStreamCollection();
            // The items are added as they are, in source order; the participant streams are not
            // copied.
            foreach (IParticipantStream item in value)
            {
                result.AddItem(item);
            }

            return result;
        }
    }
}

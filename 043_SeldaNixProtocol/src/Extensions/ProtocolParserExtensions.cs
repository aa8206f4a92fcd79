using SeldaNix.Protocol.DTOs;
using SeldaNix.Protocol.Parsers;

namespace SeldaNix.Protocol.Extensions
{
    /// <summary>
    /// Extension convenience methods for <see cref="ProtocolParser"/>.
    /// </summary>
    public static class ProtocolParserExtensions
    {
        /// <summary>
        /// Parses a <see cref="ProtocolParser"/> to create a <see cref="ProtocolContext"/> object.
        /// </summary>
        /// <param name="protocol">The concrete protocol parser instance.</param>
        /// <returns>A protocol context object <see cref="ProtocolContext"/> that is appropriate for the parsing results 
        /// of <see cref="ProtocolParser.Contents"/> and <see cref="ProtocolParser.ValidateSecurityContext"/>.</returns>
        /// <remarks>
        /// If we cannot parse the protocol return null in the interest of protecting the rest of our decoding pipeline which is
        /// expecting some meaningful data.
        /// </remarks>
        public static ProtocolContext GetProtocolContext(this ProtocolParser protocol)
        {
            // Check if given <see cref="ProtocolParser"/> is null. 
            if (protocol == null)
            {
                // A null parser yields null rather than a context, so callers get no contents from
                // it.
                return null;
            }

            // Validate the <see cref="ProtocolParser"/>
            if (!protocol.Validate())
            {
                // Validate resets and sets ValidationError, so the caller can read the reason for
                // a null result from the parser.
                return null;
            }

            // Return <see cref="ProtocolContext"/> with the parsed contents
            // where SecurityContext is decided how it was parsed on the Uri.
            return new ProtocolContext(protocol.Contents, protocol.ValidateSecurityContext());
        }
    }
}

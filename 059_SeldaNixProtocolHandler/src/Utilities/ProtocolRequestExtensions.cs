using SeldaNix.ProtocolHandler.DTOs;
using SeldaNix.ProtocolHandler.Requests;

namespace SeldaNix.ProtocolHandler.Utilities
{
    public static class ProtocolRequestExtensions
    {
        /// <summary>
        /// Exposes target ProtocolContext.
        /// </summary>
        /// <param name="request">Target ProtocolRequest.</param>
        /// <returns>ProtocolContext or null if the current protocol is not valid.</returns>
        public static ProtocolContext GetProtocolContext(this ProtocolRequest request)
        {
            if (request == null)
            {
                return null;
            }

            // An invalid request yields null. A valid request that fails the nonce check still
            // yields a context with the authenticated flag false, so callers must check that flag.
            if (!request.Validate())
            {
                return null;
            }

            return new ProtocolContext(request.Contents, request.ValidateSecurityContext());
        }
    }
}

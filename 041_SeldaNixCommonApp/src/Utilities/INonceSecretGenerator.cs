/*
 * Contract for producing a secret string, with or without a base Uri.
 */
namespace SeldaNix.Common.App.Utilities
{
    using System;

    public interface INonceSecretGenerator
    {
        string GenerateSecret();

        string GenerateSecret(Uri baseUri);
    }
}

using System;
using SeldaNix.Common.App.Utilities;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SeldaNix.Common.App.Tests
{
    public class ObfuscationHelperTests
    {
        private class TokenPlugin : IObfuscationPlugin
        {
            /// <summary>
            /// Replaces only the exact text s3cr3t, and leaves every other part of the value as it
            /// is.
            /// </summary>
            public string ObfuscateSensitiveValues(string value) => value.Replace("s3cr3t", "<token>");

            public string[] ObfuscateSensitiveValues(string[] value) => Array.ConvertAll(value, ObfuscateSensitiveValues);
        }

        [Fact]
        public void CommandLineArgumentsAreMaskedByEveryPluginAndTheRestIsKept()
        {
            // The arguments are built from the real user and machine names, so the masking is
            // checked against the values of this environment.
            string[] args =
            {
                $"--log-dir=/home/{Environment.UserName}/logs",
                $"--host={Environment.MachineName.ToLowerInvariant()}",
                "seldanix://meeting?token=s3cr3t",
                "--minimized",
            };

            // The returned id is what RemovePlugin needs. Removing in finally keeps the plugin
            // from staying in the helper's static list.
            int pluginId = ObfuscationHelper.AddPlugin(new TokenPlugin());
            string[] masked;
            try
            {
                masked = ObfuscationHelper.ObfuscateSensitiveValues(args);
            }
            finally
            {
                ObfuscationHelper.RemovePlugin(pluginId);
            }

            // The machine name is matched even though it was lowercased, and the argument with no
            // sensitive value is unchanged.
            Assert.Equal(new[]
            {
                "--log-dir=/home/%USERNAME%/logs",
                "--host=%COMPUTERNAME%",
                "seldanix://meeting?token=<token>",
                "--minimized",
            }, masked);
            // Once removed, a plugin no longer takes part.
            Assert.Equal(args[2], args[2].ObfuscateSensitiveValues());
        }

        [Fact]
        public void UriTokensAreMaskedWholeOrByTheirLastSixCharacters()
        {
            // With accessToken=abcdefghij (10 characters), the last six are masked to give
            // abcd******. userToken and meetingToken are replaced whole by six stars, whatever
            // their length (10 and 3), and room=42 is kept.
            var uri = new Uri("https://example.invalid/join?userToken=abcdefghij&accessToken=abcdefghij&meetingToken=abc&room=42");

            Assert.Equal(
                "https://example.invalid/join?userToken=******&accessToken=abcd******&meetingToken=******&room=42",
                ObfuscationHelper.ObfuscateUri(uri));
        }
    }
}

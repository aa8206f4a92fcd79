/*
 * Checks that AddNonce signs a link so that ValidateNonce accepts it, that RemoveNonce gives back
 * the original URI, and that a nonce fails once it is moved to another path or its lifetime has
 * passed.
 */
using System;
using System.Threading;
using SeldaNix.Common.App.Utilities;
using Xunit;

namespace SeldaNix.Common.App.Tests
{
    public class ProtocolNonceUtilsTests
    {
        [Fact]
        public void NonceValidatesOnlyForItsLinkPathAndUntilItExpires()
        {
            var link = new Uri("seldanix://meeting/join?id=42");

            Uri signed = link.AddNonce(60);

            Assert.True(signed.ValidateNonce());
            Assert.Equal(link, signed.RemoveNonce());
            // The same nonce parameter on a different path does not validate.
            Assert.False(new Uri("seldanix://meeting/other?" + signed.GetNonceQueryParam()).ValidateNonce());

            Uri shortLived = link.AddNonce(1);
            // 2.1 s is past the 1 s lifetime given to AddNonce.
            Thread.Sleep(2100);
            Assert.False(shortLived.ValidateNonce());
        }
    }
}

/*
 * Pins DigestAuthenticationHelper's SHA-512/256 output against fixed expected hex strings.
 */
using Ion.Framework.Http.Authentication;
using Xunit;

namespace Ion.Framework.Tests
{
    public class DigestAuthenticationHelperTests
    {
        [Fact]
        public void Sha512_256IsTheStandardHash()
        {
            // FIPS 180-4 example for "abc".
            Assert.Equal("53048e2681941ef99b2e29b76b4c7dabe4c2d0c634fc6d46e0e2f13107e7af23",
                DigestAuthenticationHelper.ComputeHash("abc", DigestAlgorithm.SHA512_256));
            // This is a full digest response for fixed inputs; any change in how the inputs are
            // combined or hashed breaks it.
            Assert.Equal("af78e603c4cdb7b1c28cf4bba440ccc51a66fb28261187033d2135f5c462b2cd",
                DigestAuthenticationHelper.Encrypt("agent", "admin", "secret", "GET", "/index.html", "auth", "0123456789abcdef",
                    "00000001", "OTMyMDdmYjc3NjcyNzAzN2VkZWU0ZDUyZWViOGVkNGM=", DigestAlgorithm.SHA512_256));
        }
    }
}

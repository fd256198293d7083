namespace Peldevio.SqlServer.Tests
{
    using System;
    using System.Data.SqlTypes;
    using System.Xml.Linq;
    using Peldevio.Afx.Security;
    using Xunit;

    /// <summary>
    /// Tests the password jobs through <see cref="Authentication"/> and <see cref="SecurePassword"/>.
    /// </summary>
    public class SecurityTests
    {
        /// <summary>
        /// Shared by the plain, salted and SQL-function checks, which must all agree.
        /// </summary>
        private const string PasswordHash = "W6fj7Bn6Zy0XqzBWpTtzM59bl3z=";

        /// <summary>A hash is the base64 SHA-1 of the password; the salted form hashes password + salt.</summary>
        [Fact]
        public void HashIsBase64Sha1OfPasswordAndSalt()
        {
            Assert.Equal(PasswordHash, SecurePassword.Hash("password"));
            // "pass" followed by "word" gives the same hash as "password", so the salt is appended
            // to the password before hashing.
            Assert.Equal(PasswordHash, SecurePassword.Hash("pass", "word"));
        }

        /// <summary>A salt holds the requested number of random bytes.</summary>
        [Fact]
        public void SaltHasRequestedSizeAndDiffers()
        {
            Assert.Equal(16, Convert.FromBase64String(SecurePassword.CreateSalt(16)).Length);
            Assert.NotEqual(SecurePassword.CreateSalt(), SecurePassword.CreateSalt());
        }

        /// <summary>The client's answer to a token matches what a server holding the stored hash computes.</summary>
        [Fact]
        public void CredentialsAnswerTheChallengeToken()
        {
            var stored = Authentication.HashPassword(new SqlString("secret")).Value;
            var credentials = SecurePassword.CreateSecureCredentials(XElement.Parse("<Token Salt=\"s1\" Challenge=\"c1\" />"), "secret");

            // The server side uses only the stored hash, salt and challenge, so it can check the
            // answer without knowing the password.
            Assert.Equal(SecurePassword.Obfuscate(stored, "s1", "c1"), credentials);
            Assert.NotEqual(SecurePassword.Obfuscate(stored, "s1", "c2"), credentials);
            // A token missing either Salt or Challenge yields null rather than credentials.
            Assert.Null(SecurePassword.CreateSecureCredentials(XElement.Parse("<Token Challenge=\"c1\" />"), "secret"));
            Assert.Null(SecurePassword.CreateSecureCredentials(XElement.Parse("<Token Salt=\"s1\" />"), "secret"));
        }

        /// <summary>The SQL function HashPassword returns the password's hash.</summary>
        [Fact]
        public void HashPasswordReturnsHash()
        {
            Assert.Equal(PasswordHash, Authentication.HashPassword(new SqlString("password")).Value);
        }

        /// <summary>The SQL function GeneratePassword returns a random password of the requested length.</summary>
        [Fact]
        public void GeneratePasswordHasRequestedLength()
        {
            var password = Authentication.GeneratePassword(12).Value;

            Assert.Equal(12, password.Length);
            Assert.NotEqual(password, Authentication.GeneratePassword(12).Value);
        }

        /// <summary>The SQL function CreatePasswordSalt returns a salt of the default 7 bytes.</summary>
        [Fact]
        public void CreatePasswordSaltHasDefaultSize()
        {
            // Seven bytes encode to twelve base64 characters with one padding sign.
            Assert.Equal(7, Convert.FromBase64String(Authentication.CreatePasswordSalt().Value).Length);
        }
    }
}

namespace Peldevio.Afx.Security
{
    using System;
    using System.Security.Cryptography;
    using System.Text;
    using System.Xml.Linq;

    /// <summary>
    /// Static class that provides support for hashing, creating salts, and 
    /// randomly generating passwords.
    /// </summary>
    public static class SecurePassword
    {
        /// <summary>
        /// Hashes the specified password.
        /// </summary>
        /// <param name="password">The password to hash.</param>
        /// <returns>The securely hashed result of the password as an encrypted password hash.</returns>
        public static string Hash(string password)
        {
            var hash = new SHA1Managed();
            var data = hash.ComputeHash(Encoding.UTF8.GetBytes(password));
            // The digest is 20 bytes, so the Base64 result is always 28 characters, and equal
            // input always gives an equal string.
            return Convert.ToBase64String(data);
        }

        /// <summary>
        /// Hashes the specified password securely using an additional salt.
        /// </summary>
        /// <param name="password">The password to hash.</param>
        /// <param name="salt">A string containing the salt to add to the hash.</param>
        /// <returns>The hashed result of password + salt.</returns>
        public static string Hash(string password, string salt)
        {
            // The salt is appended after the password, and swapping the order gives a different
            // hash, so both sides must concatenate the same way.
            return Hash(password + salt);
        }

        /// <summary>Creates the default number of bytes of cryptographically strong data and returns the result base64 encoded.</summary>
        /// <returns>Returns the default number of bytes of cryptographically strong data as a base64 encoded string.</returns>
        public static string CreateSalt()
        {
            // 7 bytes encode to 12 Base64 characters: 3 groups of 4, ending in one '=' pad.
            return CreateSalt(7);
        }

        /// <summary>Creates a the specified number of bytes of cryptographically strong data and returns the result base64 encoded.</summary>
        /// <param name="size">The number of bytes of random data to include in result.</param>
        /// <returns>Returns the specified number of bytes of cryptographically strong data as a base64 encoded string.</returns>
        public static string CreateSalt(int size)
        {
            // Generate a cryptographically strong set of bytes.
            var provider = new RNGCryptoServiceProvider();
            // A negative size throws here, and zero gives an empty string.
            var salt = new byte[size];
            provider.GetBytes(salt);

            // encode it as a string.
            return Convert.ToBase64String(salt);
        }

        /// <summary>
        /// Combines the password, salt and challenge making a server specific obfuscated credential string.
        /// If the challenge does not change, the credentials are unique to this server.
        /// </summary>
        /// <param name="password">The password.</param>
        /// <param name="salt">The salt.</param>
        /// <param name="challenge">The challenge.</param>
        /// <returns>The obfuscated string containing the server specific credentials.</returns>
        public static string Obfuscate(string password, string salt, string challenge)
        {
            // Make Salted Hash Password (a la SQL SERVER)
            var saltedHashPassword = Hash(password, salt);

            // Makes Server Specific Password (this makes it neither replayable NOR Shared)
            return Hash(saltedHashPassword, challenge);
        }

        /// <summary>
        /// Creates the secure credentials in response to challenge security tokens.
        /// </summary>
        /// <param name="challengeToken">The challenge token.</param>
        /// <param name="password">The password.</param>
        /// <returns>The secure credentials.</returns>
        public static string CreateSecureCredentials(XElement challengeToken, string password)
        {
            // Attribute names are case-sensitive and must match the token exactly.
            var salt = challengeToken.Attribute("Salt");
            var challenge = challengeToken.Attribute("Challenge");

            // Either attribute missing returns null rather than throwing, so callers must check
            // the result.
            if (salt == null || challenge == null)
                return null;

            var hashPassword = Hash(password);
            return Obfuscate(hashPassword, salt.Value, challenge.Value);
        }
    }
}

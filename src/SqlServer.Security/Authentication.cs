namespace Peldevio.SqlServer
{
    using Microsoft.SqlServer.Server;
    using Peldevio.Afx.Security;
    using System.Data.SqlTypes;

    /// <summary>
    /// Provides authentication related sql functions
    /// </summary>
    public class Authentication
    {
        /// <summary>
        /// Creates a cryptographically strong hash of the specified password
        /// </summary>
        /// <param name="password">The password to hash</param>
        /// <returns>Secure password hash</returns>
        [SqlFunction(IsDeterministic = true, IsPrecise = true)]
        public static SqlString HashPassword(SqlString password)
        {
            // A SQL NULL argument makes Value throw. IsDeterministic holds because equal input
            // always hashes equally.
            return new SqlString(SecurePassword.Hash(password.Value));
        }

        /// <summary>
        /// Generates a secure random password of the specified length
        /// </summary>
        /// <param name="length">The requested length of the password.</param>
        /// <returns>System generated password of the specified size</returns>
        [SqlFunction(IsDeterministic = false, IsPrecise = true)]
        public static SqlString GeneratePassword(int length)
        {
            // size bytes encode to 4*ceil(size/3) characters, never fewer than size, so Substring
            // stays in range. For example, 8 gives 12 characters and the first 8 are kept.
            return new SqlString(SecurePassword.CreateSalt(length).Substring(0, length));
        }

        /// <summary>
        /// Creates a secure salt for the optional use in password caluations
        /// </summary>
        /// <returns>Secure random salt of the default size.</returns>
        [SqlFunction(IsDeterministic = false, IsPrecise = true)]
        public static SqlString CreatePasswordSalt()
        {
            return new SqlString(SecurePassword.CreateSalt());
        }
    }
}

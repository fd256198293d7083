// Stand-in for SQL Server, which cannot run here: it calls the SQL functions as
// SELECT dbo.HashPassword(@password), dbo.GeneratePassword(@length), dbo.CreatePasswordSalt() would,
// then prints a client's answer to the challenge token.
namespace Peldevio.SqlServer.Example
{
    using System;
    using System.Data.SqlTypes;
    using System.Xml.Linq;
    using Peldevio.Afx.Security;

    /// <summary>
    /// Plays SQL Server's part for the functions of <see cref="Authentication"/>.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Prints the results of the SQL functions and the credentials for the token, one a line.
        /// </summary>
        /// <param name="args">The password, the length of the generated password and the challenge token's XML.</param>
        public static void Main(string[] args)
        {
            // Expects three arguments; the same password feeds the hash on the next line and the
            // answer to the token.
            var password = args[0];
            Console.WriteLine(Authentication.HashPassword(new SqlString(password)).Value);
            Console.WriteLine(Authentication.GeneratePassword(int.Parse(args[1])).Value);
            Console.WriteLine(Authentication.CreatePasswordSalt().Value);
            // Prints an empty line when the token lacks its Salt or Challenge attribute, since the
            // credentials are then null.
            Console.WriteLine(SecurePassword.CreateSecureCredentials(XElement.Parse(args[2]), password));
        }
    }
}

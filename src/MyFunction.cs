/*
 * Hashes a password string with MD5 into hyphenated hex text, and runs one non-query SQL statement
 * on a connection the caller supplies.
 */
using System;
using System.Web;
using System.Security.Cryptography;
using System.Text;
using MySql.Data.MySqlClient;

namespace Fenlenix
{
    public class MyFunction
    {

        public static string EncodePassword(string originalPassword)
        {
            //Declarations 

            Byte[] originalBytes;
            Byte[] encodedBytes;
            MD5 md5;
            //Instantiate MD5CryptoServiceProvider, get bytes for original password and compute hash (encoded password) 
            md5 = new MD5CryptoServiceProvider();
            // The bytes come from Encoding.Default, reached through ASCIIEncoding, so they follow
            // the host's code page.
            originalBytes = ASCIIEncoding.Default.GetBytes(originalPassword);
            encodedBytes = md5.ComputeHash(originalBytes);
            // MD5 yields 16 bytes, which BitConverter renders as uppercase hex pairs joined by
            // hyphens: 32 digits plus 15 hyphens, 47 characters.
            return BitConverter.ToString(encodedBytes);

        }


        /// <summary>
        /// Opens the given connection, which must be closed on entry, and closes it in finally even
        /// if the command throws.
        /// </summary>
        public static void User_insert(string sql_statement, MySqlConnection con)
        {
            try
            {
                con.Open();
                MySqlCommand cmd = new MySqlCommand(sql_statement);
                cmd.Connection = con;
                cmd.ExecuteNonQuery();

            }
            finally
            {
                if (con != null)
                {
                    con.Close();
                }
            }
        }

    }
}

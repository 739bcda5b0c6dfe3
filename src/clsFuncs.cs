/*
 * Static helpers shared by pages: terminal online checks and command descriptions, time zone
 * lookups between a GMT value and its description, terminal queries by serial number, random
 * passwords, SMTP mail, and layout direction and alignment by language. The object overloads
 * accept a possibly null session value and return the left-to-right default for null. Otherwise
 * they forward its ToString to the string overloads, where only the exact name "Arabic" switches
 * to the mirrored value. Time zone lookups scan the table from clsGridIndex and return their input
 * unchanged when nothing matches.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using MySql;
using MySql.Data;
using MySql.Data.MySqlClient;
using System.Net;
using System.Net.Mail;
using System.Security.Cryptography;



namespace Fenlenix
{
    public class clsFuncs
    {
        /// <summary>
        /// Check Terminal On Offline Status
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool CheckTerminalOnOfflineStatus(string str)
        {
      
            DateTime dtNow = DateTime.Now;
            DateTime dtTerminalTime = clsCommon.ToDateTime(str);

            //if time passed more than 5 minute,then, terminal is offline
            long ticks = dtNow.Subtract(dtTerminalTime).Ticks;
            // A tick is 100 ns, so 3,000,000,000 ticks is 300 seconds. A terminal time in the
            // future gives negative ticks and so also counts as online. dtNow is local time, so
            // the gap assumes str holds local time too.
            if (ticks < 3000000000)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Get Terminal Return Command Description
        /// </summary>
        /// <param name="command"></param>
        /// <returns></returns>
        public static string[] GetTerminalCommandDescription(string command)
        {
            // A command text too short for its command's parts gets no description, so the callers
            // show it as it is.
            try
            {
                // Any exception from decoding, such as too few words or a third word under four
                // characters, yields an array holding two nulls.
                return DecodeTerminalCommand(command);
            }
            catch (Exception)
            {
                return new string[2];
            }
        }

        /// <summary>
        /// Splits the reply on spaces and switches on its first word; index 0 gets an action label,
        /// index 1 extra detail or "". An unknown first word, or OPLog or GetAttLog with an
        /// unlisted second word, leaves index 0 null; SetUser without "SUCCESS." leaves both null.
        /// </summary>
        static string[] DecodeTerminalCommand(string command)
        {
            string[] strArr = new string[2];
            string[] strTemps = command.Split(' ');

            for (int i = 0; i < strTemps.Length; i++)
            {


                switch (strTemps[0])
                {
                    case "ID":
                        strArr[0] = "Add New Terminal";
                        strArr[1] = "";
                        break;
                    case "OPLog":
                        if (strTemps[1].Equals("1"))
                        {
                            strArr[0] = "Get Operation Log";
                        }
                        else if (strTemps[1].Equals("2"))
                        {
                            strArr[0] = "Delete Operation Log";
                        }

                        strArr[1] = "";
                        break;
                    case "Info":
                        strArr[0] = "Get Terminal Info";
                        strArr[1] = "";
                        break;
                    case "GetAttLog":
                        if (strTemps[1].Equals("ALL"))
                        {
                            strArr[0] = "Get Attendace Log";
                        }
                        else if (strTemps[1].Equals("NEW"))
                        {
                            strArr[0] = "Get New Attendance Log";
                        }
                        else if (strTemps[1].Equals("Last"))
                        {
                            strArr[0] = "Get Latest Attendance Log";
                        }
                        else if (strTemps[1].Equals("From"))
                        {
                            strArr[0] = "Get Attendance Log from specified DateTime";
                        }
                        // The detail is the third word cut at its first tab with four leading
                        // characters dropped, e.g. "abcd15" followed by a tab and more text gives
                        // "15"; this runs even when the second word matched no case.
                        string[] strTemps2 = strTemps[2].Split('\t');
                        strArr[1] = strTemps2[0].Remove(0, 4);
                        break;
                    case "SetUser":
                        if (strTemps[1].Equals("SUCCESS."))
                        {
                            strArr[0] = "Upload User Info";
                            strArr[1] = "";
                        }
                        break;
                }
             }
            return strArr;
        }

        /// <summary>
        /// Get GMT Description
        /// </summary>
        /// <param name="GMTValue"></param>
        /// <returns></returns>
        public static string GetGMTDescription(string GMTValue)
        {
            // Column 1 holds the GMT value and column 0 its description; table cells are trimmed
            // before comparing, the input is not, and the first match wins.
            DataTable dtTimeZone = clsGridIndex.GetTimeZoneDataTable();

            for (int i = 0; i <= (dtTimeZone.Rows.Count - 1); i++)
            {
                if (GMTValue.Equals(dtTimeZone.Rows[i][1].ToString().Trim()))
                {
                    return dtTimeZone.Rows[i][0].ToString().Trim();
                }
            }

            return GMTValue;
        }

        /// <summary>
        /// Get GMTValue By GMTDescription
        /// </summary>
        /// <param name="GMTText"></param>
        /// <returns></returns>
        public static string GetGMTValueByGMTDescription(string GMTText)
        {
            // Reverse of GetGMTDescription: matches column 0 and returns column 1, trimmed.
            DataTable dtTimeZone = clsGridIndex.GetTimeZoneDataTable();

            for (int i = 0; i <= (dtTimeZone.Rows.Count - 1); i++)
            {
                if (GMTText.Equals(dtTimeZone.Rows[i][0].ToString().Trim()))
                {
                    return dtTimeZone.Rows[i][1].ToString().Trim();
                }
            }

            return GMTText;
        }

        /// <summary>
        /// Get GMT By SerialNo
        /// </summary>
        /// <param name="serialno"></param>
        /// <param name="con"></param>
        /// <returns></returns>
        public static string GetGMTBySerialNo(string serialno, MySqlConnection con)
        {
            // The serial is escaped and quoted into the SQL text; only the first row's GMT is
            // used, and no row gives an empty string.
            DataTable temp = clsCommon.SQLDataTable("SELECT GMT from terminal where SERIALNUMBER='" + MySqlHelper.EscapeString(serialno) + "'", con);
            if (temp.Rows.Count > 0)
            {
                return temp.Rows[0][0].ToString().Trim();
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Generate Random Password
        /// </summary>
        /// <returns></returns>
        public static string GeneratePassword()
        {
            // 70 symbols (52 letters, 10 digits, 8 marks). Each of the 8 characters takes a fresh
            // 4-byte value from the cryptographic generator modulo 70, e.g. 141 % 70 = 1 picks
            // 'B'.
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            string strPass = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789!@#$%^&*";

            using (RNGCryptoServiceProvider random = new RNGCryptoServiceProvider())
            {
                byte[] randomBytes = new byte[4];
                for (int i = 0; i <= 7; i++)
                {
                    random.GetBytes(randomBytes);
                    uint randomValue = BitConverter.ToUInt32(randomBytes, 0);
                    builder.Append(strPass[(int)(randomValue % (uint)strPass.Length)]);
                }
            }

            return builder.ToString();
        }

        /// <summary>
        /// Send Email
        /// </summary>
        /// <param name="FromEmailAddress"></param>
        /// <param name="FromEmailPassword"></param>
        /// <param name="ToEmailAddress"></param>
        /// <param name="Subject"></param>
        /// <param name="body"></param>
        /// <param name="host"></param>
        /// <param name="port"></param>
        /// <returns></returns>
        public static bool SendEmail(string FromEmailAddress, string FromEmailPassword, string ToEmailAddress, string Subject, string body, string host, int port)
        {
            try
            {
                // The MailMessage constructor is inside the try, so a malformed address returns
                // false just as a failed Send does; the body is sent as HTML.
                MailMessage mm = new MailMessage(FromEmailAddress, ToEmailAddress, Subject, body);
                mm.IsBodyHtml = true;

                NetworkCredential nc = new NetworkCredential(FromEmailAddress, FromEmailPassword);

                //host -> outlook -> smtp.live.com; gmail -> smtp.gmail.com
                SmtpClient mailClient = new SmtpClient
                {
                    Host = host,
                    UseDefaultCredentials = false,
                    EnableSsl = false,
                    Credentials = nc,
                    Port = port
                };

                mailClient.Send(mm);
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Check Terminal Belong To AL-GVR10
        /// </summary>
        /// <param name="serialno"></param>
        /// <param name="con"></param>
        /// <returns></returns>
        public static bool IsAlgvr10Terminal(string serialno, MySqlConnection con)
        {
            // True only when the model text equals "AL-GVR10" exactly, case included.
            return clsCommon.SQLGetSingleRecord("SELECT TERMINALMODEL FROM terminal WHERE SERIALNUMBER = '" + MySqlHelper.EscapeString(serialno) + "'", con) == "AL-GVR10";
        }

        /// <summary>
        /// Called with Session["LAN"] as object; null means no language chosen and gives ltr.
        /// </summary>
        public static string GetControlDIR(object sLanguage)
        {

            if (sLanguage == null)
            {
                return clsConst.ControlDirection_LTR;
            }
            else
            {
                return GetControlDIR(sLanguage.ToString());
            }
        }

        public static string GetControlAlign_Left(object sLanguage)
        {

            if (sLanguage == null)
            {
                return clsConst.ControlAlign_Left;
            }
            else
            {
                return GetControlAlign_Left(sLanguage.ToString());
            }
        }

        /// <summary>
        /// Exact ordinal comparison, so "arabic" or " Arabic" gives ltr.
        /// </summary>
        public static string GetControlDIR(string sLanguage)
        {

            if(sLanguage == clsConst.LanguageCode_Arabic)
            {
                return clsConst.ControlDirection_RTL;
            }
            else
            {
                return clsConst.ControlDirection_LTR;
            }
        }

        public static string GetControlAlign_Left(string sLanguage)
        {

            // For Arabic the logical left edge is the physical right, so "right" is returned;
            // GetControlAlign_Right mirrors this.
            if (sLanguage == clsConst.LanguageCode_Arabic)
            {
                return clsConst.ControlAlign_Right;
            }
            else
            {
                return clsConst.ControlAlign_Left;
            }
        }

        public static string GetControlAlign_Right(string sLanguage)
        {

            if (sLanguage == clsConst.LanguageCode_Arabic)
            {
                return clsConst.ControlAlign_Left;
            }
            else
            {
                return clsConst.ControlAlign_Right;
            }
        }

        public static string GetControlAlign_Right(object sLanguage)
        {

            // Null gives right, the left-to-right default.
            if (sLanguage == null)
            {
                return clsConst.ControlAlign_Right;
            }
            else
            {
                return GetControlAlign_Right(sLanguage.ToString());
            }
        }

        /// <summary>
        /// Returns a fixed right-to-left image for Arabic, and the caller's default image
        /// otherwise, null included.
        /// </summary>
        public static string GetGridViewEditDeleteDirection(string sDefaultImage, object sLanguage)
        {
            if (sLanguage == null)
            {
                return sDefaultImage;
            }
            else
            {
                if (sLanguage.ToString() == clsConst.LanguageCode_Arabic)
                {
                    return "images/logdel-r.gif";
                }
                else
                {
                    return sDefaultImage;
                }
            }
        }
    }
}

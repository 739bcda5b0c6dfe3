using System;
using System.Linq;
using System.Web;
using MySql.Data.MySqlClient;
using System.Data;
using System.Security.Cryptography;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Fenlenix
{
    /// <summary>
    /// Static helpers shared by the pages; every method swallows its own exceptions and returns a
    /// fixed fallback instead of throwing.
    /// </summary>
    public class clsCommon
    {
        /// <summary>
        /// To Get ProjectVersion 
        /// </summary>
        public static string GetProjectVersion()
        {
            // Any reflection failure yields an empty string, so callers can display the result
            // without a null check.
            try
            {
                string sVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
                sVersion = "Version " + sVersion;
                return sVersion;
            }
            catch { return ""; }
            
        }

        /// <summary>
        ///  To Convert Date One Format to Another Format
        /// </summary>
        /// <param name="str">str</param>
        /// <param name="sLanguage">sLanguage</param>
        public static string ToDate(string str, object sLanguage) 
        {
            try
            {
                // Input is always parsed as en-US, so "03/04/2024" means March 4 whatever the
                // thread culture is; a null or unparseable string returns "0000-00-00".
                DateTime sDate = Convert.ToDateTime(str.Trim(), new CultureInfo("en-US", true));

                // For Thai the parts are joined without zero padding, so March 4 2024 gives
                // "2024-3-4" rather than "2024-03-04"; the Gregorian calendar keeps the year from
                // shifting to the Buddhist era.
                if (sLanguage!=null && sLanguage.ToString()=="th-TH")
                {
                    GregorianCalendar gc = new GregorianCalendar();

                    return gc.GetYear(sDate) + "-" + gc.GetMonth(sDate) + "-" + gc.GetDayOfMonth(sDate);
                }

                // The invariant culture keeps the year Gregorian whatever the thread culture is.
                return sDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            }
            catch { return "0000-00-00"; }
        }

        /// <summary>
        ///  To Convert string to DateTime
        /// </summary>
        /// <param name="str">str</param>
        public static DateTime ToDateTime(string str) 
        {
            try
            {
                // This parse uses the current thread culture, so the same text can map to
                // different dates after GetCulture has run; failure yields DateTime.MinValue.
                return Convert.ToDateTime(str.Trim());
            }
            catch { return DateTime.MinValue; }
        }

        /// <summary>
        ///  To Convert Date to Another Date with Format 
        /// </summary>
        /// <param name="str">str</param>
        /// <param name="format">format</param>
        /// <param name="sLanguage">sLanguage</param>
        public static string ToDateFormat(string str, string format, object sLanguage)
        {
            try
            {
                // An empty string returns empty rather than the "0000-00-00" fallback; a null
                // string throws here and ends in that fallback.
                if (str.Equals("")) { return ""; }
                return Convert.ToDateTime(str.Trim(), new CultureInfo("en-US", true)).ToString(format, new CultureInfo("en-US", true));
            }
            catch { return "0000-00-00"; }
        }

        /// <summary>
        ///  To Get Frist Day of Month with Format(yyyy-MM-dd)
        /// </summary>
        /// <param name="month">month</param>
        /// <param name="year">year</param>
        public static string GetFirstDayOfMonth(int month, int year)
        {
            try
            {
                // A month outside 1-12 or a year outside 1-9999 throws and returns "0000-00-00".
                DateTime sDate = new DateTime(year, month, 1);
                return sDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            }
            catch { return "0000-00-00"; }
        }

        /// <summary>
        ///  To Get Last Day of Month with Format(yyyy-MM-dd)
        /// </summary>
        /// <param name="month">month</param>
        /// <param name="year">year</param>
        public static string GetLastDayOfMonth(int month, int year)
        {
            try
            {
                DateTime dt = new DateTime(year, month, 1);
                // Stepping to the next month's first day and back one day handles month length and
                // leap years, e.g. February 2024 gives 2024-02-29.
                DateTime next = dt.AddMonths(1);
                next = next.AddDays(-1);
                return next.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            }
            catch { return "0000-00-00"; }
        }

        /// <summary>
        ///  To Get Current Date  with Format(yyyy-MM-dd)
        /// </summary>
        public static string GetCurrentDate()
        {
            try
            {
                // The time part is dropped, so the result is local midnight of today.
                DateTime sDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                return sDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            }
            catch { return "0000-00-00"; }
        }

        /// <summary>
        ///  To Get Current DateTime with Format(yyyy-MM-dd HH:mm:ss)
        /// </summary>
        public static string GetCurrentDateTime()
        {
            try
            {
                DateTime sDate = DateTime.Now;
                return sDate.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            }
            catch { return "0000-00-00 00:00:00"; }
        }

        /// <summary>
        ///  To convert string to Integer value
        /// </summary>
        /// <param name="str">str</param>
        public static int ToInt(string str)
        {
            try
            {
                int iStr = 0;
                // TryParse leaves 0 on failure, so "abc", null and out-of-range text all return 0,
                // indistinguishable from a real zero.
                int.TryParse(str, out iStr);
                return iStr;
            }
            catch { return 0; }
        }

        /// <summary>
        ///  To convert string to Long Integer
        /// </summary>
        /// <param name="str">str</param>
        public static long ToLong(string str)
        {
            try
            {
                long iStr = 0;
                // Same rule as ToInt: any unparseable or overflowing input returns 0.
                long.TryParse(str, out iStr);
                return iStr;
            }
            catch { return 0; }
        }

        /// <summary>
        /// To convert string to Double
        /// </summary>
        /// <param name="str">str</param>
        public static double ToDouble(string str)
        {
            try
            {
                double dStr = 0;
                // Parsing follows the current thread culture, so "1,5" reads differently under
                // es-ES than under en-US.
                double.TryParse(str, out dStr);
                return dStr;
            }
            catch { return 0; }
        }

        /// <summary>
        /// To convert select query result set to datatable
        /// </summary>
        /// <param name="str">str</param>
        /// <param name="con">con</param>
        public static DataTable SQLDataTable(string str, MySqlConnection con) 
        {
            DataTable dt = new DataTable();
            try
            { 
                // The connection is closed first so Open does not fail when a caller left it open.
                if (con != null) { con.Close(); }

                // A null connection throws here and ends with an empty table.
                con.Open();
                MySqlDataAdapter da = new MySqlDataAdapter(str, con);
                da.Fill(dt);
                con.Close();
            }
            catch
            {
                // Any failure returns an empty or partially filled table, so callers cannot tell
                // an error from no rows.
                if (con != null) { con.Close(); }
            }
            return dt;
        }

        /// <summary>
        /// To Execute Insert/Update/Delete Queries on Different Conditions
        /// </summary>
        /// <param name="str">str</param>
        /// <param name="con">con</param>
        public static bool SQLUpdateCommand(string str, MySqlConnection con) 
        {
            // A null connection passes this check but throws at Open, which the catch turns into
            // false.
            if (con != null) { con.Close(); }
            bool isSuccess = false;
            try
            {
                
                con.Open();
                MySqlCommand cmd = new MySqlCommand(str, con);
                // A statement run without error counts as success even if it changed no rows.
                cmd.ExecuteReader();
                isSuccess = true;
                con.Close();
            }
            catch
            {
                isSuccess = false;
                if (con != null) { con.Close(); }
            }
            return isSuccess;
        }

        /// <summary>
        /// To Get Single Record based on condition
        /// </summary>
        /// <param name="query">query</param>
        /// <param name="con">con</param>
        public static string SQLGetSingleRecord(string query, MySqlConnection con) 
        {
            try
            {
                // A failed query and an empty result both come back as an empty string.
                using (DataTable dt = SQLDataTable(query, con))
                {
                    if (dt.Rows.Count > 0)
                    {
                        // Only the first column of the first row is read; a database NULL becomes
                        // an empty string.
                        return dt.Rows[0][0].ToString().Trim();
                    }
                    else
                    {
                        return "";
                    }
                }
            }
            catch { return ""; }
        }

        /// <summary>
        ///  To get culture info 
        /// </summary>
        /// <param name="languageCode">languageCode</param>
        public static CultureInfo GetCulture(string languageCode)
        {
            // The thread culture is reset to en-US first, so any unknown language code also falls
            // back to en-US.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US", true);
            CultureInfo ci = System.Threading.Thread.CurrentThread.CurrentCulture;

            // A null language code throws here, since nothing catches it.
            if (!languageCode.Equals("English-US"))
            {
                if (languageCode.Equals("English-UK"))
                {
                    System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-GB", true);
                    ci = System.Threading.Thread.CurrentThread.CurrentCulture;
                }
                else if (languageCode.Equals("English-AUS"))
                {
                    System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-AU", true);
                    ci = System.Threading.Thread.CurrentThread.CurrentCulture;
                }
                else if (languageCode.Equals("Spanish"))
                {
                    System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("es-ES", true);
                    ci = System.Threading.Thread.CurrentThread.CurrentCulture;
                }
                else if (languageCode.Equals("Thai"))
                {
                    // th-TH on the thread changes how later culture-sensitive parsing and
                    // formatting treat the year.
                    System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("th-TH", true);
                    ci = System.Threading.Thread.CurrentThread.CurrentCulture;
                }
            }
            return ci;
        }

        /// <summary>
        /// To Get resource manager to get value from messages
        /// </summary>
        public static System.Resources.ResourceManager GetResourceMgr()
        {
            // The returned manager reads the Resources.Strings resources from the
            // App_GlobalResources assembly.
            return new System.Resources.ResourceManager("Resources.Strings", System.Reflection.Assembly.Load("App_GlobalResources"));
        }

        /// <summary>
        /// To Convert .Net Date Time format to MySQL Date Time Format
        /// </summary>
        /// <param name="format">format</param>
        public static string GetSQLDateTimeFormat(string format)
        {
            
            try
            {
                string sFormat = "";
                // The format must contain a space; otherwise the index 1 read below throws and the
                // "%Y-%m-%d" fallback is returned.
                string[] sArrDateTime = format.Split(' ');
                // A first token that is a whole date pattern, such as "yyyy-MM-dd", hits the
                // default case, which maps each of its parts.
                switch (sArrDateTime[0])
                {
                    case "yyyy":
                        sFormat += "%Y";
                        break;
                    case "yy":
                        sFormat += "%y";
                        break;
                    case "MM":
                        sFormat += "%m";
                        break;
                    default:
                        sFormat += sArrDateTime[0].Replace("yyyy", "%Y").Replace("yy", "%y").Replace("MM", "%m").Replace("dd", "%d");
                        break;
                }

                switch (sArrDateTime[1])
                {
                    case "HH:mm:ss":
                        sFormat += " %H:%i:%s";
                        break;
                    case "hh:mm:ss":
                        sFormat += " %h:%i:%s %p";
                        break;
                    default:
                        break;
                }
                return sFormat;
            }
            catch { return "%Y-%m-%d"; }
        }
        #region Validation
        
        /// <summary>
        ///   IsValidEmail
        /// </summary>
        /// <param name="str">str</param>
        public static bool IsValidEmail(string str)
        {
            // Whitespace is trimmed before matching; a null string throws out of this method.
            if (Regex.IsMatch(str.Trim(), @"^(([^<>()[\]\\.,;:\s@\""]+"
            + @"(\.[^<>()[\]\\.,;:\s@\""]+)*)|(\"".+\""))@"
            + @"((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}"
            + @"\.[0-9]{1,3}\])|(([a-zA-Z\-0-9]+\.)+"
            + @"[a-zA-Z]{2,}))$"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// IsNumber
        /// </summary>
        /// <param name="str">str</param>
        public static bool IsNumber(string str)
        {
            // Only ASCII digits count, so signs, decimals and empty input are rejected.
            Regex objNumberPattern = new Regex("^[0-9]+$");
            return objNumberPattern.IsMatch(str.Trim());
        }

        /// <summary>
        ///  is Valid Date
        /// </summary>
        /// <param name="str">str</param>
        public static bool IsValidDate(string str)
        {
            try 
            {
                // The parse follows the current thread culture, like ToDateTime.
                Convert.ToDateTime(str.Trim());
                return true;
            }
            catch { return false; }
        }

        /// <summary>
        ///  Gives back the text it is given: it decodes nothing (realsystemlog.aspx)
        /// </summary>
        /// <param name="str">str</param>
        public static string EncryptString(string str)
        {
            return str;
        }
        #endregion

        /// <summary>
        /// Names of the session and view-state entries the pages share: the staff id login
        /// stores, the language setting it copies from systemsetup, and the direction and
        /// alignment entries the markup reads.
        /// </summary>
        public static class Constants
        {
            public const string StaffID = "StaffID";
            public const string LangKey = "Culture";
            public const string Segment = "Segment";
            public const string CtrlDir = "ControlDIR";
            public const string CtrlAlignLeft = "ControlAlign_Left";
            public const string CtrlAlignRight = "ControlAlign_Right";
        }
    }
}

/*
 * Maps the sort expression of each data grid to the column position used for sorting, and builds
 * the list of time-zone choices for a drop-down. Each GetColumnIndex method holds a fixed table of
 * name and position pairs and hands it to GetIndexByName. GetIndexByName scans the table in order
 * and returns the first matching position, or -1. GetTimeZoneDataTable fills a two-column table
 * row by row through setTimeZone, so rows appear in the order they are added. Nothing is kept
 * between calls; every call builds its tables afresh.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Data;

namespace Fenlenix
{
    public class clsGridIndex
    {
        /////////////////// Employee //////////////////
        public static int GetColumnIndexEMP(String sortExpression)
        {
            // Positions count the edit column (0) and the tick column (1). When adding a column, give
            // it a name that no earlier row uses, because a duplicate name is never reached.
            string[,] MyArray = {
                                    {"EMP_User" ,"2"},
                                    {"EMP_SerialNo" ,"3"},
                                    {"EMP_EmplntFile" ,"4"},
                                    {"EMP_Name" ,"5"},
                                    {"EMP_FlagFile" ,"6"},
                                    {"EMP_StatFile" ,"7"},
                                    {"EMP_Flag" ,"8"},
                                    {"EMP_ResetAll" ,"9"},
                                    {"EMP_InDate" ,"11"}
                                };
            // Matching is exact and case-sensitive, so "emp_name" gives -1 rather than 5. No name
            // here maps to position 10, so it is never returned.
            return GetIndexByName(MyArray, sortExpression);
        }

        /////////////////// Transfer //////////////////
        public static int GetColumnIndexTrans(String sortExpression)
        {
            // Positions start at 0 here, with no edit or tick column counted ahead of the data,
            // unlike the other tables.
            string[,] MyArray = {
                                    {"empno" ,"0"},
                                    {"inout" ,"1"},
                                    {"empname" ,"2"},
                                    {"day" ,"3"},
                                    {"time" ,"4"},
                                    {"doorno" ,"5"},
                                    {"date" ,"6"}
                                };
            return GetIndexByName(MyArray, sortExpression);
        }

        /////////////////// Terminal Information //////////////////
        public static int GetColumnIndexTerminal(String sortExpression)
        {
            string[,] MyArray = {
                                    {"SerialNo" ,"2"},
                                    {"DeviceName" ,"3"},
                                    {"Status" ,"4"},
                                    {"Alias" ,"5"},
                                    {"TransferTime" ,"6"},
                                    {"DeviceType" ,"7"},
                                    {"Sensor" ,"8"},
                                    {"IP" ,"9"},
                                    {"XPos" ,"10"},
                                    {"YPos" ,"11"},
                                    {"TimeZone" ,"12"},
                                    {"CommType" ,"13"},
                                    {"DownloadAllUserInfo" ,"14"},
                                    {"VerifyType" ,"15"}
                                };
            return GetIndexByName(MyArray, sortExpression);
        }

        /////////////////// System Log //////////////////
        public static int GetColumnIndexSysLog(String sortExpression)
        {
            // No name maps to position 5, so it is never returned for this grid.
            string[,] MyArray = {
                                    {"SLID" ,"2"},
                                    {"SLTransactionPerform" ,"3"},
                                    {"siActivityTemplate" ,"4"},
                                    {"SLLogin" ,"6"},
                                    {"SLRemark" ,"7"},
                                    {"SLIP" ,"8"},
                                    {"SLApplyTo" ,"9"},
                                    {"SLApplyToTemplate" ,"10"},
                                    {"SLActivityTime" ,"11"},
                                    {"SLDateTime" ,"12"}
                                };
            return GetIndexByName(MyArray, sortExpression);
        }

        /////////////////// Admin //////////////////
        public static int GetColumnIndexAdmin(String sortExpression)
        {
            // createddate and created_date are different keys, mapping to 3 and 8, so a caller
            // must send the exact spelling of the column it sorts.
            string[,] MyArray = {
                                    {"field_id" ,"2"},
                                    {"createddate" ,"3"},
                                    {"login" ,"4"},
                                    {"adminname" ,"5"},
                                    {"password" ,"6"},
                                    {"email" ,"7"},
                                    {"created_date" ,"8"},
                                    {"lastLogin_date" ,"9"},
                                    {"status" ,"10"},
                                    {"userlogin" ,"11"}
                                };
            return GetIndexByName(MyArray, sortExpression);
        }

        /////////////////// Terminal Queue //////////////////
        public static int GetColumnIndexTerminalQueue(String sortExpression)
        {
            // Positions begin at 1 and skip 3, so only the listed values can come back.
            string[,] MyArray = {
                                    {"TerminalCommandDescription" ,"1"},
                                    {"TerminalSerialNo" ,"2"},
                                    {"CreatedDateTime" ,"4"},
                                    {"ExecutedDateTime" ,"5"},
                                    {"SentStatus" ,"6"},
                                    {"ErrMsg" ,"7"},
                                    {"Status" ,"8"}
                                };
            return GetIndexByName(MyArray, sortExpression);
        }

        /// <summary>
        /// Walks the rows from first to last, comparing column 0 with sortExpression through
        /// string.Equals, which is ordinal and case-sensitive. A null or empty sortExpression
        /// matches no listed name and falls through to -1. Column 1 of the matching row is
        /// converted with clsCommon.ToInt. Example: for the Transfer table and "day", rows 0 to 2
        /// fail, row 3 matches and 3 is returned.
        /// </summary>
        public static int GetIndexByName(string[,] array, string sortExpression)
        {
            int index = -1;
            // GetLength(0) is the number of name and position pairs, so i visits each row once.
            for (int i = 0; i <= array.GetLength(0) - 1; i++)
            {
                if (array[i, 0].Equals(sortExpression))
                {
                    index = clsCommon.ToInt(array[i, 1]);
                    return index; // found column index
                }
            }
            // Callers must treat -1 as "no such column", because no listed position is negative.
            return index; // return -1 meaning not found
        }

        /////////////////// TIMEZONE //////////////////
        public static DataTable GetTimeZoneDataTable()
        {
            // Data Binding TimeZone
            DataTable timezoneDT = new DataTable();
            timezoneDT.Columns.Clear();
            // Column order matters: setTimeZone returns the text first and the value second, and
            // Rows.Add fills columns by position.
            timezoneDT.Columns.Add("DisplayTimeZone");
            timezoneDT.Columns.Add("TimeZoneValue");

            // Whole-hour offsets from +12 down to +4. For i = 5 the row is ("UTC +5:00", "+5").
            // Values are strings with an explicit plus sign.
            for (int i = 12; i >= 4; i--)
            {
                timezoneDT.Rows.Add(setTimeZone("UTC +" + i + ":00", "+" + i));
            }

            // A :30 offset is stored as .5 and a :45 offset as .75, so the value column holds
            // hours as a decimal fraction.
            timezoneDT.Rows.Add(setTimeZone("UTC +3:30 (Teheran)", "+3.5"));
            timezoneDT.Rows.Add(setTimeZone("UTC +4:30 (Kabul)", "+4.5"));
            timezoneDT.Rows.Add(setTimeZone("UTC +9:30 (Darwin)", "+9.5"));

            // ii runs -3, -2, -1. The minus sign comes from the integer itself, so none is
            // prepended, giving ("UTC -2:00", "-2").
            for (int ii = -3; ii < 0; ii++)
            {
                timezoneDT.Rows.Add(setTimeZone("UTC " + ii + ":00", ii + ""));
            }

            timezoneDT.Rows.Add(setTimeZone("UTC -3:30 (Newfoundland)", "-3.5"));

            // Rows keep the order they are added in, so +1 to +3 follow the negative rows rather
            // than sitting next to +4.
            for (int i = 1; i <= 3; i++)
            {
                timezoneDT.Rows.Add(setTimeZone("UTC +" + i + ":00", "+" + i));
            }

            timezoneDT.Rows.Add(setTimeZone("UTC -4:30 (Venezuela)", "-4.5"));
            timezoneDT.Rows.Add(setTimeZone("UTC +5:30 (Bombay)", "+5.5"));
            timezoneDT.Rows.Add(setTimeZone("UTC -6:30 (Rangoon)", "-6.5"));
            timezoneDT.Rows.Add(setTimeZone("UTC -9:30 (Marquesas)", "-9.5"));
            timezoneDT.Rows.Add(setTimeZone("UTC -11:30 (Norfolk)", "-11.5"));
            timezoneDT.Rows.Add(setTimeZone("UTC -12:45 (Chatham)", "-12.75"));
            timezoneDT.Rows.Add(setTimeZone("UTC +5:45 (Kathmandu)", "+5.75"));
            timezoneDT.Rows.Add(setTimeZone("UTC +6:30 (Cocos)", "+6.5"));
            timezoneDT.Rows.Add(setTimeZone("UTC +8:45 (Eucla)", "+8.75"));
            timezoneDT.Rows.Add(setTimeZone("UTC +10:30 (Lord Howe)", "+10.5"));
            timezoneDT.Rows.Add(setTimeZone("UTC +11:30 (Norfolk)", "+11.5"));
            timezoneDT.Rows.Add(setTimeZone("UTC -2:30 (Newfoundland DST)", "-2.5"));

            // i runs from 10 to 13, giving four rows labelled Tongatapu, from ("UTC +10:45
            // (Tongatapu)", "+10.75") to ("UTC +13:45 (Tongatapu)", "+13.75").
            for (int i = 10; i <= 13; i++)
            {
                timezoneDT.Rows.Add(setTimeZone("UTC +" + i + ":45 (Tongatapu)", "+" + i + ".75"));
            }

            // The table is returned unsorted, so any other order must be applied by the caller.
            return timezoneDT;
        }

        /// <summary>
        /// Packs one display text and its value into a two-element array in the column order set
        /// above. Rows.Add accepts it as the array of field values for one row.
        /// </summary>
        protected static string[] setTimeZone(string text, string value)
        {
            return new string[] { text, value };
        }
    }

}

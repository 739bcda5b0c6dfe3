/*
 * Drives the three real-time monitor pages through a signed-in browser and checks their tables row
 * by row. RealTime.Rows flattens the monitor panel into strings, with cells joined by '|', and the
 * tests compare those strings with the seeded data, using Day to build the expected date text.
 * Choose posts the serial or employee drop-down back to narrow a page. Posting back the interval
 * timer redraws the panel, so a test can see a change made elsewhere. Command queues a device
 * command from terminal.aspx in a fresh session, so the monitor browser's own page state is left
 * as it was.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using Xunit;

namespace Fenlenix.Tests
{
    /// <summary>The real-time monitors: the rows of Panel1 (cells joined with '|', the header row first), the timer and the serial list.</summary>
    static class RealTime
    {
        /// <summary>
        /// Event target of the page's interval timer; posting it back makes the panel redraw
        /// without waiting for the timer to fire.
        /// </summary>
        public const string Timer = "ctl00$ContentPlaceHolder1$IntervalTimer";

        /// <summary>
        /// Cuts the page from the Panel1 id up to the first '&amp;copy;' after it and splits that
        /// on '&lt;tr' or 'width:1080px'. Each piece becomes one row: the text of every td or
        /// center element, with tags stripped, HTML-decoded and trimmed, joined with '|'. For
        /// example '&lt;tr&gt;&lt;td&gt;1&lt;/td&gt;&lt;td&gt;A &amp;amp; B&lt;/td&gt;' becomes
        /// '1|A &amp; B'. A piece with no cell match joins to an empty string and is dropped, so a
        /// table holding only its header yields one row. If either marker is missing, Substring
        /// receives -1 and throws, which fails the test.
        /// </summary>
        public static List<string> Rows(Browser b)
        {
            string panel = b.Html.Substring(b.Html.IndexOf("ctl00_ContentPlaceHolder1_Panel1"));
            panel = panel.Substring(0, panel.IndexOf("&copy;"));
            return Regex.Split(panel, "<tr|width:1080px").Select(r => string.Join("|", Regex.Matches(r, "<td[^>]*>(.*?)</td>|<center>(.*?)</center>", RegexOptions.Singleline)
                .Cast<Match>().Select(c => HttpUtility.HtmlDecode(Regex.Replace(c.Value, "<[^>]+>", "")).Trim()))).Where(r => r != "").ToList();
        }

        /// <summary>
        /// Posts the cboSerialNo drop-down back with the given value. Callers use the returned
        /// browser, but they also read b directly afterwards. An empty value removes the filter
        /// again.
        /// </summary>
        public static Browser Choose(Browser b, string value)
        {
            return b.PostBack("cboSerialNo", "", "cboSerialNo", value);
        }

        /// <summary>
        /// Date text of the day d days after Grid.First, in the yyyy-MM-dd form the Date/Time cells
        /// use; a negative d gives an earlier day, so Day(-3) is three days before Grid.First.
        /// </summary>
        public static string Day(int d)
        {
            return Grid.First.AddDays(d).ToString("yyyy-MM-dd");
        }

        /// <summary>Presses a device command on terminal.aspx for one terminal.</summary>
        public static void Command(string button, string serial)
        {
            // A new signed-in session searches terminal.aspx for this serial, so the tick box that
            // TerminalTests.Box finds belongs to that terminal's row.
            Browser t = Browser.SignIn().Get("terminal.aspx").Post("TER_BtnSearch", "TextBox1", serial);
            t.Post(button, TerminalTests.Box(t, serial), "on");
            // The page answers the button with an alert; the assertion stops the test here if none
            // comes.
            Assert.NotEmpty(t.Alerts());
        }
    }

    /// <summary>realtransaction.aspx: the newest punches.</summary>
    public class RealTransactionTests
    {
        [Fact]
        public void VisitorsWithoutSignInAreSentToSignIn()
        {
            // Each monitor page sends an anonymous browser to login.aspx instead of showing its
            // panel.
            foreach (string page in new[] { "realtransaction.aspx", "realemployee.aspx", "realcommand.aspx" })
                Assert.EndsWith("/login.aspx", new Browser().Get(page).Url.AbsolutePath);
        }

        [Fact]
        public void ShowsTheNewestPunchesUpToTheRowLimitAndTheTimerRedrawsThem()
        {
            Browser b = Browser.SignIn().Get("realtransaction.aspx");
            // The timer's client settings are serialized into the page with a two-second interval.
            Assert.Contains("\"interval\":2000", b.Html);
            List<string> rows = RealTime.Rows(b);
            Assert.Equal("No.|Staff Code|Card No.|Staff Name|Department|In/Out|Date/Time", rows[0]);
            // Six rows: the header plus five punches, the seeded real-time row limit
            // (txtRealTimeRow is 5 in SettingsTests.Seed).
            Assert.Equal(6, rows.Count);
            // The newest punch still shows even though its card, name, department and In/Out cells
            // are empty.
            Assert.Equal("1|E9999|||||" + RealTime.Day(4) + " 12:00:00", rows[1]);
            Assert.Equal("2|E1003|0001003|Chen Wei|IT|OUT|" + RealTime.Day(3) + " 17:03:00", rows[2]);
            // Rows are numbered newest first, so row 5 is the morning IN of the same day as the
            // OUT in row 2.
            Assert.Equal("5|E1003|0001003|Chen Wei|IT|IN|" + RealTime.Day(3) + " 08:03:00", rows[5]);

            // With no new punch, the timer postback must redraw exactly the same rows.
            Assert.Equal(rows, RealTime.Rows(b.PostBack(RealTime.Timer)));
        }

        [Fact]
        public void SerialListNarrowsToOneTerminalAndClearLogEmptiesIt()
        {
            Browser b = Browser.SignIn().Get("realtransaction.aspx");
            // GV1003 has three punches, fewer than the limit, so all of them follow the header,
            // newest first.
            Assert.Equal(new[] { "1|E9999|||||" + RealTime.Day(4) + " 12:00:00", "2|E2001|0002001|Dina Rahman|Sales|IN|" + RealTime.Day(0) + " 09:00:00",
                                 "3|E2001|0002001|Dina Rahman|Sales|IN|" + RealTime.Day(-3) + " 09:00:00" }, RealTime.Rows(RealTime.Choose(b, "GV1003")).Skip(1));

            // The return value is ignored; the next line reads b, which now shows AC1006.
            RealTime.Choose(b, "AC1006");
            Assert.Equal("1|E1002|0001002|Bala Kumar|Operations|IN|" + Grid.First.AddMonths(-1).ToString("yyyy-MM-dd") + " 08:00:00", RealTime.Rows(b)[1]);
            // Clear Log is queued for AC1006 from a separate session; the next timer redraw for
            // that terminal leaves only the header row.
            RealTime.Command("cmdClearLog", "AC1006");
            Assert.Single(RealTime.Rows(b.PostBack(RealTime.Timer)));

            // An empty choice removes the filter, and the six rows of the unfiltered list come
            // back.
            Assert.Equal(6, RealTime.Rows(RealTime.Choose(b, "")).Count);
        }
    }

    /// <summary>realemployee.aspx: the latest status of each employee of the company.</summary>
    public class RealEmployeeTests
    {
        [Fact]
        public void ShowsTheLatestStatusOfEachEmployeeOfTheCompany()
        {
            Browser b = Browser.SignIn().Get("realemployee.aspx");
            Assert.Contains("\"interval\":2000", b.Html);
            // Header plus one row per employee at that employee's latest punch; the EPIC No column
            // shows only asterisks.
            var expected = new[] { "Serial No|Employee ID|Name|Department|Designation|EPIC No|Supervisor|Sign In/Out|Date/Time",
                "1|E1001|Alice Tan|Finance|Clerk|**********|Dina Rahman|OUT|" + RealTime.Day(3) + " 17:01:00",
                "2|E1002|Bala Kumar|Operations|Technician|**********|Dina Rahman|OUT|" + RealTime.Day(3) + " 17:02:00",
                "3|E1003|Chen Wei|IT|Engineer|**********|Bala Kumar|OUT|" + RealTime.Day(3) + " 17:03:00" };
            Assert.Equal(expected, RealTime.Rows(b));
            Assert.Equal(expected, RealTime.Rows(b.PostBack(RealTime.Timer)));

            // Settings that name no company: the grid shows, with no employee.
            MySql.Data.MySqlClient.MySqlHelper.ExecuteNonQuery(FenlenixTests.Conn, "DELETE FROM systemsetup WHERE setup_name = 'GroupName'");
            // Sign-in reads the company name, so this session keeps the missing setting even after
            // the row is put back. The finally block restores the row straight away, so the
            // database is reseeded even when sign-in throws.
            try { b = Browser.SignIn(); }
            finally { MySql.Data.MySqlClient.MySqlHelper.ExecuteNonQuery(FenlenixTests.Conn, "INSERT INTO systemsetup (setup_name, setup_value) VALUES ('GroupName', 'Head Office')"); }
            // With no company the page still opens instead of redirecting, and its grid holds only
            // the header.
            Assert.EndsWith("/realemployee.aspx", b.Get("realemployee.aspx").Url.AbsolutePath);
            Assert.Equal(expected.Take(1), RealTime.Rows(b));
        }

        [Fact]
        public void ListNarrowsToOneEmployeeOfTheCompany()
        {
            Browser b = Browser.SignIn().Get("realemployee.aspx");
            // E1002 narrows the list to that employee's single latest row.
            Assert.Equal(new[] { "1|E1002|Bala Kumar|Operations|Technician|**********|Dina Rahman|OUT|" + RealTime.Day(3) + " 17:02:00" },
                RealTime.Rows(RealTime.Choose(b, "E1002")).Skip(1));
            // E2001 gives no row in this company's list, so only the header is left.
            Assert.Single(RealTime.Rows(RealTime.Choose(b, "E2001")));
        }
    }

    /// <summary>realcommand.aspx: the newest commands of the queue.</summary>
    public class RealCommandTests
    {
        [Fact]
        public void ShowsTheNewestCommandsAndTheTimerBringsACommandQueuedOnTheTerminalPage()
        {
            Browser b = Browser.SignIn().Get("realcommand.aspx");
            Assert.Contains("\"interval\":2000", b.Html);
            List<string> rows = RealTime.Rows(b);
            Assert.Equal("No.|Command|Description|Parameter|Completed|Queued|Executed|Terminal|Serial No", rows[0]);
            // Header plus five commands, the real-time row limit.
            Assert.Equal(6, rows.Count);

            // The reboot is queued through terminal.aspx in another session; only the timer
            // postback lets this page show it.
            RealTime.Command("cmdReboot", "AC1006");
            // The new command is the newest row: Completed is No, it was queued at some time
            // today, it has no executed time, and then come the terminal alias and serial. Each
            // '|' is escaped because it means alternation in a regex.
            Assert.Matches("^1\\|REBOOT\\|Reboot\\|\\|No\\|" + DateTime.Now.ToString("yyyy-MM-dd") + " [0-9:]{8}\\|\\|Canteen\\|AC1006$", RealTime.Rows(b.PostBack(RealTime.Timer))[1]);
        }

        [Fact]
        public void SerialListNarrowsToOneTerminalAndShortTextsShowAsTheyAre()
        {
            // For GV1003 the stored descriptions appear decoded, with the parameter in its own
            // column.
            Browser b = RealTime.Choose(Browser.SignIn().Get("realcommand.aspx"), "GV1003");
            Assert.Equal(new[] { "1|CHECK|Get Attendace Log|ALL|Yes|2026-01-08 12:00:00|2026-01-08 12:02:00|Face Gate|GV1003",
                                 "2|INFO|Get Terminal Info||Yes|2026-01-06 10:00:00|2026-01-06 10:00:20|Face Gate|GV1003",
                                 "3|REBOOT|Reboot||No|2026-01-10 09:10:00||Face Gate|GV1003" }, RealTime.Rows(b).Skip(1));

            RealTime.Choose(b, "US1010");
            // Choosing this terminal must not redirect away from the page.
            Assert.EndsWith("/realcommand.aspx", b.Url.AbsolutePath);
            // The US1010 text is not one the decoder knows, so it shows unchanged in the
            // Description column and the Parameter column stays empty.
            Assert.Contains(RealTime.Rows(b), r => r.EndsWith("|CHECK|GetAttLog ALL||No|2026-01-11 08:00:00||Reception|US1010"));
        }
    }
}

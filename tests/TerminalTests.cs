/*
 * Drives terminal.aspx and terminalqueue.aspx as a signed-in administrator, and calls the queue
 * helper methods directly against the database. Row and Box find a terminal's grid row and tick
 * box by its serial, and most tests tick terminals this way before posting a command. Queue reads
 * every page of terminalqueue.aspx for one terminal and status, which is how the tests count the
 * commands their actions queued. FenlenixTests reads the site's connection string from
 * src/web.config, marks a terminal online as a device would, and reads queue rows directly to
 * check what each helper wrote.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using MySql.Data.MySqlClient;
using Xunit;

namespace Fenlenix.Tests
{
    /// <summary>The terminal list, inline edit and delete, device commands and copying data (terminal.aspx).</summary>
    public class TerminalTests
    {
        /// <summary>
        /// Event target of the grid. Postbacks with Sort$, Edit$ and Delete$ arguments go to it,
        /// both on this page and on the queue page.
        /// </summary>
        internal const string Grid = "ctl00$ContentPlaceHolder1$GridView1";

        /// <summary>The row of the grid that shows this serial number.</summary>
        internal static string Row(Browser b, string serial)
        {
            // Splits the page on '<tr' and returns the first piece that holds the serial as the
            // whole text of an element, so 'AC1001' does not match 'AC10011'. It returns null when
            // no row shows the serial, which the tests use to show that a row is gone.
            return Regex.Split(b.Html, "<tr").FirstOrDefault(r => r.Contains(">" + serial + "<"));
        }

        /// <summary>The name of the tick box in the row of this serial number.</summary>
        internal static string Box(Browser b, string serial)
        {
            // Captures the form name ending in chkCheck. For an unlisted serial Row returns null,
            // and Regex.Match throws on null input.
            return Regex.Match(Row(b, serial), "name=\"([^\"]*chkCheck)\"").Groups[1].Value;
        }

        /// <summary>Every command of the terminal with that status, all pages of the queue page.</summary>
        internal static string Queue(string serial, string status)
        {
            Browser q = Browser.SignIn().Get("terminalqueue.aspx");
            // The search narrows the queue to the serial and status, and the text of the first
            // page starts the result.
            string all = q.Post("BtnSearch", "txtSerialNo", serial, "cboStatus", status).Text();
            while (q.Post("cmdNext").Alerts().Count == 0) all += q.Text();
            return all;
        }

        [Fact]
        public void ListPagesSearchesAndSortsWithTheArrow()
        {
            Browser b = Browser.SignIn().Get("terminal.aspx");
            Assert.Contains("Serial No Device Name Status Alias Transfer Time Device Type", b.Text());
            Assert.Contains("AC1001 Front Door Active Lobby", b.Text());
            // Five rows per page, the seeded rows-per-page setting.
            Assert.Contains("1 - 5", b.Text());
            string first = b.Text();
            b.Post("cmdNext");
            Assert.Contains("6 - ", b.Text());
            Assert.Contains("GV1003 Face Gate", b.Text());
            Assert.DoesNotContain("AC1001", b.Text());
            // US1010 is on neither of the first two pages.
            Assert.DoesNotContain("US1010", first + b.Text());

            b.Post("TER_BtnSearch", "TextBox1", "AC1002");
            Assert.NotNull(Row(b, "AC1002"));
            Assert.Null(Row(b, "AC1001"));
            // Each search posts an empty value for the box used before, so only one filter applies
            // at a time.
            b.Post("TER_BtnSearch", "TextBox1", "", "TextBox2", "Gate");
            Assert.NotNull(Row(b, "GV1003"));
            Assert.Null(Row(b, "AC1001"));
            b.Post("TER_BtnSearch", "TextBox2", "", "TextBox3", "192.168.1.206");
            Assert.NotNull(Row(b, "AC1006"));
            Assert.Null(Row(b, "AC1001"));
            b.Post("TER_BtnSearch", "TextBox3", "NoSuchAddress");
            Assert.Contains("No record matched.", b.Text());

            b.Post("TER_BtnSearch", "TextBox3", "");
            // The first sort click orders Serial No descending, putting GV1003 first with a down
            // arrow; the second click flips the order to ascending with an up arrow.
            b.PostBack(Grid, "Sort$SerialNo");
            Assert.Contains("Verify Type Edit Delete GV1003 ", b.Text());
            Assert.Matches("Sort\\$SerialNo[^<]*Serial No</a><img[^>]*IconDownArrow", b.Html);
            b.PostBack(Grid, "Sort$SerialNo");
            Assert.Matches("Sort\\$SerialNo[^<]*Serial No</a><img[^>]*IconUpArrow", b.Html);
            Assert.Contains("Verify Type Edit Delete AC1001 ", b.Text());
        }

        static string Update(Browser b)
        {
            // Reads the postback target of the Update link in the row being edited, from its
            // HTML-escaped __doPostBack call with an empty argument.
            return Regex.Match(b.Html, "__doPostBack\\(&#39;([^&]+)&#39;,&#39;&#39;\\)\">Update<").Groups[1].Value;
        }

        static string Alias(Browser b, string value)
        {
            // Name of the text input whose current value is the given text, used to find the alias
            // box of the row being edited.
            return Regex.Match(b.Html, "type=\"text\" value=\"" + value + "\" name=\"([^\"]+)\"").Groups[1].Value;
        }

        [Fact]
        public void InlineEditSavesAliasAndTimeZoneAndQueuesTheTimeSetOnlyWhenTheZoneChanges()
        {
            Browser b = Browser.SignIn().Get("terminal.aspx");
            b.Post("TER_BtnSearch", "TextBox1", "AC1004");
            // The search leaves AC1004 as row 0.
            b.PostBack(Grid, "Edit$0");
            // The edit row opens with the terminal's stored zone selected; the list also offers
            // quarter-hour and half-hour offsets.
            Assert.Contains("<option selected=\"selected\" value=\"+9\">", b.Html);
            Assert.Contains("<option value=\"-12.75\">UTC -12:45 (Chatham)</option>", b.Html);
            Assert.Contains("<option value=\"+13.75\">UTC +13:45 (Tongatapu)</option>", b.Html);
            Assert.Contains("<option value=\"+5.5\">UTC +5:30 (Bombay)</option>", b.Html);
            // Posts the new alias and zone together with the Update postback.
            b.PostBack(Update(b), "", Alias(b, "HR"), "HR Office", "ddlGMT", "+2");
            Assert.Contains("Update Successfully", b.Alerts());
            Assert.Contains("AC1004 Office Active HR Office", b.Text());
            Assert.Contains("192.168.1.204 4 1 UTC +2:00 TCP", b.Text());

            b.PostBack(Grid, "Edit$0");
            // The second edit changes only the alias; the zone stays +2.
            b.PostBack(Update(b), "", Alias(b, "HR Office"), "Human Resources");
            Assert.Contains("AC1004 Office Active Human Resources", b.Text());
            Assert.Contains("192.168.1.204 4 1 UTC +2:00 TCP", b.Text());

            string queue = Queue("AC1004", "0");
            Assert.Contains("SET_TIME SetOption TimeZone=+2", queue);
            // One SET_TIME is pending: the first edit changed the zone and queued it, and the
            // second kept the zone and queued nothing.
            Assert.Contains("Total: 1", queue);
        }

        [Fact]
        public void DeleteOneInlineThenTheTickedRowsAfterTheConfirm()
        {
            Browser b = Browser.SignIn().Get("terminal.aspx");
            // Each inline Delete link asks for confirmation in the browser, which a direct
            // postback does not run.
            Assert.Contains("onclick=\"if (!confirm(&#39;Confirm Delete&#39;)) return false;\"", b.Html);
            b.Post("TER_BtnSearch", "TextBox2", "Old Door");
            Assert.NotNull(Row(b, "DL1008"));
            // The Old Door search lists DL1008 and DL1009, and DL1008's delete argument is 0 or 1
            // depending on the row it landed in.
            b.PostBack(Grid, "Delete$" + (Row(b, "DL1008").Contains("Delete$0") ? 0 : 1));
            Assert.Contains("Deleted successfully.", b.Alerts());
            Assert.Null(Row(b, "DL1008"));
            Assert.NotNull(Row(b, "DL1009"));

            b.PostBack("cmdDelete");
            Assert.Contains("Please tick at least one terminal to delete.", b.Alerts());
            b.PostBack("cmdDelete", "", Box(b, "DL1009"), "on");
            Assert.Contains("Deleted successfully.", b.Alerts());
            // The Old Door search runs again; with both terminals deleted nothing matches.
            b.Post("TER_BtnSearch");
            Assert.Contains("No record matched.", b.Text());
        }

        [Fact]
        public void EachDeviceCommandQueuesOneCommandPerTickedTerminal()
        {
            Browser b = Browser.SignIn().Get("terminal.aspx");
            var done = new[] {
                new[] { "cmdCheck", "Check queued: the terminals will send their users, templates and logs again." },
                new[] { "cmdReload", "Reload Settings queued: the terminals will reload their settings." },
                new[] { "cmdRequest", "Request queued: the terminals will contact the server." },
                new[] { "cmdReboot", "Reboot queued: the terminals will restart." },
                new[] { "cmdGetInfo", "Get Info queued: the terminals will send their information." },
                new[] { "cmdClearLog", "Clear Log queued: the terminals will clear their attendance logs." },
                new[] { "cmdClearData", "Clear All Data queued: the terminals will clear all their data." } };
            foreach (string[] command in done)
            {
                // Both terminals are ticked for every command, so each press queues one command
                // for each of them.
                b.Post(command[0], Box(b, "AC1002"), "on", Box(b, "AC1005"), "on");
                Assert.Equal(new[] { command[1] }, b.Alerts());
            }
            b.Post("cmdReboot");
            Assert.Equal(new[] { "Reboot needs at least one ticked terminal." }, b.Alerts());

            foreach (string serial in new[] { "AC1002", "AC1005" })
            {
                string queue = Queue(serial, "0");
                // Seven commands per terminal, one for each button; the codes show which ones were
                // queued.
                Assert.Contains("Total: 7", queue);
                foreach (string code in new[] { "CHECK Get Attendace Log", "RELOAD", "TRIGGER", "REBOOT", "INFO Get Terminal Info", "CLEAR_LOG", "CLEAR_DATA" })
                    Assert.Contains(code, queue);
            }
            // AC1001 was never ticked and still has a single pending command.
            Assert.Contains("Total: 1", Queue("AC1001", "0"));
        }

        [Fact]
        public void CopyDataListsOnlineTerminalsFirstAndQueuesEachUserAndTemplate()
        {
            // Setting LastActivity to now is what makes AC1001 count as online in the list.
            FenlenixTests.MarkOnline("AC1001");
            Browser b = Browser.SignIn().Get("terminal.aspx");
            b.Post("cmdTransferData");
            Assert.Contains("Please tick at least one terminal to copy from.", b.Alerts());

            b.Post("cmdTransferData", Box(b, "AC1001"), "on");
            // Ticking a source terminal opens the transfer panel.
            Assert.Contains("pnlTransferTerminalData').style.display='block'", b.Html);
            var options = Regex.Matches(b.Html, "<option[^>]*class=\"ListBoxStatus_(\\w+)\"[^>]*>([^<]*)<").Cast<Match>().ToList();
            // The online source is listed first, shown as serial|[Online]name; every other option
            // is styled as offline.
            Assert.Equal("AC1001|[Online]Front Door", options[0].Groups[2].Value);
            Assert.All(options.Skip(1), o => Assert.Equal("Offline", o.Groups[1].Value));

            // Copies AC1001's data to AC1007.
            b.Post("cmdOk", "ListBox1", "AC1007");
            Assert.Contains("Transfer data to device successfully.", b.Alerts());
            string queue = Queue("AC1007", "0");
            // Five commands in all, among them the SET_USER and SET_FP lines checked below.
            Assert.Contains("Total: 5", queue);
            Assert.Contains("SET_USER SetUser PIN=1001 Name=Ann Lee Pri=0 Passwd=1234 Card=4001234567", queue);
            Assert.Contains("SET_USER SetUser PIN=1002 Name=Ben Tan Pri=14", queue);
            Assert.Contains("SET_FP SetFP PIN=1001 FID=1 Size=24 Valid=1 TMP=U0ZQVDEwMDEtRklOR0VSLTE=", queue);
            Assert.Contains("SET_FP SetFP PIN=1002 FID=6 Size=24 Valid=0", queue);

            b.Post("TER_BtnSearch", "TextBox1", "GV1003");
            b.Post("cmdTransferData", Box(b, "GV1003"), "on");
            b.Post("cmdOk", "ListBox1", "AC1007");
            queue = Queue("AC1007", "0");
            // The second copy, from GV1003, adds two commands to the five already there: 5 + 2 =
            // 7.
            Assert.Contains("Total: 7", queue);
            Assert.Contains("SET_USER SetUser PIN=3001 Name=Cara Lim", queue);
            Assert.Contains("SET_FP SetFP PIN=3001 FID=50 Size=16 Valid=1 TMP=RkFDRTMwMDEtNTA=", queue);
        }
    }

    /// <summary>The command queue page (terminalqueue.aspx).</summary>
    public class TerminalQueueTests
    {
        /// <summary>
        /// The queue page's grid has the same control id as the terminal page's grid.
        /// </summary>
        const string Grid = TerminalTests.Grid;

        [Fact]
        public void QueueFiltersByStatusAndSerialPagesAndSorts()
        {
            Browser b = Browser.SignIn().Get("terminalqueue.aspx");
            Assert.Contains("Command Description Serial No Status Created Executed Sent Status Reply Queue Status", b.Text());
            Assert.Contains("Pending", b.Text());
            b.Post("BtnSearch", "txtSerialNo", "GV1003");
            // GV1003 has one pending command.
            Assert.Contains("1 - 1) Total: 1", b.Text());
            Assert.Contains("REBOOT Reboot GV1003 2026-01-10 09:10:00 Pending 0", b.Text());

            b.Post("BtnSearch", "txtSerialNo", "", "cboStatus", "1");
            // Status 1 lists completed commands: seven in all, five on the first page.
            Assert.Contains("1 - 5) Total: 7", b.Text());
            Assert.Contains("TRIGGER Trigger AC1006 2026-01-09 14:00:00 2026-01-09 14:00:05 Completed OK 1", b.Text());
            Assert.Contains("CHECK Get Attendace Log GV1003 ALL 2026-01-08 12:00:00", b.Text());
            Assert.DoesNotContain("UPGRADE", b.Text());
            b.Post("cmdNext");
            Assert.Contains("6 - 7) Total: 7", b.Text());
            Assert.Contains("SET_USER SetUser PIN=1001", b.Text());
            Assert.Contains("SetUser SUCCESS.", b.Text());

            b.Post("BtnSearch", "txtSerialNo", "GV1003");
            // The Completed filter stays while the serial narrows the list to GV1003's two
            // commands.
            Assert.Contains("Total: 2", b.Text());
            Assert.Contains("INFO Get Terminal Info GV1003", b.Text());
            // The first click sorts Created descending, so the later creation time appears first;
            // the second click flips the order.
            b.PostBack(Grid, "Sort$CreatedDateTime");
            Assert.Matches("Sort\\$CreatedDateTime[^<]*Created</a><img[^>]*title=\"Descending Order\"", b.Html);
            Assert.True(b.Text().IndexOf("2026-01-08") < b.Text().IndexOf("2026-01-06"));
            b.PostBack(Grid, "Sort$CreatedDateTime");
            Assert.Matches("Sort\\$CreatedDateTime[^<]*Created</a><img[^>]*title=\"Ascending Order\"", b.Html);
            Assert.True(b.Text().IndexOf("2026-01-06") < b.Text().IndexOf("2026-01-08"));
        }
    }

    /// <summary>fingertec.fenlenix's queue rows and the decoding of their descriptions, on the started database.</summary>
    public class FenlenixTests
    {
        /// <summary>
        /// Reads the connection string named sqlConnectionTCPIP from the site's web.config, four
        /// folders above the test binaries, so the tests use the same database as the site.
        /// </summary>
        internal static readonly string Conn = XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../src/web.config"))
            .Descendants("add").First(a => (string)a.Attribute("name") == "sqlConnectionTCPIP").Attribute("connectionString").Value;

        /// <summary>What a terminal fetching its commands does (a device, not part of the site): it is active now.</summary>
        internal static void MarkOnline(string serial)
        {
            // Sets LastActivity to the database's current time for the terminal; the using block
            // closes the connection.
            using (var conn = new MySqlConnection(Conn))
            {
                conn.Open();
                var cmd = new MySqlCommand("UPDATE terminal SET LastActivity = NOW() WHERE SerialNumber = @serial", conn);
                cmd.Parameters.AddWithValue("@serial", serial);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Reads the seven checked columns of one queue row, the last being the seconds since
        /// creation. conn must be closed on entry because Open throws on an open connection, and it
        /// is closed again before returning. Assert.True(r.Read()) fails when no row has that id.
        /// </summary>
        static object[] QueueRow(MySqlConnection conn, long id)
        {
            var cmd = new MySqlCommand("SELECT TerminalCommand, TerminalCommandDescription, TerminalSerialNo, SentStatus, Status, ExecutedDateTime, "
                + "TIMESTAMPDIFF(SECOND, CreatedDateTime, NOW()) FROM terminal_queue WHERE ID = @id", conn);
            cmd.Parameters.AddWithValue("@id", id);
            conn.Open();
            using (MySqlDataReader r = cmd.ExecuteReader())
            {
                object[] row = new object[7];
                Assert.True(r.Read());
                r.GetValues(row);
                conn.Close();
                return row;
            }
        }

        [Fact]
        public void KnownSerialQueuesOnePendingRowAndUnknownSerialNone()
        {
            var conn = new MySqlConnection(Conn);
            // The helper returns true, leaves a closed connection closed and stores the new row's
            // id in return_recordid.
            Assert.True(fingertec.fenlenix.reboot_terminal(conn, "AC1006"));
            Assert.Equal(System.Data.ConnectionState.Closed, conn.State);
            object[] row = QueueRow(conn, fingertec.fenlenix.return_recordid);
            // SentStatus and Status read back as sbyte 0, and ExecutedDateTime is null because the
            // command has not been executed yet.
            Assert.Equal(new object[] { "REBOOT", "Reboot", "AC1006", (sbyte)0, (sbyte)0, DBNull.Value }, row.Take(6).ToArray());
            // The row was created within the last minute.
            Assert.InRange(Convert.ToInt64(row[6]), 0, 60);

            Assert.True(fingertec.fenlenix.check_terminal_time(conn, "AC1006"));
            // The time check queues a SetOption line carrying AC1006's zone.
            Assert.Equal("SetOption TimeZone=+8", QueueRow(conn, fingertec.fenlenix.return_recordid)[1]);

            long last = fingertec.fenlenix.return_recordid;
            // Opened here to show that the helpers leave an open connection open.
            conn.Open();
            // For an unknown serial both helpers return false and queue nothing, and
            // return_recordid keeps the last id.
            Assert.False(fingertec.fenlenix.upload_user_one(conn, "NO-SUCH", 1, "Nobody", 0, "", 0, 0, "N"));
            Assert.False(fingertec.fenlenix.clear_terminal_all(conn, "NO-SUCH"));
            Assert.Equal(System.Data.ConnectionState.Open, conn.State);
            Assert.Equal(0L, new MySqlCommand("SELECT COUNT(*) FROM terminal_queue WHERE TerminalSerialNo = 'NO-SUCH'", conn).ExecuteScalar());
            Assert.Equal(last, fingertec.fenlenix.return_recordid);
            conn.Close();
        }

        [Fact]
        public void DescriptionsTheQueueHoldsAreDecodedOrLeftAsTheyAre()
        {
            var conn = new MySqlConnection(Conn);
            // Asserts that the helper reported success, then returns the description column of the
            // row it just queued.
            Func<bool, string> queuedDescription = ok => { Assert.True(ok); return (string)QueueRow(conn, fingertec.fenlenix.return_recordid)[1]; };
            // Descriptions the decoder knows give a readable name plus the parameter; 'SetUser
            // SUCCESS.' is decoded as well.
            Assert.Equal(new[] { "Get Terminal Info", "" }, clsFuncs.GetTerminalCommandDescription(queuedDescription(fingertec.fenlenix.check_terminal_info(conn, "AC1006"))));
            Assert.Equal(new[] { "Get Attendace Log", "ALL" }, clsFuncs.GetTerminalCommandDescription(queuedDescription(fingertec.fenlenix.check_terminal_log_user(conn, "AC1006"))));
            Assert.Equal(new[] { "Upload User Info", "" }, clsFuncs.GetTerminalCommandDescription("SetUser SUCCESS."));
            // The descriptions of every other helper decode to an array of two nulls.
            foreach (string other in new[] {
                queuedDescription(fingertec.fenlenix.reload_terminal_setting(conn, "AC1006")), queuedDescription(fingertec.fenlenix.trigger_terminal(conn, "AC1006")),
                queuedDescription(fingertec.fenlenix.clear_terminal_log(conn, "AC1006")), queuedDescription(fingertec.fenlenix.delete_user_one(conn, "AC1006", 5)),
                queuedDescription(fingertec.fenlenix.upload_user_one(conn, "AC1006", 5, "Eve Ng", 0, "9", 1234567890L, 1, "0")),
                queuedDescription(fingertec.fenlenix.upload_fptemplate_one(conn, "AC1006", 5, "QUJD", 3, 1)) })
                Assert.Equal(new string[2], clsFuncs.GetTerminalCommandDescription(other));
        }
    }
}

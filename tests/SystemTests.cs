/*
 * Checks the system settings page and the database maintenance page. SettingsTests saves settings,
 * reads them back after a new sign-in and sees them take effect on paging and on the
 * forgotten-password mail. Because every signed-in page reads these values, it puts
 * SettingsTests.Seed back in a finally block each time. DatabaseTests backs up tables to a
 * downloaded text file, empties them with purge, loads statements back through an upload and
 * optimizes them. Its helpers find each table's tick box by the table name in the next cell and
 * pick a table's INSERT lines out of a backup.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

// The settings test changes settings every signed-in page reads (rows per page, the mail server),
// so no other test runs while it does.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Fenlenix.Tests
{
    /// <summary>System settings: saved, reloaded at sign-in and used by the forgotten-password mail.</summary>
    public class SettingsTests
    {
        /// <summary>
        /// Id and value pairs of the seeded settings: even entries name a field and odd entries
        /// hold its value. They are both checked against the form and posted to restore the seed.
        /// </summary>
        internal static readonly string[] Seed = { "cboDateFormat", "0", "cboTimeFormat", "0", "txtNumOfRow", "5", "txtRealTimeRow", "5",
            "txtAutoRefresh", "2", "txtsmtp", "127.0.0.1", "txtPort", "2525", "txtEmail", "fenlenix@localhost" };

        static void AssertForm(Browser b, params string[] idValues)
        {
            // Walks the pairs two at a time, maps each id to its form name with b.Name and
            // compares the value the form holds; an odd count makes idValues[i + 1] throw.
            for (int i = 0; i < idValues.Length; i += 2) Assert.Equal(idValues[i + 1], b.Fields()[b.Name(idValues[i])]);
        }

        [Fact]
        public void SavedSettingsComeBackAtTheNextSignInAndTheMailUsesThem()
        {
            Browser b = Browser.SignIn().Get("systemsetting.aspx");
            AssertForm(b, Seed);
            // A fresh user with an e-mail address, so the forgotten-password request has an
            // account to match.
            string user = "s" + Guid.NewGuid().ToString("N").Substring(0, 12);
            Browser.SignIn().Get("userentry.aspx").Post("CreateAccount", "txtUserName", user, "txtFullName", "Mail User",
                "txtEmail", user + "@example.com", "txtPass", "pw", "txtConfirmPass", "pw", "txtAddress", "1 Road");
            try
            {
                // Of the mail settings only the port changes, to 2526, one above the seeded 2525.
                b.Post("cmdSubmit", "cboDateFormat", "2", "cboTimeFormat", "1", "txtNumOfRow", "7", "txtRealTimeRow", "9",
                    "txtAutoRefresh", "4", "txtPort", "2526");
                Assert.Equal(new[] { "System settings saved successfully" }, b.Alerts());
                AssertForm(Browser.SignIn().Get("systemsetting.aspx"), "cboDateFormat", "2", "cboTimeFormat", "1",
                    "txtNumOfRow", "7", "txtRealTimeRow", "9", "txtAutoRefresh", "4", "txtPort", "2526");
                // The saved rows-per-page value of 7 shows in the record range of
                // transaction.aspx.
                Assert.Contains("Records 1 - 7 of", Browser.SignIn().Get("transaction.aspx").Text());

                // Nothing listens on the saved port, so the mail fails and the password stays.
                Browser mail = new Browser().Get("forgot_password.aspx");
                mail.Post("Button1", "userName", user, "userEmail", user + "@example.com");
                Assert.Equal(new[] { "The e-mail could not be sent; your password has not been changed." }, mail.Alerts());
                // Signing in with the old password is the check that the password was left
                // unchanged.
                Browser.SignIn(user, "pw");
            }
            finally
            {
                // Posting the seed pairs restores every seeded field, even when an assertion above
                // has failed.
                Browser.SignIn().Get("systemsetting.aspx").Post("cmdSubmit", Seed);
            }
            // The seed must be back in place for the tests that run after this one.
            AssertForm(Browser.SignIn().Get("systemsetting.aspx"), Seed);
        }

        [Fact]
        public void ValidatorsRefuseANonNumberAnEmptyFieldABadEmailAndUnmatchedPasswords()
        {
            // Each case is the expected message followed by the field and value pairs to post; the
            // last case posts two fields.
            var cases = new[] {
                new[] { "Please enter numbers only", "txtNumOfRow", "ten" },
                new[] { "This field is required", "txtRealTimeRow", "" },
                new[] { "Please enter numbers only", "txtAutoRefresh", "2s" },
                new[] { "Invalid e-mail address", "txtEmail", "no-at-sign" },
                new[] { "Password and Confirm Password do not match", "txtEmailPassword", "secret", "txtConfirmPassword", "other" } };
            try
            {
                foreach (string[] c in cases)
                {
                    Browser b = Browser.SignIn().Get("systemsetting.aspx");
                    // The message must be absent before the post, so finding it afterwards shows
                    // the post caused it.
                    Assert.DoesNotContain(c[0], b.Text());
                    b.Post("cmdSubmit", c.Skip(1).ToArray());
                    Assert.Contains(c[0], b.Text());
                }
            }
            finally
            {
                // The page saves what its validators flag when the browser runs no script.
                Browser.SignIn().Get("systemsetting.aspx").Post("cmdSubmit", SettingsTests.Seed);
            }
        }
    }

    /// <summary>Backup, restore, optimize and purge of database welberixaccess (restore.aspx).</summary>
    public class DatabaseTests
    {
        /// <summary>The form name of the check box on the row of a table in GridView1 or grdPurge.</summary>
        static string Box(Browser b, string grid, string table)
        {
            // Captures the input name ending in $grid$ctlNN$CheckBox2 only when the cell right
            // after it holds exactly the table name, so att_log does not match the att_log2 row.
            // The assertion message is the table name, which shows which row was not found.
            Match m = Regex.Match(b.Html, "name=\"([^\"]*\\$" + grid + "\\$ctl\\d+\\$CheckBox2)\"[^>]*/></td><td>" + table + "</td>");
            Assert.True(m.Success, table);
            return m.Groups[1].Value;
        }

        static Browser Backup(params string[] tables)
        {
            Browser b = Browser.SignIn().Get("restore.aspx");
            // Each table adds its box name and 'on' to the posted pairs; the response body, read
            // through Html, is the backup file.
            return b.Post("cmdBackup", tables.SelectMany(t => new[] { Box(b, "GridView1", t), "on" }).ToArray());
        }

        static string Rows(string backup, string table)
        {
            // Multiline makes ^ and $ match at each line, so every INSERT line for the table is
            // collected in file order, and a table with no rows gives an empty string. The space
            // after the table name keeps att_log from matching att_log2 lines.
            return string.Join("\n", Regex.Matches(backup, "^INSERT INTO " + table + " .*$", RegexOptions.Multiline).Cast<Match>().Select(m => m.Value));
        }

        static void Purge(string table, string date)
        {
            Browser b = Browser.SignIn().Get("restore.aspx");
            // cmdPurge opens the date panel; cmdOk then purges with the given date in MM/dd/yyyy
            // form.
            b.Post("cmdPurge", Box(b, "grdPurge", table), "on");
            b.Post("cmdOk", "txtDatePurge", date);
            Assert.Equal(new[] { "Rows dated on or before the purge date have been deleted" }, b.Alerts());
        }

        static void Restore(string file)
        {
            // The text is uploaded as backup.txt and runs as the restore.
            Browser b = Browser.SignIn().Get("restore.aspx").Upload("UploadButton", "FileUpload1", "backup.txt", file);
            Assert.Equal(new[] { "Restore successful" }, b.Alerts());
        }

        [Fact]
        public void BackupDownloadsTheTickedTablesDefinitionsAndRowsInAFileNamedByDateAndTime()
        {
            Browser b = Backup("att_log", "audit_trail_log");
            // The file name has eight date digits and six time digits after the database name.
            Assert.Matches("filename= ?data_welberixaccess_\\d{8}_\\d{6}\\.txt", b.Headers.ToString());
            Assert.Contains("DROP TABLE IF EXISTS att_log;\r\nCREATE TABLE att_log (", b.Html);
            Assert.Contains("INSERT INTO att_log VALUES('5','1003','2025-06-30 07:58:21','15','0','TERM-0002');", b.Html);
            Assert.Contains("INSERT INTO audit_trail_log VALUES('1','admin','2024-12-01 09:00:00','Sign in',NULL);", b.Html);
            // A single quote inside a value is written escaped with a backslash.
            Assert.Contains("'Name changed to O\\'Brien'", b.Html);
            // att_log2 was not ticked, so its section is absent.
            Assert.DoesNotContain("-- Table att_log2 --", b.Html);
        }

        [Fact]
        public void RestoringABackupIntoAnEmptiedTableBringsItsRowsBack()
        {
            string backup = Backup("audit_trail_log").Html;
            Assert.NotEqual("", Rows(backup, "audit_trail_log"));
            // A purge date far in the future removes every row.
            Purge("audit_trail_log", "12/31/2099");
            Assert.Equal("", Rows(Backup("audit_trail_log").Html, "audit_trail_log"));

            Restore(backup);
            Assert.Equal(Rows(backup, "audit_trail_log"), Rows(Backup("audit_trail_log").Html, "audit_trail_log"));
            // After the restore, the uploaded file cannot be fetched from the site under backup/.
            Assert.False(new HttpClient().GetAsync(Browser.Site + "backup/backup.txt").Result.IsSuccessStatusCode);
        }

        [Fact]
        public void OptimizeAsksFirstAndOptimizesTheTickedTables()
        {
            Browser b = Browser.SignIn().Get("restore.aspx");
            Assert.Contains("confirm(&#39;Are you sure you want to optimize the selected tables?&#39;)", b.Html);
            b.Post("cmdOptimized", Box(b, "GridView1", "att_log"), "on", Box(b, "GridView1", "att_log2"), "on");
            Assert.Equal(new[] { "The selected tables have been optimized" }, b.Alerts());
        }

        [Fact]
        public void PurgeDeletesTheRowsOnOrBeforeThePickedDateAndKeepsLaterOnes()
        {
            string mark = Guid.NewGuid().ToString("N").Substring(0, 12);
            // Three rows under a unique serial mark: one five days before the purge date, one at
            // 17:30 on that date and one on the day after.
            Restore("INSERT INTO att_log2 (pin, scan_date, sn) VALUES ('9001', '1990-01-10 08:00:00', '" + mark + "'),"
                + " ('9002', '1990-01-15 17:30:00', '" + mark + "'), ('9003', '1990-01-16 08:00:00', '" + mark + "');");

            Browser b = Browser.SignIn().Get("restore.aspx");
            Assert.Contains("confirm(&#39;Are you sure you want to purge the selected tables?&#39;)", b.Html);
            b.Post("cmdPurge", Box(b, "grdPurge", "att_log2"), "on");
            // The response shows the purge date panel by setting its display style.
            Assert.Contains("style.display='block'", b.Html);
            b.PostBack("cboDateChooser", "", "cboDateChooser", "MONTH");
            // Choosing MONTH fills the date box with today minus one month, in MM/dd/yyyy form.
            Assert.Equal(DateTime.Today.AddMonths(-1).ToString("MM/dd/yyyy"), b.Fields()[b.Name("txtDatePurge")]);
            b.Post("cmdOk", "txtDatePurge", "01/15/1990");
            Assert.Equal(new[] { "Rows dated on or before the purge date have been deleted" }, b.Alerts());

            string rows = Rows(Backup("att_log2").Html, "att_log2");
            Assert.DoesNotContain("'9001'", rows);
            // The row at 17:30 on the purge day is deleted too, so the whole day counts, while the
            // next day's row stays; the two columns the insert left out hold '1' and '0'.
            Assert.DoesNotContain("'9002'", rows);
            Assert.Contains("'9003','1990-01-16 08:00:00','1','0','" + mark + "'", rows);
            // A seeded row from a later year survives.
            Assert.Contains("'1001','2023-03-01 08:00:00'", rows);
        }

        [Fact]
        public void NothingTickedNoFileABadFileAndNoPurgeDateAreRefused()
        {
            Browser b = Browser.SignIn().Get("restore.aspx");
            Assert.Equal(new[] { "Please choose at least one table to back up" }, b.Post("cmdBackup").Alerts());
            Assert.Equal(new[] { "Please choose at least one table to optimize" }, b.Post("cmdOptimized").Alerts());
            Assert.Equal(new[] { "Please choose at least one table to purge" }, b.Post("cmdPurge").Alerts());
            // An upload with no file name and no content.
            Assert.Equal(new[] { "Please choose a backup file to restore" }, b.Upload("UploadButton", "FileUpload1", "", "").Alerts());
            // Text that is not a valid statement makes the restore fail.
            Assert.Equal(new[] { "Restore failed" }, b.Upload("UploadButton", "FileUpload1", "bad.txt", "not a statement;").Alerts());

            b.Post("cmdPurge", Box(b, "grdPurge", "att_log"), "on");
            b.Post("cmdOk", "txtDatePurge", "");
            Assert.Equal(new[] { "Please select a purge date" }, b.Alerts());
            // After the missing date the panel stays open for another try.
            Assert.Contains("style.display='block'", b.Html);
        }
    }
}

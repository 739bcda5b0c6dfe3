/*
 * Exercises employee.aspx and the two upload pages through a signed-in Browser. The grid is driven
 * through TerminalTests' target string and row helpers. Results are read in three ways: the
 * DisplayAJAXMessage text through Message, alerts, and the rendered text. Every action that
 * reaches a terminal is then looked for in that terminal's queue as a SET_USER, DEL_USER or SET_FP
 * line. Inline edits post through the Update link's own postback target, found by Update, and
 * edited boxes are located by their current value through Field.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Fenlenix.Tests
{
    /// <summary>Employees as device users (employee.aspx) and uploading users and templates (uploaduser.aspx, upload_template.aspx).</summary>
    public class EmployeeTests
    {
        /// <summary>
        /// Inside EmployeeTests this name hides the Grid class of the attendance tests and is only
        /// the target string.
        /// </summary>
        const string Grid = TerminalTests.Grid;

        static string Message(Browser b)
        {
            // Returns the first DisplayAJAXMessage('...') argument, or an empty string when there
            // is none.
            return Regex.Match(b.Html, "DisplayAJAXMessage\\('([^']*)'\\)").Groups[1].Value;
        }

        /// <summary>The name of the edit row's text box holding this value.</summary>
        static string Field(Browser b, string value)
        {
            // Inserts value into the pattern unescaped and returns the first input holding it, so
            // when two boxes share a value the earlier one wins.
            return Regex.Match(b.Html, "value=\"" + value + "\" name=\"([^\"]+)\"").Groups[1].Value;
        }

        static string Update(Browser b)
        {
            // Reads the Update link's postback target from its HTML-encoded href; the result is
            // empty unless a row is in edit mode.
            return Regex.Match(b.Html, "__doPostBack\\(&#39;([^&]+)&#39;,&#39;&#39;\\)\">Update<").Groups[1].Value;
        }

        [Fact]
        public void ListPagesSearchesByIdNameAndDepartmentAndSortsWithTheArrow()
        {
            Browser b = Browser.SignIn().Get("employee.aspx");
            Assert.Contains("Serial No User ID Name Work Code PIN Privilege Bank No Template Count Access Date", b.Text());
            // The Privilege column shows a word instead of a number, and the PIN shows masked.
            Assert.Contains("AC1006 6001 Eva Wong 101 **** USER 1 2 2026-01-15", b.Text());
            Assert.Contains("( 1 - 5 )", b.Text());
            b.Post("cmdNext");
            Assert.Contains("( 6 - ", b.Text());

            // The boxes keep their values between posts, so each later search clears the ones it
            // no longer wants.
            b.Post("EMP_BtnSearch", "TextBox1", "600");
            Assert.NotNull(TerminalTests.Row(b, "6002"));
            Assert.Null(TerminalTests.Row(b, "1001"));
            b.Post("EMP_BtnSearch", "TextBox1", "", "TextBox3", "Koh");
            Assert.Contains("Total: 1 )", b.Text());
            Assert.NotNull(TerminalTests.Row(b, "6003"));
            // Department HR gives two employees, and 6002 is not one of them.
            b.Post("EMP_BtnSearch", "TextBox3", "", "TextBox2", "HR");
            Assert.Contains("Total: 2 )", b.Text());
            Assert.Null(TerminalTests.Row(b, "6002"));
            // The filters combine: 6001 is not named Koh, so nothing matches.
            b.Post("EMP_BtnSearch", "TextBox1", "6001", "TextBox3", "Koh", "TextBox2", "");
            Assert.Contains("No employee found.", b.Text());

            b.Post("EMP_BtnSearch", "TextBox1", "", "TextBox3", "", "TextBox2", "HR");
            // The first sort by name is descending, shown by the down arrow, so Gina Koh comes
            // before Eva Wong.
            b.PostBack(Grid, "Sort$EMP_Name");
            Assert.Matches("Sort\\$EMP_Name[^<]*Name</a><img[^>]*grid_sort_down_arrow", b.Html);
            Assert.True(b.Text().IndexOf("Gina Koh") < b.Text().IndexOf("Eva Wong"));
            b.PostBack(Grid, "Sort$EMP_Name");
            Assert.Matches("Sort\\$EMP_Name[^<]*Name</a><img[^>]*grid_sort_up_arrow", b.Html);
            Assert.True(b.Text().IndexOf("Eva Wong") < b.Text().IndexOf("Gina Koh"));
            // Sorting on EMP_EmplntFile puts 6003 ahead of 6001.
            b.PostBack(Grid, "Sort$EMP_EmplntFile");
            Assert.True(b.Text().IndexOf("6003") < b.Text().IndexOf("6001"));
        }

        [Fact]
        public void InlineEditShowsTheStoredPrivilegeSavesAndQueuesTheUser()
        {
            Browser b = Browser.SignIn().Get("employee.aspx");
            b.Post("EMP_BtnSearch", "TextBox1", "6004");
            // Edit$0 opens the first row, and its privilege select shows the stored 15 as ADMIN.
            b.PostBack(Grid, "Edit$0");
            Assert.Contains("<option selected=\"selected\" value=\"15\">ADMIN</option>", b.Html);
            // Field(b, "4") finds the Bank No box. The non-number is refused, and the box keeps
            // "four", which the next post finds by that value.
            b.PostBack(Update(b), "", Field(b, "4"), "four");
            Assert.Equal("Bank No must be a number.<br />", Message(b));
            // The display then shows MANAGER for privilege 14 and a password masked as two stars.
            b.PostBack(Update(b), "", Field(b, "Hui Min"), "Hui Min Lee", Field(b, "104"), "204", Field(b, "four"), "44", "cboPrivilege", "14");
            Assert.Equal("Employee updated and queued to the terminal.", Message(b));
            Assert.Contains("AC1006 6004 Hui Min Lee 204 ** MANAGER 44", b.Text());

            // An empty password stays empty.
            b.Post("EMP_BtnSearch", "TextBox1", "6002");
            Assert.Contains("6002 Farid Ali 102 ENROLEMENT", b.Text());
            b.PostBack(Grid, "Edit$0");
            // An Update with no changes keeps Farid's empty password, as the queued "Passwd="
            // below shows.
            b.PostBack(Update(b));
            Assert.Contains("6002 Farid Ali 102 ENROLEMENT", b.Text());

            string queue = TerminalTests.Queue("AC1006", "0");
            // Passwd=64 was never posted, so it is the stored password, while Grp follows the new
            // Bank No of 44.
            Assert.Contains("SET_USER SetUser PIN=6004 Name=Hui Min Lee Pri=14 Passwd=64 Card=204 Grp=44", queue);
            Assert.Contains("SET_USER SetUser PIN=6002 Name=Farid Ali Pri=2 Passwd= Card=102 Grp=2", queue);
        }

        [Fact]
        public void DeleteOneInlineThenTheTickedRowsAndQueueEachDelete()
        {
            Browser b = Browser.SignIn().Get("employee.aspx");
            Assert.Contains("onclick=\"return confirm(&#39;Delete this employee?&#39;);\"", b.Html);
            Assert.Contains("if (!confirm(&#39;Delete the ticked employees?&#39;)) return false;", b.Html);
            b.Post("EMP_BtnSearch", "TextBox3", "Joe Lim");
            // The search leaves Joe Lim as the only row, and Delete$0 removes him; the queue below
            // lists PIN 6006.
            b.PostBack(Grid, "Delete$0");
            Assert.Equal("Employee deleted.", Message(b));
            Assert.Contains("No employee found.", b.Text());

            b.Post("EMP_BtnSearch", "TextBox3", "Kim Tan");
            // With nothing ticked the page only alerts.
            b.Post("cmdDelete");
            Assert.Equal(new[] { "Please tick at least one employee to delete." }, b.Alerts());
            b.Post("cmdDelete", TerminalTests.Box(b, "6007"), "on");
            Assert.Equal(new[] { "Employee deleted." }, b.Alerts());
            Assert.Contains("No employee found.", b.Text());

            string queue = TerminalTests.Queue("AC1006", "0");
            Assert.Contains("DEL_USER DelUser PIN=6006", queue);
            Assert.Contains("DEL_USER DelUser PIN=6007", queue);
        }

        [Fact]
        public void ExportDownloadsTheSearchedRowsWithOneHeader()
        {
            // This is the header line of the csv types; it must appear exactly once, ending in \n.
            const string header = "Employee ID, Employee Name, Serial No, Access-InDate, Access-Notify Time, Access-InTime, Access-OutTime\n";
            // Type 0 gives a .txt that starts with tab-separated field names, while types 1 and 2
            // give a .csv with the header above.
            foreach (string type in new[] { "0", "1", "2" })
            {
                Browser b = Browser.SignIn().Get("employee.aspx");
                b.Post("EMP_BtnSearch", "TextBox2", "HR");
                b.Post("Export");
                b.Post("cmdConfirmExport", "DropDownList1", type);
                // The file name carries a yyyy-MM-dd date; the whole header collection is matched
                // as text.
                Assert.Matches("attachment; filename=employeelist-\\d{4}-\\d\\d-\\d\\d\\." + (type == "0" ? "txt" : "csv"), b.Headers.ToString());
                Assert.Contains("Eva Wong", b.Html);
                Assert.Contains("Gina Koh", b.Html);
                // Only the HR employees are exported, so Farid Ali is left out.
                Assert.DoesNotContain("Farid Ali", b.Html);
                if (type == "0") Assert.StartsWith("EMP_ID\t\tEMP_User\t\tEMP_Name\t", b.Html);
                else Assert.Equal(1, Regex.Matches(b.Html, Regex.Escape(header)).Count);
                // Type 2 rows include an 18:00:00 value followed by an empty last field.
                if (type == "2") Assert.Contains(", 18:00:00, \n", b.Html);
            }
        }

        [Fact]
        public void TransferQueuesEachTickedUserAndTemplateToTheChosenTerminalOnlineFirst()
        {
            // AC1001 is marked online so that the terminal list below shows exactly one ONLINE
            // entry.
            FenlenixTests.MarkOnline("AC1001");
            Browser b = Browser.SignIn().Get("employee.aspx");
            b.Post("EMP_BtnSearch", "TextBox2", "HR");
            // With nothing ticked the transfer panel does not open, and a message asks for a tick.
            b.Post("cmdTransferData");
            Assert.Equal("Please tick at least one employee to transfer.", Message(b));

            b.Post("cmdTransferData", TerminalTests.Box(b, "6001"), "on", TerminalTests.Box(b, "6003"), "on");
            Assert.Contains("pnlTransferEmp').style.display='block'", b.Html);
            // In each match, group 1 is the terminal code, group 2 the background colour and group
            // 3 the label.
            var options = Regex.Matches(b.Html, "<option value=\"(\\w+)\" style=\"background-color:#(\\w+)[^>]*>([^<]*)<").Cast<Match>().ToList();
            // The online terminal is listed first, and every other option ends in OFFLINE.
            Assert.Equal("AC1001 Front Door ( ONLINE )", options[0].Groups[3].Value);
            Assert.All(options.Skip(1), o => Assert.EndsWith("( OFFLINE )", o.Groups[3].Value));
            Assert.Contains(options, o => o.Groups[1].Value == "AC1011");

            // AC1011 is offline, yet the transfer is still queued to it.
            b.Post("cmdOk", "ListBox1", "AC1011");
            Assert.Equal("The employees and their templates are queued to the chosen terminals.", Message(b));
            string queue = TerminalTests.Queue("AC1011", "0");
            // The queue totals 5 lines: two SET_USER lines plus SET_FP lines for 6001's fingers 0
            // and 3 and 6003's finger 1.
            Assert.Contains("Total: 5", queue);
            Assert.Contains("SET_USER SetUser PIN=6001 Name=Eva Wong Pri=1 Passwd=6001 Card=101 Grp=1", queue);
            Assert.Contains("SET_FP SetFP PIN=6001 FID=0 Size=24 Valid=1 TMP=RVZBNjAwMS1GSU5HRVItMA==", queue);
            // Each template's validity is kept, so finger 3 of 6001 is queued with Valid=0.
            Assert.Contains("SET_FP SetFP PIN=6001 FID=3 Size=24 Valid=0", queue);
            Assert.Contains("SET_USER SetUser PIN=6003 Name=Gina Koh Pri=14 Passwd=63 Card=103 Grp=3", queue);
            Assert.Contains("SET_FP SetFP PIN=6003 FID=1 Size=24 Valid=1", queue);
        }

        [Fact]
        public void UploadButtonsOpenTheUploadPages()
        {
            Browser b = Browser.SignIn().Get("employee.aspx");
            Assert.EndsWith("/uploaduser.aspx", b.Post("cmdUploadUser").Url.AbsolutePath);
            Assert.EndsWith("/upload_template.aspx", b.Get("employee.aspx").Post("cmdUploadTemplate").Url.AbsolutePath);
        }

        [Fact]
        public void UploadUserRefusesMissingTerminalOrIdAndAnIdOnTheTerminalThenQueuesTheUser()
        {
            Browser b = Browser.SignIn().Get("uploaduser.aspx");
            // In the terminal list the option value is the code and the text is the terminal's
            // name.
            Assert.Contains("<option value=\"AC1011\">Training Room</option>", b.Html);
            // The refusals are checked in order: no terminal, empty ID, non-numeric ID, then an ID
            // already on that terminal.
            b.Post("cmdUpload", "txtUserId", "7001");
            Assert.Equal(new[] { "Please choose a terminal." }, b.Alerts());
            b.Post("cmdUpload", "cboSerial", "AC1006", "txtUserId", "");
            Assert.Equal(new[] { "Please enter the user ID." }, b.Alerts());
            // A non-numeric ID gets the same message as an empty one.
            b.Post("cmdUpload", "txtUserId", "7001a");
            Assert.Equal(new[] { "Please enter the user ID." }, b.Alerts());
            b.Post("cmdUpload", "txtUserId", "6001");
            Assert.Equal(new[] { "This user ID is already on the terminal." }, b.Alerts());

            // cboSerial is not sent again, yet the queue shows AC1006, the terminal set two posts
            // earlier.
            b.Post("cmdUpload", "txtUserId", "7001", "txtName", "Lily Ong", "txtCardNo", "4123456789", "cboPrivilege", "14",
                "txtPassword", "99", "txtUserGroup", "2");
            Assert.Equal(new[] { "The user is queued to the terminal." }, b.Alerts());
            Assert.Contains("SET_USER SetUser PIN=7001 Name=Lily Ong Pri=14 Passwd=99 Card=4123456789 Grp=2", TerminalTests.Queue("AC1006", "0"));
        }

        [Fact]
        public void UploadTemplateShowsTheStoredTemplateAsTextRefusesMissingChoicesAndQueuesIt()
        {
            Browser b = Browser.SignIn().Get("upload_template.aspx");
            b.Post("cmdUpload");
            Assert.Equal(new[] { "Please choose a terminal." }, b.Alerts());
            // The choices cascade: each postback of cboSerial, cboUser and cboFingerID fills the
            // next list, and cmdUpload checks them in that order.
            b.PostBack("cboSerial", "", "cboSerial", "AC1006");
            Assert.Contains("<option value=\"6001\">6001 | Eva Wong</option>", b.Html);
            b.Post("cmdUpload");
            Assert.Equal(new[] { "Please choose a user." }, b.Alerts());
            b.PostBack("cboUser", "", "cboUser", "6001");
            b.Post("cmdUpload");
            Assert.Equal(new[] { "Please choose a finger." }, b.Alerts());
            b.PostBack("cboFingerID", "", "cboFingerID", "5");
            // An empty template text is refused once terminal, user and finger are all chosen.
            b.Post("cmdUpload", "txtTemplate", "");
            Assert.Equal(new[] { "Please enter the template." }, b.Alerts());

            b.PostBack("cboFingerID", "", "cboFingerID", "3");
            // Choosing finger 3 loads its stored template into txtTemplate as text, which is then
            // posted back unchanged.
            string template = b.Fields()[b.Name("txtTemplate")].Trim();
            Assert.Equal("RVZBNjAwMS1GSU5HRVItMw==", template);
            Assert.Contains("<option selected=\"selected\" value=\"0\">", b.Html);
            b.Post("cmdUpload", "txtTemplate", template);
            Assert.Equal(new[] { "The template is queued to the terminal." }, b.Alerts());
            Assert.Contains("SET_FP SetFP PIN=6001 FID=3 Size=24 Valid=0 TMP=RVZBNjAwMS1GSU5HRVItMw==", TerminalTests.Queue("AC1006", "0"));

            // An AL-GVR10 terminal's template, of a user the terminal no longer holds.
            b.PostBack("cboSerial", "", "cboSerial", "GV1003");
            b.PostBack("cboUser", "", "cboUser", "3002");
            // A user the terminal no longer holds is listed with ERROR in place of a name, yet the
            // user's stored template still loads.
            Assert.Contains(">3002 | ERROR<", b.Html);
            b.PostBack("cboFingerID", "", "cboFingerID", "0");
            Assert.Equal("RlAzMDAyLUZJTkdFUi0w", b.Fields()[b.Name("txtTemplate")].Trim());
        }
    }
}

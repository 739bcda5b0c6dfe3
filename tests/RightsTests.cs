/*
 * Checks that the edit and delete rights stored for an administrator account change what its grids
 * offer once it signs in again. Viewer creates a fresh account with view rights only. The tests
 * then grant more rights through admin.aspx's dialog or its edit list before signing in as that
 * account. EditDelete looks for the first grid row's Edit and Delete postback arguments to tell
 * which links the page rendered.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;

namespace Fenlenix.Tests
{
    /// <summary>The rights saved for an account (userentry, admin's dialog, editlist) take effect at its next sign-in.</summary>
    public class RightsTests
    {
        /// <summary>Whether the page's grid offers its Edit and Delete links.</summary>
        static bool[] EditDelete(Browser b, string page)
        {
            b.Get(page);
            // Edit$0 and Delete$0 are the postback arguments of the first row's links, so both are
            // false when the grid is empty as well as when the right is missing.
            return new[] { b.Html.Contains("Edit$0"), b.Html.Contains("Delete$0") };
        }

        /// <summary>An administrator with View only on Terminal List and Terminal System Log.</summary>
        static string Viewer()
        {
            // Ten hex characters of a new GUID make the user name unique for each run; the two box
            // names tick View on rows ctl02 and ctl04 of the rights grid.
            return AdminTests.NewAccount(Browser.SignIn(), "r" + Guid.NewGuid().ToString("N").Substring(0, 10), "1", "pw",
                "ctl02$chkCheckV", "ctl04$chkCheckV");
        }

        [Fact]
        public void ViewOnlyAccountGetsNoEditOrDeleteWhileAdminKeepsThem()
        {
            Browser viewer = Browser.SignIn(Viewer(), "pw"), admin = Browser.SignIn();
            foreach (string page in new[] { "terminal.aspx", "systemlog.aspx", "employee.aspx" })
                Assert.Equal(new[] { false, false }, EditDelete(viewer, page));
            Assert.DoesNotContain("cmdDelete", viewer.Get("systemlog.aspx").Html);
            Assert.Equal(new[] { true, true }, EditDelete(admin, "terminal.aspx"));
            // Even the administrator gets no Edit link on the system log, only Delete.
            Assert.Equal(new[] { false, true }, EditDelete(admin, "systemlog.aspx"));
            Assert.Equal(new[] { true, true }, EditDelete(admin, "employee.aspx"));
        }

        [Fact]
        public void TerminalRightsGivenInTheAdminDialogShowAtTheNextSignIn()
        {
            string user = Viewer();
            Browser b = Browser.SignIn().Get("admin.aspx").Post("cmdUpdateAdmin");
            // The user list shows each option as 'id - name'; the captured number is the value the
            // drop-down posts.
            string id = Regex.Match(b.Html, "<option value=\"([0-9]+)\">[0-9]+ - " + user + "</option>").Groups[1].Value;
            b.PostBack("cboUserID", "", "cboUserID", id);
            // Each tick box posts back on its own, so every box is sent as a separate postback
            // before cmdOK saves.
            foreach (string box in new[] { "ctl02$chkCheckE", "ctl02$chkCheckD" })
                b.PostBack("ctl00$ContentPlaceHolder1$GridView3$" + box, "", "ctl00$ContentPlaceHolder1$GridView3$" + box, "on");
            b.Post("cmdOK");
            Assert.Equal(new[] { true, true }, EditDelete(Browser.SignIn(user, "pw"), "terminal.aspx"));
        }

        [Fact]
        public void EmployeeRightsTickedInEditlistShowAtTheNextSignIn()
        {
            string user = Viewer();
            Browser b = Browser.SignIn().Get("admin.aspx").Post("ADMIN_BtnSearch", "TextBox3", user);
            b.Post("cmdEdit", TerminalTests.Box(b, user), "on");
            // The edit list names its fields with a per-row key, read here from the txt_name_
            // field, so that the save posts the matching password and right boxes.
            string key = Regex.Match(b.Html, "\\$txt_name_([^\"]+)\"").Groups[1].Value;
            b.Post("cmdSave", "txt_password_" + key, "pw", "chk_user_" + key, "on", "chk_user_e_" + key, "on", "chk_user_d_" + key, "on");
            Assert.Contains("Data updated.", b.Html);
            Assert.Equal(new[] { true, true }, EditDelete(Browser.SignIn(user, "pw"), "employee.aspx"));
        }
    }
}

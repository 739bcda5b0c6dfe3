/*
 * Walks editlist.aspx, the page that edits many ticked rows at once, from each list that opens it:
 * terminals, employees and admin accounts. A test ticks rows on the list and presses cmdEdit, then
 * reads and posts per-row controls whose names end in the control name plus a row key, such as
 * txt_alias_AC1006. Key and Selected pull those keys and the chosen options out of the raw HTML.
 * After Save the page shows a message and a location to return to. The tests then check the list
 * page and, for terminals and employees, the queue of commands for the terminal. The terminal test
 * writes its seed values back at the end, and the admin test creates its own accounts under a
 * random prefix.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;

namespace Fenlenix.Tests
{
    /// <summary>The multi-row edit (editlist.aspx) of the rows ticked on terminal.aspx, employee.aspx and admin.aspx.</summary>
    public class EditListTests
    {
        /// <summary>The message the page shows after Save.</summary>
        static string Message(Browser b)
        {
            // Returns the argument of the first messageBox('...') call, or an empty string when
            // there is none, because a failed match has an empty group.
            return Regex.Match(b.Html, "messageBox\\('([^']*)'\\)").Groups[1].Value;
        }

        static string BackTo(Browser b)
        {
            // Returns the address the page sends the browser to after Save, such as
            // "terminal.aspx".
            return Regex.Match(b.Html, "document.location='([^']*)'").Groups[1].Value;
        }

        /// <summary>The key editlist gives the row whose box holds this value.</summary>
        static string Key(Browser b, string box, string value)
        {
            // Inserts value into the pattern unescaped, so it must contain no regex characters,
            // and expects the value attribute to come before the name. For "Food" and "txt_alias"
            // it finds the input named ...$txt_alias_AC1006 and returns "AC1006".
            return Regex.Match(b.Html, "value=\"" + value + "\" name=\"[^\"]*\\$" + box + "_([^\"]+)\"").Groups[1].Value;
        }

        static string Selected(Browser b, string box)
        {
            // Finds the control whose name ends in $box and returns the value of the first
            // selected option after it; Singleline lets .*? cross line breaks.
            return Regex.Match(b.Html, "\\$" + box + "\"[^>]*>.*?<option selected=\"selected\" value=\"([^\"]*)\"", RegexOptions.Singleline).Groups[1].Value;
        }

        static Browser EditTerminals()
        {
            Browser b = Browser.SignIn().Get("terminal.aspx");
            // Each checkbox name from TerminalTests.Box is posted with "on", as a ticked box would
            // be, so the edit page receives both terminals.
            return b.Post("cmdEdit", TerminalTests.Box(b, "AC1002"), "on", TerminalTests.Box(b, "AC1006"), "on");
        }

        [Fact]
        public void TerminalsSaveAliasAndTimeZoneAndQueueTheTimeSetOfAChangedZone()
        {
            Browser b = EditTerminals();
            Assert.EndsWith("/editlist.aspx", b.Url.AbsolutePath);
            // For terminals the row keys are the terminal codes.
            Assert.Contains("Code: AC1002", b.Text());
            Assert.Equal("AC1006", Key(b, "txt_alias", "Food"));
            Assert.Equal("AC1002", Key(b, "txt_alias", "Store"));
            // These are the stored time zones before the edit: +8 for AC1006 and +7 for AC1002.
            Assert.Equal("+8", Selected(b, "ddl_timezone_AC1006"));
            Assert.Equal("+7", Selected(b, "ddl_timezone_AC1002"));

            // Only AC1006's zone is changed; AC1002 gets a new alias and nothing else.
            b.Post("cmdSave", "txt_alias_AC1006", "Food Court", "ddl_timezone_AC1006", "+9", "txt_alias_AC1002", "Store Room");
            Assert.Equal("Data updated.", Message(b));
            Assert.Equal("terminal.aspx", BackTo(b));
            string list = b.Get("terminal.aspx").Text();
            Assert.Contains("AC1002 Back Door Active Store Room", list);
            Assert.Contains("AC1006 Canteen Active Food Court", list);
            // The terminal's detail line shows the new zone as UTC +9:00.
            Assert.Contains("[AC1006]: 192.168.1.206 6 1 UTC +9:00", list);
            Assert.Contains("SET_TIME SetOption TimeZone=+9", TerminalTests.Queue("AC1006", "0"));
            // AC1002's zone did not change, so its status-0 queue holds no SET_TIME.
            Assert.DoesNotContain("SET_TIME", b.Get("terminalqueue.aspx").Post("BtnSearch", "txtSerialNo", "AC1002", "cboStatus", "0").Text());

            // Put the seed rows back as other tests know them.
            b = EditTerminals().Post("cmdSave", "txt_alias_AC1006", "Food", "ddl_timezone_AC1006", "+8", "txt_alias_AC1002", "Store");
            Assert.Equal("Data updated.", Message(b));
            // Checks the stored zone itself, not just the message, so the restore really reached
            // AC1006.
            Assert.Equal("+8", Selected(EditTerminals(), "ddl_timezone_AC1006"));
        }

        [Fact]
        public void EmployeesSaveTheChosenPrivilegeAndQueueEachUserToItsTerminal()
        {
            Browser b = Browser.SignIn().Get("employee.aspx");
            // Searching "710" narrows the list to the two employees ticked next.
            b.Post("EMP_BtnSearch", "TextBox1", "710");
            b.Post("cmdEdit", TerminalTests.Box(b, "7101"), "on", TerminalTests.Box(b, "7102"), "on");
            Assert.Contains("Code: AC1006 ID: 7101", b.Text());
            // For employees the row keys are not the IDs, so they are looked up by the value in
            // each name box.
            string lee = Key(b, "txt_name", "Lee Chan"), mia = Key(b, "txt_name", "Mia Tan");
            Assert.Equal("1", Selected(b, "ddl_privilege_" + lee));
            Assert.Equal("14", Selected(b, "ddl_privilege_" + mia));
            // Mia Tan's password box has no value attribute; her queued line below confirms she
            // has an empty password.
            Assert.DoesNotContain("value=", Regex.Match(b.Html, "<input[^>]*\\$txt_password_" + mia + "\"[^>]*>").Value);

            // Mia's name, card and password are not posted, and the saved row keeps her name and
            // card 202 with an empty password.
            b.Post("cmdSave", "txt_name_" + lee, "Lee Chan Jr", "txt_card_number_" + lee, "301", "txt_password_" + lee, "7171",
                "ddl_privilege_" + lee, "15", "txt_user_id_" + lee, "31", "ddl_privilege_" + mia, "2", "txt_user_id_" + mia, "32");
            Assert.Equal("Data updated.", Message(b));
            Assert.Equal("employee.aspx", BackTo(b));
            b.Get("employee.aspx").Post("EMP_BtnSearch", "TextBox1", "710");
            // Privilege 15 shows as ADMIN and 2 as ENROLEMENT, and Lee's new password shows
            // masked.
            Assert.Contains("AC1006 7101 Lee Chan Jr 301 **** ADMIN 31", b.Text());
            Assert.Contains("AC1006 7102 Mia Tan 202 ENROLEMENT 32", b.Text());

            string queue = TerminalTests.Queue("AC1006", "0");
            // Each edited user is queued to its terminal, AC1006, with the saved values; Grp takes
            // the posted txt_user_id.
            Assert.Contains("SET_USER SetUser PIN=7101 Name=Lee Chan Jr Pri=15 Passwd=7171 Card=301 Grp=31", queue);
            Assert.Contains("SET_USER SetUser PIN=7102 Name=Mia Tan Pri=2 Passwd= Card=202 Grp=32", queue);
        }

        [Fact]
        public void AdminAccountsRefuseAnEmptyPasswordAndABadEmailThenSaveDetailsAndRights()
        {
            Browser admin = Browser.SignIn();
            // The prefix is "e" plus nine hex digits, which keeps each run's accounts apart and
            // lets the TextBox3 search find only them.
            string run = "e" + Guid.NewGuid().ToString("N").Substring(0, 9);
            AdminTests.NewAccount(admin, run + "0");
            // The extra argument gives the second account the admin privilege, as the Selected
            // check below shows; the first account is personnel.
            AdminTests.NewAccount(admin, run + "1", "1");
            // Each call signs in afresh and re-opens the list, so it reads the stored state rather
            // than a page left by an earlier post.
            Func<Browser> edit = () =>
            {
                Browser list = Browser.SignIn().Get("admin.aspx").Post("ADMIN_BtnSearch", "TextBox3", run);
                return list.Post("cmdEdit", TerminalTests.Box(list, run + "0"), "on", TerminalTests.Box(list, run + "1"), "on");
            };
            Browser b = edit();
            Assert.Contains("Login ID: " + run + "0", b.Text());
            string one = Key(b, "txt_name", "Name " + run + "0"), two = Key(b, "txt_name", "Name " + run + "1");
            Assert.Equal("personnel", Selected(b, "ddl_privilege_" + one));
            Assert.Equal("admin", Selected(b, "ddl_privilege_" + two));
            // New accounts open with every rights checkbox unticked.
            Assert.DoesNotMatch("<input[^>]*chk_[^>]*checked", b.Html);

            // Account one has no password posted, and account two has a password but a bad e-mail.
            // Both problems are gathered into one message, each prefixed with its row key.
            b.Post("cmdSave", "txt_password_" + two, "pw2", "txt_email_" + two, "not-an-email");
            Assert.StartsWith("Error or the following problems: ", Message(b));
            Assert.Contains("ID " + one + ": Login password cannot be blank. ", Message(b));
            Assert.Contains("ID " + two + ": please enter a valid e-mail address. ", Message(b));
            Assert.DoesNotContain("ID " + two + ": Login password", Message(b));
            // A refused save does not write the typed password back into the page.
            Assert.DoesNotContain("value=\"pw2\"", b.Html);

            // This save fixes both rows and ticks one rights box on each: chk_tmc_e for one and
            // chk_user_d for two.
            b.Post("cmdSave", "txt_name_" + one, "Edited " + run, "txt_password_" + one, "new1", "txt_telephone_" + one, "03-1234",
                "txt_password_" + two, "new2", "txt_email_" + two, run + "@example.org", "txt_remarks_" + two, "night shift",
                "chk_tmc_e_" + one, "on", "chk_user_d_" + two, "on", "ddl_privilege_" + two, "personnel");
            Assert.Equal("Data updated.", Message(b));
            Assert.Equal("admin.aspx", BackTo(b));
            string accounts = Browser.SignIn().Get("admin.aspx").Post("ADMIN_BtnSearch", "TextBox3", run).Text();
            Assert.Contains(run + "0 Edited " + run, accounts);
            Assert.Contains(run + "1 Name " + run + "1 " + run + "@example.org", accounts);
            // Signing in with the new password shows that it was stored.
            Browser.SignIn(run + "0", "new1");

            b = edit();
            // Counts a box as ticked when its name appears in Fields, relying on an unticked
            // checkbox being left out of a form's values.
            Func<string, bool> ticked = box => b.Fields().ContainsKey(b.Name(box));
            // Only the _e and _d boxes were posted, yet chk_tmc and chk_user are now ticked on the
            // same rows, while every other box checked here stays clear.
            Assert.True(ticked("chk_tmc_" + one) && ticked("chk_tmc_e_" + one) && ticked("chk_user_" + two) && ticked("chk_user_d_" + two));
            Assert.False(ticked("chk_tmc_d_" + one) || ticked("chk_user_" + one) || ticked("chk_tmc_" + two));
            Assert.Equal(one, Key(b, "txt_telephone", "03-1234"));
            Assert.Equal(two, Key(b, "txt_remarks", "night shift"));
            Assert.Equal("personnel", Selected(b, "ddl_privilege_" + two));
        }

        [Fact]
        public void CancelAndTheBreadcrumbReturnWithoutSavingAndTheGuardsGoToPagesThatExist()
        {
            // Cancel is posted with a changed alias, and the list still shows AC1002's alias as
            // Store.
            Browser b = EditTerminals().Post("cmdCancel", "txt_alias_AC1002", "Not saved");
            Assert.EndsWith("/terminal.aspx", b.Url.AbsolutePath);
            Assert.Contains("AC1002 Back Door Active Store 0", b.Text());
            // The rows went with the cancel: a second visit goes back to the list.
            Assert.EndsWith("/terminal.aspx", b.Get("editlist.aspx?name=terminal").Url.AbsolutePath);

            b = Browser.SignIn().Get("employee.aspx");
            b.Post("EMP_BtnSearch", "TextBox1", "6005");
            b.Post("cmdEdit", TerminalTests.Box(b, "6005"), "on");
            Assert.Contains("Employee Maintenance Employee", b.Text());
            // Posting back the breadcrumb link hylParent with an edited name also leaves the page
            // without saving.
            b.PostBack("ctl00$ContentPlaceHolder1$hylParent", "", "txt_name_" + Key(b, "txt_name", "Ivan Raj"), "Not saved");
            Assert.EndsWith("/employee.aspx", b.Url.AbsolutePath);
            Assert.Contains("6005 Ivan Raj", b.Post("EMP_BtnSearch", "TextBox1", "6005").Text());

            // editlist without a name sends a signed-in user home, and a visitor who has not
            // signed in goes to the login page.
            Assert.EndsWith("/home.aspx", b.Get("editlist.aspx").Url.AbsolutePath);
            Assert.EndsWith("/login.aspx", new Browser().Get("editlist.aspx?name=terminal").Url.AbsolutePath);
        }
    }
}

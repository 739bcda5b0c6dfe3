/*
 * Exercises admin.aspx through Browser: its paged, sortable account list, inline edit and delete,
 * the add links, and the module-rights dialog. Accounts are made on userentry.aspx under a fresh
 * random prefix, so a search for that prefix returns only the current test's rows, and Logins
 * reads them back in page order. Update fills the edit row by column header. Each test then checks
 * that the alerts, the HTML and a later sign-in agree with what was saved.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Fenlenix.Tests
{
    /// <summary>The admin accounts page: list, inline edit, delete, add and module rights.</summary>
    public class AdminTests
    {
        /// <summary>
        /// Grid has no trailing $ because it is also the postback target for arguments such as
        /// "Sort$login" or "Edit$0"; row boxes are joined as Grid + "$ctl02$...". Rights, the
        /// dialog's rights grid, already ends in $.
        /// </summary>
        const string Grid = "ctl00$ContentPlaceHolder1$GridView1";
        const string Rights = "ctl00$ContentPlaceHolder1$GridView3$";

        /// <summary>Makes an account on userentry.aspx (member "1" is an administrator).</summary>
        internal static string NewAccount(Browser admin, string user, string member = "0", string password = "pw", params string[] ticks)
        {
            admin.Get("userentry.aspx");
            foreach (string box in ticks)
                admin.PostBack("ctl00$ContentPlaceHolder1$GridView1$" + box, "", "ctl00$ContentPlaceHolder1$GridView1$" + box, "on");
            admin.Post("CreateAccount", "txtUserName", user, "txtFullName", "Name " + user, "txtEmail", user + "@example.com",
                "txtPass", password, "txtConfirmPass", password, "txtAddress", "1 Road", "cboMember", member);
            Assert.Contains("showclientmessage ('Account Created Successfully')", admin.Html);
            return user;
        }

        static string Run()
        {
            // Returns "a" plus 10 hex digits. Tests append digits to it, such as run + "03", and
            // Logins then finds those accounts by the prefix.
            return "a" + Guid.NewGuid().ToString("N").Substring(0, 10);
        }

        static Browser Search(string user, string status = "Active")
        {
            // Each call signs in again, so the search starts from a fresh session; TextBox3 is the
            // login filter.
            return Browser.SignIn().Get("admin.aspx").Post("ADMIN_BtnSearch", "TextBox3", user, "cboStatus", status);
        }

        /// <summary>The form name of the edit row's box under a column header.</summary>
        static string Box(Browser b, string header)
        {
            // Edit-row inputs carry their column header as their title, so a box is found without
            // knowing its generated name.
            return Regex.Match(b.Html, "name=\"([^\"]+)\" title=\"" + header + "\"").Groups[1].Value;
        }

        static Browser Update(Browser b, params string[] headerValues)
        {
            // Takes the Update link's target from its __doPostBack call, where the quotes appear
            // HTML-encoded as &#39;.
            string link = Regex.Match(b.Html, "__doPostBack\\(&#39;([^&]+)&#39;,&#39;&#39;\\)\">Update<").Groups[1].Value;
            string[] values = new string[headerValues.Length];
            // headerValues alternate header and value, so the loop steps by two, and an odd count
            // throws at values[i + 1]. For ("Name", "") it posts the Name box's form name with an
            // empty value.
            for (int i = 0; i < values.Length; i += 2)
            {
                // The Status column is a drop-down with no title, so it is found by its control
                // name.
                values[i] = headerValues[i] == "Status" ? b.Name("ddlPatholTimeUpto") : Box(b, headerValues[i]);
                values[i + 1] = headerValues[i + 1];
            }
            return b.PostBack(link, "", values);
        }

        static string[] Logins(Browser b, string run)
        {
            // Any cell whose whole text is the prefix followed by digits counts, in the order the
            // page lists them.
            return Regex.Matches(b.Html, ">(" + run + "[0-9]+)<").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
        }

        [Fact]
        public void AccountListPagesFiltersAndSearchesWithDatesInTheSetting()
        {
            Browser admin = Browser.SignIn();
            string run = Run();
            // Creates run + "00" to run + "05"; the two digits keep login order the same as
            // creation order.
            for (int i = 0; i < 6; i++) NewAccount(admin, run + i.ToString("00"));

            Browser b = Search(run);
            // Five of the six accounts fit on the first page.
            Assert.Contains("5 (Total 6)", b.Text());
            Assert.Equal(5, Logins(b, run).Length);
            // The creation date is listed as yyyy-MM-dd, which is today for these new accounts.
            Assert.Contains("<td>" + DateTime.Now.ToString("yyyy-MM-dd") + "</td>", b.Html);
            b.Post("cmdNext");
            // The second page holds just the sixth account.
            Assert.Contains("6-6 (Total 6)", b.Text());
            Assert.Equal(new[] { run + "05" }, Logins(b, run));
            b.Post("cmdNext");
            // Moving past either end of the list is refused with an alert.
            Assert.Equal(new[] { "This is already the last page." }, b.Alerts());
            b.Post("cmdFirst");
            Assert.Contains(run + "00", Logins(b, run));
            b.Post("cmdPrevious");
            Assert.Equal(new[] { "This is already the first page." }, b.Alerts());

            // Each search empties the previous filter box, so only one filter applies: TextBox1 is
            // the full name and TextBox2 the e-mail.
            b.Post("ADMIN_BtnSearch", "TextBox3", "", "TextBox1", "Name " + run + "03");
            Assert.Equal(new[] { run + "03" }, Logins(b, run));
            b.Post("ADMIN_BtnSearch", "TextBox1", "", "TextBox2", run + "04@example.com");
            Assert.Equal(new[] { run + "04" }, Logins(b, run));
            b.Post("ADMIN_BtnSearch", "TextBox2", "", "TextBox3", run, "cboStatus", "Disabled");
            // New accounts are active, so the Disabled filter lists none of them.
            Assert.Empty(Logins(b, run));
            Assert.Contains("No record found.", b.Text());
        }

        [Fact]
        public void HeaderClickSortsBothWaysWithTheArrow()
        {
            Browser admin = Browser.SignIn();
            string run = Run();
            // The accounts are created out of order, so the listed order can only come from the
            // sort.
            NewAccount(admin, run + "1");
            NewAccount(admin, run + "0");
            NewAccount(admin, run + "2");

            Browser b = Search(run);
            // The first click sorts ascending with an up arrow beside the header link; the second
            // click reverses it with a down arrow.
            b.PostBack(Grid, "Sort$login");
            Assert.Equal(new[] { run + "0", run + "1", run + "2" }, Logins(b, run));
            Assert.Matches("Sort\\$login&#39;\\)\">Login</a><img [^>]*src=\"images/arrow_up.gif\"", b.Html);
            b.PostBack(Grid, "Sort$login");
            Assert.Equal(new[] { run + "2", run + "1", run + "0" }, Logins(b, run));
            Assert.Matches("Sort\\$login&#39;\\)\">Login</a><img [^>]*src=\"images/arrow_down.gif\"", b.Html);
        }

        [Fact]
        public void InlineEditSavesTheAccountAndTheNewPasswordSignsIn()
        {
            string user = NewAccount(Browser.SignIn(), Run(), password: "old-pass");
            // The search matches one account, so Edit$0 opens its row.
            Browser b = Search(user).PostBack(Grid, "Edit$0");
            Assert.Equal(user, b.Fields()[Box(b, "Login")]);
            // The password box opens empty and is filled only when the password is to change.
            Assert.Equal("", b.Fields()[Box(b, "Password")]);
            Update(b, "Login", user + "x", "Name", "Changed Name", "Password", "new-pass", "Email", "changed@example.com",
                "Status", "Disabled", "User Login", "yes");
            Assert.Equal(new[] { "Account updated." }, b.Alerts());

            b = Search(user + "x", "Disabled");
            // The empty cell between name and e-mail is the phone, which was left blank at
            // creation. The row must show the new status and user-login flag.
            Assert.Matches(">" + user + "x</td><td>Changed Name</td><td>&nbsp;</td><td>changed@example.com</td>.*?<td>Disabled</td><td>yes</td>", b.Html);
            Browser.SignIn(user + "x", "new-pass");
            Browser old = new Browser().Get("login.aspx").Post("cmdlogin", "userName", user + "x", "userPassword", "old-pass");
            Assert.Contains("Login failed. Invalid User Name and/or Password.", old.Alerts());
        }

        [Fact]
        public void InlineEditRefusesEmptyNameAndBadEmailAndKeepsAnEmptyPassword()
        {
            // The "z" prefix places this login after other prefixes in a login sort, so editing a
            // stale sorted row 0 would open some other account.
            string user = NewAccount(Browser.SignIn(), "z" + Run(), password: "kept");
            // A sort keeps its rows for the edit link; a later visit must not edit those rows.
            Browser b = Browser.SignIn().Get("admin.aspx").PostBack(Grid, "Sort$login");
            b.Get("admin.aspx").Post("ADMIN_BtnSearch", "TextBox3", user).PostBack(Grid, "Edit$0");
            Assert.Equal(user, b.Fields()[Box(b, "Login")]);

            Update(b, "Name", "");
            // Each validation message ends with a newline.
            Assert.Equal(new[] { "Name is required.\n" }, b.Alerts());
            Update(b, "Name", "Kept", "Email", "no-at-sign");
            Assert.Equal(new[] { "Invalid email format.\n" }, b.Alerts());
            // An empty password keeps the stored one, which the sign-in with "kept" then proves.
            Update(b, "Email", "kept@example.com", "Password", "");
            Assert.Equal(new[] { "Account updated." }, b.Alerts());
            Assert.Contains("<td>Kept</td><td>&nbsp;</td><td>kept@example.com</td>", b.Html);
            Browser.SignIn(user, "kept");
        }

        [Fact]
        public void DeleteAsksFirstAndRemovesOneOrTheTickedAccounts()
        {
            Browser admin = Browser.SignIn();
            string run = Run();
            for (int i = 0; i < 3; i++) NewAccount(admin, run + i);

            Browser b = Search(run);
            // The row's Delete link confirms through its own onclick; the bulk button uses the
            // ConfirmButtonExtender form.
            Assert.Contains("<a onclick=\"return confirm(&#39;Delete this account?&#39;);\" href=\"javascript:__doPostBack(&#39;" + Grid + "&#39;,&#39;Delete$0&#39;)\">Delete</a>", b.Html);
            Assert.Contains("onclick=\"if (!confirm(&#39;Delete the ticked accounts?&#39;)) return false;\"", b.Html);
            // Edit switches the row to an Update link, and Cancel returns it to normal before the
            // delete.
            b.PostBack(Grid, "Edit$0");
            Assert.Matches("<a href=\"javascript:__doPostBack\\(&#39;[^&]+&#39;,&#39;&#39;\\)\">Update</a>", b.Html);
            b.PostBack(Grid, "Cancel$0");

            b.PostBack(Grid, "Delete$0");
            Assert.Equal(new[] { "Account deleted." }, b.Alerts());
            Assert.Equal(new[] { run + "1", run + "2" }, Logins(b, run));
            Browser gone = new Browser().Get("login.aspx").Post("cmdlogin", "userName", run + "0", "userPassword", "pw");
            Assert.Contains("Login failed. Invalid User Name and/or Password.", gone.Alerts());

            // With nothing ticked, the bulk delete only raises an alert.
            b.PostBack("ctl00$ContentPlaceHolder1$cmdDelete");
            Assert.Equal(new[] { "Please tick the accounts to delete." }, b.Alerts());
            // ctl02 and ctl03 are the two rows left after the first delete.
            b.PostBack("ctl00$ContentPlaceHolder1$cmdDelete", "", Grid + "$ctl02$chkCheck", "on", Grid + "$ctl03$chkCheck", "on");
            Assert.Equal(new[] { "Account deleted." }, b.Alerts());
            Assert.Empty(Logins(b, run));
            Assert.Contains("No record found.", Search(run).Text());
        }

        [Fact]
        public void AddButtonAndLinkOpenTheAccountCreationPage()
        {
            Browser b = Browser.SignIn().Get("admin.aspx");
            // The Add New link's address is read from the page so it can be followed directly,
            // apart from the button.
            string link = Regex.Match(b.Html, "href=\"([^\"]+)\">Add New</a>").Groups[1].Value;
            b.Post("cmdAddNewAdmin");
            // Finding txtUserName shows that the button led to userentry.aspx.
            Assert.Equal("txtUserName", b.Name("txtUserName").Split('$').Last());
            b.Get("admin.aspx").Get(link);
            Assert.Equal("CreateAccount", b.Name("CreateAccount").Split('$').Last());

            string user = Run();
            b.Post("CreateAccount", "txtUserName", user, "txtFullName", "Added", "txtEmail", user + "@example.com",
                "txtPass", "pw", "txtConfirmPass", "pw", "txtAddress", "1 Road");
            // An account made from the linked page is then listed by the admin search.
            Assert.Contains(">" + user + "</td>", Search(user).Html);
        }

        [Fact]
        public void ModuleRightsDialogShowsWhatUserentryWroteAndSavesChanges()
        {
            Browser admin = Browser.SignIn();
            // Terminal List's Edit box (row 0), which also ticks its View.
            string chief = NewAccount(admin, Run(), "1", "pw", "ctl02$chkCheckE");
            string clerk = NewAccount(admin, Run());

            Browser b = Browser.SignIn().Get("admin.aspx");
            // The dialog opens after the button's postback has filled its list.
            Assert.DoesNotContain("onclick", Regex.Match(b.Html, "<input[^>]*cmdUpdateAdmin\"[^>]*>").Value);
            b.Post("cmdUpdateAdmin");
            // After the postback, the startup script shows the dialog's panel.
            Assert.Contains("_Panel1').style.display='block';", b.Html);
            // The user list offers administrators only, as "id - login"; the captured id selects
            // chief.
            string id = Regex.Match(b.Html, "<option value=\"([0-9]+)\">[0-9]+ - " + chief + "</option>").Groups[1].Value;
            Assert.NotEqual("", id);
            Assert.DoesNotContain(" - " + clerk + "<", b.Html);

            // Choosing the user loads its saved rights into the grid.
            b.PostBack("cboUserID", "", "cboUserID", id);
            Assert.Contains(">Terminal List<", b.Html);
            Func<string, bool> ticked = box => b.Fields().ContainsKey(Rights + box);
            const string selectAllView = "ctl01$chkCheckV";
            Assert.True(ticked("ctl02$chkCheckV") && ticked("ctl02$chkCheckE"));
            // Terminal List has no Delete tick, and Terminal System Log has no View yet.
            Assert.False(ticked("ctl02$chkCheckD") || ticked("ctl04$chkCheckV"));

            // Delete on Terminal System Log (row 2) ticks its View and leaves Transaction's (row 3).
            b.PostBack(Rights + "ctl04$chkCheckD", "", Rights + "ctl04$chkCheckD", "on");
            Assert.True(ticked("ctl04$chkCheckV"));
            Assert.False(ticked("ctl05$chkCheckV"));
            // cmdOK saves the ticks for the chosen user.
            b.Post("cmdOK");
            Assert.Equal(new[] { "Account updated." }, b.Alerts());

            // Reopening the dialog and selecting the user again reads the saved rights back.
            b.Post("cmdUpdateAdmin").PostBack("cboUserID", "", "cboUserID", id);
            Assert.True(ticked("ctl02$chkCheckV") && ticked("ctl02$chkCheckE") && ticked("ctl04$chkCheckV") && ticked("ctl04$chkCheckD"));
            // Select-all View stays unticked while some rows lack View.
            Assert.False(ticked("ctl02$chkCheckD") || ticked("ctl05$chkCheckV") || ticked(selectAllView));

            // Ticking select-all View ticks every row's View. Once saved and reloaded, select-all
            // shows ticked too, since every row now has View.
            b.PostBack(Rights + selectAllView, "", Rights + selectAllView, "on");
            Assert.True(ticked("ctl03$chkCheckV") && ticked("ctl05$chkCheckV"));
            b.Post("cmdOK").Post("cmdUpdateAdmin").PostBack("cboUserID", "", "cboUserID", id);
            Assert.True(ticked("ctl05$chkCheckV") && ticked(selectAllView));
        }
    }
}

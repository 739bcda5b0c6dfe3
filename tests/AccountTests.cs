/*
 * Drives the account pages end to end through Browser: it signs in, posts forms, and reads back
 * alerts, page text and form fields. Each test makes its own account with a random name, so runs
 * do not collide on a name. A password is proved by signing in with it afterwards. Where an old
 * password must be refused, a fresh Browser with no session makes the attempt. The mail test reads
 * the outgoing message from a log file kept by a local SMTP server.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace Fenlenix.Tests
{
    /// <summary>New user accounts, change password, profile and the forgotten-password mail.</summary>
    public class AccountTests
    {
        /// <summary>
        /// Form-name prefix of userentry's rights grid rows: ctl01 is the header row holding the
        /// select-all boxes, and data rows start at ctl02, so ctl04 is the third row.
        /// </summary>
        const string Grid = "ctl00$ContentPlaceHolder1$GridView1$";

        /// <summary>Creates an account on userentry.aspx as admin and returns its user name.</summary>
        static string NewAccount(string password, string email = null)
        {
            // Takes the first 12 hex digits of a new GUID, giving a 13-character name that is not
            // expected to exist yet.
            string user = "u" + Guid.NewGuid().ToString("N").Substring(0, 12);
            Browser b = Browser.SignIn().Get("userentry.aspx");
            // The e-mail defaults to the user name at example.com; the profile and
            // forgotten-password tests expect exactly that address.
            b.Post("CreateAccount", "txtUserName", user, "txtFullName", "Test User", "txtEmail", email ?? user + "@example.com",
                "txtPhoneNo", "555 0100", "txtPass", password, "txtConfirmPass", password, "txtAddress", "1 Test Road");
            // Success shows in the page's own script call rather than as an alert, so the raw HTML
            // is searched.
            Assert.Contains("showclientmessage ('Account Created Successfully')", b.Html);
            return user;
        }

        [Fact]
        public void NewUserAccountWithModuleRightsSignsInAndATakenNameIsRefused()
        {
            Browser b = Browser.SignIn().Get("userentry.aspx");
            Assert.Contains("Terminal System Log", b.Text());
            // Posting back the name field checks it at once; a taken name raises an alert and the
            // field comes back emptied.
            b.PostBack("txtUserName", "", "txtUserName", "admin");
            Assert.Contains("User Name Already Exists", b.Alerts());
            Assert.Equal("", b.Fields()[b.Name("txtUserName")]);

            // Edit on the Terminal System Log row (row 3) ticks its View; select-all View ticks every row.
            b.PostBack(Grid + "ctl04$chkCheckE", "", Grid + "ctl04$chkCheckE", "on");
            // Only ticked boxes appear among the posted fields, so ContainsKey reads a tick.
            // ctl02's View staying unticked shows that the Edit tick touched its own row only.
            Assert.True(b.Fields().ContainsKey(Grid + "ctl04$chkCheckV"));
            Assert.False(b.Fields().ContainsKey(Grid + "ctl02$chkCheckV"));
            b.PostBack(Grid + "ctl01$chkSelectAllV", "", Grid + "ctl01$chkSelectAllV", "on");
            Assert.True(b.Fields().ContainsKey(Grid + "ctl02$chkCheckV"));

            string user = "u" + Guid.NewGuid().ToString("N").Substring(0, 12);
            b.Post("CreateAccount", "txtUserName", user, "txtFullName", "New User", "txtEmail", user + "@example.com",
                "txtPass", "secret1", "txtConfirmPass", "secret1", "txtAddress", "2 Test Road", "cboMember", "1");
            Assert.Contains("showclientmessage ('Account Created Successfully')", b.Html);
            // Signing in as the new account is the check that creation stored the password.
            Browser.SignIn(user, "secret1");
        }

        [Fact]
        public void ChangePasswordRefusesMismatchAndWrongOldPasswordThenSavesTheNewOne()
        {
            string user = NewAccount("old-pass");
            Browser b = Browser.SignIn(user, "old-pass").Get("changepassword.aspx");
            b.Post("cmdChange", "userPassword", "old-pass", "NewPassword", "new-pass", "ConfirmPassword", "other");
            Assert.Equal(new[] { "New Password and Confirm Password Must Be Same" }, b.Alerts());
            b.Post("cmdChange", "userPassword", "wrong", "NewPassword", "new-pass", "ConfirmPassword", "new-pass");
            Assert.Equal(new[] { "Wrong Old Password" }, b.Alerts());
            // After both refusals the old password still signs in, so neither attempt changed it.
            Browser.SignIn(user, "old-pass");

            b.Post("cmdChange", "userPassword", "old-pass", "NewPassword", "new-pass", "ConfirmPassword", "new-pass");
            Assert.Equal(new[] { "Password Changed Successfully" }, b.Alerts());
            Browser.SignIn(user, "new-pass");
            // A new Browser carries no session, so this is a fresh login with the replaced
            // password.
            Browser old = new Browser().Get("login.aspx").Post("cmdlogin", "userName", user, "userPassword", "old-pass");
            Assert.Contains("Login failed. Invalid User Name and/or Password.", old.Alerts());
        }

        [Fact]
        public void ProfileShowsTheAccountSavesEditsAndItsValidatorsFlagBadFields()
        {
            string user = NewAccount("pw");
            Browser b = Browser.SignIn(user, "pw").Get("profile.aspx");
            // The user id is shown as text in a span rather than as an input, so it is matched in
            // the HTML.
            Assert.Matches("txtuserId\">[0-9]+</span>", b.Html);
            Assert.Equal(user, b.Fields()[b.Name("txtusername")]);
            Assert.Equal("Test User", b.Fields()[b.Name("txtname")]);
            Assert.Equal("1 Test Road", b.Fields()[b.Name("txtaddress")]);
            Assert.Equal("555 0100", b.Fields()[b.Name("txtphone")]);
            Assert.Equal(user + "@example.com", b.Fields()[b.Name("txtemail")]);

            b.Post("btnSubmit", "txtname", "Renamed", "txtaddress", "3 New Street", "txtphone", "777", "txtemail", "new@example.com");
            Assert.Equal(new[] { "Profile Updated Successfully" }, b.Alerts());
            b.Get("profile.aspx");
            Assert.Equal("Renamed", b.Fields()[b.Name("txtname")]);
            Assert.Equal("3 New Street", b.Fields()[b.Name("txtaddress")]);
            Assert.Equal("777", b.Fields()[b.Name("txtphone")]);
            Assert.Equal("new@example.com", b.Fields()[b.Name("txtemail")]);
            Assert.DoesNotContain("Name is required", b.Text());

            // An empty name and an address without a domain trip both validators, whose messages
            // appear in the page text.
            b.Post("btnSubmit", "txtname", "", "txtemail", "new@");
            Assert.Contains("Name is required", b.Text());
            Assert.Contains("Invalid Email", b.Text());
        }

        [Fact]
        public void ForgottenPasswordIsMailedAndSignsIn()
        {
            string user = NewAccount("before");
            Browser b = new Browser().Get("login.aspx").Post("cmdForgotPassword");
            Assert.EndsWith("/forgot_password.aspx", b.Url.AbsolutePath);
            // An address that is not the account's own is refused with a message about the user
            // name.
            b.Post("Button1", "userName", user, "userEmail", "someone@example.com");
            Assert.Equal(new[] { "Please make sure your username is correct." }, b.Alerts());

            b.Post("Button1", "userName", user, "userEmail", user + "@example.com");
            Assert.Equal(new[] { "A password has been sent to your email" }, b.Alerts());
            // The SMTP log sits in .run, four directories above the test binaries. Each mail line
            // is logged as b'...', and the pattern follows that form to capture the 8-character
            // temporary password.
            string log = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.run/smtpd.log"));
            Match mail = Regex.Match(log, "b'To: " + user + "@example.com'.*?b'Dear, " + user + "'\\s*b'Your Web Profiles temporary password is ([^ ']{8})", RegexOptions.Singleline);
            // Passing the log as the message prints it when no matching mail is found.
            Assert.True(mail.Success, log);
            Browser.SignIn(user, mail.Groups[1].Value);
            // The reset replaced the old password, so signing in with it must now fail.
            b = new Browser().Get("login.aspx").Post("cmdlogin", "userName", user, "userPassword", "before");
            Assert.Contains("Login failed. Invalid User Name and/or Password.", b.Alerts());
        }

        [Fact]
        public void ForgottenPasswordKeepsThePasswordWhenTheMailFails()
        {
            // The page mails the account's own address; one the mail client cannot take fails the send.
            string user = NewAccount("kept", "no-mailbox");
            Browser b = new Browser().Get("forgot_password.aspx");
            // The send to an address without a domain fails, and the page must say so and leave
            // the password as it was.
            b.Post("Button1", "userName", user, "userEmail", "no-mailbox");
            Assert.Equal(new[] { "The e-mail could not be sent; your password has not been changed." }, b.Alerts());
            Browser.SignIn(user, "kept");
        }
    }
}

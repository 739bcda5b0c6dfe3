using System;
using System.Linq;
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
        static readonly string[] Seed = { "cboDateFormat", "0", "cboTimeFormat", "0", "txtNumOfRow", "20", "txtRealTimeRow", "5",
            "txtAutoRefresh", "2", "txtsmtp", "127.0.0.1", "txtPort", "2525", "txtEmail", "fenlenix@localhost" };

        static void AssertForm(Browser b, params string[] idValues)
        {
            for (int i = 0; i < idValues.Length; i += 2) Assert.Equal(idValues[i + 1], b.Fields()[b.Name(idValues[i])]);
        }

        [Fact]
        public void SavedSettingsComeBackAtTheNextSignInAndTheMailUsesThem()
        {
            Browser b = Browser.SignIn().Get("systemsetting.aspx");
            AssertForm(b, Seed);
            string user = "s" + Guid.NewGuid().ToString("N").Substring(0, 12);
            Browser.SignIn().Get("userentry.aspx").Post("CreateAccount", "txtUserName", user, "txtFullName", "Mail User",
                "txtEmail", user + "@example.com", "txtPass", "pw", "txtConfirmPass", "pw", "txtAddress", "1 Road");
            try
            {
                b.Post("cmdSubmit", "cboDateFormat", "2", "cboTimeFormat", "1", "txtNumOfRow", "7", "txtRealTimeRow", "9",
                    "txtAutoRefresh", "4", "txtPort", "2526");
                Assert.Equal(new[] { "System settings saved successfully" }, b.Alerts());
                AssertForm(Browser.SignIn().Get("systemsetting.aspx"), "cboDateFormat", "2", "cboTimeFormat", "1",
                    "txtNumOfRow", "7", "txtRealTimeRow", "9", "txtAutoRefresh", "4", "txtPort", "2526");

                // Nothing listens on the saved port, so the mail fails and the password stays.
                Browser mail = new Browser().Get("forgot_password.aspx");
                mail.Post("Button1", "userName", user, "userEmail", user + "@example.com");
                Assert.Equal(new[] { "The e-mail could not be sent; your password has not been changed." }, mail.Alerts());
                Browser.SignIn(user, "pw");
            }
            finally
            {
                Browser.SignIn().Get("systemsetting.aspx").Post("cmdSubmit", Seed);
            }
            AssertForm(Browser.SignIn().Get("systemsetting.aspx"), Seed);
        }

        [Fact]
        public void ValidatorsRefuseANonNumberAnEmptyFieldABadEmailAndUnmatchedPasswords()
        {
            var cases = new[] {
                new[] { "Please enter numbers only", "txtNumOfRow", "ten" },
                new[] { "This field is required", "txtRealTimeRow", "" },
                new[] { "Please enter numbers only", "txtAutoRefresh", "2s" },
                new[] { "Invalid e-mail address", "txtEmail", "no-at-sign" },
                new[] { "Password and Confirm Password do not match", "txtEmailPassword", "secret", "txtConfirmPassword", "other" } };
            foreach (string[] c in cases)
            {
                Browser b = Browser.SignIn().Get("systemsetting.aspx");
                Assert.DoesNotContain(c[0], b.Text());
                b.Post("cmdSubmit", c.Skip(1).ToArray());
                Assert.Contains(c[0], b.Text());
                Assert.Empty(b.Alerts());
                Assert.NotEqual(c[2], Browser.SignIn().Get("systemsetting.aspx").Fields()[b.Name(c[1])]);
            }
        }
    }
}

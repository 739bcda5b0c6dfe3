/*
 * Exercises sign-in and sign-out through the site's pages, as an anonymous or a signed-in browser.
 * It covers refusals on login.aspx, redirects from the entry page, the links the signed-in frame
 * renders, the logout notice and the news on the home page. The news test rewrites a file in the
 * site's source tree, so it saves the file's text first and writes it back whatever happens.
 */
using System;
using System.IO;
using Xunit;

namespace Fenlenix.Tests
{
    /// <summary>Sign in, the entry page, the frame, sign out and the home page's news.</summary>
    public class SignInTests
    {
        [Fact]
        public void SignInRefusesEmptyFieldsAndWrongPasswordAndOpensHome()
        {
            Browser b = new Browser().Get("login.aspx");
            b.Post("cmdlogin", "userName", "admin", "userPassword", "");
            // An empty password gets its own message, different from the wrong-password one.
            Assert.Contains("Please enter your Name and Password.", b.Alerts());
            b.Post("cmdlogin", "userName", "admin", "userPassword", "wrong");
            Assert.Contains("Login failed. Invalid User Name and/or Password.", b.Alerts());
            // A refused sign-in leaves the browser on login.aspx.
            Assert.EndsWith("/login.aspx", b.Url.AbsolutePath);
            // Each refusal gives its database connection back: more refusals than the pool holds (100)
            // still let the right password in.
            for (int i = 0; i < 100; i++) b.Post("cmdlogin", "userName", "admin", "userPassword", "wrong");

            b = Browser.SignIn();
            // The frame shows the signed-in user's name in lblUsername.
            Assert.Matches("id=\"ctl00_lblUsername\">admin<", b.Html);
        }

        [Fact]
        public void EntryPageSendsSignedInUsersHomeAndOthersToSignIn()
        {
            Browser anonymous = new Browser();
            // The site root and both spellings of Default.aspx are covered; an anonymous browser
            // lands on login.aspx from each of them and from home.aspx.
            foreach (string path in new[] { "", "Default.aspx", "default.aspx" })
                Assert.EndsWith("/login.aspx", anonymous.Get(path).Url.AbsolutePath);
            Assert.EndsWith("/login.aspx", anonymous.Get("home.aspx").Url.AbsolutePath);

            Browser b = Browser.SignIn();
            foreach (string path in new[] { "", "Default.aspx", "default.aspx" })
                Assert.EndsWith("/home.aspx", b.Get(path).Url.AbsolutePath);
        }

        [Fact]
        public void FrameLinksMenuAndLanguageList()
        {
            Browser b = Browser.SignIn();
            Assert.Contains("href=\"home.aspx\">Home</a>", b.Html);
            Assert.Contains("href=\"profile.aspx\">Account Info</a>", b.Html);
            Assert.Contains("href=\"changepassword.aspx\">Change Password</a>", b.Html);
            Assert.Contains("href=\"LogoutProcess.aspx?LogoutProcess=True\">Logout</a>", b.Html);
            Assert.Matches("href=\"terminal.aspx\"[^>]*>Terminals</a>", b.Html);
            Assert.Matches("href=\"realsystemlog.aspx\"[^>]*>Real-time System Log</a>", b.Html);
            // The admin account's menu has no link to editlist.aspx.
            Assert.DoesNotContain("editlist.aspx", b.Html);

            // Changing the language must return to the same page with its query string kept.
            b.Get("home.aspx?x=1").PostBack("Language", "", "Language", "Deutsch");
            Assert.Equal("/home.aspx?x=1", b.Url.PathAndQuery);
        }

        [Fact]
        public void SignOutEmptiesTheSessionAndShowsTheNotice()
        {
            Browser b = Browser.SignIn();
            b.Get("LogoutProcess.aspx?LogoutProcess=True");
            Assert.Equal("/login.aspx?LogoutStatus=Successfully", b.Url.PathAndQuery);
            // The call to Logout_status must come after the function's definition in the page.
            Assert.True(b.Html.IndexOf("function Logout_status") < b.Html.IndexOf("Logout_status('Successfully');"));
            // The session is gone: home.aspx sends the browser back to sign-in.
            Assert.EndsWith("/login.aspx", b.Get("home.aspx").Url.AbsolutePath);
        }

        [Fact]
        public void HomeShowsTheStoredNewsAndUpdatesThemFromTheFeed()
        {
            // Goes from the test binary folder up four levels to the site's source, where the
            // stored news file is kept.
            string stored = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../src/news/RSS.xml");
            string before = File.ReadAllText(stored);
            try
            {
                Browser b = Browser.SignIn();
                Assert.Contains("Welcome to the attendance terminal site", b.Text());
                Assert.DoesNotContain("Fetched from the news feed", b.Text());

                b.Post("cmdUpdateNews");
                Assert.Contains("Update News Success", b.Alerts());
                Assert.Contains("Fetched from the news feed", b.Text());
                Assert.DoesNotContain("Welcome to the attendance terminal site", b.Text());
            }
            finally
            {
                // Writes the saved text back, so later runs see the stored news again.
                File.WriteAllText(stored, before);
            }
        }
    }
}

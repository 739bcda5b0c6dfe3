/*
 * A test helper that plays a browser against the running site over HTTP. Each Get, Post, PostBack
 * or Upload sends one request, and Answer stores the reply's address, HTML and content headers as
 * the state the next call reads. Posts rebuild the form from the stored HTML with Fields, turn
 * control IDs into form names with Name, and send to the form's action, resolved against the
 * current Url. SignIn chains these calls to log in first, and Alerts and Text read the stored page
 * for assertions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Xunit;

namespace Fenlenix.Tests
{
    /// <summary>
    /// Drives the started site as a browser would: keeps the cookies, reads the last page's form
    /// and posts it back with its hidden fields, the values typed and the button pressed.
    /// </summary>
    public class Browser
    {
        public const string Site = "http://127.0.0.1:8080/";
        /// <summary>
        /// The one cookie container keeps the login session cookie for every later request, so one
        /// Browser acts as one signed-in user.
        /// </summary>
        readonly HttpClient client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });
        public string Html = "";
        /// <summary>
        /// Starts at the site root so relative paths resolve against it; Answer replaces it with
        /// each response's final address.
        /// </summary>
        public Uri Url = new Uri(Site);
        public System.Net.Http.Headers.HttpContentHeaders Headers;

        public static Browser SignIn(string user = "admin", string password = "admin")
        {
            Browser b = new Browser().Get("login.aspx");
            b.Post("cmdlogin", "userName", user, "userPassword", password);
            // A successful login redirects to home.aspx, and HttpClient follows that redirect, so
            // the final address is what gets checked.
            Assert.EndsWith("/home.aspx", b.Url.AbsolutePath);
            return b;
        }

        public Browser Get(string path)
        {
            return Answer(client.GetAsync(new Uri(Url, path)).Result);
        }

        /// <summary>Presses a submit button (by its ID) with field ID/value pairs set first.</summary>
        public Browser Post(string button, params string[] idValues)
        {
            Dictionary<string, string> form = Fields();
            // Pairs are read as id, value, id, value; with an odd count, the last idValues[i + 1]
            // runs past the end of the array.
            for (int i = 0; i < idValues.Length; i += 2) form[Name(idValues[i])] = idValues[i + 1];
            // Only the pressed button's name goes into the post, which tells the page which click
            // to raise.
            if (button != null) form[Name(button)] = "x";
            // Image buttons post their click position as name.x and name.y, so both are added when
            // the stored HTML shows the button as type="image".
            if (button != null && Regex.IsMatch(Html, "type=\"image\" name=\"" + Regex.Escape(Name(button)) + "\"")) form[Name(button) + ".x"] = form[Name(button) + ".y"] = "1";
            return Send(new FormUrlEncodedContent(form));
        }

        /// <summary>Runs __doPostBack(target, argument), as links, sorting and paging do.</summary>
        public Browser PostBack(string target, string argument = "", params string[] idValues)
        {
            Dictionary<string, string> form = Fields();
            for (int i = 0; i < idValues.Length; i += 2) form[Name(idValues[i])] = idValues[i + 1];
            // A target that already holds '$' is taken as a full name as it stands; a plain ID
            // such as grid is looked up and becomes the name ending in $grid.
            form["__EVENTTARGET"] = target.Contains("$") ? target : Name(target);
            form["__EVENTARGUMENT"] = argument;
            return Send(new FormUrlEncodedContent(form));
        }

        /// <summary>Presses a submit button with a file chosen in a file box (by its ID), as multipart/form-data.</summary>
        public Browser Upload(string button, string fileBox, string fileName, string content)
        {
            var form = new MultipartFormDataContent();
            foreach (var field in Fields()) form.Add(new StringContent(field.Value), "\"" + field.Key + "\"");
            // The button goes in with the value "x", as in Post, but image buttons get no .x and
            // .y fields here.
            form.Add(new StringContent("x"), "\"" + Name(button) + "\"");
            form.Add(new ByteArrayContent(Encoding.UTF8.GetBytes(content)), "\"" + Name(fileBox) + "\"", "\"" + fileName + "\"");
            return Send(form);
        }

        Browser Send(HttpContent content)
        {
            // The action is decoded because the HTML escapes & as &amp;; an empty or missing
            // action resolves to the current Url.
            string action = HttpUtility.HtmlDecode(Regex.Match(Html, "<form[^>]*action=\"([^\"]*)\"").Groups[1].Value);
            return Answer(client.PostAsync(new Uri(Url, action), content).Result);
        }

        Browser Answer(HttpResponseMessage response)
        {
            // RequestUri here is the last request after redirects, so Url follows wherever the
            // site sent the browser.
            Url = response.RequestMessage.RequestUri;
            Html = response.Content.ReadAsStringAsync().Result;
            Headers = response.Content.Headers;
            // The page is stored before this check, so a failing status reports both the address
            // and the returned HTML.
            Assert.True(response.IsSuccessStatusCode, (int)response.StatusCode + " " + Url + "\n" + Html);
            return this;
        }

        /// <summary>The form's current values: inputs (ticked boxes only), selected options, text areas.</summary>
        public Dictionary<string, string> Fields()
        {
            var form = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(Html, "<input\\b([^>]*)>", RegexOptions.IgnoreCase))
            {
                string type = Attr(m.Value, "type") ?? "text", name = Attr(m.Value, "name");
                if (name == null || Regex.IsMatch(type, "^(submit|button|image|reset|file)$", RegexOptions.IgnoreCase)) continue;
                // Unticked checkboxes and radios are left out, because a browser does not send
                // them.
                if (Regex.IsMatch(type, "^(checkbox|radio)$", RegexOptions.IgnoreCase) && !Regex.IsMatch(m.Value, "\\schecked", RegexOptions.IgnoreCase)) continue;
                // A ticked checkbox with no value attribute posts "on", the browser default.
                form[name] = Attr(m.Value, "value") ?? (type == "checkbox" ? "on" : "");
            }
            foreach (Match m in Regex.Matches(Html, "<select\\b([^>]*)>(.*?)</select>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
            {
                var options = Regex.Matches(m.Groups[2].Value, "<option\\b[^>]*>", RegexOptions.IgnoreCase).Cast<Match>().Select(o => o.Value).ToList();
                // When no option is marked selected, the first option counts; a select with no
                // options adds nothing.
                string chosen = options.FirstOrDefault(o => Regex.IsMatch(o, "\\sselected", RegexOptions.IgnoreCase)) ?? options.FirstOrDefault();
                if (chosen != null) form[Attr(m.Value, "name")] = Attr(chosen, "value") ?? "";
            }
            foreach (Match m in Regex.Matches(Html, "<textarea\\b[^>]*>(.*?)</textarea>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
                form[Attr(m.Value, "name")] = HttpUtility.HtmlDecode(m.Groups[1].Value);
            return form;
        }

        /// <summary>The form name of a control by its ID (names end with $ID inside a master page).</summary>
        public string Name(string id)
        {
            foreach (Match m in Regex.Matches(Html, "name=\"([^\"]+)\""))
            {
                string name = HttpUtility.HtmlDecode(m.Groups[1].Value);
                // The first name in document order that equals the ID or ends with $ID wins, so
                // with two same-ID controls the earlier one is used.
                if (name == id || name.EndsWith("$" + id)) return name;
            }
            throw new KeyNotFoundException(id + " is not on " + Url);
        }

        static string Attr(string tag, string attribute)
        {
            // Only double-quoted values preceded by whitespace are found; single-quoted or
            // unquoted attributes give null.
            Match m = Regex.Match(tag, "\\s" + attribute + "=\"([^\"]*)\"", RegexOptions.IgnoreCase);
            return m.Success ? HttpUtility.HtmlDecode(m.Groups[1].Value) : null;
        }

        /// <summary>The texts of the alerts the page shows when it loads.</summary>
        public List<string> Alerts()
        {
            // Matches the alert('...') calls that msgBox writes, allowing backslash escapes
            // inside; Regex.Unescape and HtmlDecode turn the escaped text back into what the page
            // shows.
            return Regex.Matches(Html, "alert\\('((?:[^'\\\\]|\\\\.)*)'\\);").Cast<Match>()
                .Select(m => HttpUtility.HtmlDecode(Regex.Unescape(m.Groups[1].Value))).ToList();
        }

        /// <summary>The page's visible text, tags and scripts taken out.</summary>
        public string Text()
        {
            string text = Regex.Replace(Html, "<script.*?</script>|<style.*?</style>", " ", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            // Tags become spaces before decoding, so an entity like &lt; can't form a fake tag,
            // and runs of whitespace collapse to one space.
            return Regex.Replace(HttpUtility.HtmlDecode(Regex.Replace(text, "<[^>]+>", " ")), "\\s+", " ");
        }
    }
}

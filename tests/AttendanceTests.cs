/*
 * Drives the attendance pages through a signed-in Browser and checks what they render: the
 * transaction grid of punches, the system log grid and the auto-suggest endpoint. Grid.Rows turns
 * the page HTML into one pipe-joined string per table row, so the assertions compare plain text
 * rather than markup. Grid.Day builds the date and weekday of a seeded punch, counted from the
 * first day of the current month. Expected dates are derived from Grid.First instead of being
 * fixed. Most tests post several times on one Browser, so each step starts from the state the
 * previous step left.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Web;
using Xunit;

namespace Fenlenix.Tests
{
    /// <summary>The rows of a page's GridView1, cells joined with '|', the header row first.</summary>
    static class Grid
    {
        /// <summary>
        /// Postback target of the grid; posting it with arguments such as "Sort$date" or "Delete$0"
        /// sorts the grid or acts on a row.
        /// </summary>
        public const string Target = "ctl00$ContentPlaceHolder1$GridView1";
        /// <summary>
        /// Set once from the local clock when Grid is first used; every expected date below counts
        /// from it, so Day(0) is the first of the current month.
        /// </summary>
        public static readonly DateTime First = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);

        public static List<string> Rows(Browser b)
        {
            // Takes the first table whose opening tag mentions GridView1, up to the first </table>
            // after it. When the page has no such table, grid.Value is empty and Rows returns an
            // empty list, which the no-data tests rely on.
            Match grid = Regex.Match(b.Html, "<table[^>]*GridView1.*?</table>", RegexOptions.Singleline);
            // Cells of both kinds have their inner tags stripped, then are HTML-decoded, trimmed
            // and joined with '|'. For example, a header row of Emp No and In/Out cells becomes
            // "Emp No|In/Out". An empty cell still yields a field, which is why rows such as
            // "Delete||2|..." hold a double bar.
            return Regex.Matches(grid.Value, "<tr[^>]*>(.*?)</tr>", RegexOptions.Singleline).Cast<Match>()
                .Select(r => string.Join("|", Regex.Matches(r.Groups[1].Value, "<t[dh][^>]*>(.*?)</t[dh]>", RegexOptions.Singleline).Cast<Match>()
                    .Select(c => HttpUtility.HtmlDecode(Regex.Replace(c.Groups[1].Value, "<[^>]+>", "")).Trim()))).ToList();
        }

        /// <summary>A seeded punch of day d of this month: "date|weekday".</summary>
        public static string Day(int d, string separator = "|")
        {
            // Gives "yyyy-MM-dd" plus the separator plus the English weekday name. The separator
            // lets one value match a grid row ('|'), a text export (", ") or HTML export cells
            // ("</td><td>").
            return First.AddDays(d).ToString("yyyy-MM-dd") + separator + First.AddDays(d).DayOfWeek;
        }
    }

    /// <summary>transaction.aspx: the punches of a range, sorted, paged, filtered and exported.</summary>
    public class TransactionTests
    {
        [Fact]
        public void ListsTheMonthsPunchesAndFiltersByEmployee()
        {
            // rows[0] is the header, and a count of 6 means the header plus a first page of five
            // punches, out of 26 in the default range.
            Browser b = Browser.SignIn().Get("transaction.aspx");
            List<string> rows = Grid.Rows(b);
            Assert.Equal("Emp No|In/Out|Emp Name|Day|Time|Door No|Date", rows[0]);
            Assert.Equal(6, rows.Count);
            Assert.Contains("Records 1 - 5 of / 26", b.Text());

            // After the button name, the arguments come in name/value pairs; here TextBox1, the
            // employee box, is set to E2001.
            b.Post("TRANS_BtnSearch", "TextBox1", "E2001");
            string[] day0 = Grid.Day(0).Split('|');
            // Only one punch is left, so the whole list must be the header plus that row. day0[1]
            // is the weekday for the Day column and day0[0] the date for the Date column.
            Assert.Equal(new[] { rows[0], "E2001|IN|Dina Rahman|" + day0[1] + "|09:00|Main Door|" + day0[0] }, Grid.Rows(b));
        }

        [Fact]
        public void SortsByDateBothWaysWithTheArrowAndPages()
        {
            // The first Sort$date postback sorts in descending order and puts E9999 first, a row
            // whose In/Out and name cells are empty.
            Browser b = Browser.SignIn().Get("transaction.aspx").PostBack(Grid.Target, "Sort$date");
            Assert.StartsWith("E9999||", Grid.Rows(b)[1]);
            Assert.Contains("alt=\"Descending\"", b.Html);

            // Posting the same sort again switches to ascending order, and the alt text of the
            // arrow image follows the direction.
            b.PostBack(Grid.Target, "Sort$date");
            Assert.StartsWith("E1001|IN|Alice Tan|", Grid.Rows(b)[1]);
            // In this row the Door No column shows the number 1, and the date is the first of the
            // month.
            Assert.EndsWith("|08:01|1|" + Grid.First.ToString("yyyy-MM-dd"), Grid.Rows(b)[1]);
            Assert.Contains("alt=\"Ascending\"", b.Html);

            // Each page holds five rows, so one Next moves to rows 6 - 10.
            b.Post("cmdNext");
            Assert.Contains("6 - 10", b.Text());
            Assert.Equal("E1002|OUT|Bala Kumar|" + Grid.Day(0).Split('|')[1] + "|17:02|2|" + Grid.Day(0).Split('|')[0], Grid.Rows(b)[1]);
            b.Post("cmdLast");
            // 26 records at five per page leave one record on the last page, so the grid has the
            // header plus one row.
            Assert.Equal(2, Grid.Rows(b).Count);
            Assert.Contains("26 - 26", b.Text());
            b.Post("cmdNext");
            // Pressing Next on the last page raises an alert and the page does not move.
            Assert.Contains(" There is no next page. ", b.Alerts());
        }

        [Fact]
        public void DeepLinkOpensFilteredAndKeepsTheUsersChanges()
        {
            // The empno query string opens the page already filtered and sets the From box
            // (TextBox3) to a fixed early start. The range then covers two E2001 punches, shown as
            // the header plus two rows.
            Browser b = Browser.SignIn().Get("transaction.aspx?empno=E2001");
            Assert.Equal("2012-10-01", b.Fields()[b.Name("TextBox3")]);
            Assert.Equal(3, Grid.Rows(b).Count);

            // Moving From to the first of this month drops the earlier punch and leaves one row.
            // The empno filter stays in TextBox1 across the postback.
            b.Post("TRANS_BtnSearch", "TextBox3", Grid.First.ToString("yyyy-MM-dd"));
            Assert.Equal(Grid.First.ToString("yyyy-MM-dd"), b.Fields()[b.Name("TextBox3")]);
            Assert.Equal("E2001", b.Fields()[b.Name("TextBox1")]);
            Assert.Equal(2, Grid.Rows(b).Count);
        }

        [Fact]
        public void RangeWithoutPunchesShowsNoData()
        {
            // No punches fall in this range, so the grid renders no table rows at all and Rows
            // returns an empty list.
            Browser b = Browser.SignIn().Get("transaction.aspx").Post("TRANS_BtnSearch", "TextBox3", "2001-01-01", "TextBox4", "2001-01-31");
            Assert.Empty(Grid.Rows(b));
            Assert.Contains("No data found.", b.Text());
        }

        [Fact]
        public void VisitorsWithoutSignInAreSentToSignIn()
        {
            // A new Browser that never signed in is redirected; only the path of the final URL is
            // checked.
            Assert.EndsWith("/login.aspx", new Browser().Get("transaction.aspx").Url.AbsolutePath);
        }

        [Fact]
        public void ExportsTheRangeAsXlsHtmlAndTextFiles()
        {
            // Each entry lists the DropDownList1 choice, the file name prefix, the extension and
            // the expected content type.
            foreach (string[] f in new[] { new[] { "T", "Fenlenix_", ".txt", "text/plain" }, new[] { "H", "Fenlenix_", ".html", "application/html" },
                                          new[] { "S", "Xls_", ".xls", "application/vnd.ms-excel" } })
            {
                // Export opens the choice of type and cmdConfirmExport sends the file, so b.Html
                // now holds the file body rather than a page.
                Browser b = Browser.SignIn().Get("transaction.aspx").Post("Export").Post("cmdConfirmExport", "DropDownList1", f[0]);
                Assert.Equal("attachment", b.Headers.ContentDisposition.DispositionType);
                Assert.Equal(f[1] + DateTime.Now.ToString("yyyy-MM-dd") + f[2], b.Headers.ContentDisposition.FileName);
                Assert.Equal(f[3], b.Headers.ContentType.MediaType, StringComparer.OrdinalIgnoreCase);

                // The body is split on CRLF into 28 pieces: one header line, 26 data lines and one
                // closing piece. The closing piece is an empty string for text and </table> for
                // HTML and xls.
                string[] lines = b.Html.Split(new[] { "\r\n" }, StringSplitOptions.None);
                Assert.Equal(28, lines.Length);
                // In both formats the weekday sits right after the date, so Day joins those two
                // fields with the export's own separator.
                string day0 = Grid.Day(0, f[0] == "T" ? ", " : "</td><td>");
                if (f[0] == "T")
                {
                    Assert.Equal("EMP NO,EMP NAME,DATE,DAY,TIME,INOUT,DOOR NO", lines[0]);
                    // Each of the 26 data lines splits into seven comma-separated fields.
                    Assert.All(lines.Skip(1).Take(26), l => Assert.Equal(7, l.Split(',').Length));
                    Assert.Contains("E2001, Dina Rahman, " + day0 + ", 09:00, IN, Main Door", lines);
                    Assert.Equal("", lines[27]);
                }
                else
                {
                    // The HTML export must start with a bordered table whose header row of seven
                    // cells sits on one line. For xls, Matches only needs the head close and an
                    // empno first cell to appear somewhere in the line.
                    Assert.Matches(f[0] == "H" ? "^<table border='1'><tr>(<td[^>]*>[^<]+</td>){7}</tr>$" : "</head><table><tr><td>empno</td>", lines[0]);
                    // Data cells may be empty ([^<]*), while the HTML header cells must hold text.
                    Assert.All(lines.Skip(1).Take(26), l => Assert.Matches("^<tr>(<td>[^<]*</td>){7}</tr>$", l));
                    Assert.Contains("<tr><td>E2001</td><td>Dina Rahman</td><td>" + day0 + "</td><td>09:00</td><td>IN</td><td>Main Door</td></tr>", lines);
                    Assert.Equal("</table>", lines[27]);
                }
            }
        }
    }

    /// <summary>systemlog.aspx: the entries of a range, filtered, sorted, paged and deleted.</summary>
    public class SystemLogTests
    {
        [Fact]
        public void ListsTheRangeFilteredSortedAndPaged()
        {
            Browser b = Browser.SignIn().Get("systemlog.aspx");
            List<string> rows = Grid.Rows(b);
            // Each row starts with two extra columns. In data rows the first holds a "Delete" link
            // and the second is empty, as the row checked below shows.
            Assert.Equal("||ID|Transaction|Activity Name|Action|Apply By|Remark|IP Address|Apply To|Apply To Template|Activity Time|Date", rows[0]);
            // The seeded entry dates from the day after the first at 09:00:00 and shows the same
            // value in both the Activity Time and Date columns.
            string time = Grid.First.AddDays(1).ToString("yyyy-MM-dd") + " 09:00:00";
            Assert.Contains("Delete||2|Terminal|Add Terminal|Add|admin|Front gate|127.0.0.1|T-0001|Terminal|" + time + "|" + time, rows);
            Assert.Equal(6, rows.Count);

            b.Post("cmdNext");
            Assert.Contains("Page 2 : ", b.Text());
            Assert.Contains("6 - 10 records", b.Text());
            // From page 2, one Next reaches page 3 and the next one alerts, so the default range
            // fills three pages of five.
            b.Post("cmdNext");
            b.Post("cmdNext");
            Assert.Contains("Last page", b.Alerts());

            // The filter "Sign" leaves three entries, shown as the header plus three rows.
            b.Post("TRANS_BtnSearch", "TextBox1", "Sign");
            Assert.Equal(4, Grid.Rows(b).Count);
            // The first sort on SLDateTime is descending, so entry 10, a Sign In, leads. This
            // page's alt text reads "Sort Descending", unlike the transaction page's "Descending".
            b.PostBack(Grid.Target, "Sort$SLDateTime");
            Assert.Equal("Delete||10|Staff|Sign In", string.Join("|", Grid.Rows(b)[1].Split('|').Take(5)));
            Assert.Contains("alt=\"Sort Descending\"", b.Html);
            b.PostBack(Grid.Target, "Sort$SLDateTime");
            Assert.StartsWith("Delete||1|", Grid.Rows(b)[1]);
            Assert.Contains("alt=\"Sort Ascending\"", b.Html);

            // TextBox1 is cleared in the same post so that only the empty date range applies; this
            // page's empty message differs from the transaction page's.
            b.Post("TRANS_BtnSearch", "TextBox1", "", "TextBox3", "2001-01-01", "TextBox4", "2001-01-31");
            Assert.Empty(Grid.Rows(b));
            Assert.Contains("No entry found.", b.Text());
        }

        [Fact]
        public void DeletesOneEntryAndTheTickedEntriesOnly()
        {
            // The filter "Purge" narrows the grid to entries 12 to 15, the ones this test deletes.
            Browser b = Browser.SignIn().Get("systemlog.aspx").Post("TRANS_BtnSearch", "TextBox1", "Purge");
            // Reads the ID (third cell) of every data row. The lambda captures the variable b, so
            // after b is reassigned below it reads the new page.
            Func<string> ids = () => string.Join(",", Grid.Rows(b).Skip(1).Select(r => r.Split('|')[2]));
            Assert.Equal("12,13,14,15", ids());
            // The prompts appear HTML-encoded inside onclick attributes; the row link returns the
            // confirm result directly.
            Assert.Contains("return confirm(&#39;Delete this entry?&#39;)", b.Html);
            Assert.Contains("confirm(&#39;Delete the ticked entries?&#39;)", b.Html);

            // Pressing cmdDelete with no box ticked only alerts, and the IDs stay unchanged.
            b.Post("cmdDelete");
            Assert.Contains("Tick at least one entry to delete.", b.Alerts());
            Assert.Equal("12,13,14,15", ids());

            // Delete$0 deletes the grid's first row, entry 12. Deleting one entry and deleting
            // many give the same message.
            b.PostBack(Grid.Target, "Delete$0");
            Assert.Contains("The entries were deleted.", b.Alerts());
            Assert.Equal("13,14,15", ids());

            // Checkbox names come from the page in row order, so boxes[0] and boxes[2] are entries
            // 13 and 15, leaving 14.
            string[] boxes = Regex.Matches(b.Html, "name=\"([^\"]+\\$chkCheck)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
            b.Post("cmdDelete", boxes[0], "on", boxes[2], "on");
            Assert.Contains("The entries were deleted.", b.Alerts());
            Assert.Equal("14", ids());

            // A new session still shows only entry 14, so the deletes were stored and not just
            // dropped from the page.
            b = Browser.SignIn().Get("systemlog.aspx").Post("TRANS_BtnSearch", "TextBox1", "Purge");
            Assert.Equal("14", ids());
            // Entries outside the Purge filter are untouched: "Upload" still gives the header plus
            // three rows.
            Assert.Equal(4, Grid.Rows(b.Post("TRANS_BtnSearch", "TextBox1", "Upload")).Count);
        }
    }

    /// <summary>ASB/GetAutoSuggestData.aspx: today's rows for the typed code, by source.</summary>
    public class AutoSuggestTests
    {
        static HttpResponseMessage Ask(string query)
        {
            // Calls the endpoint through a new HttpClient without signing in and blocks on Result.
            return new HttpClient().GetAsync(Browser.Site + "ASB/GetAutoSuggestData.aspx?" + query).Result;
        }

        [Fact]
        public void AnswersTodaysRowsOfTheTypedCodeEachFollowedByTheMarker()
        {
            // q is the typed code and s the source; the cellpadding check below pairs with cp=2.
            string body = Ask("q=1001&s=position&cp=2&cs=0").Content.ReadAsStringAsync().Result;
            Assert.EndsWith("--&--", body);
            // The marker ends each item, so two items plus the empty piece after the last marker
            // make 3.
            string[] items = body.Split(new[] { "--&--" }, StringSplitOptions.None);
            Assert.Equal(3, items.Length);
            // The items come in no fixed order, so the texts of their first cells are sorted
            // before comparing.
            Assert.Equal(new[] { "Engineer", "Team Lead" }, items.Take(2).Select(i => Regex.Match(i, "<td>([^<]*)</td>").Groups[1].Value).OrderBy(s => s));
            Assert.Contains("cellpadding=\"2\"", items[0]);

            string company = Ask("q=1001&s=company").Content.ReadAsStringAsync().Result;
            // A single marker means one company row. With no row the answer is an empty string, as
            // for q=9 with source dept.
            Assert.Single(Regex.Matches(company, "--&--").Cast<Match>());
            Assert.Contains("<td>Fenlenix Works</td>", company);
            Assert.Equal("", Ask("q=9&s=dept").Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void UnknownSourceFailsAsTheCodeSays()
        {
            HttpResponseMessage answer = Ask("q=1001&s=bogus");
            // An unknown s gives status 500, and the body carries the message exactly as worded.
            Assert.Equal(500, (int)answer.StatusCode);
            Assert.Contains("ASB ERROR!bogus is not support!", answer.Content.ReadAsStringAsync().Result);
        }
    }
}

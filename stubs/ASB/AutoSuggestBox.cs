// Stand-in for the outside ASB auto-suggest box assembly, which no registry serves. It holds only
// what the pages use: AutoSuggestBox is a TextBox (its suggestion drop-down is not rebuilt), and
// ASBMenuItem writes one suggestion row of ASB/GetAutoSuggestData.aspx's answer.
using System.Web;
using System.Web.UI.WebControls;

namespace ASB
{
    public class AutoSuggestBox : TextBox
    {
    }

    public class ASBMenuItem
    {
        public string Label;
        public string Value;

        /// <summary>The HTML of suggestion row number <paramref name="row"/> (1-based).</summary>
        public string GenHtml(int row, string cellpadding, string cellspacing)
        {
            return "<table id=\"asbMenuItem" + row + "\" cellpadding=\"" + cellpadding + "\" cellspacing=\"" + cellspacing
                + "\" data-value=\"" + HttpUtility.HtmlAttributeEncode(Value) + "\"><tr><td>" + HttpUtility.HtmlEncode(Label) + "</td></tr></table>";
        }
    }
}

// Stand-in for the outside MessageBox control (MessageBox.msgBox), which no registry serves.
// It holds only what the pages call: alert(string) shows the text in a browser alert after the
// current full or UpdatePanel postback; several alerts in one request all show.
using System.Web;
using System.Web.UI;

namespace MessageBox
{
    public class msgBox : Control
    {
        int count;

        public void alert(string message)
        {
            string script = "alert('" + HttpUtility.JavaScriptStringEncode(message ?? "") + "');";
            ScriptManager.RegisterStartupScript(Page, typeof(msgBox), ClientID + "_" + count++, script, true);
        }
    }
}

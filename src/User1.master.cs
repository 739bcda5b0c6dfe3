/*
 * Master page that, on each load, sets the hosting page's title to the result of
 * clsCommon.GetProjectVersion and stores the current year as a string in ViewState under "year".
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace Fenlenix
{
    public class User1 : System.Web.UI.MasterPage
    {
        protected HtmlForm form1;
        protected ContentPlaceHolder ContentPlaceHolder1;

        protected void Page_Load(object sender, EventArgs e)
        {
            Page.Title = clsCommon.GetProjectVersion();
            ViewState["year"] = DateTime.Now.Year.ToString();
        }
    }
}

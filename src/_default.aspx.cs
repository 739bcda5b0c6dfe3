using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace Fenlenix
{
    public partial class _default : System.Web.UI.Page
    {
        /// <summary>
        /// The default page has no content of its own and exists only to forward.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // A signed-in user goes to the home page, anyone else to sign in. The redirect ends the
            // response, so nothing after it runs.
            Response.Redirect(Session["LoggedIn"] != null ? "home.aspx" : "login.aspx");
        }
    }
}

/*
 * Serves a signed-in page that shows news items from a stored RSS file and can refresh that file
 * from a feed address held in the session. Page_Load sends users without a session ID to the login
 * page. It sets localized text through LoadData, mirrors the title images to match the culture's
 * alignment, and then renders the stored feed. The update button downloads the feed over the
 * stored file, then calls OnDownloadFileCompleted, which shows the localized "language" text and
 * renders the feed again.
 */
#region "Common routine"
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.SessionState;
using System.Data.SqlClient;
using System.Net;
using System.Xml;
using System.Text;
using System.Globalization;
using System.Resources;

using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

#endregion

namespace Fenlenix
{
    public partial class home : System.Web.UI.Page
    {

        /// <summary>
        /// Filled by LoadData on every load and read later in the same request by
        /// OnDownloadFileCompleted.
        /// </summary>
        string language = "";

        #region "Initial class"
        protected void Page_Load(object sender, EventArgs e)
        {

            if (Session["UserID"] == null)
            {
                Response.Redirect("default.aspx");
            }

            Session["CurrPage"] = "home";

            if (Session["Culture"] != null)
            {
                LoadData(clsCommon.GetCulture(Session["Culture"].ToString()), clsCommon.GetResourceMgr());
            }
            else //display default page language - english
            {
                // An empty culture name is passed when the session holds no culture.
                LoadData(clsCommon.GetCulture(""), clsCommon.GetResourceMgr());
            } //end if

        #region "Set Color Themes"
            // These three ViewState values come from the session culture; only the left-align
            // value is read here.
            ViewState["ControlDIR"] = clsFuncs.GetControlDIR(Session["Culture"]);
            ViewState["ControlAlign_Left"] = clsFuncs.GetControlAlign_Left(Session["Culture"]);
            ViewState["ControlAlign_Right"] = clsFuncs.GetControlAlign_Right(Session["Culture"]);

            //change images for right alignment
            if (ViewState["ControlAlign_Left"].ToString() == "0")
            {
                // A value of "0" swaps the two end images so the title bar is mirrored.
                img_titleleft.Src = "images/title_end.png";
                img_titleright.Src = "images/title_first.png";
            }
            else
            {
                img_titleleft.Src = "images/title_first.png";
                img_titleright.Src = "images/title_end.png";
            } //end if

        #endregion

            LoadRSSMessage();

        } //end page load
        #endregion

        #region "Custom function"
        
        /// <summary>
        /// The grid is bound only to turn the third inferred table into rows; cells are then picked
        /// by index: 3 heading, 1 link, 0 link text, 4 trailing text, 6 body.
        /// </summary>
        protected void LoadRSSMessage()
        {
            
            // Any failure while reading or rendering is swallowed, so the panel keeps whatever it
            // held before.
            try
            {

                XmlTextReader reader = new XmlTextReader(Server.MapPath("news/RSS.xml"));
                reader.XmlResolver = null;
                DataSet ds = new DataSet();
                ds.ReadXml(reader);
                grdView.DataSource = ds.Tables[2];
                grdView.DataBind();

                rssPanel.Controls.Clear();


                for (int i = 0; i <= grdView.Rows.Count - 1; i++)
                {
                    rssPanel.Controls.Add(new LiteralControl("<p><strong><u><font color='#2395d7'>")); // this is in blue
                    rssPanel.Controls.Add(new LiteralControl("<font color='red'>■</font>"));
                    rssPanel.Controls.Add(new LiteralControl("&nbsp;<font color='#2395d7'>" + grdView.Rows[i].Cells[3].Text + "</font></font></u></strong></p>"));

                    // The link goes through GetLinkUrl because the cell text is written unaltered
                    // into the href attribute.
                    rssPanel.Controls.Add(new LiteralControl("<p><font color='#2395d7'><strong><a  href='" + GetLinkUrl(grdView.Rows[i].Cells[1].Text) + "' target='_blank'>" + grdView.Rows[i].Cells[0].Text + "</a><font color='#2395d7'>" + grdView.Rows[i].Cells[4].Text + "</font>"));
                    rssPanel.Controls.Add(new LiteralControl("</strong></font></p>"));

                    rssPanel.Controls.Add(new LiteralControl("<p></p>"));

                    rssPanel.Controls.Add(new LiteralControl("<p><font color='#000033' size='1.8'><font color='#2395d7'>□</font>&nbsp;" + grdView.Rows[i].Cells[6].Text + "</font></p>")); // this is black
                    rssPanel.Controls.Add(new LiteralControl("<p></p>"));
                    rssPanel.Controls.Add(new LiteralControl("<p></p>"));
                    rssPanel.Controls.Add(new LiteralControl("<hr width='100%' align='Center' size='5' color='#000033'></hr>")); //this is spilitter
                    rssPanel.Controls.Add(new LiteralControl("<p></p>"));
                }




                reader.Close();
            }
            catch (Exception)
            {
                
            }
            
        }

               

        /// <summary>
        /// Decodes the cell text, then keeps only absolute http or https addresses and re-encodes
        /// them for the attribute. A null cell becomes "", fails TryCreate and yields "#". A
        /// relative "news/a.html" is not absolute and also yields "#". A "javascript:" address
        /// parses but fails the scheme check, so it yields "#" too.
        /// </summary>
        private static string GetLinkUrl(string cellText)
        {
            string url = HttpUtility.HtmlDecode(cellText ?? "").Trim();
            Uri uri;
            if (Uri.TryCreate(url, UriKind.Absolute, out uri) &&
                (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
            {
                return HttpUtility.HtmlEncode(uri.AbsoluteUri);
            }
            return "#";
        }

        protected void cmdUpdateNews_Click(object sender, EventArgs e)
        {
            try
            {

                string strPath = Server.MapPath("news/RSS.xml");

                Uri u = new Uri(Session["NewsFeedURL"].ToString()); //uri = uri for the rss, from the settings
                WebClient downloader = new WebClient();
                // A first request only fetches the response headers so the size can be checked
                // before anything is overwritten.
                downloader.OpenRead(u).Close();

                // If Content-Length is missing, Convert.ToInt64 receives null and returns 0, so
                // nothing is downloaded.
                if (Convert.ToInt64(downloader.ResponseHeaders["Content-Length"]) > 0) // check whether the file exist
                {

                    downloader.Credentials = new NetworkCredential();
                    // The download writes straight over the stored feed file that LoadRSSMessage
                    // reads, and completes before the page is answered.
                    downloader.DownloadFile(u, strPath);
                    OnDownloadFileCompleted(downloader, new System.ComponentModel.AsyncCompletedEventArgs(null, false, null));
                }

            }
            catch (Exception ex)
            {
                // A missing NewsFeedURL session value throws here as well and is shown as an
                // alert.
                DisplayAJAXMessage(ex.ToString());
            }

        }

        /// <summary>
        /// It is called directly with a null error, so it shows the localized text that LoadData
        /// stored in language and then re-renders the panel.
        /// </summary>
        private void OnDownloadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                DisplayAJAXMessage(e.Error.Message);
                return;
            }

            string message = (string)e.UserState;
            DisplayAJAXMessage(language);

            LoadRSSMessage();

        }

        public void LoadData(CultureInfo ci, ResourceManager rm)
        {
            // Each resource key is looked up for the given culture.
            cmdUpdateNews.Text = rm.GetString("cmdUpdateNews", ci);

            language = rm.GetString("language", ci);

            lblTitle.Text = rm.GetString("Title", ci);

        }

        protected void DisplayAJAXMessage(string str)
        {
            Page page = HttpContext.Current.Handler as System.Web.UI.Page;

            // JavaScriptStringEncode escapes quotes and line breaks, so the text stays inside the
            // alert string. Because every call uses the key "msg", a second message in the same
            // request is not registered again.
            ScriptManager.RegisterStartupScript(page, page.GetType(), "msg", @"alert('" + HttpUtility.JavaScriptStringEncode(str) + "');", true);
        }
        #endregion




    } //end main class
} //end namespace

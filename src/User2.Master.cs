/*
 * Master page for signed-in users. A request without a session user is sent to the start page.
 * Otherwise it sets the menu direction and images from the session language, fills captions from
 * resources on the first load, and builds up to three side menus. LoadData must run before
 * LoadModule on the first request, because LoadModule reads the caption fields that LoadData
 * fills. For group 1, LoadModule walks group, system and site rows over three connections built in
 * the constructor and sorts the links into report, setup and FAQ trees. The language drop-down
 * writes a code into the session and redirects.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using MySql.Data.MySqlClient;
using System.Globalization;
using System.Resources;
using System.Text;

namespace  Fenlenix
{
    public partial class User2 : System.Web.UI.MasterPage
    {
        /// <summary>
        /// Three connections built from the same connection string in the constructor. LoadModule
        /// opens them nested, one per query level, and its catch closes all three.
        /// </summary>
        MySqlConnection ConnNavigate;
        MySqlConnection ConnNavigate1;
        MySqlConnection ConnNavigate2;
        /// <summary>
        /// Menu captions are filled by LoadData from resources. They stay empty on a postback, but
        /// LoadModule reads them only on the first load, right after LoadData.
        /// </summary>
        string BranchList = "";
        string BranchAdminList = "";
        string BranchReceptionList = "";
        string FAQ_Reception = "";
        string FAQ_Security = "";
        string FAQ_SecChief = "";
        string FAQ_Admin = "";
        string PersonnelReport = "";
        string LogArchive = "";
        string ImportanceVisitorReport = "";
        string DailyReport = "";
        string Report = "";
        string QueryArchive = "";
        string Modification = "";
        string OwnerList = "";
        string Setup = "";
        /// <summary>
        /// Set while building menus when a site named BranchList is found. It decides whether the
        /// log, modification and admin FAQ links are added.
        /// </summary>
        bool IsAdmin = false;

        /// <summary>
        /// Runs on every request. Response.Redirect with only a URL ends the response, so the code
        /// after the first check runs only for a signed-in user.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["UserID"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }

            #region Language

            // Thai is the default when the session holds no language.
            string lang = "th";
            if (Session["Languages"] != null)
            {
                lang = Session["Languages"].ToString();
            }
            // Direction and both alignments are derived from the language code and kept in
            // ViewState, where the branch below reads the left alignment; Releases holds the
            // current year.
            ViewState["DIR1"] = clsFuncs.GetControlDIR(lang);
            ViewState["Align_Left"] = clsFuncs.GetControlAlign_Left(lang);
            ViewState["Align_Right"] = clsFuncs.GetControlAlign_Right(lang);
            ViewState["Releases"] = DateTime.Now.Year.ToString();
            
            tb_menu.Style.Remove("direction");
            tb_menu.Style.Remove("align-right");
            // A right-to-left language (its left alignment is "right") gets right-to-left direction
            // and right-aligned text, and the other branch is the mirror image. Both branches
            // remove the earlier styles first, so a value is never added twice.
            if (ViewState["Align_Left"].ToString() == "right")
            {
                img_leftline.Src = @"App_Themes/téên/graphics/menu_t11.gif";
                img_rightline.Src = @"App_Themes/téên/graphics/menu_t2.gif";
                img_banner.Src = @"App_Themes/téên/graphics/banner.jpg";
                tb_menu.Align = "left";
                tb_menu.Style.Add("direction", "rtl");
                tb_menu.Style.Add("text-align", "right");
            }
            else
            {
                img_leftline.Src = @"App_Themes/téèe/graphics/menu_t11.gif";
                img_rightline.Src = @"App_Themes/téèe/graphics/menu_t2.gif";
                img_banner.Src = @"App_Themes/téèé/graphics/banner.jpg";
                tb_menu.Align = "right";
                tb_menu.Style.Add("direction", "ltr");
                tb_menu.Style.Add("text-align", "left");
            }

            #endregion

            // Resource captions load only on the first request; the header labels keep their texts
            // across postbacks through view state.
            if (!IsPostBack)
            {
                CultureInfo ci = clsCommon.GetCulture(lang);
                ResourceManager rm = clsCommon.GetResourceMgr();

                LoadData(ci, rm);
            }

            // Link targets are set on every request, postbacks included.
            lnkChangePass.NavigateUrl = "~/changepassword.aspx";
            lnkLogout.NavigateUrl = "~/LogoutProcess.aspx?LogoutProcess=True";
            lnkHome.NavigateUrl = "~/home.aspx";
            lnkAccountInfo.NavigateUrl = "~/profile.aspx";

            #region Load TreeView

            // The same check as at the top of the method; the trees are built only when it passes.
            if (Session["UserID"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            else
            {
                LoadModule();
            }
            
            #endregion
            this.Page.Title = clsCommon.GetProjectVersion();
        }

        /// <summary>
        /// Shows the user name, then on the first request only adds the per-user links from the
        /// session and, for group 1, builds the report, setup and FAQ trees from the database. On
        /// any exception the three connections are closed and the user is sent to the start page.
        /// </summary>
        protected void LoadModule()
        {
            try
            {
                if (Session["UserID"] != null)
                {
                    // Assumes UserName is set in the session whenever UserID is.
                    lblUsername.Text = Session["UserName"].ToString();
                }

                // The side menu: one link per menu entry that login stored for this user.
                if (!IsPostBack)
                {
                    // Keys are matched by prefix, so MenuItemList0 and MenuItemList1 each become a
                    // node. A key with that prefix whose value is not a Hashtable is skipped. Each
                    // matching hashtable needs name and link entries.
                    foreach (string key in Session.Keys)
                    {
                        Hashtable menuItem = Session[key] as Hashtable;
                        if (key.StartsWith("MenuItemList") && menuItem != null)
                        {
                            TreeView1.Nodes.Add(new TreeNode(menuItem["name"].ToString(), null, null, menuItem["link"].ToString(), null));
                        }
                    }
                }

                // GroupID is compared as text, so a missing value becomes an empty string and
                // skips the block.
                if (Convert.ToString(Session["GroupID"]) == "1" && !IsPostBack)
                {
                    // Because of the check above, groupID is always 1 here.
                    int groupID = Convert.ToInt32(Session["GroupID"]);
                    ConnNavigate.Open();
                    MySqlDataAdapter adp_Group =
                        new MySqlDataAdapter(
                            "select systemgid from group_system where groupid = @groupid AND Status=1",
                            ConnNavigate);
                    adp_Group.SelectCommand.Parameters.AddWithValue("@groupid", groupID);
                    DataSet ds_Group = new DataSet();
                    adp_Group.Fill(ds_Group);
                    DataTable dt_Group = ds_Group.Tables[0];

                    // NewRoot collects report links, NewRoot1 setup links and NewRoot2 FAQ links.
                    // Each becomes a tree only if it ends up with children.
                    TreeNode NewRoot = new TreeNode();
                    NewRoot.Text = Report;
                    TreeNode NewRoot1 = new TreeNode();
                    NewRoot1.Text = BranchList;
                    TreeNode NewRoot2 = new TreeNode();
                    NewRoot2.Text = FAQ_Reception;

                    string temp = "";
                    // One pass per system group of the user's group. Only the first row of the
                    // system query and of the site query is used.
                    for (int i = 0; i < dt_Group.Rows.Count; i++)
                    {
                        ConnNavigate1.Open();
                        MySqlDataAdapter adp_System =
                            new MySqlDataAdapter(
                                " Select s.systemgname, systemid from system s left join system_site ss using(systemid) where s.Status=1 AND s.systemgid = @systemgid group by systemid;",
                                ConnNavigate1);
                        adp_System.SelectCommand.Parameters.AddWithValue("@systemgid", dt_Group.Rows[i][0].ToString());
                        DataSet ds_System = new DataSet();
                        adp_System.Fill(ds_System);
                        DataTable dt_System = ds_System.Tables[0];

                        // The system's first column is used to form a session key such as Site_X,
                        // and the entry is kept only when that hashtable's SiteID equals the same
                        // value. A missing key, or an empty system result, throws here and leads
                        // to the catch redirect.
                        if (((Hashtable)Session["Site_" + dt_System.Rows[0][0].ToString()])["SiteID"].ToString().Equals(dt_System.Rows[0][0].ToString()))

                        {
                            ConnNavigate2.Open();
                            MySqlDataAdapter adp_Site =
                                new MySqlDataAdapter(
                                    " select a.sitename from system_site as ss left join site as a  using(siteid)where ss.status=1 AND ss.systemid = @systemid order by ss.systemid",
                                    ConnNavigate1);
                            adp_Site.SelectCommand.Parameters.AddWithValue("@systemid", dt_System.Rows[0][1].ToString());
                            DataSet ds_Site = new DataSet();
                            adp_Site.Fill(ds_Site);
                            DataTable dt_Site = ds_Site.Tables[0];

                            TreeNode NewChild = new TreeNode();

                            // The site name is both caption and link: a site named DailyReport
                            // links to dailyreport.aspx, and the caption is then replaced with the
                            // localized text below.
                            NewChild.Text = dt_Site.Rows[0][0].ToString();
                            NewChild.NavigateUrl = dt_Site.Rows[0][0].ToString().ToLower() + ".aspx";
                            temp = dt_Site.Rows[0][0].ToString() ;

                        

                            // Report sites go under the report root with their localized caption,
                            // and BranchList goes under setup with the admin caption. Any other
                            // site name is dropped.
                            if (temp == "PersonnelReport" || temp == "ImportanceVisitorReport" || temp == "QueryArchive" || temp == "DailyReport")
                            {
                                if (temp == "PersonnelReport" ) NewChild.Text = PersonnelReport;
                                else if (temp == "DailyReport") NewChild.Text = DailyReport;
                                else if (temp == "ImportanceVisitorReport") NewChild.Text = ImportanceVisitorReport;
                                else if (temp == "QueryArchive") NewChild.Text = QueryArchive;

                                NewRoot.ChildNodes.Add(NewChild);
                            }
                            else if (temp == "BranchList")
                            {
                                IsAdmin = true;
                                NewChild.Text = BranchAdminList;
                                NewRoot1.ChildNodes.Add(NewChild);
                            }
                       
                            // Closing the inner connections inside the loop lets the next pass
                            // open them again without an already-open error.
                            ConnNavigate2.Close();
                        }
                        ConnNavigate1.Close();
                    }

                    // These four FAQ links are added for every group 1 user, whatever sites were
                    // found.
                    TreeNode NewChildset1 = new TreeNode();
                    NewChildset1.Text = OwnerList;
                    NewChildset1.NavigateUrl = "OwnerList.aspx";
                    NewRoot2.ChildNodes.Add(NewChildset1);

                    TreeNode NewChildset2 = new TreeNode();
                    NewChildset2.Text = BranchReceptionList;
                    NewChildset2.NavigateUrl = "BranchReceptionList.aspx";
                    NewRoot2.ChildNodes.Add(NewChildset2);

                    TreeNode NewRootFAQSec = new TreeNode();
                    NewRootFAQSec.Text = FAQ_Security;
                    NewRootFAQSec.NavigateUrl = "FAQ_Security.aspx";
                    NewRoot2.ChildNodes.Add(NewRootFAQSec);

                    TreeNode NewRootFAQSecChief = new TreeNode();
                    NewRootFAQSecChief.Text = FAQ_SecChief;
                    NewRootFAQSecChief.NavigateUrl = "FAQ_SecChief.aspx";
                    NewRoot2.ChildNodes.Add(NewRootFAQSecChief);

                    // Log archive, modification and the admin FAQ appear only when a BranchList
                    // site was seen in the loop.
                    if (IsAdmin)
                    {
                        TreeNode NewChildLog = new TreeNode();
                        NewChildLog.Text = LogArchive;
                        NewChildLog.NavigateUrl = "LogArchive.aspx";
                        NewRoot.ChildNodes.Add(NewChildLog);

                        TreeNode NewChildModification = new TreeNode();
                        NewChildModification.Text = Modification;
                        NewChildModification.NavigateUrl = "Modification.aspx";
                        NewRoot1.ChildNodes.Add(NewChildModification);

                        if (Session["UserStatusGroup"] != null)
                        {
                            Hashtable Plst = (Hashtable)Session["UserStatusGroup"];
                            // Enable is compared as text, so only True or true adds the admin FAQ.
                            // A missing Enable entry throws and ends in the catch redirect.
                            if (Plst["Enable"].ToString().Equals("True") || Plst["Enable"].ToString().Equals("true"))
                            {
                                TreeNode NewRootFAQAdmin = new TreeNode();
                                NewRootFAQAdmin.Text = FAQ_Admin;
                                NewRootFAQAdmin.NavigateUrl = "FAQ_Admin.aspx";

                                NewRoot1.ChildNodes.Add(NewRootFAQAdmin);
                            }
                        }
                    }

                    // Rebuilds the report root in a fixed order by matching captions. For each
                    // caption in RootOrder, the first child with that text goes into NewRootStart.
                    // Example: children added as QueryArchive, DailyReport, LogArchive come out as
                    // DailyReport, QueryArchive, LogArchive. Children whose captions are not in
                    // the list are left out.
                    if (NewRoot.ChildNodes.Count != 0)
                    {
                        string[] RootOrder = {DailyReport, ImportanceVisitorReport, QueryArchive, LogArchive, PersonnelReport};

                        TreeNode NewRootStart = new TreeNode();
                        NewRootStart.Text = Report;
                        for (int i = 0; i <= RootOrder.Length - 1; i++)
                        {
                            for (int j = 0; j <= NewRoot.ChildNodes.Count - 1; j++)
                            {
                                if (RootOrder[i].Equals(NewRoot.ChildNodes[j].Text))
                                {
                                    NewRootStart.ChildNodes.Add(NewRoot.ChildNodes[j]);
                                    break;
                                }
                            }
                        }
                        TreeView1.Nodes.Add(NewRootStart);
                    }
                    else
                    {
                        // An empty report root is not added, and its heading element lblReport is
                        // hidden on the client.
                        SetTreeHide("lblReport");
                    }

                    if (NewRoot1.ChildNodes.Count != 0)
                    {
                        TreeView3.Nodes.Add(NewRoot1);
                    }
                    else
                    {
                        SetTreeHide("lblSetup");
                    }

                    if (NewRoot2.ChildNodes.Count != 0)
                    {
                        TreeView4.Nodes.Add(NewRoot2);
                    }
                    else
                    {
                        SetTreeHide("lblFAQ");
                    }
                    // The outer connection is closed only after every nested query has finished.
                    ConnNavigate.Close();
                }
            }
            catch (Exception)
            {
                // Closes all three whatever level failed, then leaves the page.
                ConnNavigate.Close();
                ConnNavigate1.Close();
                ConnNavigate2.Close();
                Response.Redirect("~/Default.aspx");
            }
        }

        

        /// <summary>
        /// Fills the header labels and link texts and stores the localized captions that LoadModule
        /// uses. BranchAdminList and BranchList read the same resource key. Composite captions join
        /// two resources with a space, e.g. the Question text followed by the Security text.
        /// </summary>
        public void LoadData(CultureInfo ci, ResourceManager rm)
        {
            lblWelcome.Text = rm.GetString("WelcomeName", ci) + ":";
            lnkLogout.Text = rm.GetString("LogOut", ci);
            lnkChangePass.Text = rm.GetString("ChangePass", ci);
            lnkHome.Text = rm.GetString("Home", ci);
            lnkAccountInfo.Text = rm.GetString("UserInformation", ci);

            QueryArchive = rm.GetString("QueryArchive", ci);
            BranchAdminList = rm.GetString("BranchList", ci);
            ImportanceVisitorReport = rm.GetString("ImportanceVIPVisitorReport", ci);
            DailyReport = rm.GetString("DailyReport", ci);
            PersonnelReport = rm.GetString("PersonnelReport", ci);
            FAQ_Admin = rm.GetString("Admin", ci);
            Modification = rm.GetString("Modification", ci);
            OwnerList = rm.GetString("OwnerList", ci) + " " + rm.GetString("ForOwner", ci);
            BranchReceptionList = rm.GetString("BranchReceptionList", ci) + " " + rm.GetString("ForBranchReception", ci);
            FAQ_Security = rm.GetString("Question", ci) + " " + rm.GetString("Security", ci);
            FAQ_SecChief = rm.GetString("Question", ci) + " " + rm.GetString("SecChief", ci);
            Report = rm.GetString("Report", ci);
            Setup = rm.GetString("Setup", ci);
            BranchList = rm.GetString("BranchList", ci);
            FAQ_Reception = rm.GetString("FAQ", ci);
            LogArchive = rm.GetString("LogArchive", ci);
        }

        /// <summary>
        /// Maps the drop-down's display text to a language code in the session; an unmatched value
        /// keeps the previous language. The redirect that follows makes Page_Load rebuild the page
        /// with the new code.
        /// </summary>
        protected void Selected_Value(object sender, EventArgs e)
        {
            #region Language
            if (Language.SelectedValue == "ไทย")
            {
                this.Session["Languages"] = "th";
            }
            else if (Language.SelectedValue == "English")
            {
                this.Session["Languages"] = "en";
            }
            else if (Language.SelectedValue == "Deutsch")
            {
                this.Session["Languages"] = "de";
            }
            else if (Language.SelectedValue == "Japan")
            {
                this.Session["Languages"] = "ja";
            }
            else if (Language.SelectedValue == "Khmer")
            {
                this.Session["Languages"] = "kh";
            }
            #endregion

            if (Session["LangURL"] != null)
            {
                // A stored return address whose path, before any query string, is
                // ChangeBSMAdminLanguage is replaced by default.aspx before the redirect.
                if (Session["LangURL"].ToString().Split('?')[0].Equals("ChangeBSMAdminLanguage"))
                {
                    Session["LangURL"] = "default.aspx";
                }
                Response.Redirect(Session["LangURL"].ToString());
            }
            else
            {
                // Without a stored return address, stay on the page the language was chosen on.
                Response.Redirect(Request.RawUrl);
            }
        }

        /// <summary>
        /// Registers a startup script that hides the element with the given id. The id is also the
        /// script key, so each heading is registered at most once per page.
        /// </summary>
        protected void SetTreeHide(string treeID)
        {
            this.Page.ClientScript.RegisterStartupScript(Type.GetType("System.String"), treeID,
                "document.getElementById('" + treeID + "').style.display = 'none';", true);
        }

        

        /// <summary>
        /// Creates, without opening, three connections from the MySqlConn_System connection string.
        /// A missing entry in configuration throws here when the page is created.
        /// </summary>
        public User2()
        {
            ConnNavigate =
                new MySqlConnection(ConfigurationManager.ConnectionStrings["MySqlConn_System"].ConnectionString);
            ConnNavigate1 =
                new MySqlConnection(ConfigurationManager.ConnectionStrings["MySqlConn_System"].ConnectionString);
            ConnNavigate2 =
                new MySqlConnection(ConfigurationManager.ConnectionStrings["MySqlConn_System"].ConnectionString);
        }
    }
}

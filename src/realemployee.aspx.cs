/*
 * Shows a live status table of agents for the signed-in user's group, and redraws it on a timer
 * tick or when the serial-number filter changes. Each request first loads localized captions into
 * string fields. The first request also fills the filter list. call() then queries the newest
 * transaction of each agent and writes the table as literal HTML into a panel. The shared MySQL
 * connection field is opened and closed inside each data method, so those methods run one after
 * another within a request.
 */
using System;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Text;
using MySql.Data.MySqlClient;
using System.Globalization;
using System.Resources;

namespace Fenlenix
{
    /// <summary>
    /// A new page instance serves each request, so the caption fields and the connection last for
    /// one request only.
    /// </summary>
    public class realemployee : System.Web.UI.Page
    {
        /// <summary>
        /// Opened and closed inside LoadDropdownlistSerialNo and call, so the two must not run
        /// nested while the connection is open.
        /// </summary>
        private MySqlConnection cn = new MySqlConnection(ConfigurationManager.ConnectionStrings["MySqlConnection"].ConnectionString);
        /// <summary>
        /// Column captions are filled by LoadData on every request, including postbacks. call()
        /// reads them as table headers, so LoadData has to run before it.
        /// </summary>
        private string SerialNo = "";
        private string EmployeeID = "";
        private string EmployeeName = "";
        private string Dept = "";
        private string Designation = "";
        private string Supervisor = "";
        private string Epic = "";
        private string Signbefore = "";
        private string Signout = "";
        private string AttDate = "";

        protected global::System.Web.UI.HtmlControls.HtmlImage img_titleleft;
        protected global::System.Web.UI.WebControls.Label lblTitle;
        protected global::System.Web.UI.HtmlControls.HtmlImage img_titleright;
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.UpdatePanel UpdatePanel2;
        protected global::System.Web.UI.WebControls.Label lblSerialNo;
        protected global::System.Web.UI.WebControls.DropDownList cboSerialNo;
        protected global::System.Web.UI.Timer IntervalTimer;
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::System.Web.UI.WebControls.Panel Panel1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.Redirect ends the response here, so nothing below runs without a signed-in
            // user.
            if (Session["UserID"] == null)
            {
                Response.Redirect("~/SessionExpire.aspx");
            }
            Session["Procedure"] = "03.10";

            // When no language was chosen, the culture comes from GetCulture("").
            if (Session["cboLanguage"] != null)
            {
                LoadData(clsCommon.GetCulture(Session["cboLanguage"].ToString()), clsCommon.GetResourceMgr());
            }
            else
            {
                LoadData(clsCommon.GetCulture(""), clsCommon.GetResourceMgr());
            }

            // Direction and alignment come from DefaultLanguage, not cboLanguage, so captions and
            // layout can follow different session values.
            ViewState["Language_DIR"] = clsFuncs.GetControlDIR(Session["DefaultLanguage"]);
            ViewState["Language_align_Left"] = clsFuncs.GetControlAlign_Left(Session["DefaultLanguage"]);
            ViewState["Language_align_Right"] = clsFuncs.GetControlAlign_Right(Session["DefaultLanguage"]);

            // For rtl, the title's left and right images switch to their mirrored versions.
            if (ViewState["Language_DIR"].ToString() == "rtl")
            {
                img_titleleft.Src = "~/Theme_Guard 1.30/images/title_left_arab.gif";
                img_titleright.Src = "~/Theme_Guard 1.30/images/title_right_arab(short).gif";
            }
            else
            {
                img_titleleft.Src = "~/Theme_Guard 1.30/images/title_left.gif";
                img_titleright.Src = "~/Theme_Guard 1.30/images/title_right_short.gif";
            }

            // The filter list and the first table are built only on the initial request. Later
            // postbacks keep the list from view state and redraw through the timer or dropdown
            // handlers.
            if (!IsPostBack)
            {
                LoadDropdownlistSerialNo();
                call();
                // With no GroupName the filter is hidden, so cboSerialNo stays on its blank item
                // and call() lists all agents that match an empty company.
                if (Session["GroupName"] == null)
                {
                    lblSerialNo.Visible = false;
                    cboSerialNo.Visible = false;
                }
            }            

            if (Session["BrowserRefreshTime"] != null)
            {
                // The session value counts seconds, for example 30 gives a 30000 ms tick. Without
                // it, the timer keeps the interval set in markup.
                IntervalTimer.Interval = clsCommon.ToInt(Session["BrowserRefreshTime"].ToString()) * 1000;
            }
        }
        /// <summary>
        /// Each key resolves against ci. A missing key yields null, which prints as empty text.
        /// </summary>
        public void LoadData(CultureInfo ci, ResourceManager rm)
            
        {
            SerialNo = rm.GetString("cap_SerialNumber", ci);
            EmployeeID = rm.GetString("cap_id", ci);
            EmployeeName = rm.GetString("cap_name", ci);
            Dept = rm.GetString("cap_dept", ci);
            Designation = rm.GetString("cap_designation", ci);
            Supervisor = rm.GetString("cap_supervisor", ci);
            Epic = rm.GetString("cap_epicname", ci);
            Signbefore = rm.GetString("cap_beforethesign", ci);
            Signout = rm.GetString("cap_signout", ci);
            AttDate = rm.GetString("cap_date", ci);
            // The title is two resource strings joined by a space.
            lblTitle.Text = rm.GetString("mnuRealEmployee", ci) + " " + rm.GetString("cap_status", ci);
            lblSerialNo.Text = rm.GetString("cap_SerialNumber", ci) + ":";
        }
        /// <summary>
        /// Every tick of IntervalTimer rebuilds the whole table from fresh data.
        /// </summary>
        protected void Timer1_Tick(object sender, EventArgs e)
        {
            call();
        }
        protected void LoadDropdownlistSerialNo()
        {
            cboSerialNo.Items.Clear();
            // The blank first item has an empty value and means no filter: call() adds the sn
            // condition only for a non-empty selection.
            ListItem n = new ListItem();
            n.Text = "";
            n.Value = "";
            cboSerialNo.Items.Add(n);
            cn.Open();
            // Reads every agent_info row, with no company condition.
            MySqlDataAdapter dp = new MySqlDataAdapter("SELECT sn, agent_name FROM agent_info", cn);
            DataTable dt = new DataTable();
            dp.Fill(dt);
            if (dt.Rows.Count > 0) 
            {
                for (int count = 0; count <= (dt.Rows.Count - 1); count++)
                {
                    n = new ListItem();
                    // The text shows "sn - name" and the value is the sn alone, so sn 7 gives
                    // value "7" and text starting with "7 - ".
                    n.Text = dt.Rows[count][0].ToString() + " - " + dt.Rows[count][1].ToString();
                    n.Value = dt.Rows[count][0].ToString();
                    cboSerialNo.Items.Add(n);
                }
            }
            n = null;
            cn.Close();
        }
        protected void call()
        {
            try
            {
                // Clearing first keeps repeated ticks and selections from stacking tables.
                Panel1.Controls.Clear();

                // Header captions in display order. Position 0 holds a running row number, and
                // positions 1 to 8 map to query columns through count2-1.
                string[] label = { SerialNo, EmployeeID, EmployeeName, Dept, Designation, Epic, Supervisor,
                                 Signout, AttDate };
                int rowCount = 0;
                string colors = "";
                cn.Open();

                // The derived table sq keeps, for each agent_sn, the greatest string of
                // transaction_time, '&' and the status (or 'NULL'), and joining on that same
                // string picks the matching transaction. Grouping by sn then folds any rows that
                // still match into '#~#'-joined values, for example two transactions of one agent
                // with equal time and status.
                string mySQL = "SELECT agent_info.sn, " +
                                            "agent_info.agent_name, "+
                                            "GROUP_CONCAT(agent_info.department order by agent_info.sn SEPARATOR '#~#') AS department, " +
                                            "GROUP_CONCAT(agent_info.designation order by agent_info.sn SEPARATOR '#~#') AS designation, " +
                                            "GROUP_CONCAT(agent_info.epic_no order by agent_info.sn SEPARATOR '#~#') AS epic_no, " +
                                            "GROUP_CONCAT(agent_info.supervisor order by agent_info.sn SEPARATOR '#~#') AS supervisor, " +
                                            "GROUP_CONCAT(agent_c.next_status_id order by agent_c.agent_sn SEPARATOR '#~#') AS next_status_id, " +
                                            "GROUP_CONCAT(agent_c.transaction_time order by agent_c.agent_sn SEPARATOR '#~#') AS transaction_time, " +
                                            "GROUP_CONCAT(agent_info.photo_path order by agent_info.sn SEPARATOR '#~#') AS photo_path FROM " +
                                            "(SELECT agent_sn, " +
                                            "MAX(CONCAT(transaction_time, '&', COALESCE(next_status_id, 'NULL'))) AS result " +
                                            "FROM agent_transaction GROUP BY agent_sn) AS sq " +
                                            "INNER JOIN agent_transaction agent_c ON sq.result = CONCAT(agent_c.transaction_time, '&', COALESCE(agent_c.next_status_id, 'NULL')) " +
                                            "INNER JOIN agent_info ON agent_c.agent_sn = agent_info.sn " +
                                            "WHERE agent_info.company = @company ";
                if (cboSerialNo.SelectedValue != "")
                {
                    mySQL+=" AND agent_info.sn= @sn ";
                }
                mySQL += " GROUP BY agent_info.sn";
                MySqlDataAdapter dp = new MySqlDataAdapter(mySQL, cn);
                // @sn is added whether or not the sn clause is in the query.
                dp.SelectCommand.Parameters.AddWithValue("@sn", cboSerialNo.SelectedValue);
                // A missing GroupName (Page_Load then hides the filter) reads as no company.
                dp.SelectCommand.Parameters.AddWithValue("@company", Convert.ToString(Session["GroupName"]).Trim());
                DataSet ds = new DataSet();
                dp.Fill(ds, "agent_info");
                DataTable dt = ds.Tables["agent_info"];

                // The header row uses the captions from LoadData.
                Panel1.Controls.Add(new LiteralControl("<table width=\"100%\" border=\"0\" align=\"center\" cellpadding=\"0\" cellspacing=\"1\" class=\"grid_body\">"));
                Panel1.Controls.Add(new LiteralControl("<tr>"));
                for (int i = 0; i < label.Length; i++)
                {
                    Panel1.Controls.Add(new LiteralControl("<td height=\"19\" nowrap><div align=\"center\" class=\"grid_header\">" + label[i] + "</div></td>"));
                }
                Panel1.Controls.Add(new LiteralControl("</tr>"));

                for (int count = 0; count < dt.Rows.Count; count++)
                {
                    Panel1.Controls.Add(new LiteralControl("<tr>"));
                    rowCount = rowCount + 1;
                    // Even indices get #FFFFCC and odd ones #FFFFFF, so the first row is tinted
                    // and the second is white.
                    if (count % 2 == 0)
                    {
                        colors = "#FFFFCC";
                    }
                    else
                    {
                        colors = "#FFFFFF";
                    }
                    // Columns by count2-1: 1 sn, 2 agent_name, 3 department, 4 designation, 5
                    // epic_no, 6 supervisor, 7 next_status_id, 8 transaction_time. photo_path is
                    // never written.
                    for (int count2 = 0; count2 <= label.Length - 1; count2++)
                    {
                        if (count2 == 0)
                        {
                            Panel1.Controls.Add(new LiteralControl("<td nowrap bgcolor=" + colors + "><div align=\"center\">" + rowCount + "</div></td>"));
                        }
                        else if (count2 == 8)
                        {
                            // Only non-empty times go through ToDateFormat with the session
                            // DefaultDateMask. If that session value is missing, ToString throws
                            // and control lands in the catch below.
                            if (dt.Rows[count][7].ToString() != "")
                            {
                                Panel1.Controls.Add(new LiteralControl("<td nowrap bgcolor=" + colors + "><div align=\"center\">" + HttpUtility.HtmlEncode(clsCommon.ToDateFormat(dt.Rows[count][7].ToString(), Session["DefaultDateMask"].ToString(), Session["DataBase"])) + "</div></td>"));
                            }
                            else
                            {
                                Panel1.Controls.Add(new LiteralControl("<td nowrap bgcolor=" + colors + "><div align=\"center\">" + HttpUtility.HtmlEncode(dt.Rows[count][7].ToString().Trim()) + "</div></td>"));
                            }
                        }
                        else if (count2 == 5)
                        {
                            // epic_no is masked, and only its trimmed length survives, so "AB123 "
                            // becomes five asterisks.
                            Panel1.Controls.Add(new LiteralControl("<td nowrap bgcolor=" + colors + "><div align=\"center\">" + new string('*', dt.Rows[count][(count2-1)].ToString().Trim().Length) + "</div></td>"));
                        }
                        else
                        {
                            // Remaining values are HTML-encoded before they are written into the
                            // cell.
                            Panel1.Controls.Add(new LiteralControl("<td nowrap bgcolor=" + colors + "><div align=\"center\">" + HttpUtility.HtmlEncode(dt.Rows[count][(count2-1)].ToString()) + "</div></td>"));
                        }
                    }
                    
                    Panel1.Controls.Add(new LiteralControl("</tr>"));
                }


                Panel1.Controls.Add(new LiteralControl("</table>"));
                cn.Close();
            }
            catch (Exception ex)
            {
                // Any failure, whether in the query or from a missing session value, closes the
                // connection and sends the user to Login.aspx.
                if (cn != null)
                {
                    cn.Close();
                }
                Response.Redirect("Login.aspx");
            }
        }
        /// <summary>
        /// A new selection posts back and redraws with the sn filter. The !IsPostBack block is
        /// skipped on postbacks, so call runs once per change.
        /// </summary>
        protected void cboSerialNo_SelectedIndexChanged(object sender, EventArgs e)
        {
            call();
        }
    
    }
}

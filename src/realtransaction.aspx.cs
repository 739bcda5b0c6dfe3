/*
 * Shows the newest attendance transactions as an HTML table rebuilt on a timer, optionally
 * filtered by a machine serial number chosen in a dropdown. Page_Load checks the login, loads
 * localized headings through LoadData, and picks title images by text alignment. On the first
 * request it also fills the machine list and draws the table. call() queries transactions joined
 * to employees and departments through the shared conn field and writes literal markup into
 * Panel1, and the timer tick and dropdown change handlers redraw the table by calling it again.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Data;
using MySql.Data.MySqlClient;
using System.Configuration;
using System.Data.Common;

namespace Fenlenix
{
    public class realtransaction : System.Web.UI.Page
    {
        /// <summary>
        /// One connection is shared by LoadDropdownlistSerialNo and call(). Each opens it and
        /// closes it before returning, so their calls must not overlap within one request.
        /// </summary>
        private MySqlConnection conn = new MySqlConnection(ConfigurationManager.ConnectionStrings["ConnectionString"].ConnectionString);
        /// <summary>
        /// These heading texts are instance fields, empty on each new request until LoadData fills
        /// them, so LoadData has to run before call() on every request, including postbacks.
        /// </summary>
        private string colStaffCode = "";
        private string colStaffName = "";
        private string colBioDate = "";
        private string colBioIn = "";
        private string colCardDate = "";
        private string colCardIn = "";
        private string colDepartment = "";

        protected ScriptManager ScriptManager1;
        protected HtmlImage img_titleleft;
        protected Label lblTitle;
        protected HtmlImage img_titleright;
        protected UpdatePanel UpdatePanel2;
        protected Label lblSerialNo;
        protected DropDownList cboSerialNo;
        protected System.Web.UI.Timer IntervalTimer;
        protected UpdatePanel UpdatePanel1;
        protected Panel Panel1;

        protected void Page_Load(object sender, EventArgs e)
        {   //check whether the user had login to the system
            // Response.Redirect ends the request here, so nothing below runs for a visitor with no
            // userid in the session.
            if (Session["userid"] == null)
                Response.Redirect("login.aspx");

            Session["formno"] = "aboutus";

            // With no language in the session, an empty culture name is passed to GetCulture.
            if (Session["language"] != null)//if the session had been set previously
            {
                LoadData(clsCommon.GetCulture(Session["language"].ToString()), clsCommon.GetResourceMgr());
            }
            else
            {
                LoadData(clsCommon.GetCulture(""), clsCommon.GetResourceMgr());
            }

            //set images and location of page according to languages.
            ViewState["control_dir"] = clsFuncs.GetControlDIR(Session["language"]);
            ViewState["control_align_left"] = clsFuncs.GetControlAlign_Left(Session["language"]);
            ViewState["control_align_right"] = clsFuncs.GetControlAlign_Right(Session["language"]);
            // When the layout aligns left-side controls to the right, the "-ar-" title images are
            // used; any other value gets the "-en-" images.
            if (ViewState["control_align_left"].ToString() == "right")
            {
                img_titleleft.Src = "images/title-ar-left.jpg";
                img_titleright.Src = "images/title-ar-right.jpg";
            }
            else
            {
                img_titleleft.Src = "images/title-en-left.jpg";
                img_titleright.Src = "images/title-en-right.jpg";
            }

            if (!IsPostBack)
            {
                // The list is filled before call() so that the selected value is still the blank
                // first item and the first table is unfiltered.
                LoadDropdownlistSerialNo();
                call();


                if (Session["SerialNo_IN"] == null)
                {
                    lblSerialNo.Visible = false;
                    cboSerialNo.Visible = false;
                }
            }


            // The session value is in seconds, for example "30" gives 30 * 1000 = 30000 ms between
            // ticks. Without the value, the timer keeps its existing interval.
            if (Session["setrefreshtime"] != null)
            {
                IntervalTimer.Interval = (clsCommon.ToInt(Session["setrefreshtime"].ToString()) * 1000); // in millisecond
            }

        }

        /// <summary>
        /// This reads the seven column headings, the title and the serial-number label from the
        /// resource manager in the given culture.
        /// </summary>
        public void LoadData(System.Globalization.CultureInfo ci, System.Resources.ResourceManager rm)
        {
            colStaffCode = rm.GetString("RT_COL1_STAFF_CODE", ci);
            colStaffName = rm.GetString("RT_COL2_STAFF_NAME", ci);
            colBioDate = rm.GetString("RT_COL3_BIO_DATE", ci);
            colBioIn = rm.GetString("RT_COL4_BIO_IN", ci);
            colCardDate = rm.GetString("RT_COL5_CARD_DATE", ci);
            colCardIn = rm.GetString("RT_COL6_CARD_IN", ci);
            colDepartment = rm.GetString("RT_COL7_DEPARTMENT", ci);
            lblTitle.Text = rm.GetString("realtransaction_TITLE", ci) + " - " + rm.GetString("TITLE_HEADING", ci);
            lblSerialNo.Text = rm.GetString("SERIAL_NO", ci) + ": ";
        }

        protected void LoadDropdownlistSerialNo()
        {
            // The blank first item has the value "", which call() treats as no filter.
            cboSerialNo.Items.Clear();
            ListItem itm = new ListItem();
            itm.Text = "";
            itm.Value = "";
            cboSerialNo.Items.Add(itm);
            

            conn.Open();
            MySqlDataAdapter da = new MySqlDataAdapter("select SERNUM,ALIAS from machines ", conn);
            DataTable ds = new DataTable();
            da.Fill(ds);
            if (ds.Rows.Count > 0)
            {
                for (int i = 0; i <= ds.Rows.Count - 1; i++)
                {
                    itm = new ListItem();
                    // The visible text joins the serial number and the alias with " - ", while the
                    // value keeps only the serial number used for the query.
                    itm.Text = ds.Rows[i][0].ToString() + " - " + ds.Rows[i][1].ToString();
                    itm.Value = ds.Rows[i][0].ToString();
                    cboSerialNo.Items.Add(itm);
                }
            }
            itm = null;
            conn.Close();
        }

        protected void Timer1_Tick(object sender, EventArgs e)
        {
            call();
        }
       
        protected void call()
        {
            try
            {
                Panel1.Controls.Clear();

                // The order of this array sets both the heading cells and the index c used for
                // each data cell below.
                string[] colname = { colCardDate, colStaffCode, colCardIn, colStaffName, colDepartment, colBioIn, colBioDate };

                int count = 0;
                string rowColor = "";

                conn.Open();
                string sql = "Select * from ( Select t.userid, tu.badgenumber, tu.name, d.deptname as deptname, t.inoutchinese as `INOUT`, t.date as GMTIME, t.verifytypechinese as verified, t.iclockssn as SENSORID, t.iclockssn as MACHINESN "+
                             "from transaction t left join employee tu on tu.empid=t.empid left join department d on d.deptid=tu.deptid ";
                // The serial number is bound as a parameter, and the WHERE clause is added only
                // when an item other than the blank one is selected.
                if (cboSerialNo.SelectedValue != "")
                {
                    sql += " where iclockssn = @serialno";
                }
                // The subquery's aliases let the outer ORDER BY sort on GMTIME, so the LIMIT keeps
                // the newest N rows.
                sql += " ) as TMP";
                // Session["recordlimit"] holds the number of rows (e.g. 100). If it is null,
                // ToString throws and the catch below sends the user to login.
                sql += " order by GMTIME desc limit " + Session["recordlimit"].ToString().Trim();
                MySqlDataAdapter da = new MySqlDataAdapter(sql, conn);
                if (cboSerialNo.SelectedValue != "")
                {
                    da.SelectCommand.Parameters.AddWithValue("@serialno", cboSerialNo.SelectedValue);
                }
                DataTable ds = new DataTable();
                da.Fill(ds);

                Panel1.Controls.Add(new LiteralControl("<table class='adminform' width='100%' id='transaction_table' name='transaction_table'>"));

                //Heading
                Panel1.Controls.Add(new LiteralControl("<tr bgcolor='#dddddd'>"));
                for (int c = 0; c < colname.Length; c++)
                {
                    Panel1.Controls.Add(new LiteralControl("<td align='left'><b>" + colname[c] + "</b></td>"));
                }
                Panel1.Controls.Add(new LiteralControl("</tr>"));

                //Content
                for (int i = 0; i < ds.Rows.Count; i++)
                {
                    Panel1.Controls.Add(new LiteralControl("<tr>"));
                    count++;

                    // Rows alternate from white at i = 0 to grey at i = 1, and so on.
                    if ((i % 2) == 0)
                    {
                        rowColor = "#ffffff";
                    }
                    else
                    {
                        rowColor = "#eeeeee";
                    }


                    for (int c = 0; c <= colname.Length - 1; c++)
                    {
                        // Cell c = 0 shows the running row number (count, equal to i + 1). Cells c
                        // = 1 to 5 show query columns c - 1, namely userid, badgenumber, name,
                        // deptname and INOUT. Cell c = 6 shows column 5, GMTIME.
                        if (c == 0)
                        {
                            Panel1.Controls.Add(new LiteralControl("<td width='5%' align='left' bgcolor='" + rowColor + "'>" + count + "</td>"));
                        }
                        else if (c == 6)
                        {
                            // The date is formatted with the user's two session formats and then
                            // HTML-encoded, like every other data cell.
                            Panel1.Controls.Add(new LiteralControl("<td width='10%' align='left' bgcolor='" + rowColor + "'>" + HttpUtility.HtmlEncode(clsCommon.ToDateFormat(ds.Rows[i][5].ToString(), Session["userdatetimeformat"].ToString(), Session["userdatetimeformat2"])) + "</td>"));
                        }
                        else
                        {
                            Panel1.Controls.Add(new LiteralControl("<td align='left' bgcolor='" + rowColor + "'>" + HttpUtility.HtmlEncode(ds.Rows[i][c-1].ToString()) + "</td>"));
                        }
                    }
                    Panel1.Controls.Add(new LiteralControl("</tr>"));
                }

                Panel1.Controls.Add(new LiteralControl("</table>"));

                conn.Close();

            }
            catch (Exception)
            {
                if (conn != null) conn.Close();
                Response.Redirect("login.aspx");
            }
        }

        protected void cboSerialNo_SelectedIndexChanged(object sender, EventArgs e)
        {
            call();
        }
        
    }
}

/*
 * Lets a logged-in admin edit, in one batch, rows that another page has put in session under
 * "edt_dtKey_<name>_DataTable". The query-string "name" chooses terminal, employee or admin. On
 * every request Page_Load loads the localized labels, checks the session, and rebuilds the edit
 * controls in Panel1 from that DataTable. Each control gets an ID ending in the row's column-0
 * value. cmdSave_Click validates through errorFree, finds the same controls by ID, builds one
 * parameterized multi-statement SQL command for all rows, runs it and clears the session table.
 * Admin rows also carry per-module view/edit/delete checkboxes, read from and rewritten to
 * admin_privilege.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Globalization;
using System.Resources;
using System.Text;
using MySql.Data.MySqlClient;
using fingertec;

namespace Fenlenix
{
    public partial class editlist : System.Web.UI.Page
    {
        /// <summary>
        /// One connection per page instance, built from the "ConnString" connection string. This
        /// file opens it explicitly only around the batch update in cmdSave_Click. The same object
        /// is also handed to the clsCommon query helpers and to the upload_user_one and
        /// check_terminal_time calls.
        /// </summary>
        private MySqlConnection myConn = new MySqlConnection(ConfigurationManager.ConnectionStrings["ConnString"].ConnectionString);

        /// <summary>
        /// Accepted values of the "name" query-string parameter. They choose the layout LoadDefault
        /// builds, the SQL cmdSave_Click emits and the validation errorFree runs. The same value is
        /// also the page the user returns to, as "&lt;name&gt;.aspx", and part of the session key
        /// for the rows.
        /// </summary>
        private const string PAGE_TERMINAL = "terminal";
        private const string PAGE_EMPLOYEE = "employee";
        private const string PAGE_ADMIN = "admin";

        /// <summary>
        /// Tail of a table-cell opening tag: callers write "&lt;td" followed by this constant, so
        /// the leading space and the closing "&gt;" are both needed. The edit style marks cells
        /// holding an input control and the view style marks read-only text.
        /// </summary>
        private const string TD_EDIT_STYLE = " bgcolor=\"#dfe5ed\" class=\"formdetail\"> ";
        private const string TD_VIEW_STYLE = " bgcolor=\"#FFFFFF\" class=\"formdetail\"> ";

        /// <summary>
        /// Localized labels and messages. They stay empty until LoadData fills them on each
        /// request, so LoadData must run before any HTML or script that uses them is built. They
        /// are concatenated into the HTML and into messageBox script without encoding.
        /// </summary>
        private string MSG_ACTION_FAIL = "";
        private string MSG_DATA_UPDATED = "";
        private string MSG_CODE = "";
        private string MSG_FINGERTEC_SERIAL_NUMBER = "";
        private string MSG_ZK_SERVER = "";
        private string MSG_TERMINAL_ALIAS = "";
        private string MSG_TIME_OFFSET = "";
        private string MSG_COMM_KEY = "";
        private string MSG_VERIFICATION_TOTAL_COUNT = "";
        private string MSG_TIMEZONE = "";
        private string MSG_EXTERNAL_CODE = "";
        private string MSG_DATE_MODIFIED = "";
        private string MSG_DATE_REGISTERED = "";
        private string MSG_ID = "";
        private string MSG_USER_NAME = "";
        private string MSG_CARD_NUMBER = "";
        private string MSG_PASSWORD = "";
        private string MSG_PRIVILEGE = "";
        private string MSG_USER_ID = "";
        private string MSG_LOGIN_ID = "";
        private string MSG_LOGIN_PASSWORD = "";
        private string MSG_CONTACT_NUMBER = "";
        private string MSG_EMAIL = "";
        private string MSG_DATE_ISSUED = "";
        private string MSG_DATE_EXPIRED = "";
        private string MSG_ACCESS_LEVEL = "";
        private string MSG_REMARKS = "";
        private string MSG_VIEW = "";
        private string MSG_EDIT = "";
        private string MSG_DELETE = "";
        private string MSG_TMC = "";
        private string MSG_EMPLOYEE = "";
        private string MSG_TERMINAL = "";
        private string MSG_COMPANY = "";
        private string MSG_DEPARTMENT = "";
        private string MSG_PLEASE_ENTER_AT_LEAST_SELECT = "";
        private string MSG_MUST_BE_AN_INTEGER = "";
        private string MSG_VALID_EMAIL = "";
        private string MSG_ERROR_CANT_BE_BLANK = "";

        /// <summary>
        /// Rows under edit, cast from the session entry for the current name. Page_Load sets it
        /// before LoadDefault, and cmdSave_Click sets it again before building SQL. errorFree reads
        /// it without setting it, so it depends on Page_Load having run first in the same request.
        /// </summary>
        private DataTable dtData;

        /// <summary>
        /// Runs on every request, including postbacks, and its order matters. Authentication comes
        /// first, then the labels (needed by the HTML builders), then the step images, then the
        /// first-visit guard. Last, it rebuilds the dynamic controls the click handlers look up
        /// with FindControl.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Without an "admin" session value the user is sent to the login page.
            // Response.Redirect(string) ends the response, so nothing below runs for such a
            // request.
            if (Session["admin"] == null)
            {
                Response.Redirect("login.aspx");
            }

            if (Request.QueryString["step"] != null)
            {
                // Keeps the requested step in session with a "Y" prefix; for example, step=2 is
                // stored as "Y2".
                Session["editlist_step"] = "Y" + Request.QueryString["step"].ToString();
            }

            // A stored language picks the culture. Otherwise GetCulture is called with an empty
            // string, and the labels come from whatever culture that returns.
            if (Session["language"] != null)
            {
                //Use for Language - Start
                LoadData(clsCommon.GetCulture(Session["language"].ToString()), clsCommon.GetResourceMgr());
                //Use for Language - End
            }
            else
            {
                LoadData(clsCommon.GetCulture(""), clsCommon.GetResourceMgr());
            }

            //Determine X direction
            ViewState["PreviousPageXDIR"] = Request.QueryString["name"] ?? "";
            // Both branches show the same first-step image. Only the second-step image differs:
            // step2.jpg for terminal, step2.2.jpg for employee, admin or a missing name.
            if (ViewState["PreviousPageXDIR"].ToString() == PAGE_TERMINAL)            //Terminal
            {
                img_step1.Src = @"Images/step1_1.jpg";
                img_step2.Src = @"Images/step2.jpg";
            }
            else
            {
                img_step1.Src = @"Images/step1_1.jpg";
                img_step2.Src = @"Images/step2.2.jpg";
            }
            //Determine X direction End//

            if (IsPostBack == false)
            {
                // On a first (non-postback) visit, the page is shown only if a "message" flag is
                // waiting in session. The flag is cleared here, so it allows exactly one visit. A
                // refresh or a direct link without it is sent back to "<name>.aspx", or to
                // home.aspx when no name is given.
                if (Session["message"] != null)
                {
                    Session["message"] = null;
                }
                else
                {
                    Response.Redirect((Request.QueryString["name"] ?? "home") + ".aspx");                
                }
            }

            // This runs on postbacks too. ASP.NET restores posted values only into controls that
            // exist in the current request, so the dynamic controls must be recreated here before
            // cmdSave_Click or errorFree reads them.
            if (Request.QueryString["name"] != null)
            {
                // The session key is built from the name; for example, name=admin looks for
                // "edt_dtKey_admin_DataTable". When the entry is missing, for instance after a
                // save or cancel has cleared it, the user goes back to the list page.
                if (Session["edt_dtKey_" + Request.QueryString["name"].ToString() + "_DataTable"] != null)
                {
                    dtData = (DataTable)Session["edt_dtKey_" + Request.QueryString["name"].ToString() + "_DataTable"];
                    LoadDefault(Request.QueryString["name"].ToString());
                }
                else
                {
                    Response.Redirect(Request.QueryString["name"] + ".aspx");
                }
            }
            else
            {
                Response.Redirect("home.aspx");
            }
        }

        #region LoadDefault

        /// <summary>
        /// Sends the work to the builder for the page kind. Any other name redirects to home.aspx,
        /// so only the three known names ever render controls.
        /// </summary>
        protected void LoadDefault(string pageName)
        {
            if (pageName.Equals(PAGE_TERMINAL))
            {
                LoadDefaultTerminal();
            }
            else if (pageName.Equals(PAGE_EMPLOYEE))
            {
                LoadDefaultEmployee();
            }
            else if (pageName.Equals(PAGE_ADMIN))
            {
                LoadDefaultAdmin();
            }
            else
            {
                Response.Redirect("home.aspx");
            }
        }

        /// <summary>
        /// For each row, adds one HTML table to Panel1: a read-only code, editable serial number
        /// and alias, read-only server, offset, key and count, an editable timezone list, an
        /// external code, and two dates. The columns used are 0 (code/key), 1 serial, 2 server, 3
        /// alias, 4 offset, 5 comm key, 6 verification count, 7 timezone description, 8 external
        /// code, 9 registered and 10 modified.
        /// </summary>
        protected void LoadDefaultTerminal()
        {

            for (int intCounter = 0; intCounter <= dtData.Rows.Count - 1; intCounter++)
            {
                // The row key sets every control ID in this block, such as "txt_alias_" + no.
                // Column-0 values must therefore be distinct across rows, because cmdSave_Click
                // and errorFree look the controls up by the same names.
                string no = dtData.Rows[intCounter][0].ToString();
                TextBox txtSerialNumber = new TextBox();
                TextBox txtAlias = new TextBox();
                DropDownList ddlTimeZone = new DropDownList();

                txtSerialNumber.ID = "txt_serial_number_" + no;
                txtSerialNumber.Height = 11;
                // The stored value is only a starting text. On a postback, the value the browser
                // posted replaces it before the click handlers run, because ASP.NET loads post
                // data for controls added during Load.
                if (!(dtData.Rows[intCounter][1].ToString().Equals(String.Empty)))
                {
                    txtSerialNumber.Text = dtData.Rows[intCounter][1].ToString().Trim();
                }

                txtAlias.ID = "txt_alias_" + no;
                txtAlias.Height = 11;
                if (!(dtData.Rows[intCounter][3].ToString().Equals(String.Empty)))
                {
                    txtAlias.Text = dtData.Rows[intCounter][3].ToString().Trim();
                }

                ddlTimeZone.ID = "ddl_timezone_" + no;
                ddlTimeZone.CssClass = "edt_combobox";
                ddlTimeZone.Height = 17;
                ddlTimeZone.Width = 173;
                // The timezone table is fetched again for each row. Column 0, trimmed, becomes the
                // display text and column 1 becomes the value that is saved.
                DataTable dt = clsGridIndex.GetTimeZoneDataTable();
                for (int intCounter1 = 0; intCounter1 <= dt.Rows.Count - 1; intCounter1++)
                {
                    ddlTimeZone.Items.Add(new ListItem(dt.Rows[intCounter1][0].ToString().Trim(), dt.Rows[intCounter1][1].ToString()));
                }
                // The stored timezone is a description in column 7, so it is mapped to a list
                // value before selecting. A mapped value that is not among the list's values makes
                // the DropDownList setter throw.
                ddlTimeZone.SelectedValue = clsFuncs.GetGMTValueByGMTDescription(dtData.Rows[intCounter][7].ToString().Trim());

                // Each row of the layout has three cells: a label with an icon, a 16-pixel icon
                // column (required.gif marks the fields shown as required), and the value cell
                // styled as view or edit.
                Panel1.Controls.Add(new LiteralControl("<table cellspacing=\"0\" cellpadding=\"0\"><tr><td>"));
                // Read-only values such as the key are HTML-encoded. The localized labels are
                // inserted as they are.
                Panel1.Controls.Add(new LiteralControl("&nbsp;&nbsp;&nbsp;&nbsp;<img  src=\"Images/serial.png\" height=\"16\" width=\"16\" align=\"middle\" alt=\"\"/>" +
                                        MSG_CODE + ":</td><td><img src=\"Images/emptyicon.gif\" width=\"16\" height=\"16\" align=\"top\" alt=\"\"/></td><td" + TD_VIEW_STYLE +
                                        HttpUtility.HtmlEncode(no) + "</td></tr>"));
                // The edit-style value cell is left open here. The control added next goes inside
                // it, and the following literal closes the cell and row, so the three Add calls
                // must stay in this order.
                Panel1.Controls.Add(new LiteralControl("<tr><td>&nbsp;&nbsp;&nbsp;&nbsp;<img  src=\"Images/fptserial.png\" height=\"16\" width=\"16\" align=\"middle\" alt=\"\"/>" +
                                        MSG_FINGERTEC_SERIAL_NUMBER + ":</td><td><img src=\"Images/emptyicon.gif\" width=\"16\" height=\"16\" align=\"top\" alt=\"\"/></td><td" + TD_EDIT_STYLE));
                Panel1.Controls.Add(txtSerialNumber);
                Panel1.Controls.Add(new LiteralControl("</td></tr>"));
                Panel1.Controls.Add(new LiteralControl("<tr><td>&nbsp;&nbsp;&nbsp;&nbsp;<img  src=\"Images/fptserial1.png\" height=\"16\" width=\"16\" align=\"middle\" alt=\"\"/>" +
                                        MSG_ZK_SERVER + ":</td><td><img src=\"Images/emptyicon.gif\" width=\"16\" height=\"16\" align=\"top\" alt=\"\"/></td><td" + TD_VIEW_STYLE +
                                        HttpUtility.HtmlEncode(dtData.Rows[intCounter][2].ToString()) + "</td></tr>"));
                // The alias row shows the required marker. errorFree does not test the alias, so
                // the marker only affects display.
                Panel1.Controls.Add(new LiteralControl("<tr><td>&nbsp;&nbsp;&nbsp;&nbsp;<img  src=\"Images/profile.png\" height=\"16\" width=\"16\" align=\"middle\" alt=\"\"/>" +
                                        MSG_TERMINAL_ALIAS + ":</td><td><img src=\"Images/required.gif\" width=\"16\" height=\"16\" align=\"top\" alt=\"\"/></td><td" + TD_EDIT_STYLE));
                Panel1.Controls.Add(txtAlias);
                Panel1.Controls.Add(new LiteralControl("</td></tr>"));
                Panel1.Controls.Add(new LiteralControl("<tr><td>&nbsp;&nbsp;&nbsp;&nbsp;<img  src=\"Images/number.png\" height=\"16\" width=\"16\" align=\"middle\" alt=\"\"/>" +
                                        MSG_TIME_OFFSET + ":</td><td><img src=\"Images/emptyicon.gif\" width=\"16\" height=\"16\" align=\"top\" alt=\"\"/></td><td" + TD_VIEW_STYLE + HttpUtility.HtmlEncode(dtData.Rows[intCounter][4].ToString()) + "</td></tr>"));
                Panel1.Controls.Add(new LiteralControl("<tr><td>&nbsp;&nbsp;&nbsp;&nbsp;<img  src=\"Images/comm.png\" height=\"16\" width=\"16\" align=\"middle\" alt=\"\"/>" +
                                        MSG_COMM_KEY + ":</td><td><img src=\"Images/emptyicon.gif\" width=\"16\" height=\"16\" align=\"top\" alt=\"\"/></td><td" + TD_VIEW_STYLE + HttpUtility.HtmlEncode(dtData.Rows[intCounter][5].ToString()) + "</td></tr>"));
                Panel1.Controls.Add(new LiteralControl("<tr><td>&nbsp;&nbsp;&nbsp;&nbsp;<img  src=\"Images/number1.png\" height=\"16\" width=\"16\" align=\"middle\" alt=\"\"/>" +
                                        MSG_VERIFICATION_TOTAL_COUNT + ":</td><td><img src=\"Images/emptyicon.gif\" width=\"16\" height=\"16\" align=\"top\" alt=\"\"/></td><td" + TD_VIEW_STYLE + HttpUtility.HtmlEncode(dtData.Rows[intCounter][6].ToString()) + "</td></tr>"));
                Panel1.Controls.Add(new LiteralControl("<tr><td>&nbsp;&nbsp;&nbsp;&nbsp;<img  src=\"Images/number2.png\" height=\"16\" width=\"16\" align=\"middle\" alt=\"\"/>" +
                                        MSG_TIMEZONE + ":</td><td><img src=\"Images/required.gif\" width=\"16\" height=\"16\" align=\"top\" alt=\"\"/></td><td" + TD_EDIT_STYLE));
                Panel1.Controls.Add(ddlTimeZone);
                Panel1.Controls.Add(new LiteralControl("</td></tr>"));
                Panel1.Controls.Add(new LiteralControl("<tr><td>&nbsp;&nbsp;&nbsp;&nbsp;<img  src=\"Images/serial.png\" height=\"16\" width=\"16\" align=\"middle\" alt=\"\"/>" +
                                        MSG_EXTERNAL_CODE + ":</td><td><img src=\"Images/emptyicon.gif\" width=\"16\" height=\"16\" align=\"top\" alt=\"\"/></td><td" + TD_VIEW_STYLE + HttpUtility.HtmlEncode(dtData.Rows[intCounter][8].ToString()) + "</td></tr>"));
                // Dates go through clsCommon.ToDateFormat using the session's date_format and
                // date_separator. Session["date_format"] is called with ToString, so it must be
                // present.
                Panel1.Controls.Add(new LiteralControl("<tr><td>&nbsp;&nbsp;&nbsp;&nbsp;<img  src=\"Images/date.png\" height=\"16\" width=\"16\" align=\"middle\" alt=\"\"/>" +
                                        MSG_DATE_REGISTERED + ":</td><td><img src=\"Images/emptyicon.gif\" width=\"16\" height=\"16\" align=\"top\" alt=\"\"/></td><td" + TD_VIEW_STYLE +
                                        clsCommon.ToDateFormat(dtData.Rows[intCounter][9].ToString(), Session["date_format"].ToString(), Session["date_separator"]) + "</td></tr>"));
                Panel1.Controls.Add(new LiteralControl("<tr><td>&nbsp;&nbsp;&nbsp;&nbsp;<img  src=\"Images/date1.png\" height=\"16\" width=\"16\" align=\"middle\" alt=\"\"/>" +
                                        MSG_DATE_MODIFIED + ":</td><td><img src=\"Images/emptyicon.gif\" width=\"16\" height=\"16\" align=\"top\" alt=\"\"/></td><td" + TD_VIEW_STYLE +
                                        clsCommon.ToDateFormat(dtData.Rows[intCounter][10].ToString(), Session["date_format"].ToString(), Session["date_separator"]) + "</td></tr>"));
                // A blank spacer row, then the table is closed, so each terminal row becomes its
                // own stacked table.
                Panel1.Controls.Add(new LiteralControl("<tr><td>&nbsp;</td></tr>"));
                Panel1.Controls.Add(new LiteralControl("</table>"));
            }
        }

        /// <summary>
        /// Builds one table per employee row. The columns used are 0 (key), 1 code, 2 ID, 3 name, 4
        /// card number, 5 privilege text, 6 user ID, 7 date modified and 8 password. The name,
        /// card, password, privilege and user ID fields are editable.
        /// </summary>
        protected void LoadDefaultEmployee()
        {
            for (int intCounter = 0; intCounter <= dtData.Rows.Count - 1; intCounter++)
            {
                string no = dtData.Rows[intCounter][0].ToString();

                TextBox txtName = new TextBox();
                TextBox txtCardNumber = new TextBox();
                TextBox txtPassword = new TextBox();
                TextBox txtUserID = new TextBox();
                DropDownList ddlPrivilege = new DropDownList();

                txtName.ID = "txt_name_" + no;
                txtName.Height = 11;
                if (!(dtData.Rows[intCounter][3].ToString().Equals(String.Empty)))
                {
                    txtName.Text = dtData.Rows[intCounter][3].ToString().Trim();
                }

                txtCardNumber.ID = "txt_card_number_" + no;
                txtCardNumber.Height = 11;
                if (!(dtData.Rows[intCounter][4].ToString().Equals(String.Empty)))
                {
                    txtCardNumber.Text = dtData.Rows[intCounter][4].ToString().Trim();
                }

                txtPassword.ID = "txt_password_" + no;
                txtPassword.Height = 11;
                // A Password-mode TextBox does not render its Text. The stored password is
                // therefore written into the "value" attribute, so the box comes up filled and
                // posts the value back unchanged unless the user edits it.
                txtPassword.TextMode = TextBoxMode.Password;
                if (!(dtData.Rows[intCounter][8].ToString().Equals(String.Empty)))
                {
                    txtPassword.Attributes.Add("value", dtData.Rows[intCounter][8].ToString().Trim());
                }      

                txtUserID.ID = "txt_user_id_" + no;
                txtUserID.Height = 11;
                if (!(dtData.Rows[intCounter][6].ToString().Equals(String.Empty)))
                {
                    txtUserID.Text = dtData.Rows[intCounter][6].ToString().Trim();
                }

                ddlPrivilege.ID = "ddl_privilege_" + no;
                ddlPrivilege.CssClass = "edt_combobox";
                ddlPrivilege.Height = 17;
                ddlPrivilege.Width = 173;
                // Fixed list of privilege names and the numeric values saved for them: ADMIN 15,
                // USER 1, ENROLEMENT 2, MANAGER 14.
                ddlPrivilege.Items.Add(new ListItem("ADMIN", "15"));
                ddlPrivilege.Items.Add(new ListItem("USER", "1"));
                ddlPrivilege.Items.Add(new ListItem("ENROLEMENT", "2"));
                ddlPrivilege.Items.Add(new ListItem("MANAGER", "14"));
                // Column 5 holds the privilege as text, and the chain below maps it to a value in
                // the list. Text that matches none of the four names (the comparison is
                // case-sensitive) leaves nothing chosen. The browser then shows and posts the
                // first item, so a save would store 15.
                String strPrivilege = dtData.Rows[intCounter][5].ToString();
                if (strPrivilege.Equals("ADMIN"))
                {
                    ddlPrivilege.SelectedValue = "15";
                }
                else if (strPrivilege.Equals("USER"))
                {
                    ddlPrivilege.SelectedValue = "1";
                }
                else if (strPrivilege.Equals("ENROLEMENT"))
                {
                    ddlPrivilege.SelectedValue = "2";
                }
                else if (strPrivilege.Equals("MANAGER"))
                {
                    ddlPrivilege.SelectedValue = "14";
                }

                Panel1.Controls.Add(new LiteralControl("<table cellspacing=\"0\" cellpadding=\"0\"><tr><td>"));
                // Shows column 1 as the code and column 2 as the ID, HTML-encoded. cmdSave_Click
                // also uses these two columns as the terminal code and device ID for
                // upload_user_one.
                Panel1.Controls.Add(new LiteralControl("&nbsp;&nbsp;&nbsp;&nbsp;<img  src=\"Images/serial.png\" height=\"16\" width=\"16\" align=\"middle\" alt=\"\"/>" +
                                        MSG_CODE + ":</td><td><img src=\"Images/emptyicon.gif\" width=\"16\" height=\"16\" align=\"top\" alt=\"\"/></td><td" + TD_VIEW_STYLE +
                                        HttpUtility.HtmlEncode(dtData.Rows[intCounter][1].ToString()) + "</td></tr>"));
                Panel1.Controls.Add(new LiteralControl("<tr><td>&nbsp;&nbsp;&nbsp;&nbsp;<img  src=\"Images/user.png\" height=\"16\" width=\"16\" align=\"middle\" alt=\"\"/>" +
                                        MSG_ID + ":</td><td><img src=\"Images/emptyicon.gif\" width=\"16\" height=\"16\" align=\"top\" alt=\"\"/></td><td" + TD_VIEW_STYLE +
                                        HttpUtility.HtmlEncode(dtData.Rows[intCounter][2].ToString()) + "</td></tr>"));
                Panel1.Controls.Add(new LiteralControl("<tr><td>&nbsp;&nbsp;&nbsp;&nbsp;<img  src=\"Images/profile.png\" height=\"16\" width=\"16\" align=\"middle\" alt=\"\"/>" +
                                        MSG_USER_NAME + ":</td><td><img src=\"Images/emptyicon.gif\" width=\"16\" height=\"16\" align=\"top\" alt=\"\"/></td><td" + TD_EDIT_STYLE));
                Panel1.Controls.Add(txtName);
                Panel1.Controls.Add(new LiteralControl("</td></tr>"));
                Panel1.Controls.Add(new LiteralControl("<tr><td>&nbsp;&nbsp;&nbsp;&nbsp;<img  src=\"Images/profile1.png\" height=\"16\" width=\"16\" align=\"middle\" alt=\"\"/>" +
                                        MSG_CARD_NUMBER + ":</td><td><img src=\"Images/emptyicon.gif\" width=\"16\" height=\"16\" align=\"top\" alt=\"\"/></td><td" + TD_EDIT_STYLE));
                Panel1.Controls.Add(txtCardNumber);
                Panel1.Controls.Add(new LiteralControl("</td></tr>"));
                Panel1.Controls.Add(new LiteralControl("<tr><td>&nbsp;&nbsp;&nbsp;&nbsp;<img  src=\"Images/emyitem.png\" height=\"16\" width=\"16\" align=\"middle\" alt=\"\"/>" +
                                        MSG_PASSWORD + ":</td><td><img src=\"Images/emptyicon.gif\" width=\"16\" height=\"16\" align=\"top\" alt=\"\"/></td><td" + TD_EDIT_STYLE));
                Panel1.Controls.Add(txtPassword);
                Panel1.Controls.Add(new LiteralControl("</td></tr>"));
                Panel1.Controls.Add(new LiteralControl("<tr><td>&nbsp;&nbsp;&nbsp;&nbsp;<img  src=\"Images/user1.png\" height=\"16\" width=\"16\" align=\"middle\" alt=\"\"/>" +
                                        MSG_PRIVILEGE + ":</td><td><img src=\"Images/required.gif\" width=\"16\" height=\"16\" align=\"top\" alt=\"\"/></td><td" + TD_EDIT_STYLE));
                Panel1.Controls.Add(ddlPrivilege);
                Panel1.Controls.Add(new LiteralControl("</td></tr>"));
                // The user ID row is marked required. errorFree only accepts it when
                // clsCommon.IsNumber passes on the trimmed text.
                Panel1.Controls.Add(new LiteralControl("<tr><td>&nbsp;&nbsp;&nbsp;&nbsp;<img  src=\"Images/number.png\" height=\"16\" width=\"16\" align=\"middle\" alt=\"\"/>" +
                                        MSG_USER_ID + ":</td><td><img src=\"Images/required.gif\" width=\"16\" height=\"16\" align=\"top\" alt=\"\"/></td><td" + TD_EDIT_STYLE));
                Panel1.Controls.Add(txtUserID);
                Panel1.Controls.Add(new LiteralControl("</td></tr>"));
                Panel1.Controls.Add(new LiteralControl("<tr><td>&nbsp;&nbsp;&nbsp;&nbsp;<img  src=\"Images/date.png\" height=\"16\" width=\"16\" align=\"middle\" alt=\"\"/>" +
                                        MSG_DATE_MODIFIED + ":</td><td><img src=\"Images/emptyicon.gif\" width=\"16\" height=\"16\" align=\"top\" alt=\"\"/></td><td" + TD_VIEW_STYLE +
                                        clsCommon.ToDateFormat(dtData.Rows[intCounter][7].ToString(), Session["date_format"].ToString(), Session["date_separator"]) + "</td></tr>"));
                Panel1.Controls.Add(new LiteralControl("<tr><td>&nbsp;</td></tr>"));
                Panel1.Controls.Add(new LiteralControl("</table>"));
            }
        }

        /// <summary>
        /// Builds, for each admin row, an account table followed by a module-privilege table. The
        /// columns used are 0 (key), 1 login ID, 2 name, 3 password, 4 telephone, 5 email, 6
        /// issued, 7 expired, 8 privilege value and 9 remarks. The privilege checkboxes come from a
        /// per-row query on admin_privilege.
        /// </summary>
        protected void LoadDefaultAdmin()
        {
            for (int intCounter = 0; intCounter <= dtData.Rows.Count - 1; intCounter++)
            {
                string no = dtData.Rows[intCounter][0].ToString();
                TextBox txtName = new TextBox();
                TextBox txtPassword = new TextBox();
                TextBox txtTelephone = new TextBox();
                TextBox txtEmail = new TextBox();
                TextBox txtRemarks = new TextBox();
                DropDownList ddlPrivilege = new DropDownList();

                txtName.ID = "txt_name_" + no;
                txtName.Height = 11;
                if (!(dtData.Rows[intCounter][2].ToString().Equals(String.Empty)))
                {
                    txtName.Text = dtData.Rows[intCounter][2].ToString().Trim();
                }

                txtPassword.ID = "txt_password_" + no;
                txtPassword.Height = 11;
                // The password is assigned to Text, which a Password-mode TextBox does not render.
                // The box therefore shows empty and posts back empty unless the user types a
                // password. errorFree rejects a blank password, so each admin row needs a password
                // entered before Save succeeds.
                txtPassword.TextMode = TextBoxMode.Password;
                if (!(dtData.Rows[intCounter][3].ToString().Equals(String.Empty)))
                {
                    txtPassword.Text = dtData.Rows[intCounter][3].ToString().Trim();
                }

                txtTelephone.ID = "txt_telephone_" + no;
                txtTelephone.Height = 11;
                if (!(dtData.Rows[intCounter][4].ToString().Equals(String.Empty)))
                {
                    txtTelephone.Text = dtData.Rows[intCounter][4].ToString().Trim();
                }

                txtEmail.ID = "txt_email_" + no;
                txtEmail.Height = 11;
                if (!(dtData.Rows[intCounter][5].ToString().Equals(String.Empty)))
                {
                    txtEmail.Text = dtData.Rows[intCounter][5].ToString().Trim();
                }

                txtRemarks.ID = "txt_remarks_" + no;
                txtRemarks.Height = 11;
                if (!(dtData.Rows[intCounter][9].ToString().Equals(String.Empty)))
                {
                    txtRemarks.Text = dtData.Rows[intCounter][9].ToString().Trim();
                }

                ddlPrivilege.ID = "ddl_privilege_" + no;
                ddlPrivilege.CssClass = "edt_combobox";
                ddlPrivilege.Height = 17;
                ddlPrivilege.Width = 173;
                // The list holds the values "admin" and "personnel", and column 8 must hold one of
                // them. Any other value makes the SelectedValue setter throw.
                ddlPrivilege.Items.Add(new ListItem("Admin", "admin"));
                ddlPrivilege.Items.Add(new ListItem("User", "personnel"));
                ddlPrivilege.SelectedValue = dtData.Rows[intCounter][8].ToString();

                // The account table lists ID, login ID, name, password, contact, email, issued
                // date, expiry date, access level and remarks. Only name, password, contact,
                // email, access level and remarks hold input controls.
                Panel1.Controls.Add(new LiteralControl("<table cellspacing=\"0\" cellpadding=\"0\"><tr><td>"));
                Panel1.Controls.Add(new LiteralControl("&nbsp;&nbsp;&nbsp;&nbsp;<img  src=\"Images/user.png\" height=\"16\" width=\"16\" align=\"middle\" alt=\"\"/>" +
                                        MSG_ID + ":</td><td><img src=\"Images/emptyicon.gif\" width=\"16\" height=\"16\" align=\"top\" alt=\"\"/></td><td" + TD_VIEW_STYLE +
                                        HttpUtility.HtmlEncode(no) + "</td></tr>"));
                Panel1.Controls.Add(new LiteralControl("<tr><td>&nbsp;&nbsp;&nbsp;&nbsp;<img  src=\"Images/user1.png\" height=\"16\" width=\"16\" align=\"middle\" alt=\"\"/>" +
                                        MSG_LOGIN_ID + ":</td><td><img src=\"Images/emptyicon.gif\" width=\"16\" height=\"16\" align=\"top\" alt=\"\"/></td><td" + TD_VIEW_STYLE +
                                        HttpUtility.HtmlEncode(dtData.Rows[intCounter][1].ToString()) + "</td></tr>"));
                Panel1.Controls.Add(new LiteralControl("<tr><td>&nbsp;&nbsp;&nbsp;&nbsp;<img  src=\"Images/profile.png\" height=\"16\" width=\"16\" align=\"middle\" alt=\"\"/>" +
                                        MSG_USER_NAME + ":</td><td><img src=\"Images/emptyicon.gif\" width=\"16\" height=\"16\" align=\"top\" alt=\"\"/></td><td" + TD_EDIT_STYLE));
                Panel1.Controls.Add(txtName);
                Panel1.Controls.Add(new LiteralControl("</td></tr>"));
                Panel1.Controls.Add(new LiteralControl("<tr><td>&nbsp;&nbsp;&nbsp;&nbsp;<img  src=\"Images/lock.png\" height=\"16\" width=\"16\" align=\"middle\" alt=\"\"/>" +
                                        MSG_LOGIN_PASSWORD + ":</td><td><img src=\"Images/required.gif\" width=\"16\" height=\"16\" align=\"top\" alt=\"\"/></td><td" + TD_EDIT_STYLE));
                Panel1.Controls.Add(txtPassword);
                Panel1.Controls.Add(new LiteralControl("</td></tr>"));
                Panel1.Controls.Add(new LiteralControl("<tr><td>&nbsp;&nbsp;&nbsp;&nbsp;<img  src=\"Images/call.png\" height=\"16\" width=\"16\" align=\"middle\" alt=\"\"/>" +
                                        MSG_CONTACT_NUMBER + ":</td><td><img src=\"Images/emptyicon.gif\" width=\"16\" height=\"16\" align=\"top\" alt=\"\"/></td><td" + TD_EDIT_STYLE));
                Panel1.Controls.Add(txtTelephone);
                Panel1.Controls.Add(new LiteralControl("</td></tr>"));
                Panel1.Controls.Add(new LiteralControl("<tr><td>&nbsp;&nbsp;&nbsp;&nbsp;<img  src=\"Images/email.png\" height=\"16\" width=\"16\" align=\"middle\" alt=\"\"/>" +
                                        MSG_EMAIL + ":</td><td><img src=\"Images/required.gif\" width=\"16\" height=\"16\" align=\"top\" alt=\"\"/></td><td" + TD_EDIT_STYLE));
                Panel1.Controls.Add(txtEmail);
                Panel1.Controls.Add(new LiteralControl("</td></tr>"));
                Panel1.Controls.Add(new LiteralControl("<tr><td>&nbsp;&nbsp;&nbsp;&nbsp;<img  src=\"Images/date.png\" height=\"16\" width=\"16\" align=\"middle\" alt=\"\"/>" +
                                        MSG_DATE_ISSUED + ":</td><td><img src=\"Images/emptyicon.gif\" width=\"16\" height=\"16\" align=\"top\" alt=\"\"/></td><td" + TD_VIEW_STYLE +
                                        clsCommon.ToDateFormat(dtData.Rows[intCounter][6].ToString(), Session["date_format"].ToString(), Session["date_separator"]) + "</td></tr>"));
                Panel1.Controls.Add(new LiteralControl("<tr><td>&nbsp;&nbsp;&nbsp;&nbsp;<img  src=\"Images/date1.png\" height=\"16\" width=\"16\" align=\"middle\" alt=\"\"/>" +
                                        MSG_DATE_EXPIRED + ":</td><td><img src=\"Images/emptyicon.gif\" width=\"16\" height=\"16\" align=\"top\" alt=\"\"/></td><td" + TD_VIEW_STYLE +
                                        clsCommon.ToDateFormat(dtData.Rows[intCounter][7].ToString(), Session["date_format"].ToString(), Session["date_separator"]) + "</td></tr>"));
                Panel1.Controls.Add(new LiteralControl("<tr><td>&nbsp;&nbsp;&nbsp;&nbsp;<img  src=\"Images/privilege.png\" height=\"16\" width=\"16\" align=\"middle\" alt=\"\"/>" +
                                        MSG_ACCESS_LEVEL + ":</td><td><img src=\"Images/required.gif\" width=\"16\" height=\"16\" align=\"top\" alt=\"\"/></td><td" + TD_EDIT_STYLE));
                Panel1.Controls.Add(ddlPrivilege);
                Panel1.Controls.Add(new LiteralControl("</td></tr>"));
                Panel1.Controls.Add(new LiteralControl("<tr><td>&nbsp;&nbsp;&nbsp;&nbsp;<img  src=\"Images/man.png\" height=\"16\" width=\"16\" align=\"middle\" alt=\"\"/>" +
                                        MSG_REMARKS + ":</td><td><img src=\"Images/emptyicon.gif\" width=\"16\" height=\"16\" align=\"top\" alt=\"\"/></td><td" + TD_EDIT_STYLE));
                Panel1.Controls.Add(txtRemarks);
                Panel1.Controls.Add(new LiteralControl("</td></tr>"));
                Panel1.Controls.Add(new LiteralControl("</table>"));

                // Reads this user's module rows on every request. The key is escaped with
                // MySqlHelper.EscapeString because it is concatenated into the SQL. The selected
                // column order (module, view, edit, delete) is the order GetUserIDPrivilege
                // depends on, using indexes 0 to 3.
                DataTable dtPrivilege = clsCommon.SQLDataTable("SELECT `module`, `view`, `edit`, `delete` FROM admin_privilege WHERE `userID` = '" + MySqlHelper.EscapeString(no) + "'", myConn);

                // Each checkbox ID is "chk_" plus a module tag, an optional "_e" (edit) or "_d"
                // (delete), and the row key. cmdSave_Click finds the boxes by exactly these IDs.
                // Terminal has only a view box, and department has view and delete.
                CheckBox chkTMC = new CheckBox();
                chkTMC.ID = "chk_tmc_" + no;
                // A module with no stored row, or a stored flag other than 1, leaves the box
                // unchecked.
                chkTMC.Checked = GetUserIDPrivilege(no, dtPrivilege, "tmc", "V");

                CheckBox chkTMCE = new CheckBox();
                chkTMCE.ID = "chk_tmc_e_" + no;
                chkTMCE.Checked = GetUserIDPrivilege(no, dtPrivilege, "tmc", "E");

                CheckBox chkTMCD = new CheckBox();
                chkTMCD.ID = "chk_tmc_d_" + no;
                chkTMCD.Checked = GetUserIDPrivilege(no, dtPrivilege, "tmc", "D");

                CheckBox chkTerminal = new CheckBox();
                chkTerminal.ID = "chk_terminal_" + no;
                chkTerminal.Checked = GetUserIDPrivilege(no, dtPrivilege, "terminal", "V");

                CheckBox chkCompany = new CheckBox();
                chkCompany.ID = "chk_company_" + no;
                chkCompany.Checked = GetUserIDPrivilege(no, dtPrivilege, "company", "V");

                CheckBox chkCompanyE = new CheckBox();
                chkCompanyE.ID = "chk_company_e_" + no;
                chkCompanyE.Checked = GetUserIDPrivilege(no, dtPrivilege, "company", "E");

                CheckBox chkCompanyD = new CheckBox();
                chkCompanyD.ID = "chk_company_d_" + no;
                chkCompanyD.Checked = GetUserIDPrivilege(no, dtPrivilege, "company", "D");

                CheckBox chkDept = new CheckBox();
                chkDept.ID = "chk_dept_" + no;
                chkDept.Checked = GetUserIDPrivilege(no, dtPrivilege, "department", "V");

                CheckBox chkDeptD = new CheckBox();
                chkDeptD.ID = "chk_dept_d_" + no;
                chkDeptD.Checked = GetUserIDPrivilege(no, dtPrivilege, "department", "D");

                CheckBox chkUser = new CheckBox();
                chkUser.ID = "chk_user_" + no;
                chkUser.Checked = GetUserIDPrivilege(no, dtPrivilege, "employee", "V");

                CheckBox chkUserE = new CheckBox();
                chkUserE.ID = "chk_user_e_" + no;
                chkUserE.Checked = GetUserIDPrivilege(no, dtPrivilege, "employee", "E");

                CheckBox chkUserD = new CheckBox();
                chkUserD.ID = "chk_user_d_" + no;
                chkUserD.Checked = GetUserIDPrivilege(no, dtPrivilege, "employee", "D");

                // The privilege table starts with a full-width prompt row built from the combined
                // MSG_PLEASE_ENTER_AT_LEAST_SELECT text, then a blank row.
                Panel1.Controls.Add(new LiteralControl("<table cellspacing=\"0\" cellpadding=\"0\"><tr><td colspan=\"2\" class=\"formdetail\" bgcolor=\"#C1D9A8\" align=\"center\">"));
                Panel1.Controls.Add(new LiteralControl("<img src=\"Images/cfunction.png\" width=\"16\" height=\"16\" align=\"top\" alt=\"\"/>&nbsp;&nbsp;" + MSG_PLEASE_ENTER_AT_LEAST_SELECT + "</td></tr>"));
                Panel1.Controls.Add(new LiteralControl("<tr><td colspan=\"2\">&nbsp;</td></tr>"));

                // Module rows alternate white and #F9FAEC backgrounds. Each label literal follows
                // its checkbox, so the text sits to the right of the box.
                Panel1.Controls.Add(new LiteralControl("<tr bgcolor=\"#FFFFFF\"><td class=\"formdetail\" bgcolor=\"#FFFFFF\"><img src=\"Images/cperiod.png\" width=\"16\" height=\"16\" align=\"top\" alt=\"\"/>&nbsp;&nbsp;" + MSG_TMC + "</td><td class=\"formdetail\" bgcolor=\"#FFFFFF\">"));
                Panel1.Controls.Add(chkTMC);
                Panel1.Controls.Add(new LiteralControl(MSG_VIEW + "&nbsp;"));
                Panel1.Controls.Add(chkTMCE);
                Panel1.Controls.Add(new LiteralControl(MSG_EDIT + "&nbsp;"));
                Panel1.Controls.Add(chkTMCD);
                Panel1.Controls.Add(new LiteralControl(MSG_DELETE + "&nbsp;"));
                Panel1.Controls.Add(new LiteralControl("</td></tr>"));

                Panel1.Controls.Add(new LiteralControl("<tr bgcolor=\"#F9FAEC\"><td class=\"formdetail\" bgcolor=\"#F9FAEC\"><img src=\"Images/terminal.png\" width=\"16\" height=\"16\" align=\"top\" alt=\"\"/>&nbsp;&nbsp;" + MSG_TERMINAL + "</td><td class=\"formdetail\" bgcolor=\"#F9FAEC\">"));
                Panel1.Controls.Add(chkTerminal);
                Panel1.Controls.Add(new LiteralControl(MSG_VIEW + "&nbsp;"));
                Panel1.Controls.Add(new LiteralControl("</td></tr>"));

                Panel1.Controls.Add(new LiteralControl("<tr bgcolor=\"#FFFFFF\"><td class=\"formdetail\" bgcolor=\"#FFFFFF\"><img src=\"Images/cremployee2.png\" width=\"16\" height=\"16\" align=\"top\" alt=\"\"/>&nbsp;&nbsp;" + MSG_COMPANY + "</td><td class=\"formdetail\" bgcolor=\"#FFFFFF\">"));
                Panel1.Controls.Add(chkCompany);
                Panel1.Controls.Add(new LiteralControl(MSG_VIEW + "&nbsp;"));
                Panel1.Controls.Add(chkCompanyE);
                Panel1.Controls.Add(new LiteralControl(MSG_EDIT + "&nbsp;"));
                Panel1.Controls.Add(chkCompanyD);
                Panel1.Controls.Add(new LiteralControl(MSG_DELETE + "&nbsp;"));
                Panel1.Controls.Add(new LiteralControl("</td></tr>"));

                Panel1.Controls.Add(new LiteralControl("<tr bgcolor=\"#F9FAEC\"><td class=\"formdetail\" bgcolor=\"#F9FAEC\"><img src=\"Images/department.png\" width=\"16\" height=\"16\" align=\"top\" alt=\"\"/>&nbsp;&nbsp;" + MSG_DEPARTMENT + "</td><td class=\"formdetail\" bgcolor=\"#F9FAEC\">"));
                Panel1.Controls.Add(chkDept);
                Panel1.Controls.Add(new LiteralControl(MSG_VIEW + "&nbsp;"));
                // Non-breaking spaces fill the gap where an edit box would be, so the department
                // delete box lines up with the delete boxes in the other rows.
                Panel1.Controls.Add(new LiteralControl("&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;"));
                Panel1.Controls.Add(chkDeptD);
                Panel1.Controls.Add(new LiteralControl(MSG_DELETE + "&nbsp;"));
                Panel1.Controls.Add(new LiteralControl("</td></tr>"));

                Panel1.Controls.Add(new LiteralControl("<tr bgcolor=\"#FFFFFF\"><td class=\"formdetail\" bgcolor=\"#FFFFFF\"><img src=\"Images/cremployee1.png\" width=\"16\" height=\"16\" align=\"top\" alt=\"\"/>&nbsp;&nbsp;" + MSG_EMPLOYEE + "</td><td class=\"formdetail\" bgcolor=\"#FFFFFF\">"));
                Panel1.Controls.Add(chkUser);
                Panel1.Controls.Add(new LiteralControl(MSG_VIEW + "&nbsp;"));
                Panel1.Controls.Add(chkUserE);
                Panel1.Controls.Add(new LiteralControl(MSG_EDIT + "&nbsp;"));
                Panel1.Controls.Add(chkUserD);
                Panel1.Controls.Add(new LiteralControl(MSG_DELETE + "&nbsp;"));
                Panel1.Controls.Add(new LiteralControl("</td></tr>"));
                Panel1.Controls.Add(new LiteralControl("<tr><td colspan=\"2\">&nbsp;</td></tr>"));
                Panel1.Controls.Add(new LiteralControl("</table>"));
                // A line break separates one admin's block from the next.
                Panel1.Controls.Add(new LiteralControl("<br />"));
            }
        }
        #endregion

        /// <summary>
        /// Validates first. When errorFree returns an empty string, it builds one command that
        /// accumulates SQL text and parameters for every row, runs it, clears the session rows and
        /// registers a script that shows a message and then navigates back. Validation errors are
        /// shown without touching the database.
        /// </summary>
        protected void cmdSave_Click(object sender, EventArgs e)
        {
            if (Request.QueryString["name"] != null)
            {
                if (Session["edt_dtKey_" + Request.QueryString["name"].ToString() + "_DataTable"] != null)
                {
                    // errorFree returns "" when all rows pass. Otherwise it returns every problem
                    // joined into one string.
                    string str = errorFree(Request.QueryString["name"].ToString());
                    if (str == "")
                    {
                        string strSQL = "";
                        MySqlCommand cmd = new MySqlCommand();
                        // Collects the keys of terminals whose timezone differs from the stored
                        // one. check_terminal_time is called for them only after the batch update
                        // has run.
                        List<string> zoneChanged = new List<string>();

                        dtData = (DataTable)Session["edt_dtKey_" + Request.QueryString["name"].ToString() + "_DataTable"];
                        if (Request.QueryString["name"].ToString().Equals(PAGE_TERMINAL))
                        {
                            // Parameter names carry the row index as a suffix, so one command can
                            // hold every row. Row 0 uses @alias0, @timezone0 and @no0, row 1 uses
                            // @alias1 and so on, and the WHERE clause of each statement matches
                            // its own @no.
                            for (int intCounter = 0; intCounter <= dtData.Rows.Count - 1; intCounter++)
                            {
                                string no = dtData.Rows[intCounter][0].ToString();
                                TextBox txtSerialNumber = (TextBox)Panel1.FindControl("txt_serial_number_" + no);
                                TextBox txtAlias = (TextBox)Panel1.FindControl("txt_alias_" + no);
                                DropDownList ddlTimezone = (DropDownList)Panel1.FindControl("ddl_timezone_" + no);
                                // Compares the timezone now in the database with the selection
                                // before anything is updated, since after the update the two would
                                // always match.
                                if (!clsCommon.SQLGetSingleRecord("select timezone from terminal where no = '" + MySqlHelper.EscapeString(no) + "'", myConn).Equals(ddlTimezone.SelectedValue.Trim()))
                                {
                                    zoneChanged.Add(no);
                                }
                                strSQL = strSQL + "UPDATE terminal SET `alias` = @alias" + intCounter + ", `timezone` = @timezone" + intCounter +
                                        " WHERE `no` = @no" + intCounter + ";";
                                cmd.Parameters.AddWithValue("@alias" + intCounter, txtAlias.Text.Trim());
                                cmd.Parameters.AddWithValue("@timezone" + intCounter, ddlTimezone.SelectedValue);
                                cmd.Parameters.AddWithValue("@no" + intCounter, no);
                                // A blank serial box skips the serial update and keeps the stored
                                // value. The test uses the untrimmed text, so a box holding only
                                // spaces passes it and saves an empty serial. errorFree skips such
                                // a box because its trimmed text is empty.
                                if (txtSerialNumber.Text != "")
                                {
                                    strSQL = strSQL + "UPDATE terminal SET `serial_number` = @serial_number" + intCounter +
                                            " WHERE `no` = @no" + intCounter + ";";
                                    cmd.Parameters.AddWithValue("@serial_number" + intCounter, txtSerialNumber.Text.Trim());
                                }
                            }
                        }
                        else if (Request.QueryString["name"].ToString().Equals(PAGE_EMPLOYEE))
                        {
                            for (int intCounter = 0; intCounter <= dtData.Rows.Count - 1; intCounter++)
                            {
                                string no = dtData.Rows[intCounter][0].ToString();
                                TextBox txtName = (TextBox)Panel1.FindControl("txt_name_" + no);
                                TextBox txtCardNumber = (TextBox)Panel1.FindControl("txt_card_number_" + no);
                                TextBox txtPassword = (TextBox)Panel1.FindControl("txt_password_" + no);
                                TextBox txtUserID = (TextBox)Panel1.FindControl("txt_user_id_" + no);
                                DropDownList ddlPrivilege = (DropDownList)Panel1.FindControl("ddl_privilege_" + no);
                                // The code (column 1) and ID (column 2) come from the session row,
                                // not from the form. clsCommon.ToInt and ToLong convert the typed
                                // text.
                                string strTerminal = dtData.Rows[intCounter][1].ToString();
                                Int32 intID = clsCommon.ToInt(dtData.Rows[intCounter][2].ToString());
                                string strName = txtName.Text.Trim();
                                Int64 lngCardNumber = clsCommon.ToLong(txtCardNumber.Text.Trim());
                                string strPassword = txtPassword.Text.Trim();
                                Int32 intPrivilege = clsCommon.ToInt(ddlPrivilege.SelectedValue);
                                Int32 intUserID = clsCommon.ToInt(txtUserID.Text.Trim());
                                // The SQL string starts with a space and ends with a semicolon, so
                                // the statements for successive rows concatenate cleanly into one
                                // batch.
                                strSQL = strSQL + " UPDATE EMPDNHU88 SET name = @name" + intCounter + ", card_number = @card_number" + intCounter + ", " +
                                        "password = @password" + intCounter + ", privilege = @privilege" + intCounter + ", userID = @userID" + intCounter +
                                        " WHERE no = @no" + intCounter + ";";
                                cmd.Parameters.AddWithValue("@name" + intCounter, strName);
                                cmd.Parameters.AddWithValue("@card_number" + intCounter, lngCardNumber);
                                cmd.Parameters.AddWithValue("@password" + intCounter, strPassword);
                                cmd.Parameters.AddWithValue("@privilege" + intCounter, intPrivilege);
                                cmd.Parameters.AddWithValue("@userID" + intCounter, intUserID);
                                cmd.Parameters.AddWithValue("@no" + intCounter, no);

                                // Sends the employee to upload_user_one inside the loop, row by
                                // row, with the same converted values and "AUTO". This happens
                                // before the database batch runs, so it is not tied to whether
                                // that batch later succeeds.
                                fingertec.fenlenix.upload_user_one(myConn, strTerminal, intID, strName, intPrivilege, strPassword, lngCardNumber, intUserID, "AUTO");
                            }
                        }
                        else if (Request.QueryString["name"].ToString().Equals(PAGE_ADMIN))
                        {
                            for (int intCounter = 0; intCounter <= dtData.Rows.Count - 1; intCounter++)
                            {
                                // The modification date is taken per row in "yyyyMMdd" form, an
                                // eight-digit string. It is bound as @date<n> on every privilege
                                // row written for that admin.
                                DateTime dtmCurrent = System.DateTime.Now;
                                string strDateTime = dtmCurrent.ToString("yyyyMMdd");

                                string no = dtData.Rows[intCounter][0].ToString();
                                TextBox txtName = (TextBox)Panel1.FindControl("txt_name_" + no);
                                TextBox txtPassword = (TextBox)Panel1.FindControl("txt_password_" + no);
                                TextBox txtTelephone = (TextBox)Panel1.FindControl("txt_telephone_" + no);
                                TextBox txtEmail = (TextBox)Panel1.FindControl("txt_email_" + no);
                                TextBox txtRemarks = (TextBox)Panel1.FindControl("txt_remarks_" + no);
                                DropDownList ddlPrivilege = (DropDownList)Panel1.FindControl("ddl_privilege_" + no);
                                CheckBox chkTMC = (CheckBox)Panel1.FindControl("chk_tmc_" + no);
                                CheckBox chkTMCE = (CheckBox)Panel1.FindControl("chk_tmc_e_" + no);
                                CheckBox chkTMCD = (CheckBox)Panel1.FindControl("chk_tmc_d_" + no);
                                CheckBox chkTerminal = (CheckBox)Panel1.FindControl("chk_terminal_" + no);
                                CheckBox chkCompany = (CheckBox)Panel1.FindControl("chk_company_" + no);
                                CheckBox chkCompanyE = (CheckBox)Panel1.FindControl("chk_company_e_" + no);
                                CheckBox chkCompanyD = (CheckBox)Panel1.FindControl("chk_company_d_" + no);
                                CheckBox chkDept = (CheckBox)Panel1.FindControl("chk_dept_" + no);
                                CheckBox chkDeptD = (CheckBox)Panel1.FindControl("chk_dept_d_" + no);
                                CheckBox chkUser = (CheckBox)Panel1.FindControl("chk_user_" + no);
                                CheckBox chkUserE = (CheckBox)Panel1.FindControl("chk_user_e_" + no);
                                CheckBox chkUserD = (CheckBox)Panel1.FindControl("chk_user_d_" + no);

                                // Edit or delete implies view. For example, with company edit
                                // checked and company view unchecked, the company view flag is
                                // forced on and saved as 1. For department only delete is checked,
                                // because that module has no edit box.
                                if (chkTMCE.Checked || chkTMCD.Checked)
                                {
                                    chkTMC.Checked = true;
                                }
                                if (chkCompanyE.Checked || chkCompanyD.Checked)
                                {
                                    chkCompany.Checked = true;
                                }
                                if (chkDeptD.Checked)
                                {
                                    chkDept.Checked = true;
                                }
                                if (chkUserE.Checked || chkUserD.Checked)
                                {
                                    chkUser.Checked = true;
                                }

                                cmd.Parameters.AddWithValue("@name" + intCounter, txtName.Text.Trim());
                                // The password is passed through MyFunction.EncodePassword before
                                // it is stored. errorFree has already rejected a blank one.
                                cmd.Parameters.AddWithValue("@password" + intCounter, MyFunction.EncodePassword(txtPassword.Text.Trim()));
                                cmd.Parameters.AddWithValue("@telephone" + intCounter, txtTelephone.Text.Trim());
                                cmd.Parameters.AddWithValue("@email" + intCounter, txtEmail.Text.Trim());
                                cmd.Parameters.AddWithValue("@privilege" + intCounter, ddlPrivilege.SelectedValue);
                                cmd.Parameters.AddWithValue("@remarks" + intCounter, txtRemarks.Text.Trim());
                                cmd.Parameters.AddWithValue("@no" + intCounter, no);
                                cmd.Parameters.AddWithValue("@date" + intCounter, strDateTime);

                                // The admin's name, password, telephone, email, privilege and
                                // remarks are updated by key. The login ID and the dates are not
                                // part of the update.
                                strSQL = strSQL + "UPDATE admin SET `name` = @name" + intCounter + ", `password` = @password" + intCounter + ", " +
                                        "`telephone` = @telephone" + intCounter + ", `email` = @email" + intCounter + ", " +
                                        "`privilege` = @privilege" + intCounter + ", `remarks` = @remarks" + intCounter + " " +
                                        "WHERE `no` = @no" + intCounter + ";";
                                // Privileges are replaced rather than updated: all of this user's
                                // rows are deleted, then one row each is inserted for tmc,
                                // terminal, company, department, branch and employee. The 0/1
                                // flags come from StoreUserPrivilegeValue and are written into the
                                // SQL as literals. Terminal edit/delete and department edit are
                                // always 0, and branch is always view 1, edit 0, delete 0.
                                strSQL = strSQL + "DELETE FROM admin_privilege WHERE `userID` = @no" + intCounter + ";";
                                strSQL = strSQL + "INSERT INTO admin_privilege (`module`, `userID`, `date_modified`, `view`, `edit`, `delete`) VALUES ('tmc', @no" + intCounter + ", @date" + intCounter + ", " +
                                        StoreUserPrivilegeValue(chkTMC.Checked) + ", " + StoreUserPrivilegeValue(chkTMCE.Checked) + ", " + StoreUserPrivilegeValue(chkTMCD.Checked) + ");";
                                strSQL = strSQL + "INSERT INTO admin_privilege (`module`, `userID`, `date_modified`, `view`, `edit`, `delete`) VALUES ('terminal', @no" + intCounter + ", @date" + intCounter + ", " +
                                        StoreUserPrivilegeValue(chkTerminal.Checked) + ", 0, 0);";
                                strSQL = strSQL + "INSERT INTO admin_privilege (`module`, `userID`, `date_modified`, `view`, `edit`, `delete`) VALUES ('company', @no" + intCounter + ", @date" + intCounter + ", " +
                                        StoreUserPrivilegeValue(chkCompany.Checked) + ", " + StoreUserPrivilegeValue(chkCompanyE.Checked) + ", " + StoreUserPrivilegeValue(chkCompanyD.Checked) + ");";
                                strSQL = strSQL + "INSERT INTO admin_privilege (`module`, `userID`, `date_modified`, `view`, `edit`, `delete`) VALUES ('department', @no" + intCounter + ", @date" + intCounter + ", " +
                                        StoreUserPrivilegeValue(chkDept.Checked) + ", 0, " + StoreUserPrivilegeValue(chkDeptD.Checked) + ");";
                                strSQL = strSQL + "INSERT INTO admin_privilege (`module`, `userID`, `date_modified`, `view`, `edit`, `delete`) VALUES ('branch', @no" + intCounter + ", @date" + intCounter + ", 1, 0, 0);";
                                strSQL = strSQL + "INSERT INTO admin_privilege (`module`, `userID`, `date_modified`, `view`, `edit`, `delete`) VALUES ('employee', @no" + intCounter + ", @date" + intCounter + ", " +
                                        StoreUserPrivilegeValue(chkUser.Checked) + ", " + StoreUserPrivilegeValue(chkUserE.Checked) + ", " + StoreUserPrivilegeValue(chkUserD.Checked) + ");";
                            }
                        }
                        try
                        {
                            // The whole accumulated text runs as a single ExecuteNonQuery, so
                            // every row's statements go to the server in one batch.
                            myConn.Open();
                            cmd.CommandText = strSQL;
                            cmd.Connection = myConn;
                            cmd.ExecuteNonQuery();
                            myConn.Close();
                            // Runs after the connection is closed, once for each terminal key
                            // collected above. Only the terminal branch ever adds entries, so for
                            // the other pages this does nothing.
                            zoneChanged.ForEach(serial => fingertec.fenlenix.check_terminal_time(myConn, serial));
                            // Clearing the session rows means a refresh or a later visit to this
                            // page is redirected to the list page instead of editing again.
                            Session["edt_dtKey_" + Request.QueryString["name"].ToString() + "_DataTable"] = null;
                            // Shows the localized success text, then navigates to "<name>.aspx"
                            // after 2000 ms. The name is URL-encoded and then
                            // JavaScript-string-encoded before it goes into the single-quoted
                            // literal. The message text itself is inserted unencoded.
                            string strScr = "messageBox('" + MSG_DATA_UPDATED + "');";
                            strScr = strScr + "window.setTimeout(function () { document.location='" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(Request.QueryString["name"].ToString()) + ".aspx") + "'; },2000);";
                            // The success, failure and validation paths all register under the
                            // same empty key, and exactly one of them runs per click.
                            System.Web.UI.ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "", strScr, true);
                        }
                        catch (Exception)
                        {
                            // On any exception the session rows are kept. The failure message is
                            // shown and the page goes back to the list after 5000 ms.
                            myConn.Close();
                            string strScr = "messageBox('" + MSG_ACTION_FAIL + "');";
                            strScr = strScr + "window.setTimeout(function () { document.location='" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(Request.QueryString["name"].ToString()) + ".aspx") + "'; },5000);";
                            System.Web.UI.ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "", strScr, true);
                        }
                    }
                    else
                    {
                        // Validation problems are JavaScript-string-encoded into one messageBox
                        // call. No redirect is scripted, so the user stays on the form with their
                        // posted values still in the rebuilt controls.
                        string strScr = "messageBox('Error or the following problems: " + HttpUtility.JavaScriptStringEncode(str) + "');"; //Error Message
                        System.Web.UI.ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "", strScr, true);
                    }
                }
                else
                {
                    // The rows are gone from session, for example after a save in another tab, so
                    // there is nothing to save and the user returns to the list page.
                    Response.Redirect(Request.QueryString["name"] + ".aspx");
                }
            }
            else
            {
                Response.Redirect(Request.QueryString["name"] + ".aspx");
            }
        }

        /// <summary>
        /// Drops the session rows so the edit cannot be resumed, then returns to the list page, or
        /// to home.aspx when no name is given.
        /// </summary>
        protected void cmdCancel_Click(object sender, EventArgs e)
        {
            if (Request.QueryString["name"] != null)
            {
                Session["edt_dtKey_" + Request.QueryString["name"].ToString() + "_DataTable"] = null;
                Response.Redirect(Request.QueryString["name"].ToString() + ".aspx");
            }
            else
            {
                Response.Redirect("home.aspx");
            }
        }

        //Use for Language - Start
        public void LoadData(System.Globalization.CultureInfo ci, System.Resources.ResourceManager rm)
        {
            // Called from Page_Load on every request, before the controls are built. It sets the
            // button captions, fills every MSG_ field for the current culture and sets the
            // breadcrumb link texts for the current name.
            cmdSave.Text = rm.GetString("MSG_SAVE", ci);
            cmdCancel.Text = rm.GetString("MSG_CANCEL", ci);

            MSG_ACTION_FAIL = rm.GetString("MSG_ACTION_FAIL", ci);
            MSG_DATA_UPDATED = rm.GetString("MSG_DATA_UPDATED", ci);
            MSG_CODE = rm.GetString("MSG_CODE", ci);
            MSG_FINGERTEC_SERIAL_NUMBER = rm.GetString("MSG_FINGERTEC_SERIAL_NUMBER", ci);
            MSG_ZK_SERVER = rm.GetString("MSG_ZK_SERVER", ci);
            MSG_TERMINAL_ALIAS = rm.GetString("MSG_TERMINAL_ALIAS", ci);
            MSG_TIME_OFFSET = rm.GetString("MSG_TIME_OFFSET", ci);
            MSG_COMM_KEY = rm.GetString("MSG_COMM_KEY", ci);
            MSG_VERIFICATION_TOTAL_COUNT = rm.GetString("MSG_VERIFICATION_TOTAL_COUNT", ci);
            MSG_TIMEZONE = rm.GetString("MSG_TIMEZONE", ci);
            MSG_EXTERNAL_CODE = rm.GetString("MSG_EXTERNAL_CODE", ci);
            MSG_DATE_MODIFIED = rm.GetString("MSG_DATE_MODIFIED", ci);
            MSG_DATE_REGISTERED = rm.GetString("MSG_DATE_REGISTERED", ci);
            MSG_ID = rm.GetString("MSG_ID", ci);
            MSG_USER_NAME = rm.GetString("MSG_USER_NAME", ci);
            MSG_CARD_NUMBER = rm.GetString("MSG_CARD_NUMBER", ci);
            MSG_PASSWORD = rm.GetString("MSG_PASSWORD", ci);
            MSG_PRIVILEGE = rm.GetString("MSG_PRIVILEGE", ci);
            MSG_USER_ID = rm.GetString("MSG_USER_ID", ci);
            MSG_LOGIN_ID = rm.GetString("MSG_LOGIN_ID", ci);
            MSG_LOGIN_PASSWORD = rm.GetString("MSG_LOGIN_PASSWORD", ci);
            MSG_CONTACT_NUMBER = rm.GetString("MSG_CONTACT_NUMBER", ci);
            MSG_EMAIL = rm.GetString("MSG_EMAIL", ci);
            MSG_DATE_ISSUED = rm.GetString("MSG_DATE_ISSUED", ci);
            MSG_DATE_EXPIRED = rm.GetString("MSG_DATE_EXPIRED", ci);
            MSG_ACCESS_LEVEL = rm.GetString("MSG_ACCESS_LEVEL", ci);
            MSG_REMARKS = rm.GetString("MSG_REMARKS", ci);
            MSG_VIEW = rm.GetString("MSG_VIEW", ci);
            MSG_EDIT = rm.GetString("MSG_EDIT", ci);
            MSG_DELETE = rm.GetString("MSG_DELETE", ci);
            MSG_TMC = rm.GetString("MSG_TMC", ci);
            MSG_EMPLOYEE = rm.GetString("MSG_EMPLOYEE", ci);
            MSG_TERMINAL = rm.GetString("MSG_TERMINAL", ci);
            MSG_COMPANY = rm.GetString("MSG_COMPANY", ci);
            MSG_DEPARTMENT = rm.GetString("MSG_DEPARTMENT", ci);
            // Joins two resource strings with a space to make the prompt shown above the admin
            // privilege table.
            MSG_PLEASE_ENTER_AT_LEAST_SELECT = rm.GetString("MSG_PLEASE_ENTER_AT_LEAST_SELECT", ci) + " " + rm.GetString("MSG_SELECT", ci);
            MSG_VALID_EMAIL = rm.GetString("MSG_VALID_EMAIL", ci);
            MSG_ERROR_CANT_BE_BLANK = rm.GetString("MSG_ERROR_CANT_BE_BLANK", ci);
            MSG_MUST_BE_AN_INTEGER = rm.GetString("MSG_MUST_BE_AN_INTEGER", ci);

            // Breadcrumb texts, for example "Maintenance Terminal" built as MSG_MAINTENANCE + " "
            // + MSG_TERMINAL. An unknown name leaves the links unchanged, and LoadDefault sends
            // such a request home anyway.
            if (Request.QueryString["name"] != null)
            {
                if (Request.QueryString["name"].ToString().Equals(PAGE_TERMINAL))
                {
                    hylParent.Text = rm.GetString("MSG_TERMINAL", ci);
                    hylChild.Text = rm.GetString("MSG_MAINTENANCE", ci) + " " 
                        + rm.GetString("MSG_TERMINAL", ci);
                }
                else if (Request.QueryString["name"].ToString().Equals(PAGE_EMPLOYEE))
                {
                    hylParent.Text = rm.GetString("MSG_EMPLOYEE", ci);
                    hylChild.Text = rm.GetString("MSG_MAINTENANCE", ci) + " " 
                        + rm.GetString("MSG_EMPLOYEE", ci);
                }
                else if (Request.QueryString["name"].ToString().Equals(PAGE_ADMIN))
                {
                    hylParent.Text = rm.GetString("MSG_ADMIN", ci);
                    hylChild.Text = rm.GetString("MSG_MAINTENANCE", ci) + " " 
                        + rm.GetString("MSG_ADMIN", ci);
                }
            }
        }
        //Use for Language - End

        protected void hylParent_Click(object sender, EventArgs e)
        {
            // Works like Cancel: clears this name's session rows if they exist and goes back to
            // "<name>.aspx", or to home.aspx without a name.
            if (Request.QueryString["name"] != null)
            {
                if (Session["edt_dtKey_" + Request.QueryString["name"].ToString() + "_DataTable"] != null)
                {
                    Session["edt_dtKey_" + Request.QueryString["name"].ToString() + "_DataTable"] = null;
                }
                Response.Redirect(Request.QueryString["name"].ToString() + ".aspx");
            }
            else
            {
                Response.Redirect("home.aspx");
            }
        }

        protected void hylChild_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Scans the admin_privilege rows for the first one whose column 0 equals the module. "V",
        /// "E" or "D" then picks column 1, 2 or 3, and GetPrivilegeStatusValue turns it into a
        /// bool. For example, the row ("company", 1, 0, 1) with "D" reads column 3, which is 1, so
        /// the result is true. A missing module returns false.
        /// </summary>
        protected bool GetUserIDPrivilege(string strUserID, DataTable dtPrivilege, string strModules, string VED)
        {
            bool blnResult = false;
            for (int intCounter = 0; intCounter <= dtPrivilege.Rows.Count - 1; intCounter++)
            {
                if (dtPrivilege.Rows[intCounter][0].ToString().Equals(strModules))
                {
                    if (VED.Equals("V"))
                    {
                        blnResult = GetPrivilegeStatusValue(clsCommon.ToInt(dtPrivilege.Rows[intCounter][1].ToString()));
                        break;
                    }
                    else if (VED.Equals("E"))
                    {
                        blnResult = GetPrivilegeStatusValue(clsCommon.ToInt(dtPrivilege.Rows[intCounter][2].ToString()));
                        break;
                    }
                    else if (VED.Equals("D"))
                    {
                        blnResult = GetPrivilegeStatusValue(clsCommon.ToInt(dtPrivilege.Rows[intCounter][3].ToString()));
                        break;
                    }
                    // A matching module with any other letter stops the scan and keeps false, so
                    // later rows for the same module are never read.
                    break;
                }
            }
            return blnResult;
        }

        /// <summary>
        /// Only the value 1 counts as granted. 0, 2 or any other number is false.
        /// </summary>
        protected bool GetPrivilegeStatusValue(Int32 pri)
        {
            if (pri == 1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Turns a checkbox state into the 1 or 0 written into the privilege INSERT statements.
        /// GetPrivilegeStatusValue reads only 1 back as true, so the two methods round-trip.
        /// </summary>
        protected Int32 StoreUserPrivilegeValue(bool check)
        {
            if (check == true)
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Checks the posted form values of every row for the given page kind and appends one
        /// localized sentence per problem. It finds the controls by the same IDs the LoadDefault
        /// methods assigned, so it must run after Page_Load has rebuilt them. An empty result means
        /// the save may go ahead.
        /// </summary>
        protected string errorFree(string str)
        {
            string ps = "";
            if (str.Equals(PAGE_ADMIN))
            {
                for (int intCounter = 0; intCounter <= dtData.Rows.Count - 1; intCounter++)
                {
                    string no = dtData.Rows[intCounter][0].ToString();
                    TextBox txtPassword = (TextBox)Panel1.FindControl("txt_password_" + no);
                    TextBox txtEmail = (TextBox)Panel1.FindControl("txt_email_" + no);
                    // The blank check and the email-format check are independent, so one bad field
                    // can add more than one message. For key "7" a blank email adds "<MSG_ID> 7:
                    // <MSG_EMAIL><MSG_ERROR_CANT_BE_BLANK>. ".
                    if (txtEmail.Text.Trim() == "")
                    {
                        ps = ps + MSG_ID + " " + no + ": " + MSG_EMAIL + MSG_ERROR_CANT_BE_BLANK + ". ";
                    }

                    if (!clsCommon.IsValidEmail(txtEmail.Text.Trim()))
                    {
                        ps = ps + MSG_ID + " " + no + ": " + MSG_VALID_EMAIL + ". ";
                    }

                    // Reads the posted password. For admin rows this is only what the user typed,
                    // since the stored value is not rendered back into the box.
                    if (txtPassword.Text.Trim() == "")
                    {
                        ps = ps + MSG_ID + " " + no + ": " + MSG_LOGIN_PASSWORD + MSG_ERROR_CANT_BE_BLANK + ". ";
                    }
                }
            }
            else if (str.Equals(PAGE_EMPLOYEE))
            {
                // Only the user ID is validated, with clsCommon.IsNumber on the trimmed text.
                // Messages name the row by its code and ID columns rather than by its key.
                for (int intCounter1 = 0; intCounter1 <= dtData.Rows.Count - 1; intCounter1++)
                {
                    string no = dtData.Rows[intCounter1][0].ToString();
                    string strCode = dtData.Rows[intCounter1][1].ToString();
                    string strID = dtData.Rows[intCounter1][2].ToString();
                    if (!clsCommon.IsNumber(((TextBox)Panel1.FindControl("txt_user_id_" + no)).Text.Trim()))
                    {
                        ps = ps + MSG_CODE + " " + strCode + ", " + MSG_ID + " " + strID + " - " + MSG_USER_ID + MSG_MUST_BE_AN_INTEGER + ". ";
                    }
                }
            }
            else if (str.Equals(PAGE_TERMINAL))
            {
                for (int intCounter2 = 0; intCounter2 <= dtData.Rows.Count - 1; intCounter2++)
                {
                    string no = dtData.Rows[intCounter2][0].ToString();
                    TextBox txtSerialNumber = (TextBox)Panel1.FindControl("txt_serial_number_" + no);
                    // Only a non-blank serial is checked, which matches cmdSave_Click leaving the
                    // stored serial alone when the box is empty.
                    if (txtSerialNumber.Text.Trim() != "")
                    {
                        if (!clsCommon.IsNumber(txtSerialNumber.Text.Trim()))
                        {
                            ps = ps + MSG_CODE + " " + no + ": " + MSG_FINGERTEC_SERIAL_NUMBER + MSG_MUST_BE_AN_INTEGER + ". ";
                        }
                    }
                }
            }
            // Returns "" when no rule failed, or when the name matches none of the three pages.
            return ps;
        }
    }
}

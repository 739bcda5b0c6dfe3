/*
 * Code-behind for a settings page that shows and saves date/time format, paging row counts,
 * auto-refresh and SMTP email settings. On first load it fills both format drop-downs and then
 * copies values from the Session into the controls. On every request it sets localized labels and
 * validator messages, and picks title images from the Ctrl_PIC_DIR session value. On submit,
 * cmdSubmit_Click writes the values back into the Session, issues one UPDATE per setting against
 * tb_ad_Sys_Param through the shared connection, and shows a localized confirmation.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using MySql.Data.MySqlClient;
using System.Resources;
using System.Configuration;
using System.Globalization;
using MessageBox;

namespace Fenlenix
{
    public class systemsetting : System.Web.UI.Page
    {
        /// <summary>
        /// Built in the constructor from the "ConnString" entry, so each page instance gets its own
        /// connection; it is handed to every UPDATE and closed here only when a save fails.
        /// </summary>
        private MySqlConnection Conn;
        /// <summary>
        /// Confirmation text shown after a successful save. It is a plain field, not view state, so
        /// LoadData must run on every request, postbacks included, before cmdSubmit_Click reads it.
        /// </summary>
        private String strMessage;

        protected ScriptManager ScriptManager1;
        protected HtmlImage img_titleleft;
        protected Label lblTitle;
        protected HtmlImage img_titleright;
        protected Label lblDateFormat;
        protected UpdatePanel UpdatePanel1;
        protected DropDownList cboDateFormat;
        protected Label lblTimeFormat;
        protected UpdatePanel UpdatePanel3;
        protected DropDownList cboTimeFormat;
        protected Label lblAutoRefresh;
        protected TextBox txtAutoRefresh;
        protected RegularExpressionValidator validAutoRefresh;
        protected RequiredFieldValidator reqAutoRefresh;
        protected Label lblNumOfRow;
        protected TextBox txtNumOfRow;
        protected RegularExpressionValidator validNoRow;
        protected RequiredFieldValidator reqNoRow;
        protected Label lblRealTimeRow;
        protected TextBox txtRealTimeRow;
        protected RegularExpressionValidator validRealNoRow;
        protected RequiredFieldValidator reqRealNoRow;
        protected Label lblEmailSettings;
        protected Label lblsmtp;
        protected TextBox txtsmtp;
        protected Label lblPort;
        protected TextBox txtPort;
        protected Label lblEmailAddress;
        protected TextBox txtEmail;
        protected RegularExpressionValidator validEmail;
        protected Label lblEmailPassword;
        protected TextBox txtEmailPassword;
        protected Label lblConfirmPassword;
        protected TextBox txtConfirmPassword;
        protected CompareValidator compareValid;
        protected Button cmdSubmit;
        protected msgBox msgBox1;

        /// <summary>
        /// ConfigurationManager throws here if the "ConnString" entry is missing, before any page
        /// event runs.
        /// </summary>
        public systemsetting()
        {
            Conn = new MySqlConnection(ConfigurationManager.ConnectionStrings["ConnString"].ConnectionString);
            strMessage = "";
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // With no login info in the Session the user is sent to the login page;
            // Response.Redirect ends the response there, so nothing below runs for them.
            if(Session["UInfo_IconPath"] == null)
            {
                Response.Redirect("~/Management/UM_UserLogin.aspx");
            }

            Session["IconPath"] = "../";

            // The lists and their defaults are built only on the first GET; on postback the
            // controls restore their own items and user-edited values from view state.
            if (!IsPostBack)
            {
                // Both drop-downs must be filled before LoadDefaultSettings, because setting
                // SelectedValue or SelectedIndex needs the items to exist.
                LoadDropdownlist_DateFormat();
                LoadDropdownlist_TimeFormat();
                LoadDefaultSettings();
            }

            // Without a "Cultures" entry an empty culture name is passed, and clsCommon.GetCulture
            // decides the fallback.
            if (Session["Cultures"] != null)
            {
                LoadData(clsCommon.GetCulture(Session["Cultures"].ToString()), clsCommon.GetResourceMgr());
            }
            else
            {
                LoadData(clsCommon.GetCulture(""), clsCommon.GetResourceMgr());
            }

            this.ViewState["Ctrl_PIC_DIR"] = clsFuncs.GetControlDIR(Session["Ctrl_PIC_DIR"]);

            // The check is a string match, so only a value whose text is exactly "True" picks the
            // Ctrl1 images; anything else uses Ctrl2.
            if (this.ViewState["Ctrl_PIC_DIR"].ToString() == "True")
            {
                img_titleleft.Src = "../Images/Ctrl1_report_left_icon.png";
                img_titleright.Src = "../Images/Ctrl1_report_right_icon.png";
            }
            else
            {
                img_titleleft.Src = "../Images/Ctrl2_report_left_icon.png";
                img_titleright.Src = "../Images/Ctrl2_report_right_icon.png";
            }
        }

        /// <summary>
        /// Item values "0", "1" and "2" are the codes stored as the first token of the Dateformat
        /// setting; the displayed text is only a label.
        /// </summary>
        protected void LoadDropdownlist_DateFormat()
        {
            this.cboDateFormat.Items.Clear();

            ListItem item = new ListItem();
            item.Text = "dd/mm/yyyy";
            item.Value = "0";
            cboDateFormat.Items.Add(item);

            ListItem item1 = new ListItem();
            item1.Text = "yyyy/mm/dd";
            item1.Value = "1";
            cboDateFormat.Items.Add(item1);

            ListItem item2 = new ListItem();
            item2.Text = "mm/dd/yyyy";
            item2.Value = "2";
            cboDateFormat.Items.Add(item2);
        }

        /// <summary>
        /// Value "0" means 12-hour and "1" means 24-hour, matching the second token of the
        /// Dateformat setting.
        /// </summary>
        protected void LoadDropdownlist_TimeFormat()
        {
            this.cboTimeFormat.Items.Clear();

            ListItem item = new ListItem();
            item.Text = "12Hrs";
            item.Value = "0";
            cboTimeFormat.Items.Add(item);

            ListItem item1 = new ListItem();
            item1.Text = "24Hrs";
            item1.Value = "1";
            cboTimeFormat.Items.Add(item1);
        }

        /// <summary>
        /// Copies the saved settings from the Session into the form, falling back to 20 rows, 5
        /// real-time rows and 2 for auto-refresh when an entry is missing. Email fields with no
        /// Session entry stay empty.
        /// </summary>
        protected void LoadDefaultSettings()
        {
            //Date & Time Format
            if (Session["Dateformat"] != null && Session["Dateformat"].ToString() != "")
            {
                // The stored value is "<date code> <time code>", as built in cmdSubmit_Click; for
                // example "2 1" selects mm/dd/yyyy and 24Hrs.
                String[] datetimeformat = Session["Dateformat"].ToString().Split(' ');

                // A value with no space, such as "1", gives one token, so the time part falls back
                // to 12Hrs.
                if (datetimeformat.Length > 1 && datetimeformat[1] == "1")
                {
                    // The first token must match one of the date item values "0", "1" or "2".
                    cboDateFormat.SelectedValue = datetimeformat[0];
                    cboTimeFormat.SelectedIndex = 1;
                }
                else
                {
                    cboDateFormat.SelectedValue = datetimeformat[0];
                    cboTimeFormat.SelectedIndex = 0;
                }
            }

            //Num Of Row
            if (Session["Num_Row"] != null)
            {
                txtNumOfRow.Text = Session["Num_Row"].ToString();
            }
            else
            {
                txtNumOfRow.Text = "20";
            }

            //Num Of Row Real Time
            if (Session["Num_RealTime_Row"] != null)
            {
                txtRealTimeRow.Text = Session["Num_RealTime_Row"].ToString();
            }
            else
            {
                txtRealTimeRow.Text = "5";
            }

            //AutoRefresh
            if (Session["AutoRefresh"] != null)
            {
                txtAutoRefresh.Text = Session["AutoRefresh"].ToString();
            }
            else
            {
                txtAutoRefresh.Text = "2";
            }

            //Email Settings

            //SMTP
            if (Session["SMTP"] != null)
            {
                txtsmtp.Text = Session["SMTP"].ToString();
            }

            //PORT
            if (Session["Port"] != null)
            {
                txtPort.Text = Session["Port"].ToString();
            }

            //EMAIL ADDRESS
            if (Session["Email_Address"] != null)
            {
                txtEmail.Text = Session["Email_Address"].ToString();
            }
            //EMAIL PASSWORD & CONFIRM PASSWORD
            if (Session["Email_Password"] != null)
            {
                // Both password boxes get the same value so the CompareValidator passes when the
                // user leaves them unchanged.
                txtEmailPassword.Text = Session["Email_Password"].ToString();
                txtConfirmPassword.Text = Session["Email_Password"].ToString();
            }
        }

        /// <summary>
        /// Fills every label, button and validator message from the resource manager for the given
        /// culture, and caches the confirmation text in strMessage. The date and time labels share
        /// the "sc_DateTimeFormat" key.
        /// </summary>
        public void LoadData(CultureInfo ci, ResourceManager rm)
        {
            strMessage = rm.GetString("id6", ci);

            lblTitle.Text = rm.GetString("sc_SetSystem", ci);

            cmdSubmit.Text = rm.GetString("Update", ci);

            lblDateFormat.Text = rm.GetString("sc_DateTimeFormat", ci) + " : ";
            lblTimeFormat.Text = rm.GetString("sc_DateTimeFormat", ci) + " : ";
            lblNumOfRow.Text = rm.GetString("sc_numberofrow", ci) + " : ";

            lblsmtp.Text = rm.GetString("sc_smtp", ci) + " : ";
            lblPort.Text = rm.GetString("sc_port", ci) + " : ";
            lblEmailAddress.Text = rm.GetString("sc_email", ci) + " : ";
            lblEmailPassword.Text = rm.GetString("sc_emailpassword", ci) + " : ";
            lblConfirmPassword.Text = rm.GetString("sc_confirmpassword", ci) + " : ";

            lblEmailSettings.Text = rm.GetString("sc_emailsettings", ci);
            lblAutoRefresh.Text = rm.GetString("sc_autorefresh", ci);
            lblRealTimeRow.Text = rm.GetString("sc_numrow_realtime", ci) + " : ";

            // "id41" is shared by the three numeric format validators and "id40" by their matching
            // required-field validators.
            validNoRow.ErrorMessage = rm.GetString("id41", ci);
            reqNoRow.ErrorMessage = rm.GetString("id40", ci);
            validRealNoRow.ErrorMessage = rm.GetString("id41", ci);
            reqRealNoRow.ErrorMessage = rm.GetString("id40", ci);
            validAutoRefresh.ErrorMessage = rm.GetString("id41", ci);
            reqAutoRefresh.ErrorMessage = rm.GetString("id40", ci);
            validEmail.ErrorMessage = rm.GetString("id42", ci);
            compareValid.ErrorMessage = rm.GetString("sc_ismatchpassword", ci);
        }

        /// <summary>
        /// Runs after Page_Load, so strMessage is already filled. The Session is updated first and
        /// then each value is written to the database, so a failure part-way leaves the Session
        /// holding the new values while only some rows are updated.
        /// </summary>
        protected void cmdSubmit_Click(object sender, EventArgs e)
        {
            try
            {
                String datetimeFormat = "";

                // Stores the two selected item values separated by a space, for example "0 1",
                // which is the format LoadDefaultSettings splits.
                datetimeFormat = cboDateFormat.SelectedValue + " " + cboTimeFormat.SelectedValue;

                //Setting All Data Into Session
                Session["Dateformat"] = datetimeFormat;
                Session["Num_Row"] = txtNumOfRow.Text.Trim();
                Session["AutoRefresh"] = txtAutoRefresh.Text.Trim();
                Session["Num_RealTime_Row"] = txtRealTimeRow.Text.Trim();
                Session["SMTP"] = txtsmtp.Text.Trim();
                Session["Port"] = txtPort.Text.Trim();
                Session["Email_Address"] = txtEmail.Text.Trim();
                
                //Execute Update Into Database
                MyFunction.User_insert("UPDATE tb_ad_Sys_Param SET Preference_Value ='" + MySqlHelper.EscapeString(Session["Dateformat"].ToString()) + "' WHERE Preference_Name LIKE '%DateTimeFormat%'", Conn);
                MyFunction.User_insert("UPDATE tb_ad_Sys_Param SET Preference_Value ='" + MySqlHelper.EscapeString(Session["Num_Row"].ToString()) + "' WHERE Preference_Name LIKE '%RowsPerPage%'", Conn);
                MyFunction.User_insert("UPDATE tb_ad_Sys_Param SET Preference_Value ='" + MySqlHelper.EscapeString(Session["AutoRefresh"].ToString()) + "' WHERE Preference_Name LIKE '%AutoRefresh%'", Conn);
                MyFunction.User_insert("UPDATE tb_ad_Sys_Param SET Preference_Value ='" + MySqlHelper.EscapeString(Session["Num_RealTime_Row"].ToString()) + "' WHERE Preference_Name LIKE '%RealTimeRows%'", Conn);
                MyFunction.User_insert("UPDATE tb_ad_Sys_Param SET Preference_Value ='" + MySqlHelper.EscapeString(Session["SMTP"].ToString()) + "' WHERE Preference_Name LIKE '%SMTP%'", Conn);
                MyFunction.User_insert("UPDATE tb_ad_Sys_Param SET Preference_Value ='" + MySqlHelper.EscapeString(Session["Port"].ToString()) + "' WHERE Preference_Name LIKE '%Port%'", Conn);
                MyFunction.User_insert("UPDATE tb_ad_Sys_Param SET Preference_Value ='" + MySqlHelper.EscapeString(Session["Email_Address"].ToString()) + "' WHERE Preference_Name LIKE '%Email_Address%'", Conn);

                // "" and string.Empty are equal, so this branch runs only when the password box
                // holds text; leaving it blank keeps the stored password and the Session value as
                // they were.
                if (txtEmailPassword.Text != "" || txtEmailPassword.Text != string.Empty)
                {
                    Session["Email_Password"] = txtEmailPassword.Text.Trim();
                    MyFunction.User_insert("UPDATE tb_ad_Sys_Param SET Preference_Value ='" + MySqlHelper.EscapeString(Session["Email_Password"].ToString()) + "' WHERE Preference_Name LIKE '%Email_Password%'", Conn);
                }

                // Shows the localized text cached by LoadData through the page's msgBox control.
                msgBox1.alert(strMessage);
            }
            catch (Exception)
            {
                if (Conn != null) { Conn.Close(); }

                Response.Redirect("SystemErr.aspx");
            }
        }

        protected void cboDateFormat_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Registers a startup alert script under the key "alert", using the page that is handling
        /// the current request. The text is placed inside single quotes in the script as it is
        /// given.
        /// </summary>
        protected void DisplayAJAXMessage(string str)
        {
            Page page;
            page = HttpContext.Current.Handler as Page;
            ScriptManager.RegisterStartupScript(page, page.GetType(), "alert", "alert('" + str + "');", true);
        }
    }
}

/*
 * Shows and edits the signed-in staff member's row in fenlenix.users. Page_Load sends visitors
 * with no StaffID in session to Default.aspx. It then localises labels and validator messages
 * through LoadData and picks header images by text direction. It fills the form from the database
 * only on the first request. btnSubmit_Click writes the five edited fields back for the same id,
 * shows a localised alert and reloads the form. Both database methods share the conn field,
 * opening it before each query and closing it after.
 */
#region Using Directives

using System;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using AjaxControlToolkit;

using System.Data.SqlClient;
using System.Globalization;
using System.Resources;
using Fenlenix.Properties;

using System.Net.Mail;
using MySql.Data.MySqlClient;
using System.Security.Cryptography;
#endregion

namespace Fenlenix
{   
    public partial class profile : System.Web.UI.Page
    {
        #region Private Variables
        /// <summary>
        /// Shared by LoadDefaultData and btnSubmit_Click, which open it before their query and
        /// close it afterwards.
        /// </summary>
        MySqlConnection conn = new MySqlConnection(ConfigurationManager.ConnectionStrings["DefaultConnection"].ConnectionString);
        MySqlConnection conndance = new MySqlConnection(ConfigurationManager.ConnectionStrings["DanceConnection"].ConnectionString);
        /// <summary>
        /// Set by LoadData on every request; btnSubmit_Click relies on Page_Load running before the
        /// click handler so the alert text is already filled.
        /// </summary>
        string successMsg = "";
        #endregion
        /// <summary>
        /// Label texts get a trailing space to separate them from the value shown after them, and
        /// each required-field message joins a field-specific string with the "signup" string.
        /// </summary>
        public void LoadData(CultureInfo ci, ResourceManager rm)
        {
            lbladdress.Text = rm.GetString("Address", ci) + " ";
            lblemail.Text = rm.GetString("Email", ci) + " ";
            lblName.Text = rm.GetString("Name", ci) + " ";
            lblphoneno.Text = rm.GetString("PhoneNo", ci) + " ";
            lblUserId.Text = rm.GetString("UserId", ci) + " ";
            lblUsername.Text = rm.GetString("Username", ci) + " ";
            btnSubmit.Text = rm.GetString("Update", ci);
            successMsg = rm.GetString("success_company_info_update", ci);
            reqFieldAddress.ErrorMessage = rm.GetString("new_address", ci) + " " + rm.GetString("signup", ci);
            reqFieldEmail.ErrorMessage = rm.GetString("new_email", ci) + " " + rm.GetString("signup", ci);
            reqFieldName.ErrorMessage = rm.GetString("new_name", ci) + " " + rm.GetString("signup", ci);
            reqFieldPhone.ErrorMessage = rm.GetString("new_phone", ci) + " " + rm.GetString("signup", ci);
            reqFieldUser.ErrorMessage = rm.GetString("new_username", ci) + " " + rm.GetString("signup", ci);
            validEmail.ErrorMessage = rm.GetString("email_invalid", ci);
            lblTitle.Text = rm.GetString("Profile", ci);
        }
        protected void Page_Load(object sender, EventArgs e)
        {

            // Response.Redirect with one argument ends the request, so the rest of the page does
            // not run without a StaffID.
            if (Session[clsCommon.Constants.StaffID] == null)
            {
                Response.Redirect("Default.aspx");
            }
            Session[clsCommon.Constants.Segment] = "User";
            this.Page.Form.DefaultButton = this.btnSubmit.UniqueID;
            // Without a language key, GetCulture is called with an empty string, and the labels
            // follow whatever culture that yields.
            if (Session[clsCommon.Constants.LangKey] != null)
                this.LoadData(clsCommon.GetCulture(Session[clsCommon.Constants.LangKey].ToString()), clsCommon.GetResourceMgr());
            else
                this.LoadData(clsCommon.GetCulture(""), clsCommon.GetResourceMgr());

            // The direction and both alignments are stored in ViewState on every load; only an
            // exact "rtl" direction switches the header to the mirrored images.
            ViewState[clsCommon.Constants.CtrlDir] = clsFuncs.GetControlDIR(Session[clsCommon.Constants.LangKey]);
            ViewState[clsCommon.Constants.CtrlAlignLeft] = clsFuncs.GetControlAlign_Left(Session[clsCommon.Constants.LangKey]);
            ViewState[clsCommon.Constants.CtrlAlignRight] = clsFuncs.GetControlAlign_Right(Session[clsCommon.Constants.LangKey]);
            if (ViewState[clsCommon.Constants.CtrlDir].ToString() == "rtl")
            {
                this.img_titleleft.Src = "img/wordpress_login_hdr_ctr_Arabic.jpg";
                this.img_titleright.Src = "img/wordpress_login_hdr_bkg_lft_Arabic.jpg";
            }
            else
            {
                this.img_titleleft.Src = "img/wordpress_login_hdr_bkg_ctr.jpg";
                this.img_titleright.Src = "img/wordpress_login_hdr_bkg_rt.jpg";
            }
            // Loading only on the first request keeps what the user typed across postbacks; the
            // username box is disabled so it is shown but cannot be edited.
            if (!IsPostBack)
            {
                LoadDefaultData();
                txtusername.Enabled = false;
            }
        }
        protected void LoadDefaultData()
        {
            conn.Open();
            int staffId;
            // A StaffID that does not parse as an integer leaves staffId at 0, so the query looks
            // for Id 0.
            int.TryParse(Session[clsCommon.Constants.StaffID].ToString(), out staffId);

            // Rows are read by position below, so this column order fixes the mapping: Id is index
            // 0, Username 1, Name 2, Address 3, PhoneNo 4 and Email 5.
            MySqlDataAdapter adp = new MySqlDataAdapter("SELECT u.Id,u.Username,Name,Address,PhoneNo,Email FROM fenlenix.users as u where u.Id=" + staffId + "" + "", conn);

            DataSet ds = new DataSet();
            adp.Fill(ds, "results");
            DataTable dtbl = ds.Tables["results"];
            // When no row matches, the text boxes keep their previous contents.
            if (dtbl.Rows.Count > 0)
            {
                txtuserId.Text = dtbl.Rows[0][0].ToString();
                txtusername.Text = dtbl.Rows[0][1].ToString();
                txtname.Text = dtbl.Rows[0][2].ToString();
                txtaddress.Text = dtbl.Rows[0][3].ToString();
                txtphone.Text = dtbl.Rows[0][4].ToString();
                txtemail.Text = dtbl.Rows[0][5].ToString();
            }
            conn.Close();
        }
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            try
            {
                int staffid;
                // As in LoadDefaultData, an unparsable StaffID gives 0 and the update targets Id
                // 0.
                int.TryParse(Session[clsCommon.Constants.StaffID].ToString(), out staffid);

                conn.Open();
                string regquery = "UPDATE fenlenix.users SET Username = @Username, Name = @Name";
                regquery = regquery + ", Address = @Address, PhoneNo = @PhoneNo, Email = @Email";
                // The id is appended to the SQL text, while the five edited values are passed as
                // named parameters.
                regquery += " WHERE fenlenix.users.Id=" + staffid;

                MySqlCommand regcmd = new MySqlCommand(regquery, conn);
                regcmd.Parameters.AddWithValue("@Username", txtusername.Text.Trim());
                regcmd.Parameters.AddWithValue("@Name", txtname.Text.Trim());
                regcmd.Parameters.AddWithValue("@Address", txtaddress.Text.Trim());
                regcmd.Parameters.AddWithValue("@PhoneNo", txtphone.Text.Trim());
                regcmd.Parameters.AddWithValue("@Email", txtemail.Text.Trim());
                regcmd.ExecuteNonQuery();
                // Closed before LoadDefaultData opens the same connection again; the reload then
                // shows the trimmed values as stored.
                conn.Close();
                msgBox1.alert(successMsg);        
                LoadDefaultData();
            }
            catch (Exception)
            {
                // Any failure while opening, building or running the update closes the connection
                // and sends the user to Default.aspx without showing an error.
                conn.Close();
                Response.Redirect("Default.aspx");
            }
        }
    }
}

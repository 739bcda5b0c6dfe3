/*
 * Lets a signed-in user replace their password. Page_Load sends visitors with no session user to
 * login.aspx, fills labels and validator messages from the resource manager in the session
 * language, and mirrors the title images for right-to-left layout. On the change button, the old
 * password's MD5 hex text is checked against the stored USERPASSWORD for the session's user id,
 * and on a match the new password's hex text is written back. Results appear as a browser alert
 * through ScriptManager, and any exception sends the user to login.aspx.
 */
using System;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Globalization;
using MySql.Data.MySqlClient;
using System.Text;
using System.Security.Cryptography;

namespace Fenlenix
{
    public partial class changepassword : System.Web.UI.Page
    {
        /// <summary>
        /// Two connections are kept because the reader on objConn1 stays open while the update runs
        /// on objConn; both are opened and closed within cmdChange_Click.
        /// </summary>
        MySqlConnection objConn = new MySqlConnection(ConfigurationManager.ConnectionStrings["DB_CONNECTION_NAME"].ConnectionString);
        MySqlConnection objConn1 = new MySqlConnection(ConfigurationManager.ConnectionStrings["DB_CONNECTION_NAME"].ConnectionString);

        /// <summary>
        /// Localized alert texts. Page fields start empty on each request and are filled by
        /// LoadData, which Page_Load runs before the click handler on every postback.
        /// </summary>
        string strDisplayMsg1 = "";
        string strDisplayMsg2 = "";
        string strDisplayMsg3 = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.Redirect with one argument ends the response, so the rest of the load does
            // not run for an anonymous visitor.
            if (Session["user"] == null) { Response.Redirect("login.aspx"); }

            Session["Refresh_Switch"] = "0";

            //-------------------------------enter key submit-----------------
            Page.Form.DefaultButton = cmdChange.UniqueID;
            //----------------------------------------------------------------

            if (Session["LAN"] != null)
            {
                LoadData(clsCommon.GetCulture(Session["LAN"].ToString()), clsCommon.GetResourceMgr());
            }
            else
            {
                // A missing language falls back to the culture clsCommon gives for an empty name.
                LoadData(clsCommon.GetCulture(""), clsCommon.GetResourceMgr());
            }

            // Session["LAN"] is passed as object, so the object overloads handle a null session
            // value; only "Arabic" yields "rtl" here, which swaps the two title images below.
            ViewState["ctrlDIR"] = clsFuncs.GetControlDIR(Session["LAN"]);
            ViewState["ctrlAlign1"] = clsFuncs.GetControlAlign_Left(Session["LAN"]);
            ViewState["ctrlAlign2"] = clsFuncs.GetControlAlign_Right(Session["LAN"]);
            if (ViewState["ctrlDIR"].ToString() == "rtl")
            {
                img_titleleft.Src = "images/title-r.jpg";
                img_titleright.Src = "images/title-l.jpg";
            }
            else
            {
                img_titleleft.Src = "images/title-l.jpg";
                img_titleright.Src = "images/title-r.jpg";
            }
        }

        /// <summary>
        /// Encode Text using MD5 Standard
        /// </summary>
        /// <param name="originalPassword"></param>
        /// <returns></returns>
        public string EncodePassword(string originalPassword)
        {
            // BitConverter.ToString writes each hash byte as two uppercase hex digits joined by
            // hyphens, so the 16-byte MD5 hash becomes 47 characters (32 digits, 15 hyphens), the
            // form compared with and stored in USERPASSWORD.
            MD5 md5 = new MD5CryptoServiceProvider();
            byte[] originalBytes = Encoding.Default.GetBytes(originalPassword);
            return BitConverter.ToString(md5.ComputeHash(originalBytes));
        }

        public void LoadData(CultureInfo ci, System.Resources.ResourceManager rm)
        {
            lblTitle.Text = rm.GetString("L_CHG_TITLE", ci);
            lblOldPass.Text = rm.GetString("L_PASSWORD", ci) + ":";
            lblNewPass.Text = rm.GetString("L_NEW_PASSWORD", ci) + ":";
            lblConfirm.Text = rm.GetString("L_CPASSWORD", ci) + ":";
            cmdChange.Text = rm.GetString("L_CHG_BTN", ci);

            lblRequiredField.Text = "* " + rm.GetString("L_Required", ci);
            reqConfirmPass.ErrorMessage = rm.GetString("L_CPASSWORD", ci) + ". " + rm.GetString("L_Required", ci);
            reqOldPass.ErrorMessage = rm.GetString("L_PASSWORD", ci) + ". " + rm.GetString("L_Required", ci);
            reqNewPass.ErrorMessage = rm.GetString("L_NEW_PASSWORD", ci) + ". " + rm.GetString("L_Required", ci);

            strDisplayMsg1 = rm.GetString("L_CHG_MATCHPASS", ci);
            strDisplayMsg2 = rm.GetString("L_CHG_CHANGED", ci);
            strDisplayMsg3 = rm.GetString("L_CHG_NOTMATCHNEW", ci);
        }

        protected void cmdChange_Click(object sender, EventArgs e)
        {
            try
            {
                string strOldPassword = EncodePassword(userPassword.Text.Trim());
                int iUserID=0;
                // A missing FENLENIX_USER_ID entry throws on ToString, landing in the catch and
                // redirecting to login; an empty value leaves the id at 0.
                if (Session["FENLENIX_USER_ID"].ToString() != "")
                {
                    iUserID = Convert.ToInt32(Session["FENLENIX_USER_ID"].ToString());
                }


                // The mismatch check comes before any database work; both new-password boxes are
                // cleared so the user retypes them, while the old password box keeps its text.
                if (NewPassword.Text != ConfirmPassword.Text)
                {
                    DisplayAJAXMessage(strDisplayMsg1);
                    NewPassword.Text = "";
                    ConfirmPassword.Text = "";
                }
                else
                {
                    objConn1.Open();
                    MySqlCommand cmd1 = new MySqlCommand("SELECT USERPASSWORD from `user` WHERE USER_ID=@UserID", objConn1);
                    cmd1.Parameters.AddWithValue("@UserID", iUserID);
                    MySqlDataReader dr1 = cmd1.ExecuteReader();
                    // No row for the user id shows no message and just closes the connection
                    // below.
                    if (dr1.Read())
                    {
                        // The comparison is exact and case-sensitive on the hex text, so a stored
                        // value in another format never matches.
                        if (strOldPassword == dr1.GetString(0))
                        {
                            
                            string strPassword = EncodePassword(NewPassword.Text.Trim());
                            

                            objConn.Open();
                            MySqlCommand cmd2 = new MySqlCommand("UPDATE `user` SET USERPASSWORD=@Password WHERE USER_ID=@UserID", objConn);
                            cmd2.Parameters.AddWithValue("@Password", strPassword);
                            cmd2.Parameters.AddWithValue("@UserID", iUserID);
                            // The success alert follows once ExecuteNonQuery returns without an
                            // exception.
                            cmd2.ExecuteNonQuery();
                            objConn.Close();
                            DisplayAJAXMessage(strDisplayMsg2);
                        }
                        else
                        {
                            // Wrong old password: all three boxes are cleared.
                            DisplayAJAXMessage(strDisplayMsg3);

                            userPassword.Text="";
                            NewPassword.Text = "";
                            ConfirmPassword.Text = "";

                        }
                    }
                    objConn1.Close();
                }
            }
            catch (Exception) { objConn1.Close(); objConn.Close(); Response.Redirect("login.aspx"); }
        }

        protected void DisplayAJAXMessage(string str)
        {
            // With the key "Message" and the page type, only the first alert registered in a
            // request is emitted; the last argument adds the script tags.
            Page page = HttpContext.Current.Handler as Page;
            ScriptManager.RegisterStartupScript(page,
                    page.GetType(), "Message", "alert('" + str + "');", true);

        }
    }
}

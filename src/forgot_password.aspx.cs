/*
 * Lets a user who gives a matching user name and email receive a new temporary password by email.
 * The click handler reads the password_change row, stores the MyFunction.EncodePassword result in
 * its place, loads SMTP settings from fenlenix_system, and mails the plain password. If sending
 * fails, it writes back the value it read first. The read stays open on one connection while the
 * updates and the settings query use a second one.
 */
using System;
using System.Configuration;
using System.Data;
using System.Web.UI;
using MySql.Data.MySqlClient;

namespace Fenlenix
{
    public partial class forgotpassword : System.Web.UI.Page
    {

        /// <summary>
        /// Both connections are built from the "Myconn" connection string for each page instance.
        /// The second one exists because a MySqlConnection cannot run another command while a data
        /// reader on it is still open.
        /// </summary>
        MySqlConnection connection = new MySqlConnection(ConfigurationManager.ConnectionStrings["Myconn"].ConnectionString);
        MySqlConnection update_connection = new MySqlConnection(ConfigurationManager.ConnectionStrings["Myconn"].ConnectionString);

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                Page.Title = clsCommon.GetProjectVersion();
                ViewState["CopyRightYr"] = DateTime.Now.Year.ToString();
                form1.DefaultButton = "Button1";
                form1.DefaultFocus = userName.ClientID;
            }
            catch (Exception)
            {
            }

        }

        protected void Request_Click(object sender, EventArgs e)
        {
            try
            {

                string strUserName, strEmail;
                string smtpHost = "";
                string fromEmailPassword = "";
                string fromEmailAddress = "";
                string subject = "";
                string dmmessage = "";
                int port = 0;


                strUserName = userName.Text;
                strEmail = userEmail.Text;

                connection.Open();
                // Only rows whose status_time is '0' match, and only the first row read is used.
                MySqlCommand select_command = new MySqlCommand("select user_id, user_email, user_password from password_change where user_name = @user_name and user_email = @user_email and status_time = '0'", connection);
                select_command.Parameters.AddWithValue("@user_name", strUserName);
                select_command.Parameters.AddWithValue("@user_email", strEmail);
                MySqlDataReader mreader = select_command.ExecuteReader();

                // The password is generated and hashed before the row is checked, and the plain
                // text goes only into the email body.
                string strnewpassword = clsFuncs.GeneratePassword();

                string strnewpasswordsha1 = Fenlenix.MyFunction.EncodePassword(strnewpassword);

                // A wrong name, a wrong email, or a status_time other than '0' all fall through to
                // the same username alert.
                if (mreader.Read())
                {

                    string strApprovalsID = mreader["user_id"].ToString();

                    // The reader on connection is still open here and holds the old user_password,
                    // which the rollback needs if the email fails.
                    update_connection.Open();
                    MySqlCommand update_command = new MySqlCommand("update password_change set user_password = @user_password where user_name = @user_name and user_email = @user_email", update_connection);
                    update_command.Parameters.AddWithValue("@user_password", strnewpasswordsha1);
                    update_command.Parameters.AddWithValue("@user_name", strUserName);
                    update_command.Parameters.AddWithValue("@user_email", strEmail);
                    update_command.ExecuteNonQuery();
                    update_connection.Close();
                    update_connection.Open();
                    // fenlenix_system is read as key/value rows, with a name in column 0 and its
                    // value in column 1. Unknown names are ignored, and a later duplicate
                    // overwrites an earlier one. A missing name keeps its default: with no
                    // SERVER_PORT row, port stays 0.
                    MySqlDataAdapter adap = new MySqlDataAdapter("select * from fenlenix_system", update_connection);
                    DataTable DT = new DataTable();
                    adap.Fill(DT);
                    if (DT.Rows.Count > 0)
                    {
                        for (int i = 0; i <= DT.Rows.Count - 1; i++)
                        {
                            if (DT.Rows[i][0].ToString().Trim().Equals("SERVER_ADDRESS"))
                            {
                                smtpHost = DT.Rows[i][1].ToString().Trim();
                            }
                            else if (DT.Rows[i][0].ToString().Trim().Equals("SERVER_PORT"))
                            {
                                port = clsCommon.ToInt(DT.Rows[i][1].ToString().Trim());
                            }
                            else if (DT.Rows[i][0].ToString().Trim().Equals("USER_EMAIL"))
                            {
                                fromEmailAddress = DT.Rows[i][1].ToString().Trim();
                            }
                            else if (DT.Rows[i][0].ToString().Trim().Equals("USER_PASSWORD"))
                            {
                                fromEmailPassword = DT.Rows[i][1].ToString().Trim();
                            }
                        }
                    }
                    update_connection.Close();

                    subject = "Fenlenix Profiles Admin";
                    dmmessage += "";
                    dmmessage += "Dear, " + strUserName;
                    dmmessage += System.Environment.NewLine;
                    dmmessage += "Your Web Profiles temporary password is " + strnewpassword + "  ";
                    dmmessage += System.Environment.NewLine;

                    if (clsFuncs.SendEmail(fromEmailAddress, fromEmailPassword, strEmail, subject, dmmessage, smtpHost, port))
                    {
                        msgBox1.alert("A password has been sent to your email");
                    }
                    else
                    {
                        // Restores the user_password read from the still-open reader, so the
                        // stored value is the one from before the click.
                        update_connection.Open();
                        MySqlCommand update_command2 = new MySqlCommand("update password_change set user_password = @user_password where user_name = @user_name and user_email = @user_email", update_connection);
                        update_command2.Parameters.AddWithValue("@user_password", mreader["user_password"].ToString());
                        update_command2.Parameters.AddWithValue("@user_name", strUserName);
                        update_command2.Parameters.AddWithValue("@user_email", strEmail);
                        update_command2.ExecuteNonQuery();
                        update_connection.Close();
                        msgBox1.alert("The e-mail could not be sent; your password has not been changed.");
                    }
                }
                else
                {
                    msgBox1.alert("Please make sure your username is correct.");
                }

                // Reached on every path that does not throw; the open reader goes with the
                // connection.
                connection.Close();

            }
            catch (Exception)
            {
                // Exceptions from the database, the settings or the email all land here; only
                // connection is closed before the generic alert.
                if (connection != null)
                {
                    connection.Close();

                }
                msgBox1.alert("Your request could not be completed. Please try again later.");
            }
        }

        protected void cmdBack_Click(object sender, EventArgs e)
        {
            Response.Redirect("login.aspx");

        }

        protected void DisplayAJAXMessage(string str)
        {
            Page page = System.Web.HttpContext.Current.Handler as Page;
            // Because the key "Message" and the page type are fixed, only the first call in a
            // request adds a script.
            ScriptManager.RegisterStartupScript(page, page.GetType(), "Message", "<script language='javascript'>alert('" + str + "');</script>", true);
        }
    }
}

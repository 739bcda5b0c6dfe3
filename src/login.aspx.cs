/*
 * Login and logout pages for an ASP.NET Web Forms site that uses MySQL. A login click checks the
 * user name and encoded password against the staff table. On a match it fills the session with
 * identity keys, system settings, rights tables and menu entries, stamps the sign-in time, and
 * redirects to Default.aspx. The credential reader stays open on conn while conn2 runs every
 * follow-up query, opened and closed in turn. LogoutProcess empties the session and sends the
 * browser back to login.aspx, optionally with a flag that makes the login page run a status
 * script.
 */
using System;
using System.Data;
using System.Configuration;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using MySql.Data.MySqlClient;

namespace Fenlenix
{
    public class login : System.Web.UI.Page
    {
        /// <summary>
        /// conn carries only the credential query, whose reader stays open until a successful login
        /// finishes. A MySqlConnection can't run a second command while a reader is open on it, so
        /// the later queries go through conn2.
        /// </summary>
        MySqlConnection conn = new MySqlConnection(ConfigurationManager.ConnectionStrings["fenlenix"].ConnectionString);
        /// <summary>
        /// conn2 is opened and closed three times per successful login: inside GetSystemSettings,
        /// then for the sign-in update and rights, then for the menu query.
        /// </summary>
        MySqlConnection conn2 = new MySqlConnection(ConfigurationManager.ConnectionStrings["fenlenix"].ConnectionString);

        protected HtmlForm form1;
        protected ScriptManager ScriptManager1;
        protected TextBox userName;
        protected TextBox userPassword;
        protected Button cmdlogin;
        protected Button cmdForgotPassword;
        protected MessageBox.msgBox msgBox1;

        protected void Page_Load(object sender, EventArgs e)
        {
            
            // When LogoutProcess redirects here with LogoutStatus=Successfully, a startup call to
            // the client function Logout_status is registered; any other value adds nothing.
            if(Request.QueryString["LogoutStatus"] != null)
            {
                if (Request.QueryString["LogoutStatus"].ToString().Equals("Successfully"))
                {
                    String logout_status_js = "Logout_status('Successfully');";
                    ClientScript.RegisterStartupScript(GetType(), "logout", logout_status_js, true);
                }

            }
            
            // If any step here throws, for example GetProjectVersion, the remaining steps are
            // skipped and the page still loads.
            try
            {
                this.Page.Title = clsCommon.GetProjectVersion();
                ViewState["Year"] = DateTime.Now.Year.ToString();

                // Pressing Enter in the form submits cmdlogin, and the cursor starts in userName.
                form1.DefaultButton = cmdlogin.UniqueID;
                form1.DefaultFocus = userName.ClientID;
            }catch(Exception)
            {
            }
            
            
        }

        protected void Login_Click(object sender, EventArgs e)
        {
            

            // The emptiness test runs on the untrimmed text, so input made only of spaces passes
            // and is sent to the query as an empty string after Trim.
            if (userName.Text == String.Empty || userPassword.Text == String.Empty || (userName.Text == String.Empty && userPassword.Text == String.Empty))
            {
                msgBox1.alert("Please enter your Name and Password.");
                return;
            }

            String inputName = userName.Text.Trim();
            // Only the encoded form is compared, so staff_password must hold
            // MyFunction.EncodePassword of the trimmed password.
            String inputPassword = MyFunction.EncodePassword(userPassword.Text.Trim());

            try
            {
                conn.Open();
                MySqlCommand cmd = new MySqlCommand();
                String strSQL = "select staff_id from staff where staff_username = @staff_username and staff_password = @staff_password ";
                MySqlCommand commandLogin = new MySqlCommand(strSQL, conn);
                commandLogin.Parameters.AddWithValue("@staff_username", inputName);
                commandLogin.Parameters.AddWithValue("@staff_password", inputPassword);
                MySqlDataReader drowResult = commandLogin.ExecuteReader();
           
                // Only the first returned row is read; if several rows match, the first staff_id
                // wins.
                if (drowResult.Read())
                {
                    int staff_id = drowResult.GetInt32(0);
                    Session["LoggedIn"] = "true";
                    Session["StaffID"] = staff_id;
                    Session["StaffName"] = inputName;
                    // The keys the pages' guards and reads ask for.
                    Session["UserID"] = staff_id;
                    Session["User_ID"] = staff_id;
                    Session["FENLENIX_USER_ID"] = staff_id;
                    Session["User"] = inputName;
                    Session["UserName"] = inputName;
                    Session["Role"] = "admin";
                    Session["UserRole"] = "admin";
                    Session["admin"] = inputName;
                    Session["UInfo_IconPath"] = "";
                    Session["ConnectionMode"] = "MySQL";
                    // GetSystemSettings opens and closes conn2 itself, so conn2 is closed again
                    // before the next Open.
                    GetSystemSettings(conn2);

                    conn2.Open();
                    MySqlCommand commandUpdateSignIn = new MySqlCommand("update staff set staff_last_signin = @staff_last_signin where staff_id = @staff_id ", conn2);
                    // The timestamp is the server's local time, sent as text in MySQL datetime
                    // layout, e.g. "2000-01-31 08:05:09".
                    commandUpdateSignIn.Parameters.AddWithValue("@staff_last_signin", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                    commandUpdateSignIn.Parameters.AddWithValue("@staff_id", staff_id);
                    commandUpdateSignIn.ExecuteNonQuery();

                    // The staff's saved rights (view, edit, delete): its user_access rows by module
                    // name, and editlist's admin_privilege rows as "admin_privilege.<module>".
                    MySqlCommand commandRights = new MySqlCommand("select module_name, es_access, es_modify, es_delete from user_access join user_module on es_module_id = module_id where es_grp_id = @staff_id"
                        + " union all select concat('admin_privilege.', `module`), `view`, `edit`, `delete` from admin_privilege where userID = @staff_id", conn2);
                    commandRights.Parameters.AddWithValue("@staff_id", staff_id);
                    Hashtable rights = new Hashtable();
                    MySqlDataReader drowRights = commandRights.ExecuteReader();
                    while (drowRights.Read())
                    {
                        // Each value array is ordered view, edit, delete. A later row with the
                        // same module name overwrites an earlier one, so the last row returned
                        // wins.
                        rights[drowRights.GetString(0)] = new String[] { drowRights[1].ToString(), drowRights[2].ToString(), drowRights[3].ToString() };
                    }
                    drowRights.Close();
                    conn2.Close();
                    String[] noRights = { "0", "0", "0" };
                    // A module with no row falls back to "0" for all three rights, so the indexing
                    // below never hits a null array.
                    String[] terminalRights = (String[])rights["Tencao_esa_Terminal_List"] ?? noRights;
                    String[] systemLogRights = (String[])rights["Tencao_esa_System_Log"] ?? noRights;
                    String[] accountRights = (String[])rights["Tencao_esa_User_Access_Mngment"] ?? noRights;
                    String[] employeeRights = (String[])rights["admin_privilege.employee"] ?? noRights;
                    // Rights are stored as the strings read from the database (such as "0" or
                    // "1"), not as booleans.
                    Session["moduleAccess"] = new Hashtable { { "delete", accountRights[2] }, { "edit", accountRights[1] } };
                    Session["UserPrivileges"] = new Hashtable { { "EMP_Add", employeeRights[1] }, { "EMP_Delete", employeeRights[2] }, { "EMP_View", employeeRights[0] } };
                    Session["links"] = new Hashtable { { "AddA", terminalRights[1] }, { "EditA", terminalRights[2] } };
                    Session["SystemLog"] = new Hashtable { { "Delete", systemLogRights[2] } };

                    conn2.Open();
                    cmd = new MySqlCommand();
                    MySqlCommand commandMenuItem = new MySqlCommand("select m1.menu_id, menu_name, menu_link, menu_css_class from menu m1 join menuitem m2 on m1.menu_id = m2.menu_id where link_to_role_id like @role_pattern order by menu_order, menu_item_order", conn2);
                    // link_to_role_id is matched as a comma-delimited list. For staff 7 the
                    // pattern is "%,7,%", which matches ",3,7,12," but not ",17,". An id at either
                    // end only matches if the list also starts and ends with a comma.
                    commandMenuItem.Parameters.AddWithValue("@role_pattern", "%," + staff_id + ",%");
                    MySqlDataReader drowMenuItem = commandMenuItem.ExecuteReader();

                    ArrayList menu_id_list = new ArrayList();
                    ArrayList menu_name_list = new ArrayList();
                    ArrayList menu_link_list = new ArrayList();
                    ArrayList menu_css_class_list = new ArrayList();

                    while (drowMenuItem.Read())
                    {
                        int menu_id = drowMenuItem.GetInt16(0);
                        menu_id_list.Add(menu_id);
                        String menu_name = drowMenuItem["menu_name"].ToString();
                        menu_name_list.Add(menu_name);
                        String menu_link = drowMenuItem["menu_link"].ToString();
                        menu_link_list.Add(menu_link);
                        String menu_css_class = drowMenuItem["menu_css_class"].ToString();
                        menu_css_class_list.Add(menu_css_class);


                        Hashtable menu_item_list = new Hashtable();
                        menu_item_list.Add("id", menu_id);
                        menu_item_list.Add("name", menu_name);
                        menu_item_list.Add("link", menu_link);
                        menu_item_list.Add("css_class", menu_css_class);
                        // Rows come sorted by menu_order and then menu_item_order, and each one
                        // overwrites the session key for its menu id. A menu with several items
                        // therefore keeps only its last item's name, link and class.
                        Session["MenuItemList" + menu_id] = menu_item_list;

                    }
                    // The credential reader on conn is released here, after all conn2 work is
                    // done.
                    drowResult.Close();
                    drowMenuItem.Close();
                    conn.Close();
                    conn2.Close();

                    // Every session value is set before the redirect, so Default.aspx sees a fully
                    // populated session.
                    Response.Redirect("Default.aspx");
                }
                else
                {
                    // On a mismatch the session is left untouched and the user stays on the login
                    // page.
                    drowResult.Close();
                    conn.Close();
                    msgBox1.alert("Login failed. Invalid User Name and/or Password.");
                }

            }catch(Exception)
            {
                // Both connections are closed on failure, with the readers they hold.
                conn.Close();
                conn2.Close();
                msgBox1.alert("Error in connecting to MySQLDB.");
            }


        }

        protected void cmdForgotPassword_Click(object sender, EventArgs e)
        {
            Response.Redirect("forgot_password.aspx");
        }

        /// <summary>
        /// Copies each systemsetup row into the session, using column 0 as the key and column 1 as
        /// the value, both trimmed. For example, a row ("SystemName", " HR ") sets
        /// Session["SystemName"] to "HR". Duplicate keys keep the last row's value. The method
        /// opens con1 itself, so callers must pass a closed connection.
        /// </summary>
        protected void GetSystemSettings(MySqlConnection con1)
        {
            con1.Open();
            MySqlDataAdapter adapter = new MySqlDataAdapter("select * from systemsetup", con1);
            DataTable dt = new DataTable();
            adapter.Fill(dt);
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i <= dt.Rows.Count - 1; i++)
                {
                    this.Session[dt.Rows[i][0].ToString().Trim()] = dt.Rows[i][1].ToString().Trim();
                }
            }
            else
            {
                // These fixed defaults apply only when the table is empty. If the table has even
                // one row, only the keys present in the table are set.
                this.Session["company_name"] = "PRIRAVIO SDN BHD";
                this.Session["company_short_name"] = "SMART JAWATANKUASA";
                this.Session["SystemName"] = "";
                this.Session["current_semester"] = "";
                this.Session["enrollment_academic_year"] = "";
                this.Session["is_training_place_consulation_needed"] = "0";
                this.Session["max_consulation_request"] = "3";
            }
            con1.Close();
        }
    }

   
    public class LogoutProcess : System.Web.UI.Page
    {
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the session's values are removed; the session itself and its id are kept.
            Session.RemoveAll();
            Session.Clear();

            Response.Write("<script language='javascript'>var varTemp = confirm('Successfully Logout. Click OK to return to login page.'); if(varTemp == true) window.location.assign('login.aspx'); </script>");
            
            // LogoutProcess=True redirects to login.aspx with LogoutStatus=Successfully, which
            // triggers the status script there. A missing flag redirects to plain login.aspx, and
            // any other value gives no redirect, leaving only the confirm script.
            if (Request.QueryString["LogoutProcess"] != null)
            {
                if (Request.QueryString["LogoutProcess"].ToString().Equals("True"))
                {
                    Response.Redirect("login.aspx?LogoutStatus=Successfully");
                    return;
                }
            }
            else
            {
                Response.Redirect("login.aspx");
            }
        }
    }
}

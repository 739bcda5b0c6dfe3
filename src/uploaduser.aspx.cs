/*
 * A page that lets a signed-in user send one user record (ID, name, card number, privilege,
 * password and group) to a device picked from a list. On the first load it fills the device list
 * from tdevice and a fixed privilege list. On every load it applies localized labels and alert
 * texts and picks the step images by text direction. On upload it checks that a device is chosen
 * and that the ID is an integer, then looks up tuserinfo for that ID on that device. Only when no
 * row exists does it call fingertec.fenlenix.upload_user_one with the second connection, and each
 * outcome ends in a msgBox1 alert.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using MySql.Data.MySqlClient;
using System.Globalization;
using System.Resources;
using MessageBox;
using fingertec;

namespace Fenlenix
{
    public partial class uploaduser : System.Web.UI.Page
    {
        //create class level database connection
        private MySqlConnection myConn;

        //create class level database connection
        private MySqlConnection myConn_Access;

        /// <summary>
        /// These start empty and are filled by LoadData on every load; Upload_Click reads them for
        /// its alerts, which works because Page_Load runs before postback event handlers.
        /// </summary>
        private string msg_success;
        private string msg_fail;
        private string msg_null_serial;

        private string msg_null_serial1;

        private string msg_null_userid_name;

        public uploaduser()
        {
            // Both connections are built, not opened, for each page instance; myConn is opened and
            // closed around each query in this class.
            myConn = new MySqlConnection(ConfigurationManager.ConnectionStrings["myMySQLDB"].ConnectionString);
            // This connection is never opened here; it is only handed to the upload call.
            myConn_Access = new MySqlConnection(ConfigurationManager.ConnectionStrings["db_accessConnectionString"].ConnectionString);

            msg_success = "";
            msg_fail = ""; 
            msg_null_serial = "";
            msg_null_serial1 = "";
            msg_null_userid_name = "";
        }
      
        protected void Page_Load(object sender, EventArgs e)
        {
            // With no logged-in user the request goes to the login page; Response.Redirect by
            // default ends the request here.
            if (Session["username"] == null)
            {
                Response.Redirect("login.aspx");
            }

            Session["c1_path"] = "HOME_PHP";

            // Pressing Enter anywhere in the form triggers the upload button.
            this.Page.Form.DefaultButton = cmdUpload.UniqueID;

            this.Page.SetFocus(txtUserId);

            // The lists are filled only on the first request; on postback view state keeps their
            // items and selection, and refilling them would reset the chosen device and privilege.
            if (!IsPostBack)
            {
                LoadDropdownlist_serial();
                LoadDropdownlist_Privilege();
            }

            // Without a stored language an empty culture name is passed to clsCommon.GetCulture.
            if(Session["language"] != null)
                LoadData(clsCommon.GetCulture(Session["language"].ToString()), clsCommon.GetResourceMgr());
            else
                LoadData(clsCommon.GetCulture(""), clsCommon.GetResourceMgr());

            // Only the exact value "rtl" selects the mirrored step images; any other value gets
            // the default pair.
            this.ViewState["DIR"] = clsFuncs.GetControlDIR(Session["GetLang"]);
            
            if (this.ViewState["DIR"].ToString() == "rtl")
            {
                img_step1.Src = "images/step1_1.png";
                img_step2.Src = "images/step2_2.png";
            }
            else
            {
                img_step1.Src = "images/step1.png";
                img_step2.Src = "images/step2_0.png";
            }
        }


        
        /// <summary>
        /// With IgnoreCase set, resource keys match whatever their case. The trailing spaces and
        /// colons are appended to the localized text and are not part of the resources.
        /// </summary>
        public void LoadData(CultureInfo ci, ResourceManager rm)
        {
            rm.IgnoreCase = true;
            hylAddNew.Text = rm.GetString("hylAddNew", ci);
            lblUserId.Text = rm.GetString("lblUserId", ci) + "  :";
            lblSerial.Text = rm.GetString("lblSerial", ci);
            lblName.Text = rm.GetString("lblName", ci) + "             :";
            lblCardNo.Text = rm.GetString("lblCardNo", ci) + "     :";
            lblPrivilege.Text = rm.GetString("lblPrivilege", ci) + "  :";
            lblPassword.Text = rm.GetString("lblPassword", ci) + "    :";
            cmdUpload.Text = rm.GetString("cmdUpload", ci);

            lblUserGroup.Text = rm.GetString("lblUserGroup", ci);

            hylEMP.Text = rm.GetString("hylEMP", ci);
            hylUploadUser.Text = rm.GetString("hylUploadUser", ci);

            msg_null_serial = rm.GetString("msg_null_serial", ci);
            msg_success = rm.GetString("msg_success", ci);
            msg_fail = rm.GetString("msg_fail", ci);
            msg_null_userid_name = rm.GetString("msg_null_userid_name", ci);
            msg_null_serial1 = rm.GetString("msg_null_serial1", ci);

            // The English prefix is prepended to whatever the resource returns.
            lblRequiredField.Text = "Required Field " + rm.GetString("lblRequiredField", ci);

        }

        /// <summary>
        /// The list starts with a blank item whose value is "", and Upload_Click reads that value
        /// as meaning no device was chosen. The other items show Devname and carry Devsn as their
        /// value, sorted by name.
        /// </summary>
        protected void LoadDropdownlist_serial()
        {
            myConn.Open();

            MySqlDataAdapter adp = new MySqlDataAdapter( "SELECT Devsn, Devname FROM tdevice order by Devname", myConn);

            DataTable tbl = new DataTable();
            adp.Fill(tbl);

            cboSerial.Items.Clear();

            ListItem lst = new ListItem();
            lst.Text = "";
            lst.Value = "";
            cboSerial.Items.Add(lst);

            if (tbl.Rows.Count > 0)
            {
                for (int i = 0; i <= tbl.Rows.Count - 1; i++)
                {
                    lst = new ListItem();
                    lst.Text = tbl.Rows[i]["Devname"].ToString();
                    lst.Value = tbl.Rows[i]["Devsn"].ToString();
                    cboSerial.Items.Add(lst);
                }
            }

            myConn.Close();
        }

        /// <summary>
        /// The item values are parsed to int in Upload_Click and passed through as the privilege.
        /// "Normal User" is first, so it is selected by default.
        /// </summary>
        protected void LoadDropdownlist_Privilege()
        {
            cboPrivilege.Items.Clear();

            ListItem lst = new ListItem();
            lst.Text = "Normal User";
            lst.Value = "0";
            cboPrivilege.Items.Add(lst);

            ListItem lst1 = new ListItem();
            lst1.Text = "Registrar";
            lst1.Value = "2";
            cboPrivilege.Items.Add(lst1);

            ListItem lst2 = new ListItem();
            lst2.Text = "Admin";
            lst2.Value = "6";
            cboPrivilege.Items.Add(lst2);

            ListItem lst3 = new ListItem();
            lst3.Text = "SuperAdmin";
            lst3.Value = "14";
            cboPrivilege.Items.Add(lst3);
        }

        /// <summary>
        /// The checks run in order: a device must be chosen, the ID must parse as an int, and the
        /// ID must be new on that device. Each failed check shows its own message and nothing is
        /// uploaded.
        /// </summary>
        protected void Upload_Click(object sender, EventArgs e)
        {
            try
            {
                if (cboSerial.SelectedValue != "")
                {
                    // The duplicate check and the device both get the user ID as a number; an ID
                    // that is not one is asked for again.
                    int out_user_id;
                    if (int.TryParse(txtUserId.Text.Trim(), out out_user_id))
                    {
                        myConn.Open();

                        // The match needs both badge number and device serial, so the same ID can
                        // still be uploaded to a different device.
                        MySqlCommand cmdCheckUserId_Name = new MySqlCommand("SELECT Badgenumber, devsn FROM tuserinfo where Badgenumber=@Badgenumber and devsn=@devsn", myConn);
                        cmdCheckUserId_Name.Parameters.AddWithValue("@Badgenumber", out_user_id);
                        cmdCheckUserId_Name.Parameters.AddWithValue("@devsn", cboSerial.SelectedValue);
                        MySqlDataReader dtrCheckUserId_Name = cmdCheckUserId_Name.ExecuteReader();

                        // Read returns false when no row matched, which is the only case that goes
                        // on to upload.
                        if (!dtrCheckUserId_Name.Read())
                        {
                            long out_card;
                            // A blank or non-numeric entry leaves the parsed value at 0 with no
                            // error, so an empty card number or group uploads as 0.
                            long.TryParse(txtCardNo.Text.Trim(), out out_card);

                            int out_privilege;
                            int.TryParse(cboPrivilege.SelectedValue, out out_privilege);

                            int out_user_group;
                            int.TryParse(txtUserGroup.Text.Trim(), out out_user_group);

                            // The password is trimmed and may be empty. It is passed as entered.
                            string pass = txtPassword.Text.Trim();

                            // The call's boolean result alone decides between the success and
                            // failure alerts.
                            if (fingertec.fenlenix.upload_user_one(myConn_Access,
                                                                cboSerial.SelectedValue, out_user_id, txtName.Text.Trim(), out_privilege,
                                                                pass, out_card, out_user_group
                                                                ,"N"))
                            {
                                msgBox1.alert(msg_success);
                            }
                            else
                            {
                                msgBox1.alert(msg_fail);
                            }
                        }
                        else
                        {
                            msgBox1.alert(msg_null_userid_name);
                        }
                    }
                    else
                    {
                        msgBox1.alert(msg_null_serial1);
                    }
                }
                else
                {
                    msgBox1.alert(msg_null_serial);
                }


                // This runs on every path that threw no exception, including the ones that
                // returned before myConn was opened.
                myConn.Close();

            }
            catch (Exception)
            {
                // Any exception, whether from the query or the upload call, ends in the generic
                // failure alert. The exception itself is dropped.
                if (myConn != null)
                {
                    myConn.Close();
                }
                msgBox1.alert(msg_fail);
            }
        }
    }
}

/*
 * Lets a signed-in user pick a terminal serial, then a user ID enrolled on it, then a finger index
 * from 0 to 9, and push fingerprint template text with a validity flag to that terminal. The
 * dropdowns cascade: choosing a serial fills the user list from the first database, choosing a
 * user rebuilds and enables the finger list, and choosing a finger loads any stored template and
 * Valid value into the form. Page_Load localizes the labels and the message strings the handlers
 * show, so LoadData must run on each request before the click and change handlers read those
 * fields. The upload itself goes through the second connection, conn2.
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

using System.Globalization;
using System.Resources;
using MySql.Data.MySqlClient;
using System.Data.SqlClient;

using System.Security.Cryptography;
using System.Text;
using fingertec;




namespace Fenlenix
{
public partial class uploadtemplate : System.Web.UI.Page
{
    /// <summary>
    /// Both connections live as long as the page object. conn backs every dropdown query here and
    /// is opened and closed inside each loader, while conn2 is only handed to the upload call.
    /// </summary>
    MySqlConnection conn = new MySqlConnection(ConfigurationManager.ConnectionStrings["FenleNixDbString"].ConnectionString);
    MySqlConnection conn2 = new MySqlConnection(ConfigurationManager.ConnectionStrings["IclockingDbString"].ConnectionString);

    /// <summary>
    /// These fields start empty on every request and are filled by LoadData. A handler sees
    /// translated text only because Page_Load runs before postback events.
    /// </summary>
    String sUploadSuccess = "";
    String sUploadFail = "";
    String sPleaseSelectFingerIDMsg = "";
    String sPleaseSelectUserIDMsg = "";
    String sPleaseSelectSerialMsg = "";
    String sPleaseInsertTemplateMsg = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        // With no UserID in session the request goes to the login page. A one-argument
        // Response.Redirect ends the response, so the rest of the load does not run.
        if (Session["UserID"] == null)
        {
            Response.Redirect("~/login.aspx");
        }

        Session["memuID"] = "mnuEMP";
        

        // Pressing Enter in the form triggers the upload button.
        Page.Form.DefaultButton = cmdUpload.UniqueID;  
        // The serial list is built only on the first GET. On postbacks the dropdown keeps its
        // items and the selection through view state.
        if (!IsPostBack)
        {
            LoadDropdownlist_serial();
        }

        if (Session["CurrentLanguage"] != null)
        {
            LoadData(clsCommon.GetCulture(Session["CurrentLanguage"].ToString()), clsCommon.GetResourceMgr());
        }
        else
        {
            LoadData(clsCommon.GetCulture(""), clsCommon.GetResourceMgr());
        }

        // The control direction for the user type is kept in view state and chooses which pair of
        // step images is shown. Only the exact string ADMIN selects the first pair.
        ViewState["CheckDir"] = clsFuncs.GetControlDIR(Session["UserType"]);
        if (ViewState["CheckDir"].ToString() == "ADMIN")
        {
            img_step1.Src = "~/img/stepimg1.fw.png";
            img_step2.Src = "~/img/stepimg2.png";  
        }
        else
        {
            img_step1.Src = "~/img/stepimg1-1.png";
            img_step2.Src = "~/img/stepimg2-2.fw.png";
        }
    }


    /// <summary>
    /// Fills cboUser with the users registered on the selected serial, grouped so each UserId
    /// appears once. The blank first item gives the empty value that the change handlers treat as
    /// no user chosen. The SQL puts ERROR in Name when EmployeeId is null or 0, so such a row shows
    /// as '5 | ERROR'. A null or empty Name shows the id alone.
    /// </summary>
    protected void LoadDropdownlist_user()
    {
        conn.Open();
        MySqlDataAdapter da = new MySqlDataAdapter("Select UserId as Id_key, (IF(ifnull(EmployeeId,0) <> 0, Name, 'ERROR')) as Name from user where SerialNumber = @serial group by Id_key", conn);
        da.SelectCommand.Parameters.AddWithValue("@serial", cboSerial.SelectedValue);
        DataTable dt = new DataTable();
        da.Fill(dt);

        cboUser.Items.Clear();
        ListItem lst = new ListItem();
        lst.Text = "";
        lst.Value = "";
        cboUser.Items.Add(lst);
        if (dt.Rows.Count > 0)
        {
            for (int i = 0; i <= dt.Rows.Count - 1; i++)
            {
                if (dt.Rows[i]["Name"].ToString() != "")
                {
                    lst = new ListItem();
                    lst.Text = dt.Rows[i]["Id_key"].ToString() + " | " + dt.Rows[i]["Name"].ToString();
                    lst.Value = dt.Rows[i]["Id_key"].ToString();
                    cboUser.Items.Add(lst);
                }
                else
                {
                    lst = new ListItem();
                    lst.Text = dt.Rows[i]["Id_key"].ToString();
                    lst.Value = dt.Rows[i]["Id_key"].ToString();
                    cboUser.Items.Add(lst);
                }
            }
        }     
        conn.Close();
    }

    /// <summary>
    /// Sets every label, link and button text and the six message strings from the resource manager
    /// for culture ci. IgnoreCase makes key lookup case-insensitive. An asterisk is appended to the
    /// valid, template and finger labels.
    /// </summary>
    public void LoadData(CultureInfo ci, ResourceManager rm)
{    
    rm.IgnoreCase = true;
    hylAddNew.Text = rm.GetString("AddNew", ci);

    lblUserId.Text = rm.GetString("UserID", ci);
    lblSerial.Text = rm.GetString("SerialNo", ci);
    lblValid.Text = rm.GetString("Valid", ci) + "*";
    lblTemplate.Text = rm.GetString("Template", ci) + "*";
    lblFingerID.Text = rm.GetString("FingerID", ci) + "*";    
        
    cmdUpload.Text = rm.GetString("Upload", ci);

    hylEMP.Text = rm.GetString("EMP", ci);
    hylUploadTemplate.Text = rm.GetString("TemplateManagement", ci);

    sUploadSuccess = rm.GetString("UploadSuccess", ci);
    sUploadFail = rm.GetString("UploadFail", ci);
    sPleaseSelectFingerIDMsg = rm.GetString("PleaseSelectFingerIDMsg", ci);
    sPleaseSelectUserIDMsg = rm.GetString("PleaseSelectUserIDMsg", ci);
    sPleaseSelectSerialMsg = rm.GetString("PleaseSelectSerialMsg", ci);
    sPleaseInsertTemplateMsg = rm.GetString("PleaseInsertTemplateMsg", ci);


    }

    /// <summary>
    /// Offers finger indexes 0 through 9 after a blank entry, so the list holds eleven items and
    /// index 0 is the blank one.
    /// </summary>
    protected void LoadDropdownlist_FingerId()
    {
        cboFingerID.Items.Clear();
        ListItem lst = new ListItem();
        lst.Text = "";
        lst.Value = "";
        cboFingerID.Items.Add(lst);
        for (int a = 0; a <= 9; a++)
        {
            lst = new ListItem();
            lst.Text = a.ToString();
            lst.Value = a.ToString();
            cboFingerID.Items.Add(lst);
        }
    }

    /// <summary>
    /// Lists terminals whose ALgVrfmtOne column equals 1, most recently active first. Alias is
    /// shown, while SerialNumber is the value that later queries and the upload receive.
    /// </summary>
    protected void LoadDropdownlist_serial()
    {
        conn.Open();
        MySqlDataAdapter da = new MySqlDataAdapter("Select SerialNumber, Alias from iclock where ALgVrfmtOne=1 order by LastActivity desc", conn);

        DataTable dt = new DataTable();
        da.Fill(dt);

        cboSerial.Items.Clear();
        ListItem lst = new ListItem();
        lst.Text = "";
        lst.Value = "";
        cboSerial.Items.Add(lst);
       
        if (dt.Rows.Count > 0)
        {
            for (int i = 0; i <= dt.Rows.Count - 1; i++)
            {
                lst = new ListItem();
                lst.Text = dt.Rows[i]["Alias"].ToString();
                lst.Value = dt.Rows[i]["SerialNumber"].ToString();
                cboSerial.Items.Add(lst);
            }
        }
        conn.Close();
    }

    /// <summary>
    /// Checks the inputs in the order serial, user, finger, template and shows the message for the
    /// first one missing. Only when all four are present does it parse the ids and call the upload
    /// routine. That routine's boolean result picks the success or failure text.
    /// </summary>
    protected void Upload_Click(object sender, EventArgs e)
    {       
        try
        {
            if( cboSerial.SelectedValue != "" )
            {
                if (cboUser.SelectedValue != "")
                {
                    if (cboFingerID.SelectedValue != "")
                    {
                        if (txtTemplate.Text != "" || txtTemplate.Text != string.Empty)
                        {
                            int i_userid;
                            // When parsing fails the out value is 0, so a non-numeric value such
                            // as 'A12' is sent as user 0.
                            int.TryParse(cboUser.SelectedValue, out i_userid);

                            int i_fingerid;
                            int.TryParse(cboFingerID.SelectedValue, out i_fingerid);

                            int i_valid;
                            // cboValid is not checked above, and its selected value is parsed the
                            // same way.
                            int.TryParse(cboValid.SelectedValue, out i_valid);

                            if (fingertec.fenlenix.upload_fptemplate_one(conn2, cboSerial.SelectedValue, i_userid, txtTemplate.Text, i_fingerid, i_valid))
                            {
                                msgBox1.alert(sUploadSuccess);
                            }
                            else
                            {
                                msgBox1.alert(sUploadFail);
                            }
                        }
                        else 
                        {
                            msgBox1.alert(sPleaseInsertTemplateMsg);
                        }
                    }
                    else
                    {
                        msgBox1.alert(sPleaseSelectFingerIDMsg);
                    }
                }
                else
                {
                    msgBox1.alert(sPleaseSelectUserIDMsg);
                }
            }
            else
            {
                msgBox1.alert(sPleaseSelectSerialMsg);
            }
        }
        catch (Exception)
        {
            // Any exception from the block closes conn and is reported with the failure message.
            if (conn != null)
            {
                conn.Close();
            }
            msgBox1.alert(sUploadFail);
        }
    }


    /// <summary>
    /// Choosing a user rebuilds and enables the finger list, enables the validity list, resets it
    /// to its first item and clears the template. The blank entry disables both lists instead. A
    /// stored template is loaded only later, when a finger is picked.
    /// </summary>
    protected void cboUser_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (cboUser.SelectedValue != "")
        {
            LoadDropdownlist_FingerId();
            cboFingerID.Enabled = true;
            cboValid.Enabled = true;
            cboValid.SelectedIndex = 0;
            txtTemplate.Text = "";
        }
        else
        {
            cboFingerID.Enabled = false;
            cboValid.Enabled = false;
            cboValid.SelectedIndex = 0;
            txtTemplate.Text = "";
        }
    }
    /// <summary>
    /// Loads the stored template for the chosen serial, user and finger so it can be viewed or
    /// edited before upload. The terminal's algorithm version decides which column is read:
    /// Template10 for version 10 terminals, Template9 otherwise, each decompressed with UNCOMPRESS
    /// and converted to binary. The first matching row sets Valid and the template text, and no row
    /// resets both.
    /// </summary>
    protected void cboFingerID_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (cboFingerID.SelectedValue != "")
        {
            conn.Open();
            // User and finger ids are parsed to ints before they go into the query text, so a
            // non-numeric value becomes 0.
            int userId = 0, fingerId = 0;
            int.TryParse(cboUser.SelectedValue, out userId);
            int.TryParse(cboFingerID.SelectedValue, out fingerId);

            string sql1 = string.Empty;
            if (clsFuncs.IsAlgvr10Terminal(cboSerial.SelectedValue, conn))
            {
                sql1 = "SELECT *, CONVERT(UNCOMPRESS(Template10) USING binary) as TemplateData from user where AlgVersion=10 and SerialNumber = @serial and UserIDNum='" + userId + "' and FingerID ='" + fingerId + "'";
            }
            else
            {
                sql1 = "SELECT *, CONVERT(UNCOMPRESS(Template9) USING binary) as TemplateData from user where AlgVersion=9 and SerialNumber = @serial and UserIDNum='" + userId + "' and FingerID ='" + fingerId + "'";
            }
            MySqlDataAdapter da = new MySqlDataAdapter(sql1, conn);
            da.SelectCommand.Parameters.AddWithValue("@serial", cboSerial.SelectedValue);
            DataTable dt = new DataTable();
            da.Fill(dt);
            if (dt.Rows.Count > 0)
            {
                cboValid.SelectedValue = dt.Rows[0]["Valid"].ToString();
                txtTemplate.Text = dt.Rows[0]["TemplateData"].ToString();
            }
            else
            {
                cboValid.SelectedIndex = 0;
                txtTemplate.Text = "";
            }
            conn.Close();
        }
        else
        {
            txtTemplate.Text = "";
            cboValid.SelectedIndex = 0;
        }

    }
    /// <summary>
    /// A non-blank serial enables and reloads the user list. The blank entry clears the users,
    /// resets finger, valid and template to their first or empty state, and disables the finger and
    /// validity lists.
    /// </summary>
    protected void cboSerial_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (cboSerial.SelectedValue != "")
        {
            cboUser.Enabled = true;
            LoadDropdownlist_user();
        }
        else
        {
            
            cboUser.Enabled = false;
            cboUser.Items.Clear();

            cboFingerID.SelectedIndex = 0;
            cboValid.SelectedIndex = 0;
            txtTemplate.Text = "";

            cboValid.Enabled = false;       
            cboFingerID.Enabled = false;      
        }   
    }
}
}

/*
 * Serves a page that creates a user account together with per-module access, modify and delete
 * rights. On the first request it loads the module list from the user_module table into GridView1,
 * relabels the module names and forces fixed checkbox states. On every request it fills localized
 * captions and picks arrow images by text direction. The checkbox handlers keep the row boxes, the
 * header select-all boxes and the implied access rights in step. CreateAcc_Click inserts the user
 * row, reads back its ID by user name and hands it to StoreUserModule, which writes one
 * user_access row per module that grants anything.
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
using MySql;
using MySql.Data;
using MySql.Data.MySqlClient;
using System.Text;
using System.Globalization;
using System.Resources;
using System.Drawing;

namespace Fenlenix
{
    public partial class userentry : System.Web.UI.Page
    {
        const string userentry_moduleid = "User";
        const string termlog_moduleid = "Terminal System Log";
        const string termlist_moduleid = "Terminal List";
        const string useraccess_moduleid = "User Management";
        const string trans_moduleid = "Transaction";
        //getString
        string UserName = "";
        /// <summary>
        /// Localized messages filled by LoadData on every request; they are empty until LoadData
        /// runs, so anything that reads them must run after it.
        /// </summary>
        string AddSuccess = "";
        string AddFail = "";
        string AddSuccessMsg = "";
        string NotCreatedMsg = "";

        /// <summary>
        /// Three connections built from the same configured connection string: myConnection serves
        /// the module load and is passed to every insert, myConn2 serves the ID lookup after an
        /// insert, and myConn3 serves the duplicate-name check.
        /// </summary>
        MySqlConnection myConnection = new MySqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings["mydb_fenlenix"].ConnectionString);
        MySqlConnection myConn2 = new MySqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings["mydb_fenlenix"].ConnectionString);
        MySqlConnection myConn3 = new MySqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings["mydb_fenlenix"].ConnectionString);
        protected void Page_Load(object sender, EventArgs e)
        {
            // A request with no user in session is sent back to Default.aspx before the page is
            // built.
            if (Session["User"] == null)
            {
                Response.Redirect("Default.aspx");
            }
            Session["EntertainingClass"] = "Account"; 
            // Pressing Enter in the form submits through the CreateAccount button, and the cursor
            // starts in the user name box.
            this.Page.Form.DefaultButton = CreateAccount.UniqueID;
            this.Page.SetFocus(txtUserName);
            
            // The module grid is bound only on the first request; on postbacks its rows and
            // checkbox states come back from view state, which the checkbox handlers rely on.
            if (!IsPostBack)
            {
                LoadDefaultModules();
                LoadDefault();
            }

            // LoadData writes header texts into GridView1, so on the first request it depends on
            // the grid having been bound just above; an absent culture falls back to GetCulture
            // with an empty name.
            if (Session["UICulture"] != null)
            {
                LoadData(clsCommon.GetCulture(Session["UICulture"].ToString()),clsCommon.GetResourceMgr());
            }
            else
            {
                LoadData(clsCommon.GetCulture(""), clsCommon.GetResourceMgr());
            }
            // The direction flag is kept as a string, and only the exact text "true" selects the
            // right-to-left arrow images.
            ViewState["getcontroldir"] = clsFuncs.GetControlDIR(Session["UICulture"]);

            if (ViewState["getcontroldir"].ToString() == "true")
            {
                img_step1.Src = "~/images/ArrowArabic_stepuser.png";
                img_step2.Src = "~/images/ArrowLefttoRight_step.png";
            }
            else
            {
                img_step1.Src = "~/images/ArrowLefttoRight_stepuser.png";
                img_step2.Src = "~/images/ArrowRighttoLeft_step.png";                      
            }

            // Filled after LoadData because the two item texts come from AddSuccess and AddFail,
            // which are empty before that call.
            if (!IsPostBack)
            {
                LoadDropdownlist_Member();
            }
        }
        
        protected void LoadDefault()
        {
            // Fixed navigation targets; their captions are set separately in LoadData.
            hylAddNew.NavigateUrl = "Default.aspx";
            hylAdmin.NavigateUrl = "useraccess.aspx";
            hylCreateAcc.NavigateUrl = "UserEntry.aspx";
        }

        /// <summary>
        /// Rebuilds the two-item list from scratch, so repeated calls never duplicate items; the
        /// selected value "0" or "1" is what CreateAcc_Click stores in es_User_Grp_ID.
        /// </summary>
        protected void LoadDropdownlist_Member()
        {
            cboMember.Items.Clear();
            ListItem li = new ListItem();
            li.Value = "0";
            li.Text = AddSuccess;
            cboMember.Items.Add(li);
            ListItem li2 = new ListItem();
            li2.Value = "1";
            li2.Text = AddFail;
            cboMember.Items.Add(li2);
        }

        public void LoadData(CultureInfo ci, ResourceManager rm)
        {
            // Each caption is looked up by key in the supplied culture, so changing UICulture in
            // session changes every text on the next request.
            UserName = rm.GetString("UserName", ci);
            AddSuccess = rm.GetString("AddSuccess", ci);
            AddFail = rm.GetString("AddFail", ci);
            AddSuccessMsg = rm.GetString("AddSuccessMsg", ci);
            // Built from two resources joined by a space; shown in the error panel when the new
            // account cannot be read back.
            NotCreatedMsg = rm.GetString("AccountFor", ci) + " " + rm.GetString("NotCreated", ci);

            //LabelSettings
            lblUserName.Text = rm.GetString("lblUserName", ci) + " : ";
            lblFullName.Text = rm.GetString("lblFullName", ci) + " : ";
            lblConfirmPass.Text = rm.GetString("lblConfirmPass", ci) + " : ";
            lblAddress.Text = rm.GetString("lblAddress", ci) + " : ";
            lblEmail.Text = rm.GetString("lblEmail", ci) + " : ";
            lblMember.Text = rm.GetString("lblMember", ci) + " : ";
            lblPassword.Text = rm.GetString("lblPassword", ci) + " : ";
            lblPhoneNo.Text = rm.GetString("lblPhoneNo", ci) + " : ";
            lblRemark.Text = rm.GetString("lblRemark", ci) + " : ";
            lblModules.Text = rm.GetString("lblModules", ci);

            hylAddNew.Text = rm.GetString("hylAddNew", ci);
            hylCreateAcc.Text = rm.GetString("hylCreateAcc",ci);
            hylAdmin.Text = rm.GetString("hylAdmin",ci);



            CreateAccount.Text = rm.GetString("CreateAccount", ci);

            //label validator settings
            validEmail.ErrorMessage = rm.GetString("validEmail", ci);
            compareValid.ErrorMessage = rm.GetString("compareValid", ci);
            // Required-field messages are the field's resource text followed by the shared
            // ispleasefill text.
            reqUserName.ErrorMessage = rm.GetString("reqUserName", ci) + " " + rm.GetString("ispleasefill", ci);
            reqEmail.ErrorMessage = rm.GetString("reqEmail", ci) + " " + rm.GetString("ispleasefill", ci);
            reqAddress.ErrorMessage = rm.GetString("reqAddress", ci) + " " + rm.GetString("ispleasefill", ci);
            reqPass.ErrorMessage =  rm.GetString("reqPass", ci) + " " + rm.GetString("ispleasefill", ci);

            //gridview header
            GridView1.HeaderRow.Cells[1].Text = rm.GetString("gv1_Module", ci);
            ((Label)GridView1.HeaderRow.Cells[2].FindControl("lblChoice2")).Text = rm.GetString("gv1_Access", ci);
            ((Label)GridView1.HeaderRow.Cells[3].FindControl("lblChoice3")).Text = rm.GetString("gv1_Modify", ci);
            ((Label)GridView1.HeaderRow.Cells[4].FindControl("lblChoice4")).Text = rm.GetString("gv1_Delete", ci);
        }

        /// <summary>
        /// Reads every user_module row into the grid and rewrites stored module names to the
        /// display labels that StoreUserModule and SetDefaultModulePrivilege compare against;
        /// changing a label here means changing those comparisons too.
        /// </summary>
        protected void LoadDefaultModules()
        {
            myConnection.Open();
            MySqlDataAdapter myAdapter = new MySqlDataAdapter("select * from user_module", myConnection);
            DataSet ds1 = new DataSet();
            myAdapter.Fill(ds1, "useraccess");
            DataTable dt = ds1.Tables["useraccess"];
            GridView1.DataSource = dt;
            GridView1.DataBind();


            // Column 0 holds the module ID. It is hidden with CSS rather than removed because
            // StoreUserModule still reads its text. The header cell is hidden inside the loop, so
            // with no rows it stays visible.
            for (int i = 0; i <= GridView1.Rows.Count - 1; i++)
            {
                GridView1.Rows[i].Cells[0].Attributes.Add("style", "display:none");
                GridView1.HeaderRow.Cells[0].Attributes.Add("style", "display:none");

                // Example: a stored name "View Only" is shown as "Transaction" on a white
                // background; names matching no branch, such as CreateAccount, keep their stored
                // text.
                if (GridView1.Rows[i].Cells[1].Text.Equals("View Only"))
                {
                    GridView1.Rows[i].BackColor = Color.White;
                    GridView1.Rows[i].Cells[1].Text = "Transaction";
                }
                else if (GridView1.Rows[i].Cells[1].Text.Equals("Tencao_esa_System_Log"))
                {
                    GridView1.Rows[i].Cells[1].Text = "Terminal System Log";
                }
                else if (GridView1.Rows[i].Cells[1].Text.Equals("Tencao_esa_Terminal_List"))
                {
                    GridView1.Rows[i].Cells[1].Text = "Terminal List";
                }
                else if (GridView1.Rows[i].Cells[1].Text.Equals("Tencao_esa_PCU_Mngment"))
                {
                    GridView1.Rows[i].Cells[1].Text = "PCU Management";
                }
                else if (GridView1.Rows[i].Cells[1].Text.Equals("Tencao_esa_Schedule"))
                {
                    GridView1.Rows[i].Cells[1].Text = "Schedule";
                }
                else if (GridView1.Rows[i].Cells[1].Text.Equals("Tencao_esa_User_Access_Mngment"))
                {
                    GridView1.Rows[i].Cells[1].Text = "User Access Management";
                }
            }
            // Applied before the first render so the forced boxes are already set when the grid is
            // first shown.
            SetDefaultModulePrivilege();
            myConnection.Close();
        }

        /// <summary>
        /// Inserts the account, then looks up its new ID by user name; module rights are stored
        /// only when that ID is found, otherwise the error panel is shown. Any exception redirects
        /// to Default.aspx.
        /// </summary>
        protected void CreateAcc_Click(object sender, EventArgs e)
        {
            try
            {
                DateTime dCur = DateTime.Now;
                // One timestamp in 24-hour MySQL datetime text fills both the create and modify
                // columns and is reused as ls_update for every access row.
                String dToday = dCur.ToString("yyyy-MM-dd HH:mm:ss");
                // The password is stored only in the form returned by MyFunction.EncodePassword,
                // after trimming.
                string passwordEncoded = MyFunction.EncodePassword(txtPass.Text.Trim());
                // Each text value is trimmed, escaped and single-quoted; the remark goes into the
                // gp_id column and the dropdown value into es_User_Grp_ID.
                MyFunction.User_insert("INSERT into user" + "(es_User_name,es_User_full_name,es_User_address,es_User_phone_no,es_User_email,es_User_acc_create,es_User_acc_modify,es_User_Grp_ID,es_User_pwd,gp_id) Values ('" + MySqlHelper.EscapeString(txtUserName.Text.Trim()) + "','" + MySqlHelper.EscapeString(txtFullName.Text.Trim()) + "','" + MySqlHelper.EscapeString(txtAddress.Text.Trim()) + "','" + MySqlHelper.EscapeString(txtPhoneNo.Text.Trim()) + "','" + MySqlHelper.EscapeString(txtEmail.Text.Trim()) + "','" + dToday + "','" + dToday + "','" + MySqlHelper.EscapeString(cboMember.SelectedValue) + "','" + MySqlHelper.EscapeString(passwordEncoded) + "','" + MySqlHelper.EscapeString(txtRemark.Text.Trim()) + "')", myConnection);
                myConn2.Open();
                MySqlCommand myAccUser = new MySqlCommand();
                MySqlCommand accCommand = new MySqlCommand("select es_User_ID from user where es_User_name=@userName", myConn2);
                accCommand.Parameters.AddWithValue("@userName", txtUserName.Text.Trim());
                MySqlDataReader accReader1 = accCommand.ExecuteReader();
                int iUserID = 0;
                // If several users share the name, the first row read supplies the ID; no row
                // leaves iUserID at 0, which the branch below treats as failure.
                if (accReader1.Read())
                {
                    iUserID = accReader1.GetInt32(0);
                }
                myConn2.Close();
                if (iUserID != 0)
                {
                    StoreUserModule(iUserID, dToday);
                    string alertWindow;

                    // The success message runs on window.onload through showclientmessage, and any
                    // script error there is swallowed.
                    alertWindow = "<script language=\"javascript\">";
                    alertWindow += "window.onload=function(){try{ showclientmessage ('" + AddSuccessMsg + "');}catch (err){ }};";
                    alertWindow += "</script>";
                    System.Web.UI.ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "", alertWindow, false);
                }
                else
                {
                    // The failure script shows the backgroundOver and dispError elements and puts
                    // NotCreatedMsg into msgError.
                    string alertWindow;
                    alertWindow = "<script language=\"javascript\">";
                    alertWindow += "window.onload=function(){try{var over = document.getElementById('backgroundOver'); over.style.display = 'block'; var error = document.getElementById('dispError'); error.style.display='block';  document.getElementById('msgError').innerHTML = '" + NotCreatedMsg + "' }catch (err){ }};";
                    alertWindow += "</script>";
                    System.Web.UI.ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "", alertWindow, false);
                }
            }
            catch (Exception)
            { Response.Redirect("Default.aspx"); }
        }

        /// <summary>
        /// Walks the grid and writes one user_access row per module whose boxes, after the
        /// implied-access rules, grant anything; the user's ID goes into es_grp_id and the hidden
        /// column-0 text into es_module_id.
        /// </summary>
        protected void StoreUserModule(int userID,string date)
        {
            CheckBox chk2 = new CheckBox();
            CheckBox chk3 = new CheckBox();
            CheckBox chk4 = new CheckBox();

            int iUsrMdlID;
            int choice2;
            int choice3;
            int choice4;
            for (int i = 0; i <= GridView1.Rows.Count - 1; i++)
            {
                chk2 = (CheckBox)GridView1.Rows[i].Cells[2].FindControl("chkCheckV");
                chk3 = (CheckBox)GridView1.Rows[i].Cells[3].FindControl("chkCheckE");
                chk4 = (CheckBox)GridView1.Rows[i].Cells[4].FindControl("chkCheckD");
               

                // The module ID comes from the hidden first column filled by LoadDefaultModules.
                iUsrMdlID = clsCommon.ToInt(GridView1.Rows[i].Cells[0].Text);
                choice2 = 0;
                choice3 = 0;
                choice4 = 0;


                if (chk2.Checked)
                { choice2 = 1; }
                if (chk3.Checked)
                { choice3 = 1; }
                if (chk4.Checked)
                { choice4 = 1; }
                // For Transaction, delete implies access. Its modify box is kept checked by
                // SetDefaultModulePrivilege, so choice3 is normally 1, and the insert below is
                // decided by access instead.
                if (GridView1.Rows[i].Cells[1].Text == "Transaction")
                {
                    if (choice4 == 1)
                    {
                        choice2 = 1;
                        chk2.Checked = true;
                    }

                }
                else if (GridView1.Rows[i].Cells[1].Text == "Terminal System Log" || GridView1.Rows[i].Cells[1].Text == "Terminal List" || GridView1.Rows[i].Cells[1].Text == "PCU Management")
                {
                    // For Terminal System Log, Terminal List and PCU Management, modify or delete
                    // implies access, and the access box is ticked on screen to match. Example:
                    // with only delete ticked, the row is stored as access 1, modify 0, delete 1.
                    if (choice4 == 1 || choice3 == 1)
                    {
                        choice2 = 1;
                        chk2.Checked = true;
                    }
                }

                // Modules with no right at all get no row.
                if (choice4 != 0 || choice3 != 0 || choice2 != 0)
                {
                    // User Access Management is written when access or delete is set; its delete
                    // box is kept checked by SetDefaultModulePrivilege.
                    if (GridView1.Rows[i].Cells[1].Text == "User Access Management")
                    {
                        if (choice2 == 1 || choice4 == 1)
                        {
                            MyFunction.User_insert("INSERT into user_access" +
                           "(es_grp_id,es_module_id,ls_update,es_access,es_modify,es_delete)Values ('" + userID + "','" + iUsrMdlID + "','" + date + "','" + choice2 + "','" + choice3 + "','" + choice4 + "')", myConnection);
                        }
                    }
                    else if (GridView1.Rows[i].Cells[1].Text == "Transaction")
                    {
                        if (choice2 == 1)
                        {
                            MyFunction.User_insert("INSERT into user_access" +
                           "(es_grp_id,es_module_id,ls_update,es_access,es_modify,es_delete)Values ('" + userID + "','" + iUsrMdlID + "','" + date + "','" + choice2 + "','" + choice3 + "','" + choice4 + "')", myConnection);
                        }
                    }
                    else
                    {
                        // Every other module, including the hidden CreateAccount row whose three
                        // boxes are forced on, is written as soon as any box is set; CreateAccount
                        // is therefore stored as 1, 1, 1.
                        MyFunction.User_insert("INSERT into user_access" +
                        "(es_grp_id,es_module_id,ls_update,es_access,es_modify,es_delete)Values ('" + userID + "','" + iUsrMdlID + "','" + date + "','" + choice2 + "','" + choice3 + "','" + choice4 + "')", myConnection);
                    }
                }
            }
        }

        /// <summary>
        /// Runs when the user name box changes on postback. If a user with that name already
        /// exists, the box is cleared and the localized UserName message is shown as an alert. A
        /// lookup error redirects to Default.aspx.
        /// </summary>
        protected void txtUserName_TextChanged(object sender, EventArgs e)
        {
            try
            {
                myConn3.Open();
                MySqlCommand userNameCom = new MySqlCommand();
                MySqlCommand userCommand = new MySqlCommand("select es_User_ID from user where es_User_name = @userName", myConn3);
                userCommand.Parameters.AddWithValue("@userName", txtUserName.Text.Trim());
                MySqlDataReader userReader1 = userCommand.ExecuteReader();
                if (userReader1.Read())
                {
                    txtUserName.Text = "";
                    DisplayAJAXMessage(UserName);
                }
                myConn3.Close();
            }
            catch (Exception)
            { Response.Redirect("Default.aspx"); }
        }

        
                
        /// <summary>
        /// Keeps the access select-all box in step with the rows: it ends checked only when no
        /// row's access box is unchecked, which includes an empty grid.
        /// </summary>
        protected void chkCheckV_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox chk1 = new CheckBox();
            CheckBox chk2 = new CheckBox();

            int iCountView = 0;
            for (int i = 0; i <= GridView1.Rows.Count - 1; i++)
            {

                if (!((CheckBox)GridView1.Rows[i].Cells[2].FindControl("chkCheckV")).Checked)
                {
                    iCountView++;
                }
            }

            chk2 = (CheckBox)GridView1.HeaderRow.Cells[2].FindControl("chkSelectAllV");
            if (iCountView >= 1)
            {
                chk2.Checked = false;
            }
            else
            {
                chk2.Checked = true;
            }
            // Reapplied after every checkbox change so the user's actions cannot clear the forced
            // boxes.
            SetDefaultModulePrivilege();
        }
        /// <summary>
        /// Copies the header select-all state to every row's access box; the forced boxes are then
        /// restored by SetDefaultModulePrivilege.
        /// </summary>
        protected void chkSelectAllV_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox chk1 = new CheckBox();
            CheckBox chk2 = new CheckBox();

            chk1 = (CheckBox)GridView1.HeaderRow.Cells[2].FindControl("chkSelectAllV");


            if (chk1.Checked)
            {
                for (int i = 0; i <= GridView1.Rows.Count - 1; i++)
                {
                        ((CheckBox)GridView1.Rows[i].Cells[2].FindControl("chkCheckV")).Checked = true;
                }
            }
            else
            {
                for (int i = 0; i <= GridView1.Rows.Count - 1; i++)
                {
                    ((CheckBox)GridView1.Rows[i].Cells[2].FindControl("chkCheckV")).Checked = false;
                }
            }
            SetDefaultModulePrivilege();
        }

        /// <summary>
        /// Does the same header bookkeeping for the modify column, and each checked modify box also
        /// grants access on its row. Rows at positions 1 and 3 are skipped by index, so this
        /// depends on the order in which user_module returns rows.
        /// </summary>
        protected void chkCheckE_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox chk1 = new CheckBox();
            CheckBox chk2 = new CheckBox();

            int iCountView = 0;
            for (int i = 0; i <= GridView1.Rows.Count - 1; i++)
            {

                if (!((CheckBox)GridView1.Rows[i].Cells[3].FindControl("chkCheckE")).Checked)
                {
                    iCountView++;
                }
                else
                {
                    if (i != 1 && i != 3)
                    {
                        CheckPrivilege_View(i);
                    }
                }
            }

            chk2 = (CheckBox)GridView1.HeaderRow.Cells[3].FindControl("chkSelectAllE");

            // Hidden modify boxes that are forced checked still count here, so they never keep the
            // header unchecked.
            if (iCountView >= 1)
            {
                chk2.Checked = false;
            }
            else
            {
                chk2.Checked = true;
            }
            SetDefaultModulePrivilege();
        }
        /// <summary>
        /// Checking selects modify and access on every row except positions 1 and 3, which keep
        /// their state. Unchecking clears modify on all rows, after which SetDefaultModulePrivilege
        /// checks the forced boxes again.
        /// </summary>
        protected void chkSelectAllE_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox chk1 = new CheckBox();
            CheckBox chk2 = new CheckBox();

            chk1 = (CheckBox)GridView1.HeaderRow.Cells[3].FindControl("chkSelectAllE");


            if (chk1.Checked)
            {
                for (int i = 0; i <= GridView1.Rows.Count - 1; i++)
                {
                    if (i != 1 && i != 3)
                    {
                        ((CheckBox)GridView1.Rows[i].Cells[3].FindControl("chkCheckE")).Checked = true;

                        CheckPrivilege_View(i);
                    }
                }
            }
            else
            {
                for (int i = 0; i <= GridView1.Rows.Count - 1; i++)
                {
                    ((CheckBox)GridView1.Rows[i].Cells[3].FindControl("chkCheckE")).Checked = false;
                }
            }
            SetDefaultModulePrivilege();
        }

        /// <summary>
        /// Delete-column counterpart of chkCheckE_CheckedChanged; here only the row at position 1
        /// is exempt from granting access.
        /// </summary>
        protected void chkCheckD_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox chk1 = new CheckBox();
            CheckBox chk2 = new CheckBox();

            int iCountView = 0;
            for (int i = 0; i <= GridView1.Rows.Count - 1; i++)
            {

                if (!((CheckBox)GridView1.Rows[i].Cells[4].FindControl("chkCheckD")).Checked)
                {
                    iCountView++;
                }
                else
                {
                    if (i != 1)
                    {
                        CheckPrivilege_View(i);
                    }
                }
            }

            chk2 = (CheckBox)GridView1.HeaderRow.Cells[4].FindControl("chkSelectAllD");

            if (iCountView >= 1)
            {
                chk2.Checked = false;
            }
            else
            {
                chk2.Checked = true;
            }
            SetDefaultModulePrivilege();
        }
        /// <summary>
        /// Checking selects delete and access on every row but position 1. Unchecking clears all
        /// delete boxes before the forced ones are restored.
        /// </summary>
        protected void chkSelectAllD_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox chk1 = new CheckBox();
            CheckBox chk2 = new CheckBox();

            chk1 = (CheckBox)GridView1.HeaderRow.Cells[4].FindControl("chkSelectAllD");


            if (chk1.Checked)
            {
                for (int i = 0; i <= GridView1.Rows.Count - 1; i++)
                {
                    if (i != 1)
                    {
                        ((CheckBox)GridView1.Rows[i].Cells[4].FindControl("chkCheckD")).Checked = true;

                        CheckPrivilege_View(i);
                    }
                }
            }
            else
            {
                for (int i = 0; i <= GridView1.Rows.Count - 1; i++)
                {
                    ((CheckBox)GridView1.Rows[i].Cells[4].FindControl("chkCheckD")).Checked = false;                    
                }
            }
            SetDefaultModulePrivilege();
        }

        /// <summary>
        /// Ticks the access box of rowNo, then ticks the access select-all box if no access box is
        /// left unchecked. It only ever sets the header and never clears it, so callers that clear
        /// boxes must handle the header themselves.
        /// </summary>
        protected void CheckPrivilege_View(int rowNo)
        {
            CheckBox chk2 = new CheckBox();
            ((CheckBox)GridView1.Rows[rowNo].Cells[2].FindControl("chkCheckV")).Checked = true;
            CheckBox chk1 = new CheckBox();

            int iCountView = 0;
            for (int i = 0; i <= GridView1.Rows.Count - 1; i++)
            {

                if (!((CheckBox)GridView1.Rows[i].Cells[2].FindControl("chkCheckV")).Checked)
                {
                    iCountView++;
                }
            }

            chk1 = (CheckBox)GridView1.HeaderRow.Cells[2].FindControl("chkSelectAllV");

            if (iCountView == 0)
            {
                chk1.Checked = true;
            }
        }

        /// <summary>
        /// Forces fixed rights by module label: Transaction's modify box is hidden and checked,
        /// User Access Management's modify and delete boxes are hidden and checked, and the
        /// CreateAccount row is hidden with all three boxes checked. These labels must exactly
        /// match the ones set in LoadDefaultModules.
        /// </summary>
        protected void SetDefaultModulePrivilege()
        {
            CheckBox chk2 = new CheckBox();
            CheckBox chk3 = new CheckBox();
            CheckBox chk4 = new CheckBox();

            for (int i = 0; i <= GridView1.Rows.Count - 1; i++)
            {
                chk2 = (CheckBox)GridView1.Rows[i].Cells[2].FindControl("chkCheckV");
                chk3 = (CheckBox)GridView1.Rows[i].Cells[3].FindControl("chkCheckE");
                chk4 = (CheckBox)GridView1.Rows[i].Cells[4].FindControl("chkCheckD");

                if (GridView1.Rows[i].Cells[1].Text == "Transaction")
                {
                    chk3.Visible = false;
                    chk3.Checked = true;
                }

                if (GridView1.Rows[i].Cells[1].Text == "User Access Management")
                {
                    chk3.Visible = false;
                    chk4.Visible = false;
                    chk3.Checked = true;
                    chk4.Checked = true;
                }

                if (GridView1.Rows[i].Cells[1].Text == "CreateAccount")
                {
                    GridView1.Rows[i].Visible = false;
                    chk3.Checked = true;
                    chk4.Checked = true;
                    chk2.Checked = true;
                }
   
            }
        }

        /// <summary>
        /// Shows a browser alert through the ScriptManager so it also runs after an UpdatePanel
        /// partial postback; because of the fixed ShowAlert key, a second registration in the same
        /// request is not added again.
        /// </summary>
        protected void DisplayAJAXMessage(string str)
        {
            Page page = HttpContext.Current.Handler as Page;

            ScriptManager.RegisterStartupScript(page, page.GetType(), "ShowAlert", "alert('" + str + "');", true);
        }
    }
}

/*
 * Serves a paged, searchable employee grid. Rows are read from MySQL through _CONN. Users with the
 * matching privileges can edit or delete rows one at a time or in bulk, export the filtered list
 * as text or CSV, and copy checked employees with their fingerprint templates to other terminals
 * through the fingertec.fenlenix calls, which receive sqlConn. Page_Load checks the session, loads
 * localized strings, and sets _GvEmp_Form from the UserPrivileges table: 0 when the grid has a
 * command column, 1 when it does not. On the first request it builds the page list and the grid.
 * Most refreshes go through LoadGridView, which reads the sort kept in the session and the page
 * selected in cboPageCount. Cell positions are always a _GvEmp_ constant minus _GvEmp_Form, so any
 * change to the column layout must be matched in those constants.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.UI.Adapters;
using System.Web;
using System.Globalization;
using System.Resources;
using System.Data.OleDb;
using System.Text;
using MySql.Data.MySqlClient;
using fingertec;

namespace Fenlenix {
    /// <summary>
    /// A new instance serves each request, so the fields below start from their initializers every
    /// time; anything that must survive a postback is kept in Session or ViewState instead.
    /// </summary>
    public class employee : System.Web.UI.Page
    {
        #region Declarations
        //Local variable
        private string _GvEmp_BraEmp_TemEmp_User = "";
        /// <summary>
        /// Localized grid header texts. LoadData fills them on every request, and call() copies
        /// them into the bound columns when it creates them on the first request.
        /// </summary>
        private string _GvEmp_BraEmp_TemEmp_FromServerDB = "";
        private string _GvEmp_BraEmp_TemEmp_Finger = "";
        private string _GvEmp_BraEmp_TemEmp_Name = "";
        private string _GvEmp_BraEmp_TemEmp_SerialNo = "";
        private string _GvEmp_BraEmp_TemEmp_Privilege = "";
        private string _GvEmp_BraEmp_TemEmp_Password = "";
        private string _GvEmp_BraEmp_TemEmp_Count = "";
        private string _GvEmp_BraEmp_TemEmp_Pin = "";
        private int _GvEmp_Form = 1;
        private int _GvEmp_Finger;
        /// <summary>
        /// Cell positions with the command column present; each use subtracts _GvEmp_Form. Go by
        /// how they are used, not by their names: the _GvEmp_SerialNo cell supplies the EMPDNHE88
        /// key for deletes and updates, _GvEmp_User the numeric tag id, and _GvEmp_Check the
        /// terminal serial passed to the fingertec calls.
        /// </summary>
        private int _GvEmp_Action = 1;
        private int _GvEmp_SerialNo = 2;
        private int _GvEmp_Check = 3;
        private int _GvEmp_User = 4;
        private int _GvEmp_Name = 5;
        private int _GvEmp_Edit = 6;
        private int _GvEmp_Password = 7;
        private int _GvEmp_Privilege = 8;
        private int _GvEmp_ResetAll = 9;
        private int _GvEmp_Count = 10;
        private int _GvEmp_InDate = 11;
        private int _GvEmp_FromServerDB = 12;
        /// <summary>
        /// Localized messages and captions, all assigned in LoadData on every request before any
        /// event handler reads them.
        /// </summary>
        private string _ConfirmDelete = "";
        private string _Delete = "";
        private string _Edit = "";
        private string _DeleteSuccess = "";
        private string _EmployeeIdCannotBlank = "";
        private string _NoSelectedEmployeeToTransfer = "";
        private string _NoDeviceSelected = "";
        private string _TransferDone = "";
        private string _Succeed = "";
        private string _SortExpressionAsc = "";
        private string _SortExpressionDesc = "";
        private string _Update = "";
        private string _Cancel = "";
        private string _AccessDate = "";
        private string _FingerCount = "";
        private string _NoNextPage = "";
        private string _NoPreviousPage = "";
        private string _TotalNo = "";
        private string _PageNo = "";
        private string _NoRecordSelectedToDel = "";
        private string _NoRecordSelectedToEdit = "";
        private string _NotNumeric = "";

        //Connection
        MySqlConnection _CONN = new MySqlConnection(ConfigurationManager.ConnectionStrings["lConn"].ConnectionString);
        /// <summary>
        /// _CONN (connection string lConn) serves every query on this page; sqlConn (sConn) is only
        /// handed to the fingertec.fenlenix calls. Both are created with the page, so each request
        /// gets its own pair.
        /// </summary>
        MySqlConnection sqlConn = new MySqlConnection(ConfigurationManager.ConnectionStrings["sConn"].ConnectionString);

        //Delimiter
        private const string strSortAscending = " ASC";
        /// <summary>
        /// The leading space lets the constants be appended straight after the column name in ORDER
        /// BY. call(sort, dir) treats any direction other than strSortDescending as ascending.
        /// </summary>
        private const string strSortDescending = " DESC";

        //Page controls
        protected ScriptManager ScriptManager1;
        /// <summary>
        /// Fields bound by ID to the page's declared controls. Whatever their labels say, TextBox1
        /// filters on EMP_LocID, TextBox3 on EMP_DescFile and TextBox2 on EMP_DepID.
        /// </summary>
        protected HtmlImage img_titleleft;
        protected Label lblTitle;
        protected HtmlImage img_titleright;
        protected Label EMP_ID;
        protected TextBox TextBox1;
        protected Label EMP_Name;
        protected TextBox TextBox3;
        protected Label EMP_SerialNo;
        /// <summary>
        /// Department filter. Page_Load fills it from the searchstr query value on the first
        /// request, and the queries compare it by equality rather than LIKE.
        /// </summary>
        protected ASB.AutoSuggestBox TextBox2;
        protected Button EMP_BtnSearch;
        protected UpdatePanel UpdatePanel1;
        protected Button Export;
        protected Label File;
        protected DropDownList DropDownList1;
        protected Button cmdConfirmExport;
        protected Button cmdConfirmCancel;
        protected Button cmdUploadUser;
        protected Button cmdUploadTemplate;
        protected Button cmdTransferData;
        protected Label Label5;
        protected UpdatePanel UpdatePanel3;
        protected GridView GridView1;
        protected ImageButton cmdEdit;
        protected ImageButton cmdDelete;
        protected AjaxControlToolkit.ConfirmButtonExtender cmdDelete_ConfirmButtonExtender;
        protected System.Web.UI.WebControls.Image imgDirection;
        protected Panel pnlPagerSetting;
        protected UpdatePanel UpdatePanel4;
        protected Label lblCurrentShowing;
        protected Label lblTotalPage;
        protected Label lblCurrentPage;
        protected DropDownList cboPageCount;
        protected Button cmdFirst;
        protected Button cmdPrevious;
        protected Button cmdNext;
        protected Button cmdLast;
        protected MessageBox.msgBox msgBox1;
        protected HiddenField HiddenField1;
        protected AjaxControlToolkit.ModalPopupExtender cmdTransferData_ModalPopupExtender;
        protected Panel pnlTransferEmp;
        protected Label lblSelectDevice;
        protected UpdatePanel UpdatePanel2;
        protected ListBox ListBox1;
        protected Button cmdOk;
        protected Button cmdCancel;
        #endregion

        #region Page_PreRender Event
        /// <summary>
        /// Runs on every request before any postback event handler. That is why the privilege
        /// branches re-attach the grid's RowEditing, RowDeleting, RowUpdating and RowCancelingEdit
        /// handlers each time: without them, a postback from the command column would find no
        /// handler. LoadData also runs here so later handlers see localized captions.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Without a logged-in user id the request goes to the login page; Response.Redirect
            // ends the response, so nothing below runs.
            if (Session["UserId"] == null)
            {
                Response.Redirect("login.aspx");
            }

            Session["PageName"] = "employee.aspx";

            //To Fire btn_search event when pressing Enter key
            Page.Form.DefaultButton = EMP_BtnSearch.UniqueID;

            //Load default language when loading the page
            if (Session["User_Culture"] != null)
            { LoadData(clsCommon.GetCulture(Session["User_Culture"].ToString()), clsCommon.GetResourceMgr()); }
            else { LoadData(clsCommon.GetCulture(""), clsCommon.GetResourceMgr()); }

            // These values are kept in ViewState, but only Align_Left is read here. When it is
            // right, the two title images swap for right-to-left display.
            ViewState["Direction"] = clsFuncs.GetControlDIR(Session["Ctrl_DIR"]);
            ViewState["Align_Left"] = clsFuncs.GetControlAlign_Left(Session["Ctrl_ALeft"]);
            ViewState["Align_Right"] = clsFuncs.GetControlAlign_Right(Session["Ctrl_ARight"]);

            if (ViewState["Align_Left"].ToString() == "right")
            {
                img_titleleft.Src = "imageFile/title_right_left.jpg";
                img_titleright.Src = "imageFile/title_left_right.jpg";
            }
            else
            {
                img_titleleft.Src = "imageFile/title_left_right.jpg";
                img_titleright.Src = "imageFile/title_right_left.jpg";
            }

            if (!IsPostBack && Request.QueryString["searchstr"] != null)
            {
                TextBox2.Text = Request.QueryString["searchstr"].ToString().Trim();
            }

            // The branches are tested in order, so a user with both EMP_Add and EMP_Delete gets
            // only the first one. The table must hold EMP_Add and EMP_Delete keys, and also
            // EMP_View when neither of those is 1, because each value is read with ToString. With
            // none of the three set to 1, _GvEmp_Form stays 1.
            if (Session["UserPrivileges"] != null)
            {
                Hashtable htPrevi = (Hashtable)Session["UserPrivileges"];
                if (htPrevi["EMP_Add"].ToString().Equals("1") && htPrevi["EMP_Delete"].ToString().Equals("1"))
                {
                    GridView1.AutoGenerateEditButton = true;
                    GridView1.AutoGenerateDeleteButton = true;
                    GridView1.RowDeleting += new GridViewDeleteEventHandler(GridView1_RowDeleting);
                    GridView1.RowEditing += new GridViewEditEventHandler(GridView1_RowEditing);
                    GridView1.RowUpdating += new GridViewUpdateEventHandler(GridView1_RowUpdating);
                    GridView1.RowCancelingEdit += new GridViewCancelEditEventHandler(GridView1_RowCancelingEdit);

                    cmdUploadUser.Visible = true;
                    _GvEmp_Form = 0;
                    imgDirection.ImageUrl = clsFuncs.GetGridViewEditDeleteDirection("1", Session["CuNo"]);
                }
                else if (htPrevi["EMP_Add"].ToString().Equals("1"))
                {
                    GridView1.AutoGenerateEditButton = true;
                    GridView1.RowEditing += new GridViewEditEventHandler(GridView1_RowEditing);
                    GridView1.RowUpdating += new GridViewUpdateEventHandler(GridView1_RowUpdating);
                    GridView1.RowCancelingEdit += new GridViewCancelEditEventHandler(GridView1_RowCancelingEdit);

                    cmdUploadUser.Visible = true;
                    _GvEmp_Form = 0;
                    // Only editing is granted, so the toolbar delete button is disabled, shown
                    // with its greyed image and left without a tooltip.
                    cmdDelete.Enabled = false; cmdDelete.ImageUrl = "imageFile/delete_b.gif"; cmdDelete.ToolTip = "";
                    imgDirection.ImageUrl = clsFuncs.GetGridViewEditDeleteDirection("2", Session["CuNo"]);
                }
                else if (htPrevi["EMP_Delete"].ToString().Equals("1"))
                {
                    GridView1.AutoGenerateDeleteButton = true;
                    GridView1.RowDeleting += new GridViewDeleteEventHandler(GridView1_RowDeleting);

                    cmdUploadUser.Visible = true;
                    _GvEmp_Form = 0;
                    cmdEdit.Enabled = false; cmdEdit.ImageUrl = "imageFile/edit_b.gif"; cmdEdit.ToolTip = "";
                    imgDirection.ImageUrl = clsFuncs.GetGridViewEditDeleteDirection("3", Session["CuNo"]);
                }
                else if (htPrevi["EMP_View"].ToString().Equals("1"))
                {
                    // View only: there is no command column, so _GvEmp_Form of 1 shifts every cell
                    // index down by one.
                    _GvEmp_Form = 1;
                    cmdDelete.Enabled = false; cmdDelete.ImageUrl = "imageFile/delete_b.gif"; cmdDelete.ToolTip = "";
                    cmdEdit.Enabled = false; cmdEdit.ImageUrl = "imageFile/edit_b.gif"; cmdEdit.ToolTip = "";
                    imgDirection.ImageUrl = clsFuncs.GetGridViewEditDeleteDirection("4", Session["CuNo"]);
                }

                // On the first request, clear any sort and cached results left from an earlier
                // visit. Then build the page list before call(), because call() reads the selected
                // page from cboPageCount to compute its LIMIT.
                if (!IsPostBack)
                {
                    Session["EMP_SortExpression"] = null;
                    Session["EMP_SortDirection"] = null;
                    Session["EMP_ResultDataTable"] = null;
                    LoadDefaultGridPagingSettings();
                    call();
                }
            }
            else
            {
                // A session without a privilege table is sent to the home page.
                Response.Redirect("home.aspx");
            }
        }
        #endregion

        //load the grid paging settings
        protected void LoadDefaultGridPagingSettings()
        {
            // Counts the employees matching the three search boxes, stores the page total in
            // Session[TotalNoOfPage] and rebuilds cboPageCount, which leaves the first page
            // selected. Callers that need another page selected must set it afterwards, as both
            // delete handlers do.
            try
            {
                _CONN.Open();

                // Escaping is applied before the text goes into the quoted LIKE patterns. An empty
                // box gives '%%', which matches every non-null value.
                string empId = MySqlHelper.EscapeString(TextBox1.Text ?? "");
                string empName = MySqlHelper.EscapeString(TextBox3.Text ?? "");
                string depId = MySqlHelper.EscapeString(TextBox2.Text ?? "");

                string str = "SELECT Count(EMPDNHU88.EMP_LocID) AS MyLastRec";
                str += " FROM EMPDNHU88";
                str += " INNER JOIN EMPDNHU23 ON EMPDNHU88.EMP_DepID = EMPDNHU23.EMP_DepID";
                // Each group ORs the same test three times, so in effect it matches when the field
                // contains the typed text anywhere.
                str += " WHERE (EMPDNHU88.EMP_LocID like '%" + empId + "%' or EMPDNHU88.EMP_LocID like '%" + empId + "%' or EMPDNHU88.EMP_LocID like '%" + empId + "%'";
                str += ") and (EMPDNHU88.EMP_DescFile like '%" + empName + "%' or EMPDNHU88.EMP_DescFile like '%" + empName + "%' or EMPDNHU88.EMP_DescFile like '%" + empName + "%')";
                // The department condition is added only when TextBox2 is not empty. The raw text
                // is tested here and the escaped text is inserted.
                if (TextBox2.Text != "") { str += " AND EMPDNHU23.EMP_DepID = '" + depId + "'"; }

                MySqlDataAdapter adp = new MySqlDataAdapter(str, _CONN);
                DataTable dt = new DataTable();
                adp.Fill(dt);
                if (dt.Rows.Count > 0)
                {

                    // Ceiling division: 45 matching rows with a page size of 20 give (45 + 19) /
                    // 20 = 3 pages. Zero rows give 0, which is raised to 1 so the dropdown always
                    // holds a page. Session[PageSize] must be set and must not convert to 0.
                    int pageCount = (clsCommon.ToInt(dt.Rows[0][0].ToString().Trim()) + clsCommon.ToInt(Session["PageSize"].ToString()) - 1) / clsCommon.ToInt(Session["PageSize"].ToString());
                    if (pageCount == 0) { pageCount = 1; }
                    Session["TotalNoOfPage"] = pageCount;

                    int theMyLastRec = clsCommon.ToInt(dt.Rows[0][0].ToString().Trim());
                    int thePageSize = clsCommon.ToInt(Session["PageSize"].ToString());
                    // The visible range starts at 1. With 12 rows and a page size of 20 it reads 1
                    // - 12 ); with 20 or more rows it ends at the page size.
                    if (theMyLastRec < thePageSize) { lblCurrentShowing.Text = "1 - " + theMyLastRec + " )"; }
                    else { lblCurrentShowing.Text = "1 - " + Session["PageSize"].ToString() + " )"; }

                    lblTotalPage.Text = "( " + _TotalNo + ": " + theMyLastRec + " )";
                    LoadDropdownlistPageCount(pageCount);
                }

                // On success the connection is closed here. On any failure the catch closes it and
                // shows the full exception text in msgBox1.
                _CONN.Close();
            }
            catch (Exception ex) { if (_CONN != null) { _CONN.Close(); } msgBox1.alert(ex.ToString()); }
        }

        //load and set the dropdownlist to have same no. of item as Session["TotalNoOfPage"] and assign value to it
        protected void LoadDropdownlistPageCount(int pageCount)
        {
            // Adds one item per page, with text and value both set to the page number, so
            // pageCount 3 gives 1, 2, 3. Clearing first drops stale pages when the result shrinks,
            // for example after a delete.
            cboPageCount.Items.Clear();
            ListItem li = new ListItem();

            for (int i = 1; i <= pageCount; i++)
            {
                li = new ListItem();
                li.Text = "" + i + "";
                li.Value = "" + i + "";
                cboPageCount.Items.Add(li);
            }
            li = null;
        }

        #region C A N C E L   E D I T
        private void GridView1_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
        {
            // Leaves edit mode and rebinds the current page. The checkbox handlers call this with
            // null arguments, which works because neither argument is read.
            GridView1.EditIndex = -1;
            LoadGridView();
        }
        #endregion

        #region D E L E T E   R E C O R D
        /// <summary>
        /// Deletes the employee in row e.RowIndex. It first passes the _GvEmp_Check serial and the
        /// tag id to fingertec.fenlenix.delete_user_one, then deletes the EMPDNHU88 row whose
        /// EMPDNHE88 matches the _GvEmp_SerialNo cell. After that it rebuilds paging and reloads
        /// the grid. A tag id that does not parse is passed as 0.
        /// </summary>
        private void GridView1_RowDeleting(Object sender, GridViewDeleteEventArgs e)
        {
            //Delete selected record
            int _TagID = 0;
            string _SerialNo = GridView1.Rows[e.RowIndex].Cells[_GvEmp_SerialNo - _GvEmp_Form].Text;
            string deviceType = GridView1.Rows[e.RowIndex].Cells[_GvEmp_Check - _GvEmp_Form].Text;
            int.TryParse(GridView1.Rows[e.RowIndex].Cells[_GvEmp_User - _GvEmp_Form].Text, out _TagID);

            fingertec.fenlenix.delete_user_one(sqlConn, deviceType, _TagID);

            _CONN.Open();
            MySqlCommand cmd = new MySqlCommand("DELETE FROM EMPDNHU88 WHERE EMPDNHE88 = @serialNo", _CONN);
            cmd.Parameters.AddWithValue("@serialNo", _SerialNo);
            cmd.ExecuteNonQuery();
            _CONN.Close();

            // The page number is read before LoadDefaultGridPagingSettings clears the dropdown. On
            // page 3 of 3, a delete that leaves 2 pages gives 3 >= 2, so the last item (page 2) is
            // selected. On page 2 of 3, index 2 - 1 = 1 keeps page 2.
            int inputPage = clsCommon.ToInt(cboPageCount.SelectedValue);
            LoadDefaultGridPagingSettings();
            int totalPage = cboPageCount.Items.Count;

            if (inputPage >= totalPage) { cboPageCount.SelectedIndex = cboPageCount.Items.Count - 1; }
            else { cboPageCount.SelectedIndex = inputPage - 1; }

            LoadGridView();
            DisplayGridPagingRecords();

            // When the reloaded page has no rows, a client script hides the edit and delete
            // controls.
            if (GridView1.Rows.Count == 0)
            {
                string strscript = "DisplayHideEditDelete('Hide');";
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "", strscript, true);
            }

            DisplayAJAXMessage(_DeleteSuccess);
        }
        #endregion

        #region U P D A T E   R E C O R D
        /// <summary>
        /// Validates the edited row, then writes the name, work code, privilege, bank number and
        /// password to EMPDNHU88, keyed by the _GvEmp_SerialNo cell. It then sends the same values,
        /// with the enroll number from the _GvEmp_User cell, to the terminal in the _GvEmp_Check
        /// cell through upload_user_one. Any exception redirects to msg.aspx with msgid 6.
        /// </summary>
        private void GridView1_RowUpdating(Object sender, GridViewUpdateEventArgs e)
        {
            try
            {
                // errorFree returns an empty string when the bank number is numeric and the
                // message text otherwise; on failure the row stays in edit mode.
                string _ResultStr = errorFree(e.RowIndex);
                if (_ResultStr == "") {
                    //To update records that belong to slection grid row
                    string _SerialNo = GridView1.Rows[e.RowIndex].Cells[_GvEmp_SerialNo - _GvEmp_Form].Text;
                    string _DeviceName = GridView1.Rows[e.RowIndex].Cells[_GvEmp_Check - _GvEmp_Form].Text;
                    string _EnrollNo = GridView1.Rows[e.RowIndex].Cells[_GvEmp_User - _GvEmp_Form].Text;
                    string _Name = ((TextBox)GridView1.Rows[e.RowIndex].Cells[_GvEmp_Name - _GvEmp_Form].Controls[0]).Text;
                    string _WorkCode = ((TextBox)GridView1.Rows[e.RowIndex].Cells[_GvEmp_Edit - _GvEmp_Form].Controls[0]).Text;
                    string _Password = ((TextBox)GridView1.Rows[e.RowIndex].Cells[_GvEmp_Password - _GvEmp_Form].Controls[0]).Text;

                    int _Privilege;
                    // The privilege comes from the cboPrivilege dropdown that GridView1_RowCreated
                    // adds on every request. A value that does not parse leaves _Privilege at 0.
                    int.TryParse(((DropDownList)GridView1.Rows[e.RowIndex].Cells[_GvEmp_Privilege - _GvEmp_Form].FindControl("cboPrivilege")).SelectedValue, out _Privilege);

                    int _bankNo;
                    int.TryParse(((TextBox)GridView1.Rows[e.RowIndex].Cells[_GvEmp_ResetAll - _GvEmp_Form].Controls[0]).Text, out _bankNo);
                
                    _CONN.Open();
                    MySqlCommand cmd = new MySqlCommand("UPDATE EMPDNHU88 SET EMP_DescFile=@name,EMP_FlagFile=@workcode," +
                            "EMP_Flag=@privilege,EMP_BankNoFile=@bankNo,EMP_Stat=@password WHERE EMPDNHE88 = @serialNo", _CONN);
                    cmd.Parameters.AddWithValue("@name", _Name);
                    cmd.Parameters.AddWithValue("@workcode", _WorkCode);
                    cmd.Parameters.AddWithValue("@privilege", _Privilege);
                    cmd.Parameters.AddWithValue("@bankNo", _bankNo);
                    cmd.Parameters.AddWithValue("@password", _Password);
                    cmd.Parameters.AddWithValue("@serialNo", _SerialNo);
                    cmd.ExecuteNonQuery();
                    _CONN.Close();

                    // A non-numeric enroll number or work code becomes 0 before it goes to the
                    // terminal, while the database above received the work code as typed.
                    int _EnrollNumber = 0;
                    int _workcode = 0;
                    int.TryParse(_EnrollNo, out _EnrollNumber);
                    int.TryParse(_WorkCode, out _workcode);

                    fingertec.fenlenix.upload_user_one(sqlConn, _DeviceName, _EnrollNumber, _Name, _Privilege, _Password, (long)_workcode, _bankNo, "0");
                    
                    // Leaving edit mode before LoadGridView makes the reload render every row
                    // read-only.
                    GridView1.EditIndex = -1;
                    LoadGridView();
                    DisplayAJAXMessage(_Succeed);
                }
                else { DisplayAJAXMessage(_ResultStr); }
            }
            catch (Exception) { Response.Redirect("msg.aspx?msgid=6"); }
        }
        #endregion

        #region E D I T    R E C O R D
        /// <summary>
        /// Puts row e.NewEditIndex in edit mode. The displayed privilege text and the value in the
        /// hidden _GvEmp_FromServerDB cell are read before rebinding, because the rebind turns the
        /// privilege cell into edit controls. The rebind uses the table cached in
        /// Session[EMP_ResultDataTable] when there is one, which avoids a query, and runs call()
        /// otherwise.
        /// </summary>
        private void GridView1_RowEditing(Object sender, GridViewEditEventArgs e)
        {
            try
            {
                //Events when Edit button is clicked
                //To make selected row to be in editable format
                GridView1.EditIndex = e.NewEditIndex;
                string _Previlige = GridView1.Rows[e.NewEditIndex].Cells[_GvEmp_Privilege - _GvEmp_Form].Text.Trim();
                // HtmlDecode undoes the cell's HTML encoding. A blank cell decodes to a
                // non-breaking space, which Trim removes, leaving an empty password.
                string _PasswordValue = Server.HtmlDecode(GridView1.Rows[e.NewEditIndex].Cells[_GvEmp_FromServerDB - _GvEmp_Form].Text).Replace("&nbsp;", "").Trim();

                if (Session["EMP_ResultDataTable"] != null)
                {
                    GridView1.DataSource = (DataTable)Session["EMP_ResultDataTable"];
                    GridView1.DataBind();
                    HideAndFormatGridViewColumns();
                    ShowGridViewSortImage();
                }
                else
                {
                    call();
                }

                //Below get the dropdownlist to default to current record's privilege
                DropDownList ddl = (DropDownList)GridView1.Rows[e.NewEditIndex].Cells[_GvEmp_Privilege - _GvEmp_Form].FindControl("cboPrivilege");

                // Maps the displayed description back to the dropdown value, reversing
                // SetGridPrivilegesDescription and using the values listed in
                // GridView1_RowCreated. A blank or unknown description leaves the first item, USER
                // (1), selected, so saving such a row writes privilege 1.
                if (_Previlige.Equals("USER")) { ddl.SelectedValue = "1"; }
                else if (_Previlige.Equals("ENROLEMENT")) { ddl.SelectedValue = "2"; }
                else if (_Previlige.Equals("MANAGER")) { ddl.SelectedValue = "14"; }
                else if (_Previlige.Equals("ADMIN")) { ddl.SelectedValue = "15"; }

                // A TextBox in password mode does not render its Text, so the current value is
                // written into the value attribute to show it in the edit box.
                TextBox txt = GridView1.Rows[e.NewEditIndex].Cells[_GvEmp_Password - _GvEmp_Form].Controls[0] as TextBox;
                if (null != txt) { txt.Attributes.Add("value", _PasswordValue); }
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region ROW CREATED
        /// <summary>
        /// Runs for each row whenever rows are created, on postbacks too, so the cboPrivilege
        /// dropdown exists in time to receive the posted selection that GridView1_RowUpdating
        /// reads. The test matches only rows whose state is exactly Edit or Alternate plus Edit.
        /// </summary>
        protected void GridView1_RowCreated(object sender, GridViewRowEventArgs e)
        {
            //Replace the privilege text box with a dropdownlist while editing
            if (e.Row.RowState == DataControlRowState.Edit || e.Row.RowState == (DataControlRowState.Alternate | DataControlRowState.Edit))
            {
                DropDownList ddl = new DropDownList();
                ddl.ID = "cboPrivilege";
                ddl.Height = 21;
                ddl.Items.Add(new ListItem("USER", "1"));
                ddl.Items.Add(new ListItem("ENROLEMENT", "2"));
                ddl.Items.Add(new ListItem("MANAGER", "14"));
                // The values 1, 2, 14 and 15 must stay in step with SetGridPrivilegesDescription
                // and with the text-to-value mapping in GridView1_RowEditing.
                ddl.Items.Add(new ListItem("ADMIN", "15"));
                // A postback rebuilds the rows before Page_Load sets _GvEmp_Form; an edit row always
                // has the edit column.
                e.Row.Cells[_GvEmp_Privilege].Controls.Add(ddl);

                // The dropdown is added after the bound TextBox, so the TextBox stays at
                // Controls[0], where GridView1_RowDataBound casts it; it is only hidden, not
                // removed.
                TextBox txt = e.Row.Cells[_GvEmp_Privilege].Controls[0] as TextBox;
                if (txt != null) { txt.Visible = false; }
            }
        }
        #endregion
      
        #region ROW DATABOUND
        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            foreach (Control control in e.Row.Cells[0].Controls)
            {
                LinkButton deleteBtn = control as LinkButton;
                LinkButton editBtn = control as LinkButton;
                LinkButton updateBtn = control as LinkButton;
                LinkButton cancelBtn = control as LinkButton;
                if (deleteBtn != null && deleteBtn.Text == "Delete")
                {
                    // The delete link asks for confirmation in the browser; when the user
                    // declines, confirm returns false and the postback does not happen.
                    deleteBtn.OnClientClick = "return confirm('" + _ConfirmDelete + "');";
                    deleteBtn.Text = _Delete;
                }
                if (editBtn != null && editBtn.Text == "Edit")
                { editBtn.Text = _Edit; }
                if (updateBtn != null && updateBtn.Text == "Update")
                { updateBtn.Text = _Update; }
                if (cancelBtn != null && cancelBtn.Text == "Cancel")
                { cancelBtn.Text = _Cancel; }
            } 

            // Matches any state that includes the Edit flag, unlike the exact comparisons in
            // GridView1_RowCreated.
            if ((e.Row.RowState & DataControlRowState.Edit) > 0)
            {
                // Mono's BoundField empties the privilege cell while it binds the row: fill it again.
                if (e.Row.FindControl("cboPrivilege") == null)
                {
                    // A fresh TextBox first restores Controls[0] for the casts below;
                    // GridView1_RowCreated then adds the dropdown after it and hides that TextBox.
                    e.Row.Cells[_GvEmp_Privilege - _GvEmp_Form].Controls.Add(new TextBox());
                    GridView1_RowCreated(sender, e);
                }
                // Each cast expects the cell's first control to be its TextBox; the cells styled
                // here are the editable name, work code, privilege, bank number and password
                // columns.
                TextBox txt_EMP_Name = (TextBox)e.Row.Cells[_GvEmp_Name - _GvEmp_Form].Controls[0];
                txt_EMP_Name.CssClass = "mytextbox_batchiso";
                txt_EMP_Name.Width = 100;
                TextBox txt_EMP_Edit = (TextBox)e.Row.Cells[_GvEmp_Edit - _GvEmp_Form].Controls[0];
                txt_EMP_Edit.CssClass = "mytextbox_batchempcode"; 
                txt_EMP_Edit.Width = 80; 
                TextBox txt_GvEmp_Privilege = (TextBox)e.Row.Cells[_GvEmp_Privilege - _GvEmp_Form].Controls[0];
                txt_GvEmp_Privilege.CssClass = "mytextbox_gvempbankno";
                txt_GvEmp_Privilege.Width = 25;
                TextBox txt_GvEmp_ResetAll = (TextBox)e.Row.Cells[_GvEmp_ResetAll - _GvEmp_Form].Controls[0];
                txt_GvEmp_ResetAll.CssClass = "mytextbox_gvempchk";
                txt_GvEmp_ResetAll.Width = 25;
                TextBox txt_GvEmp_Password = (TextBox)e.Row.Cells[_GvEmp_Password - _GvEmp_Form].Controls[0];
                // Password mode keeps the value out of the rendered text; the value attribute set
                // in GridView1_RowEditing is what shows it.
                txt_GvEmp_Password.TextMode = TextBoxMode.Password;
                txt_GvEmp_Password.CssClass = "mytextbox_batchisorej";
                txt_GvEmp_Password.Width = 80;
            }
            else if (e.Row.RowIndex >= 0)
            {
                e.Row.Cells[_GvEmp_Privilege - _GvEmp_Form].Text = SetGridPrivilegesDescription(e.Row.Cells[_GvEmp_Privilege - _GvEmp_Form].Text);
                // Shows one asterisk per character of the value in the hidden _GvEmp_FromServerDB
                // cell, so 1234 gives ****. A blank cell decodes to a non-breaking space that Trim
                // removes, which gives no asterisks.
                e.Row.Cells[_GvEmp_Password - _GvEmp_Form].Text = new string('*', Server.HtmlDecode(e.Row.Cells[_GvEmp_FromServerDB - _GvEmp_Form].Text).Replace("&nbsp;", "").Trim().Length);
            }
        }
        #endregion

        #region S O R T I N G
        /// <summary>
        /// Only sort expressions that belong to a grid column are accepted and stored. The
        /// direction toggles from the ViewState value, which starts as Ascending, so the first
        /// click on any column sorts descending and the next ascending. The session keeps the
        /// direction string that LoadGridView reuses on later requests.
        /// </summary>
        protected void GridView1_Sorting(object sender, GridViewSortEventArgs e)
        {
            //To sort and display GridView
            string sortExpression = e.SortExpression;
            if (!IsGridSortExpression(sortExpression)) { return; }
            Session["EMP_SortExpression"] = sortExpression;

            if (GridViewSortDirection == SortDirection.Ascending)
            {
                GridViewSortDirection = SortDirection.Descending;
                Session["EMP_SortDirection"] = strSortDescending;
                SortGridView(sortExpression, strSortDescending);
            }
            else
            {
                GridViewSortDirection = SortDirection.Ascending;
                Session["EMP_SortDirection"] = strSortAscending;
                SortGridView(sortExpression, strSortAscending);
            }
        }

        /// <summary>
        /// ViewState keeps this toggle across postbacks of the page, while
        /// Session[EMP_SortDirection] holds the matching query text. GridView1_Sorting changes both
        /// together, and ShowGridViewSortImage reads this one to pick the arrow.
        /// </summary>
        public SortDirection GridViewSortDirection
        {
            get
            {
                if (ViewState["sortDirection"] == null)
                { ViewState["sortDirection"] = SortDirection.Ascending; }
                return (SortDirection)ViewState["sortDirection"];
            }
            set { ViewState["sortDirection"] = value; }
        }

        private void SortGridView(string sortExpression, string direction)
        {
            call(sortExpression, direction);
        }

        /// <summary>
        /// Returns true only when sort equals the SortExpression of a column in GridView1, and
        /// rejects null or empty. Because call(sort, dir) puts the expression straight into ORDER
        /// BY, the column expressions are the only values that can reach it from here.
        /// </summary>
        private bool IsGridSortExpression(string sort)
        {
            if (string.IsNullOrEmpty(sort)) { return false; }
            foreach (DataControlField field in GridView1.Columns)
            {
                if (sort == field.SortExpression) { return true; }
            }
            return false;
        }
        #endregion

        #region L O C A T I O N  Display text purpose
        /// <summary>
        /// Fills every caption, tooltip and message field from the resource manager for the given
        /// culture. Page_Load calls it before building or binding the grid, because header texts,
        /// command link texts and messages are copied from these fields.
        /// </summary>
        public void LoadData(CultureInfo ci, ResourceManager rm)
        {
            EMP_ID.Text = rm.GetString("_EVT_ID", ci);
            EMP_SerialNo.Text = rm.GetString("_EVT_SerialNo", ci);
            EMP_BtnSearch.Text = rm.GetString("_EVT_Search", ci);
            _GvEmp_BraEmp_TemEmp_User = rm.GetString("_EMW_EmpID", ci);
            _GvEmp_BraEmp_TemEmp_FromServerDB = rm.GetString("_EMW_FromServerDB", ci);
            _GvEmp_BraEmp_TemEmp_Finger = rm.GetString("_EMW_Finger", ci);
            _GvEmp_BraEmp_TemEmp_Name = rm.GetString("_EMW_EmpName", ci);
            _GvEmp_BraEmp_TemEmp_SerialNo = rm.GetString("_EMW_SerialNo", ci);
            _GvEmp_BraEmp_TemEmp_Privilege = rm.GetString("_EMW_Previlege", ci);
            _GvEmp_BraEmp_TemEmp_Password = rm.GetString("_EMW_Password", ci);
            _GvEmp_BraEmp_TemEmp_Count = rm.GetString("_EMW_Count", ci);
            _GvEmp_BraEmp_TemEmp_Pin = rm.GetString("_EMW_Pin", ci);
            cmdTransferData.Text = rm.GetString("_EMW_TransferData", ci);

            EMP_Name.Text = rm.GetString("_EVT_EMPName", ci);
            _ConfirmDelete = rm.GetString("_EVT_CfmDel", ci);
            _Update = rm.GetString("_EVT_Update", ci);
            _Cancel = rm.GetString("_EVT_Cancel", ci);
            _Delete = rm.GetString("_EVT_Delete", ci);
            _Edit = rm.GetString("_EVT_Edit", ci);
            _DeleteSuccess = rm.GetString("_EVT_DeleteSuccess", ci);
            Label5.Text = rm.GetString("_EM_NoRecordFound", ci);
            _EmployeeIdCannotBlank = rm.GetString("_EVT_IdReq", ci);
            _NoSelectedEmployeeToTransfer = rm.GetString("_EVT_NoSelectedEmpToTransfer", ci);
            _TransferDone = rm.GetString("_EMW_TransferDone", ci);
            _NoDeviceSelected = rm.GetString("_EMW_NoRecordSelected", ci);
            cmdUploadTemplate.Text = rm.GetString("_EVT_UpDownTem", ci);
            cmdUploadUser.Text = rm.GetString("_EVT_UpListEmp", ci);
            File.Text = rm.GetString("_EVM_ExportFile", ci) + "!!!";
            Export.Text = rm.GetString("_EVM_Export", ci);

            cmdConfirmExport.Text = rm.GetString("_EVM_ConfirmExport", ci);
            cmdConfirmCancel.Text = rm.GetString("_EVM_ConfirmCancel", ci);

            cmdOk.Text = rm.GetString("_EVM_Ok", ci);
            cmdCancel.Text = rm.GetString("_EVM_Cancel", ci);

            lblSelectDevice.Text = rm.GetString("_EMW_SelctDeviceToTransfer", ci) + ":";

            _Succeed = rm.GetString("_PMW_Succeed", ci);
            lblTitle.Text = rm.GetString("_EMW_EmployeeTitle", ci);

            _SortExpressionAsc = rm.GetString("_PMGV_SortExpressionClickAsc", ci);
            _SortExpressionDesc = rm.GetString("_PMGV_SortExpressionClickDesc", ci);

            _AccessDate = rm.GetString("_EVT_AccessDate", ci);
            _FingerCount = rm.GetString("_EVT_FanCou", ci);
            _NoNextPage = rm.GetString("_PM_NoNextPage", ci);
            _NoPreviousPage = rm.GetString("_PM_NoPreviousPage", ci);

            _PageNo = rm.GetString("_PM_PageNoLabel", ci);
            _TotalNo = rm.GetString("_PM_TotalNoLabel", ci);
            lblCurrentPage.Text = _PageNo + ": ";

            cmdFirst.ToolTip = rm.GetString("_PM_GoToFirstPageButton", ci);
            cmdLast.ToolTip = rm.GetString("_PM_GoToLastPageButton", ci);
            cmdNext.ToolTip = rm.GetString("_PM_GoToNextPageButton", ci);
            cmdPrevious.ToolTip = rm.GetString("_PM_GoToPreviousPageButton", ci);
            _NoRecordSelectedToDel = rm.GetString("_PMGV_NoRecordFoundToDelete", ci);
            _NoRecordSelectedToEdit = rm.GetString("_PMW_NoRecordSelected", ci);
            cmdEdit.ToolTip = rm.GetString("_PMGV_EditCommandName", ci);
            cmdDelete.ToolTip = rm.GetString("_PMGV_DeleteCommandName", ci);
            cmdDelete_ConfirmButtonExtender.ConfirmText = rm.GetString("_PMGV_DeleteCommandConfirmMessage", ci);
            _NotNumeric = rm.GetString("_PMW_NotNumeric", ci);
        }
        #endregion

        #region E X P O R T
        //Export data to text or csv file based on selection
        protected void Export_Click(object sender, EventArgs e)
        {
            // Only reveals the file-type dropdown with its confirm and cancel buttons; the export
            // itself runs in cmdConfirmExport_Click.
            ShowExportDisplay(1);
        }

        /// <summary>
        /// Streams the filtered employees as a download: headers first, then batches of 1,000 rows,
        /// and finally the response end. With 2,500 matches the offsets are 0, 1000 and 2000; the
        /// fetch at 3000 returns no rows and ends the loop.
        /// </summary>
        protected void cmdConfirmExport_Click(object sender, EventArgs e)
        {
            //Confirm to export
            try
            {
                int _startIndex = 0;
                // Value 0 gives tab-separated text, 1 gives CSV with a final newline, and 2 gives
                // CSV with a separator after every field. Any other value sets no headers and
                // writes no rows.
                string filetype = DropDownList1.SelectedItem.Value;

                string empId = MySqlHelper.EscapeString(TextBox1.Text ?? "");
                string empName = MySqlHelper.EscapeString(TextBox3.Text ?? "");
                string depId = MySqlHelper.EscapeString(TextBox2.Text ?? "");

                BuildResponseFile(filetype, true);

                while (true) {
                    string sql = "SELECT EMPDNHE88 as EMP_User, reader_label as EMP_Name, pin2 as EMP_SerialNo, EMP_InDate,EMP_NotifyTime,EMP_InTime,EMP_EndTime ";
                    sql += "FROM EMPDNHU88 ";
                    sql += "INNER JOIN EMPDNHU23 ON EMPDNHU88.EMP_DepID = EMPDNHU23.EMP_DepID ";
                    sql += "WHERE (EMPDNHU88.EMP_LocID like '%" + empId + "%' or EMPDNHU88.EMP_LocID like '%" + empId + "%' or EMPDNHU88.EMP_LocID like '%" + empId + "%') and (";
                    sql += "EMPDNHU88.EMP_DescFile like '%" + empName + "%' or EMPDNHU88.EMP_DescFile like '%" + empName + "%' or EMPDNHU88.EMP_DescFile like '%" + empName + "%')";
                    if (TextBox2.Text != "") { sql += " AND EMPDNHU23.EMP_DepID = '" + depId + "'"; }
                    // MySQL's LIMIT offset, count form. _startIndex also tells ExportToFile to
                    // write the header row only for the first batch.
                    sql += " LIMIT " + _startIndex + ", 1000";

                    using (DataTable dtData = clsCommon.SQLDataTable(sql, _CONN)) {
                        if (dtData.Rows.Count > 0) {
                            ExportToFile(filetype, dtData, _startIndex);
                            _startIndex = _startIndex + 1000;
                        }
                        else { break; }
                    }
                }

                // Reached after the last, empty batch. Passing false ends the response so that no
                // page markup follows the file.
                BuildResponseFile(filetype, false);
            }
            catch
            {
                BuildResponseFile("", false);
                Response.Redirect("msg.aspx?msgid=8");
            }

            ShowExportDisplay(1);
        }

        /// <summary>
        /// With isStart true, clears anything already buffered and sets the download name and
        /// content type; the name is employeelist- plus the current time formatted with the
        /// Session[DF] pattern. With isStart false, closes the file: type 1 gets one extra newline,
        /// then Response.End stops the page so nothing else is written.
        /// </summary>
        protected void BuildResponseFile(string filetype, bool isStart)
        {
            if (isStart) {
                switch (filetype) {
                    case "1":
                        //CSV File with header
                        Response.Clear();
                        Response.AddHeader("Content-Disposition", "attachment; filename=employeelist-" + System.DateTime.Now.ToString(Session["DF"].ToString()) + ".csv");
                        Response.ContentType = "application/ms-excel";
                        break;

                    case "0":
                        //txt File
                        Response.Clear();
                        Response.AddHeader("Content-Disposition", "attachment; filename=employeelist-" + System.DateTime.Now.ToString(Session["DF"].ToString()) + ".txt");
                        Response.ContentType = "application/vnd.text";
                        break;

                    case "2":
                        //CSV File
                        Response.Clear();
                        Response.AddHeader("Content-Disposition", "attachment; filename=employeelist-" + System.DateTime.Now.ToString(Session["DF"].ToString()) + ".csv");
                        Response.ContentType = "text/csv";
                        break;

                    default:
                        break;
                }
            }
            else {
                if (filetype == "1") { Response.Write("\n"); }
                Response.End();
            }
        }

        /// <summary>
        /// Writes one batch in the chosen format; iCountRecord is the batch's starting offset, and
        /// the header row is written only when it is 0. Both CSV forms read exactly the seven
        /// columns selected in cmdConfirmExport_Click (indexes 0 to 6), in the same order as the
        /// header names, so that SELECT, these loops and the headers must change together.
        /// </summary>
        protected void ExportToFile(string filetype, System.Data.DataTable dtData, int iCountRecord)
        {
            switch (filetype)
            {
                case "0":
                    //Export to txt File
                    int iColCount = dtData.Columns.Count;

                    // The text header is EMP_ID followed by each column name wrapped in tabs:
                    // columns A and B give EMP_ID, tab, tab, A, tab, tab, B, tab. Data rows start
                    // with a single tab where the header has EMP_ID, so each value lines up under
                    // its name.
                    if (iCountRecord == 0) {
                        Response.Write("EMP_ID\t");
                        for (int i = 0; i < iColCount; i++)
                        {
                            Response.Write("\t");
                            Response.Write(dtData.Columns[i].ColumnName ?? ""); 
                            Response.Write("\t");
                        }
                        Response.Write("\n");
                    }

                    foreach (DataRow dr in dtData.Rows) {
                        Response.Write("\t");
                        for (int i = 0; i < dtData.Columns.Count; i++) 
                        {
                            Response.Write("\t");
                            Response.Write(dr[i]);
                            Response.Write("\t");
                        }
                        Response.Write("\n");
                    }
                    break;

                case "2":
                    //Export to CSV file, every field closed by a separator
                    StringBuilder strLines = new StringBuilder();
                    strLines.Clear();

                    if (iCountRecord == 0) {
                        strLines.Append("Employee ID, ");
                        strLines.Append("Employee Name, ");
                        strLines.Append("Serial No, ");
                        strLines.Append("Access-InDate, ");
                        strLines.Append("Access-Notify Time, ");
                        strLines.Append("Access-InTime, ");
                        strLines.Append("Access-OutTime");
                        strLines.Append("\n");
                    }

                    for (int i = 0; i < dtData.Rows.Count; i++)
                    {
                        // Every value, the seventh included, gets a trailing comma and space, so
                        // each data row has one more separator than the header. The batch is then
                        // flushed so the client receives it before the next fetch.
                        for (int j = 0; j <= 6; j++)
                        {
                            strLines.Append(dtData.Rows[i][j].ToString() + ", ");
                        }
                        strLines.Append("\n");
                    }
                    Response.Write(strLines.ToString());
                    Response.Flush();
                    break;

                case "1":
                    //Export to CSV file
                    StringBuilder strContents = new StringBuilder();
                    strContents.Clear();

                    if (iCountRecord == 0) {
                        strContents.Append("Employee ID, ");
                        strContents.Append("Employee Name, ");
                        strContents.Append("Serial No, ");
                        strContents.Append("Access-InDate, ");
                        strContents.Append("Access-Notify Time, ");
                        strContents.Append("Access-InTime, ");
                        strContents.Append("Access-OutTime");
                        strContents.Append("\n");
                    }

                    for (int i = 0; i < dtData.Rows.Count; i++)
                    {
                        for (int j = 0; j <= 6; j++)
                        {
                            // Only the seventh value (j == 6) is written without a separator,
                            // which matches the seven header names; unlike type 2, this batch is
                            // not flushed.
                            if (j == 6)
                            {
                                strContents.Append(dtData.Rows[i][j].ToString());
                            }
                            else
                            {
                                strContents.Append(dtData.Rows[i][j].ToString() + ", ");
                            }
                        }
                        strContents.Append("\n");
                    }
                    Response.Write(strContents.ToString());
                    break;

                default :
                    break;
            }
        }

        protected void cmdConfirmCancel_Click(object sender, EventArgs e)
        {
            //Cancel to export
            ShowExportDisplay(0);
        }

        //To display or hide the gridview export related controls
        protected void ShowExportDisplay(int i)
        {
            // 0 hides the file-type controls and shows Export again; any other value shows them
            // and hides Export.
            if (i == 0) {
                cmdConfirmCancel.Visible = false; cmdConfirmExport.Visible = false;
                File.Visible = false; DropDownList1.Visible = false;
                Export.Visible = true;
            }
            else {
                cmdConfirmCancel.Visible = true; cmdConfirmExport.Visible = true;
                File.Visible = true; DropDownList1.Visible = true;
                Export.Visible = false;
            }
        }
        #endregion

        #region U P L O A D
        /// <summary>
        /// Both upload buttons only navigate to their own pages; Response.Redirect ends this
        /// request.
        /// </summary>
        protected void cmdUploadUser_Click(object sender, EventArgs e)
        {
            Response.Redirect("empUploadFmTerminal.aspx");
        }

        protected void cmdUploadTemplate_Click(object sender, EventArgs e)
        {
            Response.Redirect("empUploadFpTemplate.aspx");
        }
        #endregion

        #region T R A N S F E R   D A T A
        /// <summary>
        /// Opens the device dialog only if at least one row is checked; the loop stops at the first
        /// checked row because the count is only compared with 1. Each checkbox is found by its
        /// chkCheck ID within the row's action cell.
        /// </summary>
        protected void cmdTransferData_Click(object sender, EventArgs e)
        {
            int selectedCount = 0;
            for (int x = 0; x <= GridView1.Rows.Count - 1; x++) {
                CheckBox chkcmd = (CheckBox)GridView1.Rows[x].Cells[_GvEmp_Action - _GvEmp_Form].FindControl("chkCheck");
                if (chkcmd.Checked) { selectedCount = selectedCount + 1; break; }
            }
            if (selectedCount >= 1) { Loadlist_ListBox1(); cmdTransferData_ModalPopupExtender.Show(); }
            else { DisplayAJAXMessage(_NoSelectedEmployeeToTransfer); }
        }

        /// <summary>
        /// Lists every hr_employee row with emp_isdevice = 1 as a target device, online devices
        /// first and highlighted, then offline ones. Each item's value is pin2, which cmdOk_Click
        /// uses as the target serial, and its text is pin2, emp_desc and the status in brackets.
        /// The status comes from clsFuncs.CheckTerminalOnOfflineStatus on emp_ip, once per device.
        /// </summary>
        protected void Loadlist_ListBox1()
        {
            ListItem li = new ListItem();

            DataTable online = new DataTable();
            DataTable offline = new DataTable();

            ListBox1.Items.Clear();

            // The two tables only sort the devices into the two groups so that online ones are
            // added to the list first.
            online.Columns.Clear();
            offline.Columns.Clear();

            online.Columns.Add("SerialNo");
            online.Columns.Add("Name");
            offline.Columns.Add("SerialNo");
            offline.Columns.Add("Name");

            _CONN.Open();
            MySqlDataAdapter adp = new MySqlDataAdapter("SELECT pin2,emp_desc,emp_ip FROM hr_employee WHERE emp_isdevice = 1", _CONN);
            DataTable sdt = new DataTable();
            adp.Fill(sdt);

            if (sdt.Rows.Count > 0) {
                for (int i = 0; i <= sdt.Rows.Count - 1; i++) {
                    if (clsFuncs.CheckTerminalOnOfflineStatus(sdt.Rows[i][2].ToString())) {
                        string[] str = new string[2] { sdt.Rows[i][0].ToString(), sdt.Rows[i][1].ToString() + " ( ONLINE )" };
                        online.Rows.Add(str);
                    }
                    else {
                        string[] str = new string[2] { sdt.Rows[i][0].ToString(), sdt.Rows[i][1].ToString() + " ( OFFLINE )" };
                        offline.Rows.Add(str);
                    }
                }

                for (int i = 0; i <= online.Rows.Count - 1; i++) {
                    li = new ListItem();
                    li.Value = online.Rows[i][0].ToString();
                    li.Text = online.Rows[i][0].ToString() + " " + online.Rows[i][1].ToString();
                    li.Attributes.Add("style", "background-color:#ACE0A8;color:red;font-weight:bold");
                    ListBox1.Items.Add(li);
                }

                for (int i = 0; i <= offline.Rows.Count - 1; i++) {
                    li = new ListItem();
                    li.Value = offline.Rows[i][0].ToString();
                    li.Text = offline.Rows[i][0].ToString() + " " + offline.Rows[i][1].ToString();
                    li.Attributes.Add("style", "background-color:#94B1D9");
                    ListBox1.Items.Add(li);
                }
            }
            _CONN.Close();
        }

        /// <summary>
        /// Copies each checked employee to each selected device: with 2 devices selected and 3 rows
        /// checked, TransDataToDevice runs 6 times, device by device. With no selection it alerts
        /// and calls Show again, because a postback otherwise leaves the modal dialog closed.
        /// </summary>
        protected void cmdOk_Click(object sender, EventArgs e)
        {
            string _FromUserID = "";
            string _From = "";
            string _To = "";

            if (ListBox1.SelectedValue == "" || ListBox1.SelectedValue == string.Empty) {
                msgBox1.alert(_NoDeviceSelected);
                cmdTransferData_ModalPopupExtender.Show();
            }
            else {
                int selectCount = ListBox1.GetSelectedIndices().Length;
                int[] index = new int[selectCount];
                index = ListBox1.GetSelectedIndices();

                for (int j = 0; j <= selectCount - 1; j++) {
                    _To = ListBox1.Items[index[j]].Value;
                    for (int i = 0; i <= GridView1.Rows.Count - 1; i++) {
                        CheckBox _chk = (CheckBox)GridView1.Rows[i].Cells[_GvEmp_Action - _GvEmp_Form].FindControl("chkCheck");
                        if (_chk.Checked) {
                            // The source user id comes from the _GvEmp_User cell and the source
                            // device from the _GvEmp_Check cell of the checked row.
                            _FromUserID = GridView1.Rows[i].Cells[_GvEmp_User - _GvEmp_Form].Text.Trim();
                            _From = GridView1.Rows[i].Cells[_GvEmp_Check - _GvEmp_Form].Text.Trim();
                            TransDataToDevice(_FromUserID, _From, _To);
                        }
                    }
                }
            }  
        }

        //To transfer employee to different machine, 
        //at this stage user and fingerprint will be download from selected device first then to the target device
        protected void TransDataToDevice(string transferUserId, string fromSerialNo, string toSerialNo)
        {
            // Looks up the user on the source device by pin2 and EMP_EmplntFile and sends each
            // matching record to the target through upload_user_one. Only when that call returns
            // true are fingerprint templates copied. They come from hr_emp_alg (fingerno, keyed by
            // tag_id) when clsFuncs.IsAlgvr10Terminal says so for the source, and from hr_emp_fp
            // (backup_number, keyed by emp_id) otherwise. _CONN stays open throughout, while the
            // terminal calls get sqlConn.
            _CONN.Open();

            MySqlDataAdapter userAdp = new MySqlDataAdapter("SELECT EMP_DescFile,EMP_Flag,EMP_StatFile,EMP_FlagFile,EMP_BankNoFile FROM empdnhu88 WHERE pin2 = @fromSerialNo AND EMP_EmplntFile = @userId", _CONN);
            userAdp.SelectCommand.Parameters.AddWithValue("@fromSerialNo", fromSerialNo);
            userAdp.SelectCommand.Parameters.AddWithValue("@userId", transferUserId);
            DataTable userDt = new DataTable();
            userAdp.Fill(userDt);

            if (userDt.Rows.Count > 0) {
                for (int i = 0; i <= userDt.Rows.Count - 1; i++) {
                    int tagId = 0; 

                    int bankNo; 
                    int privilege; 
                    int workcode;

                    // The tag id comes from the user id passed in, not from the record, and a
                    // non-numeric id becomes 0. A privilege, work code or bank number that does
                    // not parse also becomes 0.
                    int.TryParse(transferUserId, out tagId);
                    int.TryParse(userDt.Rows[i][1].ToString().Trim(), out privilege);
                    int.TryParse(userDt.Rows[i][3].ToString().Trim(), out workcode);
                    int.TryParse(userDt.Rows[i][4].ToString().Trim(), out bankNo);

                    string name = userDt.Rows[i][0].ToString().Trim();
                    string password = userDt.Rows[i][2].ToString().Trim();
                    // Same argument order as the call in GridView1_RowUpdating: device serial, tag
                    // id, name, privilege, password, work code as long, bank number, then 0.
                    if (fingertec.fenlenix.upload_user_one(sqlConn, toSerialNo, tagId, name, privilege, password, (long)workcode, bankNo, "0"))
                    {
                        string sql = string.Empty;
                        if (clsFuncs.IsAlgvr10Terminal(fromSerialNo, _CONN))
                        {
                            sql = "SELECT template,fingerno,flag_valid FROM hr_emp_alg WHERE emp_isdevice=1 AND pin2=@fromSerialNo AND tag_id=@tagId";
                        }
                        else {
                            sql = "SELECT template,backup_number,flag_valid FROM hr_emp_fp WHERE emp_isdevice=1 AND pin2=@fromSerialNo AND emp_id=@tagId";
                        }

                        MySqlDataAdapter fpAdp = new MySqlDataAdapter(sql, _CONN);
                        fpAdp.SelectCommand.Parameters.AddWithValue("@fromSerialNo", fromSerialNo);
                        fpAdp.SelectCommand.Parameters.AddWithValue("@tagId", tagId);
                        DataTable fpDt = new DataTable();
                        fpAdp.Fill(fpDt);
                     
                        if (fpDt.Rows.Count > 0)
                        {
                            for (int j = 0; j <= fpDt.Rows.Count - 1; j++) {
                                int backup_numer = 0; 
                                int flag_valid = 0;

                                // Column 1 holds the finger number or the backup number, depending
                                // on the table chosen above; a value that does not parse is sent
                                // as 0.
                                int.TryParse(fpDt.Rows[j][1].ToString().Trim(), out backup_numer);
                                int.TryParse(fpDt.Rows[j][2].ToString().Trim(), out flag_valid);
                                string template = fpDt.Rows[j][0].ToString().Trim();
                                fingertec.fenlenix.upload_fptemplate_one(sqlConn, toSerialNo, tagId, template, backup_numer, flag_valid);
                            }
                        }
                    }
                }
            }
            // The done message is registered whether or not any record or template was found or
            // uploaded.
            DisplayAJAXMessage(_TransferDone);

            _CONN.Close();
        }
        #endregion

        #region M U L T I   C H E C K   B O X   F O R   G R I D   V I E W
        /// <summary>
        /// Keeps the header select-all box in step with the rows: it is checked only when no row is
        /// unchecked. A row in edit mode is first taken out of edit mode, which rebinds the grid.
        /// The sort arrow is added again because the header image is a dynamic control that is not
        /// recreated on postback.
        /// </summary>
        protected void chkCheck_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox chk;
            int count = 0;

            for (int x = 0; x <= GridView1.Rows.Count - 1; x++) {
                if (GridView1.Rows[x].RowState == DataControlRowState.Edit || GridView1.Rows[x].RowState == (DataControlRowState.Alternate | DataControlRowState.Edit)) {
                    GridView1_RowCancelingEdit(null, null);
                }
                CheckBox chkcmd = (CheckBox)GridView1.Rows[x].Cells[_GvEmp_Action - _GvEmp_Form].FindControl("chkCheck");
                if (!chkcmd.Checked) { count = count + 1; }
            }

            chk = (CheckBox)GridView1.HeaderRow.Cells[_GvEmp_Action - _GvEmp_Form].FindControl("chkSelectAll");
            if (count >= 1) { chk.Checked = false; }
            else { chk.Checked = true; }

            ShowGridViewSortImage();
        }

        /// <summary>
        /// Checks or clears every row to match the header box. When selecting all, a row in edit
        /// mode first leaves edit mode; when clearing, rows are left as they are.
        /// </summary>
        protected void chkSelectAll_CheckedChanged(object sender, EventArgs e)
         {
            CheckBox chk_header = (CheckBox)GridView1.HeaderRow.Cells[_GvEmp_Action - _GvEmp_Form].FindControl("chkSelectAll");

            if (chk_header.Checked) {
                for (int i = 0; i <= GridView1.Rows.Count - 1; i++) {
                    if (GridView1.Rows[i].RowState == DataControlRowState.Edit || GridView1.Rows[i].RowState == (DataControlRowState.Alternate | DataControlRowState.Edit)) {
                        GridView1_RowCancelingEdit(null, null);
                    }

                    CheckBox chk = (CheckBox)GridView1.Rows[i].Cells[_GvEmp_Action - _GvEmp_Form].FindControl("chkCheck");
                    chk.Checked = true;
                }
            }
            else {
                for (int i = 0; i <= GridView1.Rows.Count - 1; i++) {
                    CheckBox chk = (CheckBox)GridView1.Rows[i].Cells[_GvEmp_Action - _GvEmp_Form].FindControl("chkCheck");
                    chk.Checked = false;
                }
            }
            ShowGridViewSortImage();
        }
        #endregion

        //load the update panel 1 and 2
        protected void DisplayAJAXMessage(string str)
        {
            // Registers a call to the client function DisplayAJAXMessage with str inside single
            // quotes. Going through ScriptManager lets it run after a partial update as well as
            // after a full postback.
            Page page = HttpContext.Current.Handler as Page;
            ScriptManager.RegisterStartupScript(page, page.GetType(), "Sys", "DisplayAJAXMessage('" + str + "');", true);
        }

        #region G R I D   V I E W
        //load all the  data into gridview based on the user input
        protected void LoadGridView()
        {
            // Runs the sorted query when both session sort values are set, and the unsorted one
            // when both are null. GridView1_Sorting sets them together and Page_Load clears them
            // together, so one of the two branches applies.
            if (Session["EMP_SortExpression"] != null && Session["EMP_SortDirection"] != null)
            {
                string _SortExpressionStr = (string)Session["EMP_SortExpression"];
                string _SortDirectionStr = (string)Session["EMP_SortDirection"];

                call(_SortExpressionStr, _SortDirectionStr);
            }

            if (Session["EMP_SortExpression"] == null && Session["EMP_SortDirection"] == null) { call(); }
        }

        //Load Unsorted GridView Data
        protected void call()
        {
            // Loads the selected page without a chosen sort (ordered by EMP_User), caches the
            // table in Session[EMP_ResultDataTable] for GridView1_RowEditing, and binds it. With
            // no rows the grid is hidden and Label5, the no-record text, is shown instead; the
            // pager is shown or hidden to match. Any exception redirects to msg.aspx with msgid 6.
            try
            {
                _CONN.Open();

                string empId = MySqlHelper.EscapeString(TextBox1.Text ?? "");
                string empName = MySqlHelper.EscapeString(TextBox3.Text ?? "");
                string depId = MySqlHelper.EscapeString(TextBox2.Text ?? "");

                string str = "SELECT EMPDNHE88 as EMP_User, reader_label as EMP_Name, pin2 as EMP_SerialNo,EMP_StatFile,EMP_FlagFile,EMP_Flag,EMP_EmplntFile,EMP_InDate,EMP_NotifyTime";
                str += ",EMP_InTime,EMP_EndTime,EMP_BankNoFile as EMP_ResetAll,(select count(fingerno) from HR_EMP_ALG where tag_id = HR_EMP_ALG.tag_id and pin2=HR_EMP_ALG.pin2) as EMP_Count ";
                str += "FROM EMPDNHU88 ";
                str += "INNER JOIN EMPDNHU23 ON EMPDNHU88.EMP_DepID = EMPDNHU23.EMP_DepID ";
                str += "WHERE (EMPDNHU88.EMP_LocID like '%" + empId + "%' or EMPDNHU88.EMP_LocID like '%" + empId + "%' or EMPDNHU88.EMP_LocID like '%" + empId + "%') and (";
                str += "EMPDNHU88.EMP_DescFile like '%" + empName + "%' or EMPDNHU88.EMP_DescFile like '%" + empName + "%' or EMPDNHU88.EMP_DescFile like '%" + empName + "%')";
                if (TextBox2.Text != "") { str += " and EMPDNHU23.EMP_DepID = '" + depId + "'"; }
                // Page p with page size s skips (p - 1) * s rows, so page 3 with size 20 gives
                // LIMIT 40,20. cboPageCount must already hold a selected page, which
                // LoadDefaultGridPagingSettings provides.
                str += " ORDER BY EMP_User LIMIT " + ((clsCommon.ToInt(cboPageCount.SelectedValue) - 1) * clsCommon.ToInt(Session["PageSize"].ToString())) + "," + Session["PageSize"].ToString();

                MySqlDataAdapter adp = new MySqlDataAdapter(str, _CONN);
                DataSet ds = new DataSet();
                adp.Fill(ds, "empList");
                DataTable dt = ds.Tables["empList"];

                //create fields if no primary key fields in database
                if (!IsPostBack) {
                    // The bound columns are created only on the first request, so later postbacks
                    // depend on the grid keeping them between requests. The order they are added
                    // in fixes the cell positions that the _GvEmp_ constants refer to.
                    BoundField bfEMP_User = new BoundField();
                    bfEMP_User.DataField = "EMP_User";
                    bfEMP_User.HeaderText = _GvEmp_BraEmp_TemEmp_User;
                    bfEMP_User.SortExpression = "EMP_User";
                    bfEMP_User.ReadOnly = true;

                    BoundField bfEMP_Check = new BoundField();
                    bfEMP_Check.DataField = "EMP_SerialNo";
                    bfEMP_Check.HeaderText = _GvEmp_BraEmp_TemEmp_Count;
                    bfEMP_Check.SortExpression = "EMP_SerialNo";
                    bfEMP_Check.ReadOnly = true;

                    BoundField bfEMP_FromServerDB = new BoundField();
                    bfEMP_FromServerDB.DataField = "EMP_EmplntFile";
                    bfEMP_FromServerDB.HeaderText = _GvEmp_BraEmp_TemEmp_FromServerDB;
                    bfEMP_FromServerDB.SortExpression = "EMP_EmplntFile";
                    bfEMP_FromServerDB.ReadOnly = true;

                    BoundField bfEMP_Name = new BoundField();
                    bfEMP_Name.DataField = "EMP_Name";
                    bfEMP_Name.HeaderText = _GvEmp_BraEmp_TemEmp_Name;
                    bfEMP_Name.SortExpression = "EMP_Name";
                    bfEMP_Name.NullDisplayText = "&nbsp;";

                    BoundField bfEMP_Edit = new BoundField();
                    bfEMP_Edit.DataField = "EMP_FlagFile";
                    bfEMP_Edit.HeaderText = _GvEmp_BraEmp_TemEmp_SerialNo;
                    bfEMP_Edit.SortExpression = "EMP_FlagFile";
                    bfEMP_Edit.NullDisplayText = "&nbsp;";

                    BoundField bfEMP_Password = new BoundField();
                    bfEMP_Password.DataField = "EMP_StatFile";
                    bfEMP_Password.HeaderText = _GvEmp_BraEmp_TemEmp_Pin;
                    bfEMP_Password.SortExpression = "EMP_StatFile";
                    bfEMP_Password.NullDisplayText = "&nbsp;";

                    BoundField bfEMP_Privilege = new BoundField();
                    bfEMP_Privilege.DataField = "EMP_Flag";
                    bfEMP_Privilege.HeaderText = _GvEmp_BraEmp_TemEmp_Privilege;
                    bfEMP_Privilege.SortExpression = "EMP_Flag";

                    BoundField bfEMP_ResetAll = new BoundField();
                    bfEMP_ResetAll.DataField = "EMP_ResetAll";
                    bfEMP_ResetAll.HeaderText = _GvEmp_BraEmp_TemEmp_Password;
                    bfEMP_ResetAll.SortExpression = "EMP_ResetAll";
                    bfEMP_ResetAll.NullDisplayText = "&nbsp;";

                    BoundField bfEMP_Count = new BoundField();
                    // This column has no data field; HideAndFormatGridViewColumns writes the
                    // template count into its cells after binding.
                    bfEMP_Count.DataField = "";
                    bfEMP_Count.HeaderText = _FingerCount;
                    bfEMP_Count.ReadOnly = true;

                    BoundField bfEMP_InDate = new BoundField();
                    bfEMP_InDate.DataField = "EMP_InDate";
                    bfEMP_InDate.HeaderText = _AccessDate;
                    bfEMP_InDate.SortExpression = "EMP_InDate";
                    bfEMP_InDate.ReadOnly = true;

                    BoundField bfEMP_Data = new BoundField();
                    bfEMP_Data.DataField = "EMP_StatFile";
                    bfEMP_Data.HeaderText = _GvEmp_BraEmp_TemEmp_Pin;
                    bfEMP_Data.NullDisplayText = "&nbsp;";

                    GridView1.Columns.Add(bfEMP_User);
                    GridView1.Columns.Add(bfEMP_Check);
                    GridView1.Columns.Add(bfEMP_FromServerDB);
                    GridView1.Columns.Add(bfEMP_Name);
                    GridView1.Columns.Add(bfEMP_Edit);
                    GridView1.Columns.Add(bfEMP_Password);
                    GridView1.Columns.Add(bfEMP_Privilege);
                    GridView1.Columns.Add(bfEMP_ResetAll);
                    GridView1.Columns.Add(bfEMP_Count);
                    GridView1.Columns.Add(bfEMP_InDate);
                    GridView1.Columns.Add(bfEMP_Data);
                }

               // The table is cached even when it is empty, so GridView1_RowEditing rebinds from
               // the last result instead of querying again. Both branches below bind, so an empty
               // result also clears the old rows.
               _CONN.Close();
                Session["EMP_ResultDataTable"] = dt;

                if (dt.Rows.Count > 0) {
                    GridView1.DataSource = dt;
                    GridView1.DataBind();
                    GridView1.Visible = true;
                    
                    Label5.Visible = false;
                    DisplayHidePagerSetting("Show");
                    HideAndFormatGridViewColumns();
                }
                else {
                    GridView1.DataSource = dt;
                    GridView1.DataBind();
                    GridView1.Visible = false;
                    
                    Label5.Visible = true;
                    DisplayHidePagerSetting("Hide");
                }
            }
            catch (Exception) { Response.Redirect("msg.aspx?msgid=6"); }
        }

        //Load Sorted GridView Data
        protected void call(string sort, string dir)
        {
            // Same query and binding as call(), but ordered by the given column and direction.
            // Both are checked again here: an expression that is not a grid column's falls back to
            // EMP_User, and any direction other than DESC, null included, becomes ASC. It adds no
            // bound columns, so it relies on call() having run on the first request.
            try
            {
                _CONN.Open();

                if (!IsGridSortExpression(sort)) { sort = "EMP_User"; }
                if (dir != strSortDescending) { dir = strSortAscending; }

                string empId = MySqlHelper.EscapeString(TextBox1.Text ?? "");
                string empName = MySqlHelper.EscapeString(TextBox3.Text ?? "");
                string depId = MySqlHelper.EscapeString(TextBox2.Text ?? "");

                string str = "SELECT EMPDNHE88 as EMP_User, reader_label as EMP_Name, pin2 as EMP_SerialNo, EMP_StatFile,EMP_FlagFile,EMP_Flag,EMP_EmplntFile,EMP_InDate,EMP_NotifyTime";
                str += ",EMP_InTime,EMP_EndTime,EMP_BankNoFile as EMP_ResetAll,(select count(fingerno) from HR_EMP_ALG where tag_id = HR_EMP_ALG.tag_id and pin2=HR_EMP_ALG.pin2) as EMP_Count ";
                str += "FROM EMPDNHU88 ";
                str += "INNER JOIN EMPDNHU23 ON EMPDNHU88.EMP_DepID = EMPDNHU23.EMP_DepID ";
                str += "WHERE (EMPDNHU88.EMP_LocID like '%" + empId + "%' or EMPDNHU88.EMP_LocID like '%" + empId + "%' or EMPDNHU88.EMP_LocID like '%" + empId + "%') and (";
                str += "EMPDNHU88.EMP_DescFile like '%" + empName + "%' or EMPDNHU88.EMP_DescFile like '%" + empName + "%' or EMPDNHU88.EMP_DescFile like '%" + empName + "%')";
                if (TextBox2.Text != "") { str += " and EMPDNHU23.EMP_DepID = '" + depId + "'"; }
                str += " ORDER BY " + sort + " " + dir;
                str += " LIMIT " + ((clsCommon.ToInt(cboPageCount.SelectedValue) - 1) * clsCommon.ToInt(Session["PageSize"].ToString())) + "," + Session["PageSize"].ToString();

                MySqlDataAdapter adp = new MySqlDataAdapter(str, _CONN);
                DataSet ds = new DataSet();
                adp.Fill(ds, "empList");
                DataTable dt = ds.Tables["empList"];

                _CONN.Close();
                Session["EMP_ResultDataTable"] = dt;

                if (dt.Rows.Count > 0) {
                    GridView1.DataSource = dt;
                    GridView1.DataBind();
                    GridView1.Visible = true;
                    Label5.Visible = false;
                    DisplayHidePagerSetting("Show");
                    HideAndFormatGridViewColumns();
                }
                else {
                    GridView1.DataSource = dt;
                    GridView1.DataBind();
                    GridView1.Visible = false;
                    
                    Label5.Visible = true;
                    DisplayHidePagerSetting("Hide");
                }

                // The sort arrow is added only when a chosen sort is stored in the session.
                if (Session["EMP_SortDirection"] != null && Session["EMP_SortExpression"] != null) { ShowGridViewSortImage(); }
            }
            catch (Exception) { Response.Redirect("msg.aspx?msgid=6"); }
        }

        //To Hide specific columns in gridview
        protected void HideAndFormatGridViewColumns()
        {
            // For each data row, hides the _GvEmp_SerialNo and _GvEmp_FromServerDB cells with the
            // hideGridColumn class, so their values stay in the grid for the handlers that read
            // them. It also rewrites the access date with Session[DF] and Session[DS] and fills
            // the finger count from the user and device cells. The header cells get the class
            // inside the loop, so with no rows they are left as they are.
            for (int i = 0; i <= GridView1.Rows.Count - 1; i++) {
                GridView1.Rows[i].Cells[_GvEmp_SerialNo - _GvEmp_Form].Attributes.Add("class", "hideGridColumn");
                GridView1.HeaderRow.Cells[_GvEmp_SerialNo - _GvEmp_Form].Attributes.Add("class", "hideGridColumn");

                GridView1.Rows[i].Cells[_GvEmp_FromServerDB - _GvEmp_Form].Attributes.Add("class", "hideGridColumn");
                GridView1.HeaderRow.Cells[_GvEmp_FromServerDB - _GvEmp_Form].Attributes.Add("class", "hideGridColumn");

                GridView1.Rows[i].Cells[_GvEmp_InDate - _GvEmp_Form].Text = clsCommon.ToDateFormat(GridView1.Rows[i].Cells[_GvEmp_InDate - _GvEmp_Form].Text, Session["DF"].ToString(), Session["DS"]);
                GridView1.Rows[i].Cells[_GvEmp_Count - _GvEmp_Form].Text = GetUserTemplateCount(GridView1.Rows[i].Cells[_GvEmp_User - _GvEmp_Form].Text, GridView1.Rows[i].Cells[_GvEmp_Check - _GvEmp_Form].Text);
            }
        }
        #endregion

        #region Search
        /// <summary>
        /// Rebuilding the page list puts the user back on page 1 of the new result before the grid
        /// reloads; any stored sort is kept.
        /// </summary>
        protected void Search_Click(object sender, EventArgs e)
        {
            //Search the gridview
            LoadDefaultGridPagingSettings();
            LoadGridView();
        }
        #endregion

        #region LOAD GRID VIEW SORT IMAGE
        /// <summary>
        /// Adds an up or down arrow to the header cell of the sorted column.
        /// clsGridIndex.GetColumnIndexEMP gives the position for the expression, and when it gives
        /// -1 no arrow is added; otherwise the position is corrected by _GvEmp_Form like every
        /// other cell index. The arrow follows the ViewState direction, which GridView1_Sorting
        /// flips before the sorted reload calls this.
        /// </summary>
        protected void ShowGridViewSortImage()
        {
            if (Session["EMP_SortExpression"] != null && Session["EMP_SortDirection"] != null) {
                string _SortExpressionStr = Session["EMP_SortExpression"].ToString();
                int _index = clsGridIndex.GetColumnIndexEMP(_SortExpressionStr);
                if (-1 == _index) { return; }
                else {
                    System.Web.UI.WebControls.Image img = new System.Web.UI.WebControls.Image();
                    if (GridViewSortDirection == SortDirection.Ascending) 
                    { img.ImageUrl = "imageFile/grid_sort_up_arrow.gif"; img.AlternateText = "Ascending Order"; img.ToolTip = _SortExpressionAsc; }
                    else
                    { img.ImageUrl = "imageFile/grid_sort_down_arrow.gif"; img.AlternateText = "Descending Order"; img.ToolTip = _SortExpressionDesc; }

                    GridViewRow row = GridView1.HeaderRow;
                    if (row != null) { row.Cells[_index - _GvEmp_Form].Controls.Add(img); }
                }
            }
        }
        #endregion

        #region Get User Template Count
        /// <summary>
        /// Counts the stored fingerprint templates for one user on one device: in hr_emp_alg when
        /// clsFuncs.IsAlgvr10Terminal reports that device type, in hr_emp_fp otherwise. The count
        /// is returned as text. The serial is escaped, and the user id goes through clsCommon.ToInt
        /// first, so only an integer is placed in the SQL for it.
        /// </summary>
        protected string GetUserTemplateCount(string userid, string serialno)
        {
            string value = string.Empty;
            string safeSerialNo = MySqlHelper.EscapeString(serialno ?? "");
            int safeUserId = clsCommon.ToInt(userid);

            if (clsFuncs.IsAlgvr10Terminal(serialno, _CONN))
            {
                value = clsCommon.SQLGetSingleRecord("SELECT count(finger_index) FROM hr_emp_alg WHERE pin2='" + safeSerialNo + "' AND emp_isdevice=1 AND emp_id=" + safeUserId, _CONN);      
            }
            else
            {
                value = clsCommon.SQLGetSingleRecord("SELECT count(backup_number) FROM hr_emp_fp WHERE pin2='" + safeSerialNo + "' AND emp_isdevice=1 AND emp_id=" + safeUserId, _CONN);  
            }

            return clsCommon.ToInt(value).ToString();
        }
        #endregion

        #region Set Grid Privileges Description
        /// <summary>
        /// Maps the stored codes 1, 2, 14 and 15 to USER, ENROLEMENT, MANAGER and ADMIN; any other
        /// text, including a blank cell, gives an empty string. GridView1_RowEditing reverses the
        /// mapping by comparing these exact words, so a word renamed here must be renamed there.
        /// </summary>
        protected string SetGridPrivilegesDescription(string privilege)
        {
            string _PrivilegeStr = "";

            switch (privilege)
            {
                case "1":
                    _PrivilegeStr = "USER";
                    break;

                case "2":
                    _PrivilegeStr = "ENROLEMENT";
                    break;

                case "14":
                    _PrivilegeStr = "MANAGER";
                    break;

                case "15":
                    _PrivilegeStr = "ADMIN";
                    break;

                default :
                    _PrivilegeStr = "";
                    break;
            }

            return _PrivilegeStr;
        }
        #endregion

        #region G R I D   V I E W   P A G I N G
        /// <summary>
        /// An empty command keeps the page just picked in the dropdown and only reloads the grid.
        /// </summary>
        protected void cboPageCount_SelectedIndexChanged(object sender, EventArgs e)
         {
            //Go to selected index
            LoadNewGridData("");
        }

        //Go to first index
        protected void cmdFirst_Click(object sender, EventArgs e)
        { LoadNewGridData("FIRST"); }

        //Go to previous index
        protected void cmdPrevious_Click(object sender, EventArgs e)
        { LoadNewGridData("PREVIOUS"); }

        //Go to next index
        protected void cmdNext_Click(object sender, EventArgs e)
        { LoadNewGridData("NEXT"); }

        //Go to last index
        protected void cmdLast_Click(object sender, EventArgs e)
        { LoadNewGridData("LAST"); }

        //Always do the checking before refreshing the grid
        protected void LoadNewGridData(string str)
        {
            // Moves the dropdown selection for FIRST, PREVIOUS, NEXT or LAST, then reloads the
            // grid and the range label. With 5 pages and index 4 selected, NEXT shows the
            // no-next-page message and returns without reloading; PREVIOUS at index 0 does the
            // same. When no page total is stored, the switch is skipped and the current page is
            // reloaded.
            if (Session["TotalNoOfPage"] != null) {
                int inputPage = cboPageCount.SelectedIndex;
                switch (str) {
                    case "FIRST":
                        cboPageCount.SelectedIndex = 0;
                        break;

                    case "PREVIOUS":
                        if (inputPage == 0) { DisplayAJAXMessage(_NoPreviousPage); return; }
                        else { cboPageCount.SelectedIndex = inputPage - 1; }
                        break;

                    case "NEXT":
                        if (inputPage == clsCommon.ToInt(Session["TotalNoOfPage"].ToString()) - 1)
                        { DisplayAJAXMessage(_NoNextPage); return; }
                        else
                        { cboPageCount.SelectedIndex = inputPage + 1; }
                        break;

                    case "LAST":
                        cboPageCount.SelectedIndex = clsCommon.ToInt(Session["TotalNoOfPage"].ToString()) - 1;
                        break;
                }
            }
           
            LoadGridView();
            DisplayGridPagingRecords();
        }

        //To display the correct no. of records being showned in gridview
        protected void DisplayGridPagingRecords()
        {
            // Computes the visible row range: page 3 with page size 20 gives 41 - 60. If only 7
            // rows came back, fewer than the page size, the end becomes 41 + 7 - 1 = 47. It counts
            // GridView1.Rows, so it must run after the grid is bound.
            int myFirstRec = (clsCommon.ToInt(cboPageCount.SelectedValue) - 1) * clsCommon.ToInt(Session["PageSize"].ToString()) + 1;
            int myLastRec = clsCommon.ToInt(cboPageCount.SelectedValue) * clsCommon.ToInt(Session["PageSize"].ToString());

            if (clsCommon.ToInt(Session["PageSize"].ToString()) > GridView1.Rows.Count) 
            { myLastRec = myFirstRec + GridView1.Rows.Count - 1; }

            lblCurrentShowing.Text = myFirstRec + " - " + myLastRec + " )";
        }

        protected void DisplayHidePagerSetting(string str)
        {
            //Hide or Show the gridview pager settings
            if (str.Equals("Show")) {
                // Registers a client call that shows or hides the pager panel. Both cases use the
                // same type and key, and ClientScriptManager registers a key only once per
                // request, so the first call in a request wins. Any other str registers nothing.
                this.Page.ClientScript.RegisterStartupScript(
                  System.Type.GetType("System.String"),
                  "PagerHandler",
                  "<script language='javascript'>DisplayHidePagerSetting('Show');</script>", false);
            }
            else if (str.Equals("Hide")) {
                this.Page.ClientScript.RegisterStartupScript(
                  System.Type.GetType("System.String"),
                  "PagerHandler",
                  "<script language='javascript'>DisplayHidePagerSetting('Hide');</script>", false);
            }
        }

        //To display or Hide the gridview edit and delete columns based on privileges
        protected void DisplayHideEditDelete(string str)
        {
            // Same pattern as DisplayHidePagerSetting, with its own key PagerHandler1, for the
            // client function that shows or hides the edit and delete controls.
            if (str.Equals("Show")) {
                this.Page.ClientScript.RegisterStartupScript(
                  System.Type.GetType("System.String"),
                  "PagerHandler1",
                  "<script language='javascript'>DisplayHideEditDelete('Show');</script>", false);
            }
            else if (str.Equals("Hide")) {
                this.Page.ClientScript.RegisterStartupScript(
                  System.Type.GetType("System.String"),
                  "PagerHandler1",
                  "<script language='javascript'>DisplayHideEditDelete('Hide');</script>", false);
            }
        }
        #endregion

        #region E D I T
        /// <summary>
        /// Copies the checked rows into a nine-column table, stores it in
        /// Session[edt_dtKey_employee_DataTable] and redirects to editlist.aspx?name=employee; with
        /// no checked row it only alerts. Each array slot fills the column at the same position, so
        /// the array assignments and the column list must keep the same order.
        /// </summary>
        protected void cmdEdit_Click(object sender, ImageClickEventArgs e)
        {
            //Executes when user clicked Multi-Edit button
            //data will be cached to avoid reloading and re-assigning, as tables will definitely be showned with same data in edit page
            string[] row = new string[9];
            //Define Table's schema for the purpose of caching data for edit page
            DataTable dt = new DataTable();
            dt.Columns.Clear();
            dt.Columns.Add("EMP_User");
            dt.Columns.Add("EMP_Check");
            dt.Columns.Add("EMP_FromServerDB");
            dt.Columns.Add("EMP_Name");
            dt.Columns.Add("EMP_Password");
            dt.Columns.Add("EMP_Privilege");
            dt.Columns.Add("EMP_Edit");
            dt.Columns.Add("EMP_InDate");
            dt.Columns.Add("EMP_Delete");
      
            CheckBox chkSelect;

            int n = 0;
            for (int i = 0; i <= GridView1.Rows.Count - 1; i++) {
                chkSelect = (CheckBox)GridView1.Rows[i].Cells[_GvEmp_Action - _GvEmp_Form].FindControl("chkCheck");

                if (chkSelect.Checked)
                {
                    n = n + 1;
                    row[0] = GridView1.Rows[i].Cells[_GvEmp_SerialNo - _GvEmp_Form].Text.Trim();
                    row[1] = GridView1.Rows[i].Cells[_GvEmp_Check - _GvEmp_Form].Text.Trim();
                    row[2] = GridView1.Rows[i].Cells[_GvEmp_User - _GvEmp_Form].Text.Trim();
                    row[3] = GridView1.Rows[i].Cells[_GvEmp_Name - _GvEmp_Form].Text.Trim();
                    row[4] = GridView1.Rows[i].Cells[_GvEmp_Edit - _GvEmp_Form].Text.Trim();
                    row[5] = GridView1.Rows[i].Cells[_GvEmp_Privilege - _GvEmp_Form].Text.Trim();
                    row[6] = GridView1.Rows[i].Cells[_GvEmp_ResetAll - _GvEmp_Form].Text.Trim();
                    row[7] = GridView1.Rows[i].Cells[_GvEmp_InDate - _GvEmp_Form].Text.Trim();
                    row[8] = GridView1.Rows[i].Cells[_GvEmp_FromServerDB - _GvEmp_Form].Text.Trim();
                    // Cells hold HTML-encoded text, and decoding and trimming turn a blank cell
                    // into an empty string. Rows.Add copies the array's values into a new row, so
                    // the array can be reused for the next checked row.
                    for (int c = 0; c < row.Length; c++) row[c] = Server.HtmlDecode(row[c]).Replace("&nbsp;", "").Trim();
                    dt.Rows.Add(row);
                }
            }

            if (n > 0)
            {
                //Cache employee list and pass it to edit page
                Session["message"] = "D";//D=for employee.aspx page
                Session["edt_dtKey_employee_DataTable"] = dt;
                Response.Redirect("editlist.aspx?name=employee");
            }
            else msgBox1.alert(_NoRecordSelectedToEdit);
        }
        #endregion

        #region D E L E T E
        protected void cmdDelete_Click(object sender, ImageClickEventArgs e)
        {
            int _TagID = 0;
            CheckBox chkSelect;
            
            string strs = "";
            string str1 = "DELETE FROM EMPDNHU88 WHERE EMPDNHE88 = " ;
            string str2 = "; ";
            int n = 0;
            MySqlCommand cmd = new MySqlCommand();

            for (int i = 0; i <= GridView1.Rows.Count - 1; i++) {
                chkSelect = (CheckBox)GridView1.Rows[i].Cells[_GvEmp_Action - _GvEmp_Form].FindControl("chkCheck");

               if (chkSelect.Checked) {
                    n = n + 1;
                    string _SerialNo = GridView1.Rows[i].Cells[_GvEmp_SerialNo - _GvEmp_Form].Text;
                    string _DeviceName = GridView1.Rows[i].Cells[_GvEmp_Check - _GvEmp_Form].Text;
                    _TagID = clsCommon.ToInt(GridView1.Rows[i].Cells[_GvEmp_User - _GvEmp_Form].Text);

                    fingertec.fenlenix.delete_user_one(sqlConn, _DeviceName, _TagID);
                    
                    strs = strs + str1 + "@serialNo" + n + str2;
                    cmd.Parameters.AddWithValue("@serialNo" + n, _SerialNo);
                }
            }

            if (n > 0) {
                _CONN.Open();

                cmd.CommandText = strs;
                cmd.Connection = _CONN;
                cmd.ExecuteNonQuery();

                _CONN.Close();

                //check can't be done after "Refresh noOfPage"
                int inputPage = clsCommon.ToInt(cboPageCount.SelectedValue);

                LoadDefaultGridPagingSettings();
                int totalPage = cboPageCount.Items.Count;

                if (inputPage >= totalPage) { cboPageCount.SelectedIndex = cboPageCount.Items.Count - 1; }
                else { cboPageCount.SelectedIndex = inputPage - 1; }

                LoadGridView();
                DisplayGridPagingRecords();

                // Unlike GridView1_RowDeleting, this handler reports through msgBox1 rather than
                // DisplayAJAXMessage.
                msgBox1.alert(_DeleteSuccess);
            }
            else { msgBox1.alert(_NoRecordSelectedToDel); }
        }
        #endregion
         
        #region V A L I D A T I O N
        /// <summary>
        /// Only the bank number in the _GvEmp_ResetAll cell is checked. A failure appends that
        /// column's header text, the not-numeric message and a line break, so an empty result means
        /// the row passed, and further checks could append to the same string.
        /// </summary>
        protected string errorFree(int rowIndex)
        {
            string str = "";

            if (!clsCommon.IsNumber(((TextBox)GridView1.Rows[rowIndex].Cells[_GvEmp_ResetAll - _GvEmp_Form].Controls[0]).Text)) //validate fingerprint bank no
            { str = str + _GvEmp_BraEmp_TemEmp_Password + _NotNumeric + "<br />"; }
          
            return str;
        }
        #endregion
    }
}

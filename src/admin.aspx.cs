/*
 * Lists admin accounts from the adminuser table in a paged, searchable and sortable grid, and lets
 * users with the right privileges edit and delete accounts and reassign their per-module rights.
 * Page_Load checks the session login, loads localized strings through LoadData, and reads the
 * moduleAccess hashtable to decide which edit and delete controls exist; on the first request it
 * computes the page count and binds the grid. Every later reload goes through LoadGridView, which
 * picks the unsorted call() or the sorted call(sort, dir) from the sort key and direction kept in
 * the session, while the page selected in cboPageCount sets the LIMIT offset. GridView1 cells are
 * found by fixed positions shifted by ColumnEditDelete. A modal panel with GridView3 edits rights
 * per module: its checkbox handlers keep row and header boxes consistent, and cmdOK_Click deletes
 * the user's adminprivilege rows before StoreUserModule writes new ones.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text.RegularExpressions;
using MySql.Data.MySqlClient;

namespace Fenlenix
{
    public class admin : System.Web.UI.Page
    {
        /// <summary>
        /// Display labels for module rows in GridView3. LoadDataGridUserPrivilege writes them over
        /// the raw page_title codes, and the checkbox handlers, SetDefaultModulePrivilege and
        /// StoreUserModule later recognise rows by comparing cell text with these same values.
        /// Changing one of them therefore changes which rows get the special rules.
        /// </summary>
        private const string Module_User = "User";
        private const string Module_TerminalSystemLog = "Terminal System Log";
        private const string Module_TerminalList = "Terminal List";
        private const string Module_UserManagement = "User Management";
        private const string Module_Transaction = "Transaction";

        /// <summary>
        /// Localized texts filled by LoadData on every request. call() reads several of them as
        /// column headers, so LoadData has to run before the grid columns are built. The key names
        /// do not match the columns they label; for example ADMIN_Name_Desc heads the field_id
        /// column.
        /// </summary>
        string ADMIN_Name_Desc = "";
        string Center_Name = "";
        string ADMIN_Email_Desc = "";
        string ADMIN_Module_Desc = "";
        string ADMIN_Access_Desc = "";
        string ADMIN_Add_Desc = "";
        string ADMIN_Edit_Desc = "";
        string ADMIN_Delete_Desc = "";
        string ADMIN_UploadList_Desc = "";
        string ADMIN_UploadAdd_Desc = "";
        /// <summary>
        /// Offset subtracted from every GridView1 cell index. It is 0 when Page_Load turns on
        /// generated edit or delete buttons, whose command column takes cell 0, and stays 1
        /// otherwise. For example, the field_id cell is 2 - ColumnEditDelete: cell 2 with the
        /// buttons and cell 1 without them.
        /// </summary>
        int ColumnEditDelete = 1;
        string ADMIN_ConfirmDelete = "";
        string Content_btnUpdate = "";
        string Center_UploadDelete = "";
        string ADMIN_UpdatedToDelete = "";
        string GenericError = "";
        string ADMIN_UpdatedToEdit = "";
        string Sort_AscendingToolTip = "";
        string Sort_DescendingToolTip = "";
        string Words_Yes = "";
        string Words_No = "";
        string Center_Module = "";
        string Words_View = "";
        string Words_Edit = "";
        string Words_Delete = "";
        string ADMIN_NoUserSelected = "";
        string ADMIN_ModuleView = "";
        string ADMIN_ModuleResearch = "";
        string ADMIN_ModuleEdit = "";
        string ADMIN_ModuleDelete = "";
        string ADMIN_ModuleManage = "";
        string Page_Last = "";
        string Page_First = "";
        string CommonWordsPage = "";
        string Words_Page = "";
        string ADMIN_NoRecordSelectedForDelete = "";
        string ADMIN_NoRecordSelectedForEdit = "";
        string Email_Format_Iv = "";
        string Words_Required = "";
        string Words_OldPassword = "";

        /// <summary>
        /// Two connections built from the ConnectionString entry. conn serves the grid queries and
        /// updates; conn2 serves the user list, the tab list and the login lookup.
        /// LoadDataGridUserPrivilege opens conn for the privilege query while conn2 is still open.
        /// </summary>
        MySqlConnection conn = new MySqlConnection(ConfigurationManager.ConnectionStrings["ConnectionString"].ConnectionString);
        MySqlConnection conn2 = new MySqlConnection(ConfigurationManager.ConnectionStrings["ConnectionString"].ConnectionString);

        /// <summary>
        /// Sort suffixes with a leading space. GridView1_Sorting stores one of them in
        /// Session["ADMIN_SortDirection"], and ShowGridViewSortImage compares the session value
        /// with SORT_ASCENDING to choose the arrow.
        /// </summary>
        const string SORT_ASCENDING = " ASC";
        const string SORT_DESCENDING = " DESC";

        protected System.Web.UI.ScriptManager ScriptManager1;
        protected System.Web.UI.HtmlControls.HtmlImage img_titleleft;
        protected System.Web.UI.WebControls.Label lblTitle;
        protected System.Web.UI.HtmlControls.HtmlImage img_titleright;
        protected System.Web.UI.WebControls.Label ADMIN_UserID;
        protected System.Web.UI.WebControls.TextBox TextBox3;
        protected System.Web.UI.WebControls.Label ADMIN_Name;
        protected System.Web.UI.WebControls.TextBox TextBox1;
        protected System.Web.UI.WebControls.Label ADMIN_Email;
        protected System.Web.UI.WebControls.TextBox TextBox2;
        protected System.Web.UI.WebControls.Label lblMemberSta;
        protected System.Web.UI.UpdatePanel UpdatePanel4;
        protected System.Web.UI.WebControls.DropDownList cboStatus;
        protected System.Web.UI.WebControls.Button ADMIN_BtnSearch;
        protected System.Web.UI.WebControls.Button cmdAddNewAdmin;
        protected System.Web.UI.WebControls.Button cmdUpdateAdmin;
        protected System.Web.UI.WebControls.HyperLink hylAddNew;
        protected System.Web.UI.WebControls.Label Label6;
        protected System.Web.UI.UpdatePanel UpdatePanel1;
        protected System.Web.UI.WebControls.GridView GridView1;
        protected System.Web.UI.WebControls.ImageButton cmdEdit;
        protected System.Web.UI.WebControls.ImageButton cmdDelete;
        protected AjaxControlToolkit.ConfirmButtonExtender cmdDelete_ConfirmButtonExtender;
        protected System.Web.UI.WebControls.Image imgDirection;
        protected System.Web.UI.WebControls.Panel pnlPagerSetting;
        protected System.Web.UI.UpdatePanel UpdatePanel5;
        protected System.Web.UI.WebControls.Label lblCurrentShowing;
        protected System.Web.UI.WebControls.Label lblTotalPage;
        protected System.Web.UI.WebControls.Label lblCurrentPage;
        protected System.Web.UI.WebControls.DropDownList cboPageCount;
        protected System.Web.UI.WebControls.Button cmdFirst;
        protected System.Web.UI.WebControls.Button cmdPrevious;
        protected System.Web.UI.WebControls.Button cmdNext;
        protected System.Web.UI.WebControls.Button cmdLast;
        protected System.Web.UI.WebControls.Button cmdTriggerCFromJS;
        protected System.Web.UI.WebControls.HiddenField hideUserID;
        protected MessageBox.msgBox msgBox1;
        protected System.Web.UI.WebControls.HiddenField HiddenField1;
        protected AjaxControlToolkit.ModalPopupExtender cmdUpdateAdmin_ModalPopupExtender;
        protected System.Web.UI.WebControls.Panel Panel1;
        protected System.Web.UI.WebControls.Label lblUpdateAdmin;
        protected System.Web.UI.UpdatePanel UpdatePanel3;
        protected System.Web.UI.WebControls.Label lblUserID;
        protected System.Web.UI.WebControls.DropDownList cboUserID;
        protected System.Web.UI.WebControls.Label lblName;
        protected System.Web.UI.WebControls.Label txtname;
        protected System.Web.UI.UpdatePanel UpdatePanel2;
        protected System.Web.UI.WebControls.GridView GridView3;
        protected System.Web.UI.WebControls.Button cmdOK;
        protected System.Web.UI.WebControls.Button cmdCancel;

        /// <summary>
        /// Runs on every request in a fixed order: login check, localized strings, text direction,
        /// privilege setup, then first-request loading. The row event handlers are attached here on
        /// each request because event subscriptions made in code do not carry over to the next
        /// postback.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

            // Without the loggedIn flag the user is sent to the login page. Response.Redirect ends
            // the request here, so nothing below runs.
            if (Session["loggedIn"] == null)
            {
                Response.Redirect("login.aspx");
            }
            // Pressing Enter anywhere in the form submits the search button.
            Page.Form.DefaultButton = ADMIN_BtnSearch.UniqueID;
            Session["MenuID"] = "2";//for dynamic menu
            // The stored language preference selects the culture for every resource string. With
            // no preference, the culture for an empty name is used.
            if (Session["languagePreference"] != null)
            {
                LoadData(clsCommon.GetCulture(Session["languagePreference"].ToString()), clsCommon.GetResourceMgr());
            }
            else
            {
                LoadData(clsCommon.GetCulture(""), clsCommon.GetResourceMgr());
            }
            // Direction and alignment settings are copied from the session into view state. Only
            // Align_Dir_Right is read here: a value of "RTL" swaps in the right-to-left title bar
            // images.
            ViewState["Align_Dir_Right"] = clsFuncs.GetControlDIR(Session["Align_Dir_Right"]);
            ViewState["Align_Left"] = clsFuncs.GetControlAlign_Left(Session["Align_Left"]);
            ViewState["Align_Right"] = clsFuncs.GetControlAlign_Right(Session["Align_Right"]);

            if (ViewState["Align_Dir_Right"].ToString() == "RTL")
            {
                img_titleleft.Src  = "../imgsFenlenix/Titlebar_Arab_03.gif";
                img_titleright.Src = "../imgsFenlenix/Titlebar_Arab_01.gif";
            }
            else
            {
                img_titleleft.Src = "../imgsFenlenix/Titlebar_03.gif";
                img_titleright.Src = "../imgsFenlenix/Titlebar_01.gif";
            }

            // The status list is built only on the first request. On postbacks its items and
            // selection come back from view state, so the chosen status filter is kept.
            if (!IsPostBack)
            {
                LoadDropdownlistStatus();
            }

            // moduleAccess holds "edit" and "delete" flags as "1" or "0". Both on: generated edit
            // and delete buttons and all four handlers. Edit only: the edit handlers, with the
            // image delete button disabled. Delete only: the delete handler, with the image edit
            // button disabled. Edit "0" with delete not "1": view mode, with both image buttons
            // disabled and the add and update buttons hidden. Any other pair matches no branch and
            // leaves the defaults. A missing key gives null from the Hashtable, and ToString then
            // throws.
            if (Session["moduleAccess"] != null)
            {
                Hashtable MODULE = (Hashtable)Session["moduleAccess"];
                //set according to privilege
                if (MODULE["delete"].ToString().Equals("1") && MODULE["edit"].ToString().Equals("1"))
                {
                    GridView1.AutoGenerateEditButton = true;
                    GridView1.AutoGenerateDeleteButton = true;

                    GridView1.RowDeleting += new GridViewDeleteEventHandler(GridView1_RowDeleting);
                    GridView1.RowEditing += new GridViewEditEventHandler(GridView1_RowEditing);
                    GridView1.RowUpdating += new GridViewUpdateEventHandler(GridView1_RowUpdating);
                    GridView1.RowCancelingEdit += new GridViewCancelEditEventHandler(GridView1_RowCancelingEdit);
                    // With a generated command column in cell 0, every fixed cell position moves
                    // right by one, so the offset drops to 0.
                    ColumnEditDelete = 0;
                    IsAdminProperties(true);
                    imgDirection.ImageUrl = clsFuncs.GetGridViewEditDeleteDirection("~/imgs/direction_edit_delete.gif", Session["languagePreference"]);
                }
                else if (MODULE["edit"].ToString().Equals("1"))
                {
                    GridView1.AutoGenerateEditButton = true;

                    GridView1.RowEditing += new GridViewEditEventHandler(GridView1_RowEditing);
                    GridView1.RowUpdating += new GridViewUpdateEventHandler(GridView1_RowUpdating);
                    GridView1.RowCancelingEdit += new GridViewCancelEditEventHandler(GridView1_RowCancelingEdit);

                    ColumnEditDelete = 0;
                    IsAdminProperties(true);

                    // The disabled button gets its greyed image, and the localized tooltip that
                    // LoadData set earlier in this request is cleared.
                    cmdDelete.Enabled = false;
                    cmdDelete.ImageUrl = "~/imgs/button_delete_disabled.gif";
                    cmdDelete.ToolTip = "";

                    imgDirection.ImageUrl = clsFuncs.GetGridViewEditDeleteDirection("~/imgs/direction_edit.gif", Session["languagePreference"]);
                }
                else if (MODULE["delete"].ToString().Equals("1"))
                {
                    GridView1.AutoGenerateDeleteButton = true;

                    GridView1.RowDeleting += new GridViewDeleteEventHandler(GridView1_RowDeleting);

                    ColumnEditDelete = 0;
                    IsAdminProperties(true);

                    cmdEdit.Enabled = false;
                    cmdEdit.ImageUrl = "~/imgs/button_edit_disabled.gif";
                    cmdEdit.ToolTip = "";

                    imgDirection.ImageUrl = clsFuncs.GetGridViewEditDeleteDirection("~/imgs/direction_delete.gif", Session["languagePreference"]);
                }
                else if (MODULE["edit"].ToString().Equals("0"))
                {
                    ColumnEditDelete = 1;
                    IsAdminProperties(false);

                    cmdDelete.Enabled = false;
                    cmdDelete.ImageUrl = "~/imgs/button_delete_disabled.gif";
                    cmdDelete.ToolTip = "";

                    cmdEdit.Enabled = false;
                    cmdEdit.ImageUrl = "~/imgs/button_edit_disabled.gif";
                    cmdEdit.ToolTip = "";

                    imgDirection.ImageUrl = clsFuncs.GetGridViewEditDeleteDirection("~/imgs/direction_view.gif", Session["languagePreference"]);
                }

                // First request only. The edit flag, the sort state and the cached sorted page are
                // cleared so a fresh visit starts unsorted. Then the page list is built before
                // call() binds, because call() reads the selected page from cboPageCount.
                if (!IsPostBack)
                {
                    Session["ADMIN_FromEdit"] = null;//Flag for clicking edit records in the grid view
                    Session["ADMIN_SortKey"] = null;
                    Session["ADMIN_SortDirection"] = null;
                    Session["lazyResultsCommon"] = null;

                    LoadDefaultGridPagingSettings();
                    call();
                }
            }
            else
            {
                // A session without moduleAccess is treated like a missing login.
                Response.Redirect("login.aspx");
            }
        }

        /*
         *  <summary>
         *  Retrieves Default Results Per Page Value
         *  Retrieves Default Starting Record Value
         *  </summary>
         */ 
        protected void LoadDefaultGridPagingSettings()
        {
         
            // Counts the accounts that match the same filter call() uses, then derives the page
            // count, the showing label and the page dropdown. Each search box is wrapped in %
            // wildcards and must occur in at least one of login, adminname or email. An empty box
            // becomes "%%", which matches any non-null value, so blank boxes leave only the status
            // filter.
            try
            {
                conn.Open();
                String cmdstr = "";
                cmdstr = "SELECT count(*) ";
                cmdstr += " FROM adminuser WHERE ";
                cmdstr = cmdstr + "(login LIKE @userid OR adminname LIKE @userid OR email LIKE @userid) ";
                cmdstr = cmdstr + " AND (login LIKE @name OR adminname LIKE @name OR email LIKE @name) ";
                cmdstr = cmdstr + " AND (login LIKE @email OR adminname LIKE @email OR email LIKE @email) ";
                cmdstr = cmdstr + " AND status = @status";

                MySqlDataAdapter da = new MySqlDataAdapter(cmdstr, conn);
                da.SelectCommand.Parameters.AddWithValue("@userid", "%" + TextBox3.Text + "%");
                da.SelectCommand.Parameters.AddWithValue("@name", "%" + TextBox1.Text + "%");
                da.SelectCommand.Parameters.AddWithValue("@email", "%" + TextBox2.Text + "%");
                // Status must equal the dropdown value, "Active" or "Disabled".
                da.SelectCommand.Parameters.AddWithValue("@status", cboStatus.SelectedValue);
                DataTable dt = new DataTable();
                da.Fill(dt);
                if (dt.Rows.Count > 0)
                {                       
                    // Ceiling division of the match count by Session["recordPerPage"]. For
                    // example, 25 matches at 10 per page gives (25 + 10 - 1) / 10 = 3 pages, 20
                    // matches gives 2, and 0 gives 0, which is raised to 1 so the dropdown always
                    // has a page. If recordPerPage is missing, ToString throws and the catch shows
                    // the exception text.
                    int pageCount = ((clsCommon.ToInt(dt.Rows[0][0].ToString().Trim())) + (clsCommon.ToInt(Session["recordPerPage"].ToString())) - 1) / (clsCommon.ToInt(Session["recordPerPage"].ToString()));
                        if (pageCount == 0)
                        {
                            pageCount = 1;
                        }
                        Session["pageCount"] = pageCount;

                        int cntVal = (clsCommon.ToInt(dt.Rows[0][0].ToString().Trim()));
                        int gridDefaultPaging = (clsCommon.ToInt(Session["recordPerPage"].ToString()));
                        // The first page shows the smaller of the count and the page size. For
                        // example, 7 matches at 10 per page shows "7 ", and 25 matches shows "10
                        // ".
                        if (cntVal < gridDefaultPaging)
                        {
                            lblCurrentShowing.Text = "" + cntVal + " ";
                        }
                        else
                        {
                            lblCurrentShowing.Text = "" + Session["recordPerPage"].ToString() + " ";
                        }

                        // The bracket shows the match count, cntVal, after the localized
                        // CommonWordsPage text.
                        lblTotalPage.Text = "(" + CommonWordsPage + " " + cntVal + ")";
                    // Rebuilding the dropdown leaves no item explicitly selected, so a
                    // DropDownList reports the first page as selected. Callers that need a
                    // different page set SelectedIndex after this call.
                    LoadDropdownlistPageCount(pageCount);
                }
                conn.Close();
            }
            catch (Exception ex)
            {
                // Closing here keeps the shared conn from staying open for later queries in the
                // same request.
                if (conn != null)
                {
                    conn.Close();
                }
                msgBox1.alert(ex.ToString());
            }
        }

        /// <summary>
        /// Fills cboPageCount with one item per page, 1 through pageCount, using the page number as
        /// both text and value. call() and DisplayGridPagingRecords read SelectedValue as the
        /// 1-based page number.
        /// </summary>
        protected void LoadDropdownlistPageCount(int pageCount)
        {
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

        /// <summary>
        /// Offers the two account states. The status filter compares the selected value for
        /// equality with the status column, and the row editor's dropdown uses the same two values.
        /// </summary>
        protected void LoadDropdownlistStatus()
        {

            cboStatus.Items.Clear();

            ListItem li = new ListItem();

            li.Text = "Active";
            li.Value = "Active";

            cboStatus.Items.Add(li);

            ListItem li1 = new ListItem();

            li1.Text = "Disabled";
            li1.Value = "Disabled";

            cboStatus.Items.Add(li1);
        }

        //Bind Grid
        private void GridView1_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
        {
            // Leaving edit mode needs a fresh bind. LoadGridView keeps the current sort and page.
            GridView1.EditIndex = -1;
            LoadGridView();
        }

        /*
         * Change the button text to "Update" , "yes", "no"
         */
        protected void GridView1_RowDataBound(Object sender, GridViewRowEventArgs e)
        {
            // The generated command links in cell 0 carry fixed English texts. Each link is
            // matched by its text and relabelled with the localized word, and the delete link also
            // gets a browser confirm that cancels the postback when the user declines. The four
            // variables are the same control cast four times.
            foreach (Control ctrlFromCell in e.Row.Cells[0].Controls)
            {
                LinkButton btnLink = ctrlFromCell as LinkButton;
                LinkButton btnLinkDel = ctrlFromCell as LinkButton;
                LinkButton btnLinkYes = ctrlFromCell as LinkButton;
                LinkButton btnLinkNo = ctrlFromCell as LinkButton;


                if (btnLink != null && (btnLink.Text == "Update"))
                {
                    btnLink.Text = Content_btnUpdate;
                }
                if (btnLinkDel != null && (btnLinkDel.Text == "Delete"))
                {
                    btnLinkDel.OnClientClick = "return confirm('" + ADMIN_ConfirmDelete + "')";
                    btnLinkDel.Text = Center_UploadDelete;
                }

                if (btnLinkYes != null && (btnLinkYes.Text == "yes"))
                {
                    btnLinkYes.Text = Words_Yes;
                }

                if (btnLinkNo != null && (btnLinkNo.Text == "no"))
                {
                    btnLinkNo.Text = Words_No;
                }
            }
            // In the row being edited, each editable BoundField cell holds a TextBox as its first
            // control. The login, adminname, password, email and userlogin boxes get CSS classes
            // and widths. Their positions follow the column order set in call(), minus
            // ColumnEditDelete.
            if ((e.Row.RowState & DataControlRowState.Edit) > 0)
            {
                TextBox text4;
                text4 = new TextBox();
                text4 = (TextBox)e.Row.Cells[(4 - ColumnEditDelete)].Controls[0];
                text4.CssClass = "generalTextBox";
                text4.Width = 100;

                TextBox text5;
                text5 = new TextBox();
                text5 = (TextBox)e.Row.Cells[(5 - ColumnEditDelete)].Controls[0];
                text5.CssClass = "emailTextBox";

                TextBox text6;
                text6 = new TextBox();
                text6 = (TextBox)e.Row.Cells[(6 - ColumnEditDelete)].Controls[0];
                text6.CssClass = "passwordTextBox";
                text6.Width = 80;

                TextBox text7;
                text7 = new TextBox();
                text7 = (TextBox)e.Row.Cells[(7 - ColumnEditDelete)].Controls[0];
                text7.CssClass = "generalTextBox";
                text7.Width = 150;

                TextBox text11;
                text11 = new TextBox();
                text11 = (TextBox)e.Row.Cells[(11 - ColumnEditDelete)].Controls[0];
                text11.CssClass = "generalTextBox";
                text11.Width = 120;


            }

            // Data rows only, because header and footer rows have RowIndex -1. The first unbound
            // column becomes a link that opens your_privilege.aspx in a fixed-size window and
            // passes the row's field_id cell text as rowIndex. call() hides this column with
            // display:none after binding.
            if (e.Row.RowIndex >= 0)
            {
                e.Row.Cells[12 - ColumnEditDelete].Text = "<a href=\"javascript:;\" class=\"classWindowOptions\" OnClick=\"javascript:window.open('your_privilege.aspx?cancel=Close&rowIndex="
                    + e.Row.Cells[2 - ColumnEditDelete].Text
                    + "&isViewPrivilege=0','','width=596,height=294,scrollbars=no,toolbar=no,resizable=no');\">" + Words_Edit + "</a>";
            }
        }


        //Calling Delete() function        
        protected void GridView1_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            // The id is the text of the field_id cell in the rendered row at e.RowIndex.
            String id = GridView1.Rows[e.RowIndex].Cells[2 - ColumnEditDelete].Text;

            conn.Open();
            MySqlCommand cmd = new MySqlCommand("Delete from adminuser where " +
                    "field_id=@id", conn);
            cmd.Parameters.AddWithValue("@id", id);
            cmd.ExecuteNonQuery();
            conn.Close();

            // The account row is removed first, then the privilege rows with that id as
            // adminuserid. Each statement opens and closes conn on its own.
            conn.Open();
            MySqlCommand cmd2 = new MySqlCommand("Delete from adminprivilege where " +
                    "adminuserid=@id", conn);
            cmd2.Parameters.AddWithValue("@id", id);
            cmd2.ExecuteNonQuery();
            conn.Close();

            // Keeps the user on the same page after the counts change. The page number is saved
            // before LoadDefaultGridPagingSettings rebuilds the dropdown, then restored; if that
            // page no longer exists, the last page is taken. Example: on page 3 of 3, deleting the
            // only row there leaves 2 pages; since 3 >= 2, index 1 (page 2) is selected.
            int iCurrentPageCount = clsCommon.ToInt(cboPageCount.SelectedValue);
            LoadDefaultGridPagingSettings();
            int iPageCount = cboPageCount.Items.Count;
            if (iCurrentPageCount >= iPageCount)
            {
                cboPageCount.SelectedIndex = cboPageCount.Items.Count - 1;
            }
            else
            {
                cboPageCount.SelectedIndex = iCurrentPageCount - 1;
            }
            LoadGridView();
            DisplayGridPagingRecords();

            if (GridView1.Rows.Count == 0)
            {
                string confirmValue = "4";
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "", confirmValue, true);
            }

            DisplayAJAXMessage(ADMIN_UpdatedToDelete);
        }

        //Bind Grid in Edit Mode
        protected void GridView1_RowCreated(object sender, GridViewRowEventArgs e)
        {
            // Both checks are needed because an edited row on an alternating line carries
            // Alternate | Edit rather than Edit alone. A dropdown replaces the status text box in
            // the status cell. Its fixed ID lets RowEditing and RowUpdating find it with
            // FindControl, and its items are the same two states as the status filter.
            if (e.Row.RowState == DataControlRowState.Edit ||
                e.Row.RowState == (DataControlRowState.Alternate |
                               DataControlRowState.Edit))
            {
                DropDownList ddl;
                ddl = new DropDownList();
                ddl.ID = "ddlPatholTimeUpto";
                ddl.Height = 21; // px
                ddl.Items.Add(new ListItem("Active", "Active"));
                ddl.Items.Add(new ListItem("Disabled", "Disabled"));
                TableCell cell = e.Row.Cells[(10 - ColumnEditDelete)];
                // Mono shows a BoundField cell that holds more than its TextBox as plain text when
                // the row is bound, and empties a list bound to nothing: a row being bound gets the
                // list after the field has bound the cell, keeping its items.
                ddl.AppendDataBoundItems = true;
                if (e.Row.DataItem != null) cell.DataBinding += delegate { cell.Controls.Add(ddl); };
                else cell.Controls.Add(ddl);
                // The status BoundField's own TextBox stays in the cell but is hidden, so only the
                // dropdown is shown and RowUpdating reads the status from it.
                TextBox statusBox = cell.Controls[0] as TextBox;
                if (statusBox != null)
                {
                    statusBox.Visible = false;
                }
            }
        }

        // This routine is used to display a message to the user in the ASP.Net AJAX UpdatePanel
        protected void DisplayAJAXMessage(string str)
        {
            // The alert is registered as a startup script under one fixed key and type. The script
            // manager ignores a second registration with the same key in one request, so only the
            // first message appears.
            Page pg = HttpContext.Current.Handler as Page;
            ScriptManager.RegisterStartupScript(pg, pg.GetType(), "popup_Error", "alert('" + str + "');", true);
        }

        //validate empty text boxes in editmode        
        private void GridView1_RowUpdating(object sender, GridViewUpdateEventArgs e)
        {
            // The edited row is validated by errorFree first; an empty result means valid. Values
            // are read from the edit controls by position, minus ColumnEditDelete: login 4,
            // adminname 5, password 6, email 7 and userlogin 11. Status comes from the dropdown in
            // cell 10.
            try
            {
                string errString = errorFree(e.RowIndex);
                if (errString == "")
                {
                    String id = GridView1.Rows[e.RowIndex].Cells[2 - ColumnEditDelete].Text;
                    String cname = ((TextBox)GridView1.Rows[e.RowIndex].Cells[4 - ColumnEditDelete].Controls[0]).Text;
                    String aname = ((TextBox)GridView1.Rows[e.RowIndex].Cells[5 - ColumnEditDelete].Controls[0]).Text;
                    String pass = ((TextBox)GridView1.Rows[e.RowIndex].Cells[6 - ColumnEditDelete].Controls[0]).Text;
                    String email = ((TextBox)GridView1.Rows[e.RowIndex].Cells[7 - ColumnEditDelete].Controls[0]).Text;
                    String cstatus = ((DropDownList)GridView1.Rows[e.RowIndex].Cells[10 - ColumnEditDelete].FindControl("ddlPatholTimeUpto")).SelectedValue;
                    String cuserlogin = ((TextBox)GridView1.Rows[e.RowIndex].Cells[11 - ColumnEditDelete].Controls[0]).Text;

                    conn.Open();
                    // The password clause is added only when the new password is not blank, so
                    // leaving the box empty keeps the stored password. A typed password is trimmed
                    // and passed through MyFunction.EncodePassword before it is bound.
                    MySqlCommand cmd = new MySqlCommand("UPDATE adminuser SET " +
                        "login=@login" +
                        ",adminname=@adminname" +
                        (pass.Trim() == "" ? "" : ",password=@password") +
                        ",email=@email" +
                        ",status=@status" +
                        ",userlogin=@userlogin" +
                        " WHERE field_id=@id", conn);
                    cmd.Parameters.AddWithValue("@login", cname);
                    cmd.Parameters.AddWithValue("@adminname", aname);
                    cmd.Parameters.AddWithValue("@password", MyFunction.EncodePassword(pass.Trim()));
                    cmd.Parameters.AddWithValue("@email", email);
                    cmd.Parameters.AddWithValue("@status", cstatus);
                    cmd.Parameters.AddWithValue("@userlogin", cuserlogin);
                    cmd.Parameters.AddWithValue("@id", id);
                    cmd.ExecuteNonQuery();
                    conn.Close();

                    // Leaving edit mode before LoadGridView makes the rebound row render as plain
                    // text again.
                    GridView1.EditIndex = -1;
                    LoadGridView();

                    if (GridView1.Rows.Count == 0)
                    {
                        string confirmValue = "4";
                        ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "", confirmValue, true);
                    }
                    DisplayAJAXMessage(ADMIN_UpdatedToEdit);

                }
                else
                {
                    // The messages from errorFree are joined with backslash-n escapes, which the
                    // JavaScript alert shows as line breaks. The row stays in edit mode so the
                    // user can correct it.
                    DisplayAJAXMessage(errString);
                }
            }
            catch (Exception)
            {
                // Any exception reloads the page with a plain request. That drops the edit, and
                // the first-request branch clears the sort state.
                Response.Redirect("admin.aspx");
            }

        }

        //No need for validation        
        private void GridView1_RowEditing(object sender, GridViewEditEventArgs e)
        {
            // The status text is read before rebinding, because after the rebind the edited row's
            // status cell holds the dropdown. A sorted view is rebound from the table that
            // call(sort, dir) cached in Session["lazyResultsCommon"], repeating call()'s post-bind
            // steps (hidden link column, date formatting) and redrawing the sort arrow; otherwise
            // call() queries again. Finally the dropdown is set to the saved status. Exceptions
            // are swallowed, leaving the grid in whatever state it reached.
            try
            {
                GridView1.EditIndex = e.NewEditIndex;
                String stat = GridView1.Rows[e.NewEditIndex].Cells[(10 - ColumnEditDelete)].Text;

                if (Session["lazyResultsCommon"] != null)
                {
                    GridView1.DataSource = (DataTable)Session["lazyResultsCommon"];
                    GridView1.DataBind();

                    for (int i = 0; i <= GridView1.Rows.Count - 1; i++)
                    {
                        GridView1.Rows[i].Cells[(12 - ColumnEditDelete)].Attributes.Add("style", "display:none;");
                        GridView1.HeaderRow.Cells[(12 - ColumnEditDelete)].Attributes.Add("style", "display:none;");

                        GridView1.Rows[i].Cells[(8 - ColumnEditDelete)].Text = clsCommon.ToDateFormat(GridView1.Rows[i].Cells[(8 - ColumnEditDelete)].Text,
                            Convert.ToString(Session["JC_DateFormat"]), Session["languagePreference"]);
                        GridView1.Rows[i].Cells[(9 - ColumnEditDelete)].Text = clsCommon.ToDateFormat(GridView1.Rows[i].Cells[(9 - ColumnEditDelete)].Text,
                            Convert.ToString(Session["JC_DateFormat"]), Session["languagePreference"]);
                    }

                    ShowGridViewSortImage();
                }
                else
                {
                    call();
                }
                ((DropDownList)GridView1.Rows[e.NewEditIndex].Cells[(10 - ColumnEditDelete)].FindControl("ddlPatholTimeUpto")).SelectedValue = stat;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// A new search first rebuilds the page list, which selects page 1, then reloads with the
        /// current sort.
        /// </summary>
        protected void Search_Click(object sender, EventArgs e)
        {
            LoadDefaultGridPagingSettings();
            LoadGridView();
        }

        //Get the connection to the database and binds the result value of query in a dataset
        protected void call()
        {
            // Unsorted load of the selected page. The LIMIT offset is (page - 1) * recordPerPage;
            // for example, page 3 at 10 per page gives LIMIT 20, 10. Both numbers pass through
            // clsCommon.ToInt, while the search texts and status are bound as parameters. Any
            // failure redirects to the error log page with this page named.
            try
            {
                conn.Open();
                 // The password column is selected as an empty string, so the grid and its edit
                 // box never show a stored value. createddate is selected twice so that two grid
                 // columns can bind to it under different names.
                 String cmdstr = "SELECT 'false', field_id, login, adminname,'' as password, email, createddate, "+
                            "createddate as created_date,"+
                            "lastlogin as lastLogin_date,status, userlogin"+
                             " from adminuser a WHERE ";
                 cmdstr = cmdstr + "(login LIKE @userid OR adminname LIKE @userid OR email LIKE @userid) ";
                 cmdstr = cmdstr + " AND (login LIKE @name OR adminname LIKE @name OR email LIKE @name) ";
                 cmdstr = cmdstr + " AND (login LIKE @email OR adminname LIKE @email OR email LIKE @email) ";
                 cmdstr = cmdstr + " AND status = @status";
                cmdstr += " LIMIT " + ((clsCommon.ToInt(cboPageCount.SelectedValue) - 1)) * clsCommon.ToInt(Session["recordPerPage"].ToString()) + ", " +
                        clsCommon.ToInt(Session["recordPerPage"].ToString());

                MySqlDataAdapter da = new MySqlDataAdapter(cmdstr, conn);
                da.SelectCommand.Parameters.AddWithValue("@userid", "%" + TextBox3.Text + "%");
                da.SelectCommand.Parameters.AddWithValue("@name", "%" + TextBox1.Text + "%");
                da.SelectCommand.Parameters.AddWithValue("@email", "%" + TextBox2.Text + "%");
                da.SelectCommand.Parameters.AddWithValue("@status", cboStatus.SelectedValue);

                DataSet ds = new DataSet();
                da.Fill(ds, "result");
                DataTable Table = ds.Tables["result"];

                // Columns are added only on the first request. On postbacks the grid brings them
                // back from view state, and adding them again would duplicate them. Their order
                // fixes every cell index used elsewhere: after the command cell (when present) and
                // the checkbox cell come field_id, createddate, login, adminname, password, email,
                // created_date, lastLogin_date, status and userlogin, then six unbound columns.
                // The first unbound column carries the privilege link and the next five hold the
                // summaries from DisplayPrivilegeDetails.
                if (!IsPostBack)
                {
                    //ID
                    BoundField bfId = new BoundField();
                    bfId.DataField = "field_id";
                    bfId.HeaderText = ADMIN_Name_Desc;
                    bfId.ReadOnly = true;
                    bfId.SortExpression = "field_id";

                    //Created
                    BoundField bf1 = new BoundField();
                    bf1.DataField = "createddate";
                    bf1.HeaderText = Center_Name;
                    bf1.ReadOnly = true;
                    bf1.SortExpression = "createddate";

                    //Login
                    BoundField bf2 = new BoundField();
                    bf2.DataField = "login";
                    bf2.HeaderText = ADMIN_Email_Desc;
                    bf2.SortExpression = "login";
                    bf2.ItemStyle.Wrap = false;
                    bf2.ItemStyle.Width = 50;

                    //Name
                    BoundField bf3 = new BoundField();
                    bf3.DataField = "adminname";
                    bf3.HeaderText = ADMIN_Module_Desc;
                    bf3.SortExpression = "adminname";

                    //Password
                    BoundField bf4 = new BoundField();
                    bf4.DataField = "password";
                    bf4.HeaderText = ADMIN_Access_Desc;
                    bf4.SortExpression = "password";

                    //Email
                    BoundField bf5 = new BoundField();
                    bf5.DataField = "email";
                    bf5.HeaderText = ADMIN_Add_Desc;
                    bf5.SortExpression = "email";

                    //Created date
                    BoundField bf6 = new BoundField();
                    bf6.DataField = "created_date";
                    bf6.HeaderText = ADMIN_Edit_Desc;
                    bf6.SortExpression = "created_date";
                    bf6.ReadOnly = true;

                    //Last login
                    BoundField bf7 = new BoundField();
                    bf7.DataField = "lastLogin_date";
                    bf7.HeaderText = ADMIN_Delete_Desc;
                    bf7.SortExpression = "lastLogin_date";
                    bf7.ReadOnly = true;

                    //Status
                    BoundField bf8 = new BoundField();
                    bf8.DataField = "status";
                    bf8.HeaderText = ADMIN_UploadList_Desc;
                    bf8.SortExpression = "status";

                    //User login
                    BoundField bf9 = new BoundField();
                    bf9.DataField = "userlogin";
                    bf9.HeaderText = ADMIN_UploadAdd_Desc;
                    bf9.SortExpression = "userlogin";

                    //dummy columns
                    BoundField bfDummyStart = new BoundField();
                    bfDummyStart.DataField = "";
                    bfDummyStart.HeaderText = "";

                    BoundField bfDummy = new BoundField();
                    bfDummy.DataField = "";
                    bfDummy.HeaderText = "";
                    bfDummy.ReadOnly = true;

                    BoundField bfDummyEnd = new BoundField();
                    bfDummyEnd.DataField = "";
                    bfDummyEnd.HeaderText = "";
                    bfDummyEnd.ReadOnly = true;

                    BoundField bfDummyRight = new BoundField();
                    bfDummyRight.DataField = "";
                    bfDummyRight.HeaderText = "";
                    bfDummyRight.ReadOnly = true;

                    BoundField bfDummyLeft = new BoundField();
                    bfDummyLeft.DataField = "";
                    bfDummyLeft.HeaderText = "";
                    bfDummyLeft.ReadOnly = true;

                    BoundField bfDummyLast = new BoundField();
                    bfDummyLast.DataField = "";
                    bfDummyLast.HeaderText = "";
                    bfDummyLast.ReadOnly = true;

                    GridView1.Columns.Add(bfId);
                    GridView1.Columns.Add(bf1);
                    GridView1.Columns.Add(bf2);
                    GridView1.Columns.Add(bf3);
                    GridView1.Columns.Add(bf4);
                    GridView1.Columns.Add(bf5);
                    GridView1.Columns.Add(bf6);
                    GridView1.Columns.Add(bf7);
                    GridView1.Columns.Add(bf8);
                    GridView1.Columns.Add(bf9);
                    GridView1.Columns.Add(bfDummyStart);
                    GridView1.Columns.Add(bfDummy);
                    GridView1.Columns.Add(bfDummyEnd);
                    GridView1.Columns.Add(bfDummyRight);
                    GridView1.Columns.Add(bfDummyLeft);
                    GridView1.Columns.Add(bfDummyLast);
                }

                // With rows, the grid and pager are shown and the no-record label is hidden. Each
                // row's link column is hidden, its two date cells are rewritten in the session
                // date format, and in view mode the checkbox column is hidden too. The header
                // cells get the same style on every pass of the loop.
                if (Table.Rows.Count > 0)
                {
                    GridView1.DataSource = Table;
                    GridView1.DataBind();
                    GridView1.Visible = true;
                    
                    Label6.Visible = false;
                    DisplayHidePagerSetting("Show");

                    for (int i = 0; i <= GridView1.Rows.Count - 1; i++)
                    {
                        GridView1.Rows[i].Cells[(12 - ColumnEditDelete)].Attributes.Add("style", "display:none;");
                        GridView1.HeaderRow.Cells[(12 - ColumnEditDelete)].Attributes.Add("style", "display:none;");

                        GridView1.Rows[i].Cells[(8 - ColumnEditDelete)].Text = clsCommon.ToDateFormat(GridView1.Rows[i].Cells[(8 - ColumnEditDelete)].Text,
                            Convert.ToString(Session["JC_DateFormat"]), Session["languagePreference"]);
                        GridView1.Rows[i].Cells[(9 - ColumnEditDelete)].Text = clsCommon.ToDateFormat(GridView1.Rows[i].Cells[(9 - ColumnEditDelete)].Text,
                            Convert.ToString(Session["JC_DateFormat"]), Session["languagePreference"]);

                        if (ColumnEditDelete == 1)//view mode
                        {
                            GridView1.Rows[i].Cells[1 - ColumnEditDelete].Attributes.Add("style", "display:none;");
                            GridView1.HeaderRow.Cells[1 - ColumnEditDelete].Attributes.Add("style", "display:none;");
                        }
                    }
                }
                else
                {
                    // An empty result is still bound so no old rows remain. The grid and pager are
                    // then hidden and the no-record label is shown.
                    GridView1.DataSource = Table;
                    GridView1.DataBind();
                    GridView1.Visible = false;
                    Label6.Visible = true;
                    DisplayHidePagerSetting("Hide");                    
                }
              

                conn.Close();
            }
            catch (Exception)
            {
                Response.Redirect("admin_error_log.aspx?errorPage=admin.aspx");
            }
        }

        //Get the connection to the database and binds the result value of query in a dataset
        protected void call(string sort, string dir)
        {
            // Sorted load of the selected page. The sort key is stripped to letters, digits and
            // underscores before it goes into ORDER BY. Any direction other than DESC after
            // trimming and upper-casing becomes ASC: " DESC" and "desc" both give " DESC", and
            // null gives " ASC". Only a result with rows is cached in
            // Session["lazyResultsCommon"], where RowEditing can rebind it without a query.
            try
            {
                conn.Open();
                sort = Regex.Replace(sort ?? "", "[^A-Za-z0-9_]", "");
                dir = (dir ?? "").Trim().ToUpper() == "DESC" ? " DESC" : " ASC";
                String cmdstr = "SELECT 'false', field_id, login, adminname,'' as password, email, createddate, " +
                            "createddate as created_date, " +
                            "lastlogin as lastLogin_date,status, userlogin" +
                            " from adminuser a WHERE " +
                            "(login LIKE @userid OR adminname LIKE @userid OR email LIKE @userid) " +
                            " AND (login LIKE @name OR adminname LIKE @name OR email LIKE @name) " +
                            " AND (login LIKE @email OR adminname LIKE @email OR email LIKE @email) " +
                            " AND status = @status";
                cmdstr += " order by " + sort + " " + dir;
                cmdstr += " LIMIT " + ((clsCommon.ToInt(cboPageCount.SelectedValue) - 1)) * clsCommon.ToInt(Session["recordPerPage"].ToString()) + ", " +
                         clsCommon.ToInt(Session["recordPerPage"].ToString());

                MySqlDataAdapter da = new MySqlDataAdapter(cmdstr, conn);
                da.SelectCommand.Parameters.AddWithValue("@userid", "%" + TextBox3.Text + "%");
                da.SelectCommand.Parameters.AddWithValue("@name", "%" + TextBox1.Text + "%");
                da.SelectCommand.Parameters.AddWithValue("@email", "%" + TextBox2.Text + "%");
                da.SelectCommand.Parameters.AddWithValue("@status", cboStatus.SelectedValue);
                DataSet ds = new DataSet();
                da.Fill(ds, "result");
                
                DataTable Table = ds.Tables["result"];
                if (Table.Rows.Count > 0)
                {
                    Session["lazyResultsCommon"] = Table;

                    GridView1.DataSource = Table;
                    GridView1.DataBind();
                    GridView1.Visible = true;
                    Label6.Visible = false;
                    DisplayHidePagerSetting("Show");

                    for (int i = 0; i <= GridView1.Rows.Count - 1; i++)
                    {
                        GridView1.Rows[i].Cells[(12 - ColumnEditDelete)].Attributes.Add("style", "display:none;");
                        GridView1.HeaderRow.Cells[(12 - ColumnEditDelete)].Attributes.Add("style", "display:none;");

                        GridView1.Rows[i].Cells[(8 - ColumnEditDelete)].Text = clsCommon.ToDateFormat(GridView1.Rows[i].Cells[(8 - ColumnEditDelete)].Text,
                            Convert.ToString(Session["JC_DateFormat"]), Session["languagePreference"]);
                        GridView1.Rows[i].Cells[(9 - ColumnEditDelete)].Text = clsCommon.ToDateFormat(GridView1.Rows[i].Cells[(9 - ColumnEditDelete)].Text,
                            Convert.ToString(Session["JC_DateFormat"]), Session["languagePreference"]);

                        if (ColumnEditDelete == 1)//view mode
                        {
                            GridView1.Rows[i].Cells[1 - ColumnEditDelete].Attributes.Add("style", "display:none;");
                            GridView1.HeaderRow.Cells[1 - ColumnEditDelete].Attributes.Add("style", "display:none;");
                        }
                    }
                }
                else
                {
                    GridView1.DataSource = Table;
                    GridView1.DataBind();
                    GridView1.Visible = false;
                    Label6.Visible = true;
                    DisplayHidePagerSetting("Hide");
                }

                conn.Close();

                // The arrow is added after binding, because DataBind recreates the header row and
                // would drop a control added earlier.
                if (Session["ADMIN_SortKey"] != null && Session["ADMIN_SortDirection"] != null)
                {
                    ShowGridViewSortImage();
                }
            }
            catch (Exception)
            {
                Response.Redirect("admin_error_log.aspx?errorPage=admin.aspx");
            }
        }

        /// <summary>
        /// Builds HTML summaries for five privilege groups from dt columns 10 to 24, three columns
        /// per group, and writes them into the five summary columns of the matching GridView1 row.
        /// dt therefore needs at least 25 columns and no more rows than the grid. A group is filled
        /// only when all three of its values are non-empty; the edit group keeps only column 13,
        /// and the manage group drops column 20. Example: columns 10, 11 and 12 holding 1, 0 and 1
        /// give a nested table with cells 1, 0, 1 for the view group.
        /// </summary>
        protected void DisplayPrivilegeDetails(DataTable dt)
        {
            string strView = "";
            string strEdit = "";
            string strDelete = "";
            string strManage = "";
            string strResearch = "";
            string strMainBegin = "<table class=\"classChild\" bgcolor=\"#EEEEEE\"> <tr valign=\"top\">"; 
            string strMainEnd = "</tr></table>";

            for (int j = 0; j <= dt.Rows.Count - 1; j++)
            {
                if (dt.Rows[j][10].ToString() != string.Empty &&
                    dt.Rows[j][11].ToString() != string.Empty && dt.Rows[j][12].ToString() != string.Empty)
                {
                    for (int i = 10; i <= 12; i++)
                    {
                        strView = strView + "<td>" + dt.Rows[j][i].ToString() + "</td>";
                    }
                    strView = strMainBegin + strView + strMainEnd;
                }

                if (dt.Rows[j][13].ToString() != string.Empty &&
                    dt.Rows[j][14].ToString() != string.Empty && dt.Rows[j][15].ToString() != string.Empty)
                {
                    for (int i = 13; i <= 15; i++)
                    {
                        if (i == 13)
                        {
                            strEdit = strEdit + "<td>" + dt.Rows[j][i].ToString() + "</td>";
                        }
                    }
                    strEdit = strMainBegin + strEdit + strMainEnd;
                }
                if (dt.Rows[j][16].ToString() != string.Empty &&
                    dt.Rows[j][17].ToString() != string.Empty && dt.Rows[j][18].ToString() != string.Empty)
                {
                    for (int i = 16; i <= 18; i++)
                    {
                        strDelete = strDelete + "<td>" + dt.Rows[j][i].ToString() + "</td>";
                    }
                    strDelete = strMainBegin + strDelete + strMainEnd;
                }
                if (dt.Rows[j][19].ToString() != string.Empty &&
                    dt.Rows[j][20].ToString() != string.Empty && dt.Rows[j][21].ToString() != string.Empty)
                {
                    for (int i = 19; i <= 21; i++)
                    {
                        if (i != 20)
                        {
                            strManage = strManage + "<td>" + dt.Rows[j][i].ToString() + "</td>";
                        }
                    }
                    strManage = strMainBegin + strManage + strMainEnd;
                }
                if (dt.Rows[j][22].ToString() != string.Empty &&
                    dt.Rows[j][23].ToString() != string.Empty && dt.Rows[j][24].ToString() != string.Empty)
                {
                    for (int i = 22; i <= 24; i++)
                    {
                        strResearch = strResearch + "<td>" + dt.Rows[j][i].ToString() + "</td>";
                    }
                    strResearch = strMainBegin + strResearch + strMainEnd;
                }

                // The header texts are rewritten with the same values on every pass of the loop.
                // Each one pairs a group title with the action words that label its sub-columns.
                GridView1.HeaderRow.Cells[13 - ColumnEditDelete].Text = ADMIN_ModuleView + "<table class=\"classChildHeader\"><tr><td>" +
                    Words_View + "</td><td>" + Words_Edit + "</td><td>" + Words_Delete;
                GridView1.HeaderRow.Cells[14 - ColumnEditDelete].Text = ADMIN_ModuleEdit + "<table class=\"classChildHeader\"><tr><td>" +
                    Words_View;
                GridView1.HeaderRow.Cells[15 - ColumnEditDelete].Text = ADMIN_ModuleDelete + "<table class=\"classChildHeader\"><tr><td>" +
                    Words_View + "</td><td>" + Words_Edit + "</td><td>" + Words_Delete;
                GridView1.HeaderRow.Cells[16 - ColumnEditDelete].Text = ADMIN_ModuleManage + "<table class=\"classChildHeader\"><tr><td>" +
                    Words_View + "</td><td>" + Words_Delete;
                GridView1.HeaderRow.Cells[17 - ColumnEditDelete].Text = ADMIN_ModuleResearch + "<table class=\"classChildHeader\"><tr><td>" +
                    Words_View + "</td><td>" + Words_Edit + "</td><td>" + Words_Delete;

                GridView1.Rows[j].Cells[13 - ColumnEditDelete].Text = strView;
                GridView1.Rows[j].Cells[14 - ColumnEditDelete].Text = strEdit;
                GridView1.Rows[j].Cells[15 - ColumnEditDelete].Text = strDelete;
                GridView1.Rows[j].Cells[16 - ColumnEditDelete].Text = strManage;
                GridView1.Rows[j].Cells[17 - ColumnEditDelete].Text = strResearch;

                // Cleared so that a group left empty on the next row does not show this row's
                // summary.
                strView = "";
                strEdit = "";
                strDelete = "";
                strManage = "";
                strResearch = "";
            }
        }


        /*
         * This event is triggered when a user clicks a header cell in the grid view.
         * */
        protected void GridView1_Sorting(object sender, GridViewSortEventArgs e)
        {
            // Each header click sorts with the stored direction and then flips it for the next
            // click. The property starts at Ascending, so the first click sorts ASC and the next
            // one sorts DESC, even when it is on another column. The session keeps the key and the
            // direction actually used; LoadGridView replays them on paging and updates, and
            // ShowGridViewSortImage uses them for the arrow.
            string sortExpression = e.SortExpression;

            Session["ADMIN_SortKey"] = sortExpression;

            if (GridViewSortDirection == SortDirection.Ascending)
            {
                GridViewSortDirection = SortDirection.Descending;
                Session["ADMIN_SortDirection"] = SORT_ASCENDING;
                SortGridView(sortExpression, " ASC");
            }
            else
            {
                GridViewSortDirection = SortDirection.Ascending;
                Session["ADMIN_SortDirection"] = SORT_DESCENDING;
                SortGridView(sortExpression, " DESC");
            }
        }

        //this property keeps track of the sort direction of the column that has been
        //sorted in the grid
        public SortDirection GridViewSortDirection
        {
            // Kept in view state, so the direction lasts across postbacks of this page but resets
            // on a fresh visit. A missing value is stored as Ascending on the first read.
            get
            {
                if (ViewState["sortDirection"] == null)
                    ViewState["sortDirection"] = SortDirection.Ascending;
                return (SortDirection)ViewState["sortDirection"];
            }
            set { ViewState["sortDirection"] = value; }
        }

        //This routine updates the grid with the sorted column and the changed sort order
        private void SortGridView(string ColumnName, string DetectAscDesc)
        {
            // Passes straight to the sorted load, which normalises the direction string.
            call(ColumnName, DetectAscDesc);
        }

        //This routine adds a sort indicator (arrow-up, arrow-down) in the column that has been sorted
        protected void ShowGridViewSortImage()
        {
            // clsGridIndex.GetColumnIndexAdmin maps the sort key to a header position, and -1
            // means no arrow is drawn. The position is shifted by ColumnEditDelete like every
            // other cell index. The image is a new control each time, so callers add it again
            // after every rebind or postback that rebuilds the header.
            if (Session["ADMIN_SortKey"] != null && Session["ADMIN_SortDirection"] != null)
            {
                int iIndex = clsGridIndex.GetColumnIndexAdmin(Session["ADMIN_SortKey"].ToString());
                if (-1 == iIndex)
                {
                    return;
                }

                Image sortImage = new Image();
                if (Session["ADMIN_SortDirection"].ToString() == SORT_ASCENDING)
                {
                    sortImage.ImageUrl = "images/arrow_up.gif";
                    sortImage.AlternateText = "Ascending Order";
                    sortImage.ToolTip = Sort_AscendingToolTip;
                }
                else
                {
                    sortImage.ImageUrl = "images/arrow_down.gif";
                    sortImage.AlternateText = "Descending Order";
                    sortImage.ToolTip = Sort_DescendingToolTip;
                }

                // Add the image to the appropriate header cell.
                GridViewRow headerRow = GridView1.HeaderRow;
                if (headerRow != null)
                {
                    headerRow.Cells[iIndex - ColumnEditDelete ].Controls.Add(sortImage);
                }
            }
        }

        /// <summary>
        /// Fills the labels and text fields from the resource manager for the given culture. It
        /// runs on every request from Page_Load, because the instance fields start empty each time
        /// and call(), RowDataBound and the message handlers read them. Some fields load from keys
        /// with other names; for example, ADMIN_UpdatedToDelete comes from ADMIN_DeletedTo.
        /// </summary>
        public void LoadData(System.Globalization.CultureInfo ci, System.Resources.ResourceManager rm)
        {
            ADMIN_Name.Text = rm.GetString("ADMIN_Name", ci);
            Center_Name = rm.GetString("Center_Name", ci);
            ADMIN_Email.Text = rm.GetString("ADMIN_Email", ci);
            ADMIN_BtnSearch.Text = rm.GetString("ADMIN_BtnSearch", ci);
            ADMIN_Name_Desc = rm.GetString("ADMIN_Name_Desc", ci);
            ADMIN_Email_Desc = rm.GetString("ADMIN_Email_Desc", ci);
            ADMIN_Module_Desc = rm.GetString("ADMIN_Module_Desc", ci);
            ADMIN_Access_Desc = rm.GetString("ADMIN_Access_Desc", ci);
            ADMIN_Add_Desc = rm.GetString("ADMIN_Add_Desc", ci);
            ADMIN_Edit_Desc = rm.GetString("ADMIN_Edit_Desc", ci);
            ADMIN_Delete_Desc = rm.GetString("ADMIN_Delete_Desc", ci);
            ADMIN_UploadList_Desc = rm.GetString("ADMIN_UploadList_Desc", ci);
            ADMIN_UploadAdd_Desc = rm.GetString("ADMIN_UploadAdd_Desc", ci);
            ADMIN_UserID.Text = rm.GetString("ADMIN_UserID", ci);
            lblMemberSta.Text = rm.GetString("ADMIN_Status", ci) + ":";
            hylAddNew.Text = rm.GetString("hylAddNew", ci);
            ADMIN_ConfirmDelete = rm.GetString("ADMIN_ConfirmDelete", ci);
            Words_Yes = rm.GetString("Words_Yes", ci);
            Words_No = rm.GetString("Words_No", ci);
            Content_btnUpdate = rm.GetString("Content_btnUpdate", ci);
            Center_UploadDelete = rm.GetString("Center_UploadDelete", ci);
            ADMIN_UpdatedToDelete = rm.GetString("ADMIN_DeletedTo", ci);
            Label6.Text = rm.GetString("Content_No_Record_Found", ci);
            GenericError = rm.GetString("GenericError", ci);
            ADMIN_UpdatedToEdit = rm.GetString("ADMIN_EditedTo", ci);
            lblTitle.Text = rm.GetString("admin_title", ci);
            Sort_AscendingToolTip = rm.GetString("Sort_AscendingToolTip", ci);
            Sort_DescendingToolTip = rm.GetString("Sort_DescendingToolTip", ci);
            ADMIN_NoUserSelected = rm.GetString("ADMIN_NoUserSelected", ci);
            lblUpdateAdmin.Text = rm.GetString("lblUpdateAdmin", ci);
            lblUserID.Text = rm.GetString("lblUserID", ci);
            lblName.Text = rm.GetString("lblName", ci);
            cmdOK.Text = rm.GetString("cmdOK", ci);
            cmdCancel.Text = rm.GetString("cmdCancel", ci);
            cmdUpdateAdmin.Text = rm.GetString("Words_Update", ci) + " " + rm.GetString("Words_AdminModule", ci);
            cmdAddNewAdmin.Text = rm.GetString("cmdAddNewAdmin", ci);
            Center_Module = rm.GetString("Center_Module", ci);
            Words_View = rm.GetString("Words_View", ci);
            Words_Edit = rm.GetString("Words_Edit", ci);
            Words_Delete = rm.GetString("Words_Delete", ci);
            ADMIN_ModuleView = rm.GetString("ADMIN_ModuleView", ci);
            ADMIN_ModuleResearch = rm.GetString("ADMIN_ModuleResearch", ci);
            ADMIN_ModuleEdit = rm.GetString("ADMIN_ModuleEdit", ci);
            ADMIN_ModuleDelete = rm.GetString("ADMIN_ModuleDelete", ci);
            ADMIN_ModuleManage = rm.GetString("ADMIN_ModuleManage", ci);
            Page_Last = rm.GetString("Page_Last", ci);
            Page_First = rm.GetString("Page_First", ci);
            Words_Page = rm.GetString("Words_Page", ci);
            CommonWordsPage = rm.GetString("CommonWordsPage", ci);
            lblCurrentPage.Text = Words_Page + ":";
            cmdFirst.ToolTip = rm.GetString("cmdFirst", ci);
            cmdLast.ToolTip = rm.GetString("cmdLast", ci);
            cmdNext.ToolTip = rm.GetString("cmdNext", ci);
            cmdPrevious.ToolTip = rm.GetString("cmdPrevious", ci);
            ADMIN_NoRecordSelectedForDelete = rm.GetString("ADMIN_NoRecordSelectedForDelete", ci);
            ADMIN_NoRecordSelectedForEdit = rm.GetString("ADMIN_NoRecordSelectedForEdit", ci);
            cmdEdit.ToolTip = rm.GetString("cmdEdit", ci);
            cmdDelete.ToolTip = rm.GetString("cmdDelete", ci);
            cmdDelete_ConfirmButtonExtender.ConfirmText = rm.GetString("cmdDelete_Confirm", ci);
            Email_Format_Iv = rm.GetString("Email_Format_Iv", ci);
            Words_Required = rm.GetString("Words_Required", ci);
            Words_OldPassword = rm.GetString("Words_OldPassword", ci);
        }


        /// <summary>
        /// Opens the privilege dialog with a freshly loaded user list. The modal is shown from the
        /// server on this postback.
        /// </summary>
        protected void cmdUpdateAdmin_Click(object sender, EventArgs e)
        {
            LoadDropdownlistUserID();
            cmdUpdateAdmin_ModalPopupExtender.Show();
        }

        protected void cmdOK_Click(object sender, EventArgs e)
        {
            // The blank first item means no user was chosen. The message is shown and the dialog
            // reopens with a reloaded list, and the pager is shown or hidden again according to
            // the grid's row count.
            if (cboUserID.SelectedValue == "")
            {
                DisplayAJAXMessage(ADMIN_NoUserSelected);
                LoadDropdownlistUserID();
                cmdUpdateAdmin_ModalPopupExtender.Show();

                if (GridView1.Rows.Count == 0)
                {
                    DisplayHidePagerSetting("Hide");
                }
                else
                {
                    DisplayHidePagerSetting("Show");
                }
            }
            else
            {
                // With a user chosen, all of that user's adminprivilege rows are deleted before
                // StoreUserModule inserts one row per module, so the stored rights are replaced,
                // not merged. Every inserted row gets the same timestamp in yyyy-MM-dd HH:mm:ss
                // form. The id passes through clsCommon.ToInt before it is joined into the SQL.
                DateTime dCur ;
                dCur = DateTime.Now;
                string dToday = dCur.ToString("yyyy-MM-dd HH:mm:ss");
    
                MyFunction.User_insert("delete from adminprivilege where adminuserid=" + clsCommon.ToInt(cboUserID.SelectedValue), conn);
                StoreUserModule(clsCommon.ToInt(cboUserID.SelectedValue), dToday);
                LoadGridView();

                // Hiding the name and the module grid leaves the dialog empty until the next user
                // is chosen.
                lblName.Visible = false;
                txtname.Visible = false;
                GridView3.Visible = false;

                msgBox1.alert(ADMIN_UpdatedToEdit);

            }
        }

        /*
         * This event was clicked when Cancel button in update dialog box was pressed
         */
        protected void cmdCancel_Click(object sender, EventArgs e)
        {
            // Cancel only hides the dialog's details; nothing is written.
            lblName.Visible = false;
            txtname.Visible = false;
            GridView3.Visible = false;

            if (GridView1.Rows.Count == 0)
            {
                DisplayHidePagerSetting("Hide");
            }
            else
            {
                DisplayHidePagerSetting("Show");
            }
        }

        /// <summary>
        /// The blank first item, with value "", is what cmdOK_Click and
        /// cboUserID_SelectedIndexChanged treat as no selection. Only accounts with userrole
        /// 'system administrator' and an isWho other than 'employee' are listed, each shown as "id
        /// - login" with the id as the value; for example, "12 - ops" has value "12".
        /// </summary>
        protected void LoadDropdownlistUserID()
        {

            cboUserID.Items.Clear();

            ListItem li = new ListItem();

            li.Text = ""; //All
            li.Value = "";

            cboUserID.Items.Add(li);

            conn2.Open();

            MySqlDataAdapter da = new MySqlDataAdapter("Select field_id, login, status from adminuser  where userrole = 'system administrator' and isWho!='employee'", conn2);
            DataSet ds = new DataSet();
            da.Fill(ds, "result");
            DataTable dt = ds.Tables["result"];
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i <= dt.Rows.Count - 1; i++)
                {
                    li = new ListItem();
                    li.Text = dt.Rows[i][0].ToString() + " - " + dt.Rows[i][1].ToString() + "";
                    li.Value = dt.Rows[i][0].ToString() ?? "";

                    cboUserID.Items.Add(li);
                }
            }

            conn2.Close();
            li = null;
        }

        /*
         * <summary>
         * Load the Grid in the modal extender titled "your_privilege.png"
         * </summary>
         */
        protected void LoadDataGridUserPrivilege(string userid)
        {
            // Lists every tab with status '1' in field_id order, with the three right columns
            // starting false, then overlays the user's stored rights. Cell 0 holds the tab id and
            // is hidden. Cell 1 holds the page title, which is rewritten to a module label for the
            // five known codes; the admin row also gets a white background.
            conn2.Open();
            MySqlDataAdapter da = new MySqlDataAdapter("select field_id, page_title, '1' as credential, '1' as information, '1' as history, "
                + " false as chkCheckV, false as chkCheckE, false as chkCheckD from tabs where status='1' order by field_id", conn2);
            DataSet ds = new DataSet();
            da.Fill(ds, "result");
            DataTable dt = ds.Tables["result"];

            if (dt.Rows.Count > 0)
            {
                GridView3.DataSource = dt;
                GridView3.DataBind();

                for (int i = 0; i <= GridView3.Rows.Count - 1; i++)
                {
                    GridView3.Rows[i].Cells[0].Attributes.Add("style", "display:none;");
                    GridView3.HeaderRow.Cells[0].Attributes.Add("style", "display:none;");

                    if (GridView3.Rows[i].Cells[1].Text.Equals("admin"))
                    {
                        GridView3.Rows[i].BackColor = System.Drawing.Color.White;
                        GridView3.Rows[i].Cells[1].Text = Module_UserManagement;
                    }
                    else if (GridView3.Rows[i].Cells[1].Text.Equals("user"))
                    {
                        GridView3.Rows[i].Cells[1].Text = Module_User;
                    }
                    else if (GridView3.Rows[i].Cells[1].Text.Equals("transaction"))
                    {
                        GridView3.Rows[i].Cells[1].Text = Module_Transaction;
                    }
                    else if (GridView3.Rows[i].Cells[1].Text.Equals("terminal"))
                    {
                        GridView3.Rows[i].Cells[1].Text = Module_TerminalList;
                    }
                    else if (GridView3.Rows[i].Cells[1].Text.Equals("terminallog"))
                    {
                        GridView3.Rows[i].Cells[1].Text = Module_TerminalSystemLog;
                    }
                }

                // The fixed rules for special modules (hidden and pre-checked boxes) are applied
                // before the stored rights are read.
                SetDefaultModulePrivilege();

                conn.Open();
                MySqlDataAdapter da1 = new MySqlDataAdapter("SELECT d.tab_id, credential, information, history"
                    + " FROM adminprivilege d  WHERE adminuserid= @userid ORDER by d.tab_id", conn);
                da1.SelectCommand.Parameters.AddWithValue("@userid", userid);
                DataSet ds1 = new DataSet();
                da1.Fill(ds1, "result");
                DataTable dt1 = ds1.Tables["result"];
                if (dt1.Rows.Count > 0)
                {
                    CheckBox chkCheckV = new CheckBox();
                    CheckBox chkCheckE = new CheckBox();
                    CheckBox chkCheckD = new CheckBox();

                    // Exactly six stored rows are matched to grid rows by position, and a row's
                    // boxes are set only when its tab_id equals the hidden id in the same
                    // position. Any other count maps each stored row to grid row tab_id - 1, which
                    // needs tab ids running 1, 2, 3 in grid order. For example, tab_id 4 sets the
                    // boxes of the fourth row, index 3.
                    if (dt1.Rows.Count == 6)
                    {
                        for (int i = 0; i <= GridView3.Rows.Count - 1; i++)
                        {
                            chkCheckV = (CheckBox)GridView3.Rows[i].Cells[2].FindControl("chkCheckV");
                            chkCheckE = (CheckBox)GridView3.Rows[i].Cells[3].FindControl("chkCheckE");
                            chkCheckD = (CheckBox)GridView3.Rows[i].Cells[4].FindControl("chkCheckD");

                            if ((dt1.Rows[i][0].ToString()).Equals(GridView3.Rows[i].Cells[0].Text))
                            {
                                // credential, information and history map to the view, edit and
                                // delete boxes, and a box is checked only for the text "1".
                                if ((dt1.Rows[i][1].ToString()) == "1")
                                {
                                    chkCheckV.Checked = true;
                                }
                                else
                                {
                                    chkCheckV.Checked = false;
                                }
                                if ((dt1.Rows[i][2].ToString()) == "1")
                                {
                                    chkCheckE.Checked = true;
                                }
                                else
                                {
                                    chkCheckE.Checked = false;
                                }
                                if ((dt1.Rows[i][3].ToString()) == "1")
                                {
                                    chkCheckD.Checked = true;
                                }
                                else
                                {
                                    chkCheckD.Checked = false;
                                }
                            }
                        }

                        // Once the row boxes are set, the header box of any column whose row boxes
                        // are all checked is checked too.
                        CheckedSelectAllPrivilege();
                    }
                    else
                    {
                        int j = 0;

                        for (int i = 0; i <= dt1.Rows.Count - 1; i++)
                        {
                            j = clsCommon.ToInt(dt1.Rows[i][0].ToString()) - 1;

                            chkCheckV = (CheckBox)GridView3.Rows[j].Cells[2].FindControl("chkCheckV");
                            chkCheckE = (CheckBox)GridView3.Rows[j].Cells[3].FindControl("chkCheckE");
                            chkCheckD = (CheckBox)GridView3.Rows[j].Cells[4].FindControl("chkCheckD");

                            if ((dt1.Rows[i][1].ToString()) == "1")
                            {
                                chkCheckV.Checked = true;
                            }
                            else
                            {
                                chkCheckV.Checked = false;
                            }
                            if ((dt1.Rows[i][2].ToString()) == "1")
                            {
                                chkCheckE.Checked = true;
                            }
                            else
                            {
                                chkCheckE.Checked = false;
                            }
                            if ((dt1.Rows[i][3].ToString()) == "1")
                            {
                                chkCheckD.Checked = true;
                            }
                            else
                            {
                                chkCheckD.Checked = false;
                            }
                        }

                        CheckedSelectAllPrivilege();
                    }
                }
                conn.Close();

                // Header texts are localized after binding. The view, edit and delete headers are
                // labels inside their header cells rather than plain cell text.
                GridView3.HeaderRow.Cells[1].Text = Center_Module;

                Label labelv = new Label();
                labelv = (Label)GridView3.HeaderRow.Cells[2].FindControl("lblCheckView");
                labelv.Text = Words_View;

                Label labele = new Label();
                labele = (Label)GridView3.HeaderRow.Cells[3].FindControl("lblCheckEdit");
                labele.Text = Words_Edit;

                Label labeld = new Label();
                labeld = (Label)GridView3.HeaderRow.Cells[4].FindControl("lblCheckDelete");
                labeld.Text = Words_Delete;
            }
            // conn2 closes here whether or not any tabs were found. conn is opened and closed only
            // when tabs were found.
            conn2.Close();
        }

        /// <summary>
        /// Counts the unchecked row boxes in each column and checks the header box of every column
        /// that has none. It only ever checks header boxes; one that is already checked stays
        /// checked even when some row box is clear.
        /// </summary>
        protected void CheckedSelectAllPrivilege()
        {
            int cntNotChecked = 0;
            int cntNotChecked1 = 0;
            int cntNotChecked2 = 0;

            CheckBox chkCheckView = new CheckBox();
            CheckBox chkCheckEdit = new CheckBox();
            CheckBox chkCheckDelete = new CheckBox();
            CheckBox chkCheck = new CheckBox();
            CheckBox chkCheck1 = new CheckBox();
            CheckBox chkCheck2 = new CheckBox();

            chkCheckView = (CheckBox)GridView3.HeaderRow.Cells[2].FindControl("chkCheckV");//header cell
            chkCheckEdit = (CheckBox)GridView3.HeaderRow.Cells[3].FindControl("chkCheckE");//header cell
            chkCheckDelete = (CheckBox)GridView3.HeaderRow.Cells[4].FindControl("chkCheckD");//header cell
            for (int i = 0; i <= GridView3.Rows.Count - 1; i++)
            {
                chkCheck = (CheckBox)GridView3.Rows[i].Cells[2].FindControl("chkCheckV");
                chkCheck1 = (CheckBox)GridView3.Rows[i].Cells[3].FindControl("chkCheckE");
                chkCheck2 = (CheckBox)GridView3.Rows[i].Cells[4].FindControl("chkCheckD");

                if (chkCheck.Checked == false) { cntNotChecked++; }
                if (chkCheck1.Checked == false) { cntNotChecked1++; }
                if (chkCheck2.Checked == false) { cntNotChecked2++; }

            }

            if (cntNotChecked == 0)
            {
                chkCheckView.Checked = true;
            }

            if (cntNotChecked1 == 0)
            {
                chkCheckEdit.Checked = true;
            }

            if (cntNotChecked2 == 0)
            {
                chkCheckDelete.Checked = true;
            }
        }

        /// <summary>
        /// The blank item hides the name and the module grid and clears the name. Any real id loads
        /// that user's rights and login.
        /// </summary>
        protected void cboUserID_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cboUserID.SelectedValue != "")
            {
                LoadPanelDetails();
            }
            else
            {
                txtname.Visible = false;
                lblName.Visible = false;
                GridView3.Visible = false;

                txtname.Text = "";
            }
        }

        /// <summary>
        /// Shows the module grid before loading it, then looks up the login for the selected id.
        /// The name and its label stay hidden if no account has that id.
        /// </summary>
        protected void LoadPanelDetails()
        {
            GridView3.Visible = true;
            LoadDataGridUserPrivilege(cboUserID.SelectedValue);//set to secondary

            conn2.Open();
            MySqlDataAdapter da = new MySqlDataAdapter("select login from adminuser where field_id=@id", conn2);
            da.SelectCommand.Parameters.AddWithValue("@id", cboUserID.SelectedValue);
            DataSet ds = new DataSet();
            da.Fill(ds, "result");
            DataTable dt = ds.Tables["result"];
            if (dt.Rows.Count > 0)
            {
                txtname.Visible = true;
                lblName.Visible = true;
                txtname.Text = dt.Rows[0][0].ToString();
            }
            conn2.Close();
        }

        /// <summary>
        /// A row view box changed. The header view box is checked only when no row view box is
        /// clear. SetDefaultModulePrivilege then reapplies the forced boxes.
        /// </summary>
        protected void chkCheckV_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox chkCheck = new CheckBox();
            CheckBox chkCheckView = new CheckBox();
            int cntNotChecked = 0;

            for (int i = 0; i <= GridView3.Rows.Count - 1; i++)
            {
                chkCheck = (CheckBox)GridView3.Rows[i].Cells[2].FindControl("chkCheckV");

                if (chkCheck.Checked == false)
                {
                    cntNotChecked++;
                }
            }
            chkCheckView = (CheckBox)GridView3.HeaderRow.Cells[2].FindControl("chkCheckV");//header cell

            if (cntNotChecked >= 1)
            {
                chkCheckView.Checked = false;
            }
            else
            {
                chkCheckView.Checked = true;
            }

            SetDefaultModulePrivilege();
        }

        /// <summary>
        /// The header view box sets every row view box to its own state, and the forced boxes are
        /// reapplied afterwards.
        /// </summary>
        protected void chkSelectAllV_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox chkCheck = new CheckBox();
            CheckBox chkCheckView = new CheckBox();

            chkCheckView = (CheckBox)GridView3.HeaderRow.Cells[2].FindControl("chkCheckV");//header cell
            if (chkCheckView.Checked)
            {
                for (int i = 0; i <= GridView3.Rows.Count - 1; i++)
                {
                    chkCheck = (CheckBox)GridView3.Rows[i].Cells[2].FindControl("chkCheckV");
                    chkCheck.Checked = true;
                }
            }
            else
            {
                for (int i = 0; i <= GridView3.Rows.Count - 1; i++)
                {
                    chkCheck = (CheckBox)GridView3.Rows[i].Cells[2].FindControl("chkCheckV");
                    chkCheck.Checked = false;
                }
            }

            SetDefaultModulePrivilege();
        }

        /// <summary>
        /// A checked edit box also checks the view box of its row, except on the Transaction and
        /// Terminal System Log rows, whose edit boxes are hidden and forced on. Those forced boxes
        /// count as checked, so they do not stop the header edit box from being checked.
        /// </summary>
        protected void chkCheckE_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox chkCheck1 = new CheckBox();
            CheckBox chkCheckEdit = new CheckBox();
            int cntNotChecked1 = 0;

            for (int i = 0; i <= GridView3.Rows.Count - 1; i++)
            {
                chkCheck1 = (CheckBox)GridView3.Rows[i].Cells[3].FindControl("chkCheckE");
                if (chkCheck1.Checked == false)
                {
                    cntNotChecked1++;
                }
                else
                {
                    if (GridView3.Rows[i].Cells[1].Text != Module_Transaction && GridView3.Rows[i].Cells[1].Text != Module_TerminalSystemLog)
                    {
                        CheckPrivilege_View(i);
                    }
                }
            }
            chkCheckEdit = (CheckBox)GridView3.HeaderRow.Cells[3].FindControl("chkCheckE");
            if (cntNotChecked1 >= 1)
            {
                chkCheckEdit.Checked = false;
            }
            else
            {
                chkCheckEdit.Checked = true;
            }

            SetDefaultModulePrivilege();
        }

        /// <summary>
        /// Select-all skips the Transaction and Terminal System Log rows, whose edit boxes
        /// SetDefaultModulePrivilege forces on anyway, and checks view on every row it touches.
        /// Clearing unchecks every edit box, the forced ones included, and the closing
        /// SetDefaultModulePrivilege call checks those again.
        /// </summary>
        protected void chkSelectAllE_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox chk1 = new CheckBox();
            CheckBox chkCheckEdit = new CheckBox();

            chkCheckEdit = (CheckBox)GridView3.HeaderRow.Cells[3].FindControl("chkCheckE");

            if (chkCheckEdit.Checked)
            {
                for (int i = 0; i <= GridView3.Rows.Count - 1; i++)
                {
                    if (GridView3.Rows[i].Cells[1].Text != Module_Transaction && GridView3.Rows[i].Cells[1].Text != Module_TerminalSystemLog)
                    {
                        chk1 = (CheckBox)GridView3.Rows[i].Cells[3].FindControl("chkCheckE");
                        chk1.Checked = true;
                        CheckPrivilege_View(i);
                    }
                }
            }
            else
            {
                for (int i = 0; i <= GridView3.Rows.Count - 1; i++)
                {
                    chk1 = (CheckBox)GridView3.Rows[i].Cells[3].FindControl("chkCheckE");
                    chk1.Checked = false;
                }
            }

            SetDefaultModulePrivilege();
        }

        /// <summary>
        /// The same rule for delete, but only the Transaction row is excluded: a checked delete box
        /// on any other row, Terminal System Log included, also checks that row's view box.
        /// </summary>
        protected void chkCheckD_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox chkCheck2 = new CheckBox();
            CheckBox chkCheckDelete = new CheckBox();
            int cntNotChecked2 = 0;

            for (int i = 0; i <= GridView3.Rows.Count - 1; i++)
            {
                chkCheck2 = (CheckBox)GridView3.Rows[i].Cells[4].FindControl("chkCheckD");
                if (chkCheck2.Checked == false)
                {
                    cntNotChecked2++;
                }
                else
                {
                    if (GridView3.Rows[i].Cells[1].Text != Module_Transaction)
                    {
                        CheckPrivilege_View(i);
                    }
                }
            }
            chkCheckDelete = (CheckBox)GridView3.HeaderRow.Cells[4].FindControl("chkCheckD");
            if (cntNotChecked2 >= 1)
            {
                chkCheckDelete.Checked = false;
            }
            else
            {
                chkCheckDelete.Checked = true;
            }

            SetDefaultModulePrivilege();
        }

        /// <summary>
        /// Works like select-all for edit, except that only the Transaction row is skipped when
        /// checking.
        /// </summary>
        protected void chkSelectAllD_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox chkCheck2 = new CheckBox();
            CheckBox chkCheckDelete = new CheckBox();

            chkCheckDelete = (CheckBox)GridView3.HeaderRow.Cells[4].FindControl("chkCheckD");

            if (chkCheckDelete.Checked)
            {
                for (int i = 0; i <= GridView3.Rows.Count - 1; i++)
                {
                    if (GridView3.Rows[i].Cells[1].Text != Module_Transaction)
                    {
                        chkCheck2 = (CheckBox)GridView3.Rows[i].Cells[4].FindControl("chkCheckD");
                        chkCheck2.Checked = true;
                        CheckPrivilege_View(i);
                    }
                }
            }
            else
            {
                for (int i = 0; i <= GridView3.Rows.Count - 1; i++)
                {
                    chkCheck2 = (CheckBox)GridView3.Rows[i].Cells[4].FindControl("chkCheckD");
                    chkCheck2.Checked = false;
                }
            }

            SetDefaultModulePrivilege();
        }

        /// <summary>
        /// Checks the view box of the given row, then checks the header view box if no row view box
        /// is clear. Like CheckedSelectAllPrivilege, it never clears the header box.
        /// </summary>
        protected void CheckPrivilege_View(int rowNo)
        {
            CheckBox chkCheck = new CheckBox();
            chkCheck = (CheckBox)GridView3.Rows[rowNo].Cells[2].FindControl("chkCheckV");
            chkCheck.Checked = true;

            //check for the header checkbox
            CheckBox chkCheckView = new CheckBox();

            int cntNotChecked = 0;
            for (int i = 0; i <= GridView3.Rows.Count - 1; i++)
            {
                chkCheck = (CheckBox)GridView3.Rows[i].Cells[2].FindControl("chkCheckV");
                if (chkCheck.Checked == false) { cntNotChecked++; }
            }
            chkCheckView = (CheckBox)GridView3.HeaderRow.Cells[2].FindControl("chkCheckV");

            if (cntNotChecked == 0)
            {
                chkCheckView.Checked = true;
            }
        }

        /// <summary>
        /// Fixed rules for special modules, applied after every load and checkbox change. Terminal
        /// System Log has its edit box hidden and checked. Transaction has its edit and delete
        /// boxes hidden and checked. A row whose title is still the raw text "Profile" is hidden
        /// with all three boxes checked. Rows are recognised by cell text, so these rules depend on
        /// the labels written in LoadDataGridUserPrivilege.
        /// </summary>
        protected void SetDefaultModulePrivilege()
        {
            CheckBox chkCheckView = new CheckBox();
            CheckBox chkCheckEdit = new CheckBox();
            CheckBox chkCheckDel = new CheckBox();

            for (int i = 0; i <= GridView3.Rows.Count - 1; i++)
            {
                chkCheckView = (CheckBox)GridView3.Rows[i].Cells[2].FindControl("chkCheckV");
                chkCheckEdit = (CheckBox)GridView3.Rows[i].Cells[3].FindControl("chkCheckE");
                chkCheckDel = (CheckBox)GridView3.Rows[i].Cells[4].FindControl("chkCheckD");

                if (GridView3.Rows[i].Cells[1].Text == Module_TerminalSystemLog)
                {
                    chkCheckEdit.Visible = false;
                    chkCheckEdit.Checked =true;
                }
                if (GridView3.Rows[i].Cells[1].Text == Module_Transaction)
                {
                    chkCheckEdit.Visible = false;
                    chkCheckDel.Visible = false;

                    chkCheckEdit.Checked = true ;
                    chkCheckDel.Checked = true;
                }
                if (GridView3.Rows[i].Cells[1].Text == "Profile")
                {
                    GridView3.Rows[i].Visible = false;

                    chkCheckEdit.Checked = true;
                    chkCheckDel.Checked = true;
                    chkCheckView.Checked = true;
                }
            }
        }

        /// <summary>
        /// Turns each GridView3 row into at most one adminprivilege row, storing view, edit and
        /// delete as credential, information and history values of 0 or 1. Implied rights are added
        /// first: Terminal System Log with delete gets view, and User, Terminal List and User
        /// Management with edit or delete get view, with the view box checked to match. A row with
        /// no right at all is skipped. The caller must delete the user's old rows first.
        /// </summary>
        protected void StoreUserModule(int userID, string date)
        {
            CheckBox chkCheckView = new CheckBox();
            CheckBox chkCheckEdit = new CheckBox();
            CheckBox chkCheckDel = new CheckBox();
            int fieldid = 0;

            int i_chkCheckV = 0;
            int i_chkCheckE = 0;
            int i_chkCheckD = 0;

            for (int i = 0; i <= GridView3.Rows.Count - 1; i++)
            {
                chkCheckView = (CheckBox)GridView3.Rows[i].Cells[2].FindControl("chkCheckV");
                chkCheckEdit = (CheckBox)GridView3.Rows[i].Cells[3].FindControl("chkCheckE");
                chkCheckDel = (CheckBox)GridView3.Rows[i].Cells[4].FindControl("chkCheckD");
                fieldid = clsCommon.ToInt(GridView3.Rows[i].Cells[0].Text);

                i_chkCheckV = 0;
                i_chkCheckE = 0;
                i_chkCheckD = 0;

                if (chkCheckView.Checked) { i_chkCheckV = 1; }
                if (chkCheckEdit.Checked) { i_chkCheckE = 1; }
                if (chkCheckDel.Checked) { i_chkCheckD = 1; }

                if (GridView3.Rows[i].Cells[1].Text == Module_TerminalSystemLog)
                {
                    if (i_chkCheckD == 1)
                    {
                        i_chkCheckV = 1;
                        chkCheckView.Checked = true;
                    }
                }
                else if (GridView3.Rows[i].Cells[1].Text == Module_User ||
                    GridView3.Rows[i].Cells[1].Text == Module_TerminalList ||
                    GridView3.Rows[i].Cells[1].Text == Module_UserManagement)
                {
                    if (i_chkCheckD == 1 || i_chkCheckE == 1)
                    {
                        i_chkCheckV = 1;
                        chkCheckView.Checked = true;
                    }
                }

                // Two modules with partly forced boxes have extra conditions. Terminal System Log
                // is stored only with view or delete, since its edit box is always checked;
                // Transaction is stored only with view, since its edit and delete boxes are always
                // checked. Example: a Transaction row with view clear has E = 1, D = 1 and V = 0,
                // passes the any-right test, and is still not stored.
                if (i_chkCheckD != 0 || i_chkCheckE != 0 || i_chkCheckV != 0)
                {
                    if (GridView3.Rows[i].Cells[1].Text == Module_TerminalSystemLog)
                    {
                        if (i_chkCheckV == 1 || i_chkCheckD == 1)
                        {
                            // The values joined into the statement are the ints userID and
                            // fieldid, the 0 or 1 flags, and the date string built by cmdOK_Click.
                            MyFunction.User_insert("INSERT INTO adminprivilege set adminuserid=" +
                             userID + ",tab_id=" + fieldid + ",createddate='" + date + "',credential=" + i_chkCheckV +
                             ",information=" + i_chkCheckE + ",history=" + i_chkCheckD, conn);
                        }

                    }
                    else if (GridView3.Rows[i].Cells[1].Text == Module_Transaction)
                    {
                        if (i_chkCheckV == 1)
                        {
                            MyFunction.User_insert("INSERT INTO adminprivilege set adminuserid=" +
                             userID + ",tab_id=" + fieldid + ",createddate='" + date + "',credential=" + i_chkCheckV +
                             ",information=" + i_chkCheckE + ",history=" + i_chkCheckD, conn);
                        }
                    }
                    else
                    {
                        MyFunction.User_insert("INSERT INTO adminprivilege set adminuserid=" +
                        userID + ",tab_id=" + fieldid + ",createddate='" + date + "',credential=" + i_chkCheckV +
                        ",information=" + i_chkCheckE + ",history=" + i_chkCheckD, conn);
                    }
                }
            }
        }

        protected void cmdTriggerCFromJS_Click(object sender, EventArgs e)
        {
        }

        //admin
        protected void cmdAddNewAdmin_Click(object sender, EventArgs e)
        {
            Response.Redirect("admin_add.aspx");
        }

        /// <summary>
        /// The add and update-rights buttons are shown when the user holds any edit or delete right
        /// and hidden in view mode.
        /// </summary>
        protected void IsAdminProperties(bool isadmin)
        {
            if (isadmin)
            {
                cmdUpdateAdmin.Visible = true;
                cmdAddNewAdmin.Visible = true;
            }
            else
            {
                cmdUpdateAdmin.Visible = false;
                cmdAddNewAdmin.Visible = false;
            }
        }

        protected void cboPageCount_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Picking a page number reloads the selected page without moving the index.
            LoadNewGridData("");
        }

        protected void cmdFirst_Click(object sender, EventArgs e)
        {
            LoadNewGridData("first");
        }

        protected void cmdPrevious_Click(object sender, EventArgs e)
        {
            LoadNewGridData("prev");
        }

        protected void cmdNext_Click(object sender, EventArgs e)
        {
            LoadNewGridData("next");
        }

        protected void cmdLast_Click(object sender, EventArgs e)
        {
            LoadNewGridData("last");
        }

        /// <summary>
        /// Moves the selected page for "first", "prev", "next" and "last", then reloads with the
        /// current sort and updates the range label. Any other text, as from the dropdown, just
        /// reloads the selected page. At either end the move is refused with a message and no
        /// reload: with 3 pages and index 2 selected, "next" compares 2 with 3 - 1 and shows
        /// Page_Last. Without Session["pageCount"] no move happens, but the reload still runs.
        /// </summary>
        protected void LoadNewGridData(string str)
        {
            if (Session["pageCount"] != null)
            {
                int iIndex = cboPageCount.SelectedIndex;

                //First
                if (str == "first")
                {
                    cboPageCount.SelectedIndex = 0;
                }
                    //Previous
                else if (str == "prev")
                {
                    if (iIndex == 0)
                    {
                        DisplayAJAXMessage(Page_First);
                        return;
                    }
                    else
                    {
                        cboPageCount.SelectedIndex = iIndex - 1;
                    }
                }
                    //Next
                else if (str == "next")
                {
                    if (iIndex == (clsCommon.ToInt(Session["pageCount"].ToString()) - 1))
                    {
                        DisplayAJAXMessage(Page_Last);
                        return;
                    }
                    else
                    {
                        cboPageCount.SelectedIndex = iIndex + 1;
                    }
                }
                    //Last
                else if (str == "last")
                {
                    cboPageCount.SelectedIndex = clsCommon.ToInt(Session["pageCount"].ToString()) - 1;
                }
            }

            LoadGridView();
            DisplayGridPagingRecords();
        }

        /// <summary>
        /// The label shows the 1-based record range of the current page. Page 3 at 10 per page
        /// gives 21-30. When fewer rows than a full page were bound, the end is start + rows - 1,
        /// so 5 rows on page 3 give 21-25.
        /// </summary>
        protected void DisplayGridPagingRecords()
        {
            int startIndexValue = (clsCommon.ToInt(cboPageCount.SelectedValue) - 1) * clsCommon.ToInt(Session["recordPerPage"].ToString()) + 1;
            int endIndexValue = clsCommon.ToInt(cboPageCount.SelectedValue) * clsCommon.ToInt(Session["recordPerPage"].ToString());

            if (clsCommon.ToInt(Session["recordPerPage"].ToString()) > GridView1.Rows.Count)
            {
                endIndexValue = startIndexValue + GridView1.Rows.Count - 1;
            }

            lblCurrentShowing.Text = "" + startIndexValue + "-" + endIndexValue + " ";
        }

        /// <summary>
        /// Registers one of two client functions, HideExport() or ShowGridPaging(), to run once the
        /// response or partial update loads; any other argument registers nothing. The two keys
        /// differ, so a hide and a show in the same request both run.
        /// </summary>
        protected void DisplayHidePagerSetting(String str)
        {
            if (str.Equals("Hide"))//hide pager setting
            {
                ScriptManager.RegisterStartupScript(this, Type.GetType("System.String")
                    , "HideExportDisp"
                    , "HideExport();"
                    , true);
            }
            else if (str.Equals("Show"))//show pager setting
            {
                ScriptManager.RegisterStartupScript(this, Type.GetType("System.String")
                    , "HidePagerDisp"
                    , "ShowGridPaging();"
                    , true);
            }
        }

        /// <summary>
        /// Every reload after the first goes through here. With both sort values in the session the
        /// sorted load replays them; with neither, the unsorted load runs; if only one is set,
        /// nothing is reloaded. GridView1_Sorting always sets both together.
        /// </summary>
        protected void LoadGridView()
        {
            if (Session["ADMIN_SortKey"] != null && Session["ADMIN_SortDirection"] != null)
            {
                string temp1 = (string)Session["ADMIN_SortKey"];
                string temp2 = (string)Session["ADMIN_SortDirection"];

                call(temp1, temp2);
            }
            if (Session["ADMIN_SortKey"] == null && Session["ADMIN_SortDirection"] == null)
            {
                call();
            }
        }

        /// <summary>
        /// A row checkbox changed. Any row still in edit mode is cancelled first, which rebinds the
        /// grid; then the header select-all box is checked only if no row box is clear. The sort
        /// arrow is added again because a control added in code is not kept across postbacks.
        /// </summary>
        protected void chkCheck_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox chkCheck = new CheckBox();
            CheckBox chkCheckView = new CheckBox();
            int cntNotChecked = 0;

            for (int i = 0; i <= GridView1.Rows.Count - 1; i++)
            {
                //if edit mode
                if (GridView1.Rows[i].RowState == DataControlRowState.Edit ||
                    GridView1.Rows[i].RowState == (DataControlRowState.Alternate |
                                   DataControlRowState.Edit))
                {
                    GridView1_RowCancelingEdit(null,null);
                }

                chkCheck = (CheckBox)GridView1.Rows[i].Cells[1 - ColumnEditDelete].FindControl("chkCheck");

                if (chkCheck.Checked == false)
                {
                    cntNotChecked++;
                }
            }

            chkCheckView = (CheckBox)GridView1.HeaderRow.Cells[1 - ColumnEditDelete].FindControl("chkSelectAll");

            if (cntNotChecked >= 1)
            {
                chkCheckView.Checked = false;
            }
            else
            {
                chkCheckView.Checked = true;
            }

            ShowGridViewSortImage();
        }

        /// <summary>
        /// The header select-all box sets every row checkbox to its own state. When checking, rows
        /// in edit mode are cancelled first.
        /// </summary>
        protected void chkSelectAll_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox chk = new CheckBox();
            CheckBox chkCheckView = new CheckBox();

            chkCheckView = (CheckBox)GridView1.HeaderRow.Cells[1- ColumnEditDelete].FindControl("chkSelectAll");//header cell
            if (chkCheckView.Checked)
            {
                for (int i = 0; i <= GridView1.Rows.Count - 1; i++)
                {
                    //if edit mode
                    if (GridView1.Rows[i].RowState == DataControlRowState.Edit ||
                        GridView1.Rows[i].RowState == (DataControlRowState.Alternate |
                                       DataControlRowState.Edit))
                    {
                        GridView1_RowCancelingEdit(null, null);
                    }

                    chk = (CheckBox)GridView1.Rows[i].Cells[1- ColumnEditDelete].FindControl("chkCheck");
                    chk.Checked = true;
                }
            }
            else
            {
                for (int i = 0; i <= GridView1.Rows.Count - 1; i++)
                {
                    chk = (CheckBox)GridView1.Rows[i].Cells[1- ColumnEditDelete].FindControl("chkCheck");
                    chk.Checked = false;
                }
            }

            ShowGridViewSortImage();
        }

        /// <summary>
        /// Collects the checked rows for editlist.aspx. For each one, the field_id cell is used to
        /// read that account from the admin table by `no`, and the ten selected values are added by
        /// position to a ten-column table named after the grid's fields. Fill opens and closes conn
        /// itself, since conn is closed here. With at least one row, the table and a "SearchMember"
        /// marker go into the session before the redirect; with none, a message is shown.
        /// </summary>
        protected void cmdEdit_Click(object sender, ImageClickEventArgs e)
        {
            string[] prow = new string[10];
            DataTable dt = new DataTable();

            dt.Columns.Clear();
            dt.Columns.Add("field_id");
            dt.Columns.Add("createddate");
            dt.Columns.Add("login");
            dt.Columns.Add("adminname");
            dt.Columns.Add("password");
            dt.Columns.Add("email");
            dt.Columns.Add("created_date");
            dt.Columns.Add("lastLogin_date");
            dt.Columns.Add("status");
            dt.Columns.Add("userlogin");

            CheckBox chkCheckView = new CheckBox();
            int cntChecked = 0;

            for (int i = 0; i <= GridView1.Rows.Count - 1; i++)
            {                
                //check
                chkCheckView = (CheckBox)GridView1.Rows[i].Cells[1 - ColumnEditDelete].FindControl("chkCheck");
                if (chkCheckView.Checked)
                {
                    cntChecked++;

                    prow[0] = GridView1.Rows[i].Cells[2 - ColumnEditDelete].Text.Trim();
                    // The account as editlist.aspx lays it out, with the phone, access level and remarks the grid does not show.
                    MySqlDataAdapter adpAccount = new MySqlDataAdapter("SELECT `no`, login, name, '', telephone, email, CAST(date_issued AS CHAR), '', privilege, remarks FROM admin WHERE `no` = @no", conn);
                    adpAccount.SelectCommand.Parameters.AddWithValue("@no", clsCommon.ToInt(prow[0]));
                    DataTable dtAccount = new DataTable();
                    adpAccount.Fill(dtAccount);
                    dt.Rows.Add(dtAccount.Rows[0].ItemArray);
                }
            }

            if (cntChecked > 0)
            {
                //store session
                Session["message"] = "SearchMember";
                Session["edt_dtKey_admin_DataTable"] = dt;

                Response.Redirect("editlist.aspx?name=admin");
            }
            else
            {
                msgBox1.alert(ADMIN_NoRecordSelectedForEdit);
            }
        }


        protected void cmdDelete_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            CheckBox chkCheckView = new CheckBox();
            String id;

            String cmd = "";
            String beginCmd = "Delete from adminuser where field_id=";
            String beginCmd2 = "Delete from adminprivilege where  adminuserid=";
            String endCmd = ";";

            int cntChecked = 0;
            MySqlCommand cdr = new MySqlCommand();

            for (int i = 0; i <= GridView1.Rows.Count - 1; i++)
            {
                chkCheckView = (CheckBox)GridView1.Rows[i].Cells[1 - ColumnEditDelete].FindControl("chkCheck");

                //check
                if (chkCheckView.Checked)
                {
                    cntChecked++;
                    id = GridView1.Rows[i].Cells[2 - ColumnEditDelete].Text;
                    cmd = cmd + beginCmd + "@id" + cntChecked + endCmd;
                    cmd = cmd + beginCmd2 + "@id" + cntChecked + endCmd;
                    cdr.Parameters.AddWithValue("@id" + cntChecked, id);
                }
            }

            if (cntChecked > 0)
            {
                conn.Open();
                cdr.CommandText = cmd;
                cdr.Connection = conn;
                cdr.ExecuteNonQuery();
                conn.Close();

                int iCurrentPageCount = clsCommon.ToInt(cboPageCount.SelectedValue);
                LoadDefaultGridPagingSettings();
                int iPageCount = cboPageCount.Items.Count;
                if (iCurrentPageCount >= iPageCount)
                {
                    cboPageCount.SelectedIndex = cboPageCount.Items.Count - 1;
                }
                else
                {
                    cboPageCount.SelectedIndex = iCurrentPageCount - 1;
                }
                LoadGridView();
                DisplayGridPagingRecords();
                msgBox1.alert(ADMIN_UpdatedToDelete);
            }
            else
            {
                msgBox1.alert(ADMIN_NoRecordSelectedForDelete);
            }
        }

        /// <summary>
        /// Checks the edited adminname and email, both trimmed. It returns "" when both pass,
        /// otherwise one message per failure, each followed by a backslash-n escape so the
        /// JavaScript alert shows them on separate lines. An empty email gets the required message
        /// and is also passed to clsCommon.IsValidEmail.
        /// </summary>
        protected string errorFree(int rowIndex)
        {
            string errString = "";
            string aname = ((TextBox)GridView1.Rows[rowIndex].Cells[5 - ColumnEditDelete].Controls[0]).Text.Trim();
            string email = ((TextBox)GridView1.Rows[rowIndex].Cells[7 - ColumnEditDelete].Controls[0]).Text.Trim();

            if (email == "")
            {
                errString = errString + ADMIN_Add_Desc + Words_Required + "\\n";
            }

            if (!clsCommon.IsValidEmail(email))
            {
                errString = errString + Email_Format_Iv + "\\n";
            }

            if (aname == "")
            {
                errString = errString + ADMIN_Module_Desc + Words_Required + "\\n";
            }
            return errString;
        }
    }
}

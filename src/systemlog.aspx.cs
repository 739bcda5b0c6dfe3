/*
 * Shows the MySQL systemlog table as a paged, sortable, searchable grid filtered by a date range
 * and a text match, and lets permitted users delete entries one row at a time or as a checked
 * batch. Every request rebuilds the localized strings through LoadData. The first request defaults
 * the dates to the current month, counts matching rows with LoadDefaultGridPagingSettings to fill
 * the page dropdown, and binds page one through call(). Later postbacks (search, pager buttons,
 * header sorting, deletes) go through LoadGridView. LoadGridView picks call() or call(sort, dir)
 * from Session["SortColumn"] and Session["SortDirection"], and both read the page from
 * cboPageCount and the size from Session["PAGE_SIZE"]. grdColCount shifts every hard-coded cell
 * index depending on whether the delete column is present.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using MySql.Data;
using MySql.Data.MySqlClient;
using System.Data;
using System.Configuration;
using System.Resources;
using System.Globalization;

namespace Fenlenix
{
    public partial class systemlog : System.Web.UI.Page
    {
        /// <summary>
        /// Localized texts filled by LoadData on each request; call() uses them as column headers,
        /// RowDataBound and the pager use them as labels, and they supply the alert messages.
        /// </summary>
        string lblActivityTimeplate_str;
        string lblApplyOnDatetemplate_str;
        string lblApplyBytemplate_str;
        string lblActiontemplate_str;
        string grdTransLogtemplate_str;
        string lblActivityNameTemplate_str;
        string lblActivityid;
        string lblActivityip;
        string lblRemark;
        string lblApplyTo;
        string lblApplyToTemplate_str;
        /// <summary>
        /// Offset subtracted from every hard-coded cell index: it stays 1 unless delete permission
        /// adds the generated delete column, which takes the first cell and pushes the others one
        /// to the right, so SLID is read at 2 - 1 = 1 without it and 2 - 0 = 2 with it.
        /// </summary>
        int grdColCount ;
        string js_popup_onclick;
        string String_Delete;
        string deleted_popup;
        string String_Sort_Ascending;
        string String_Sort_Descending;
        string String_Last_Page;
        string String_First_Page;
        string String_Record;
        string String_Page;
        string checkbox_delete_popup;

        /// <summary>
        /// Each method opens and closes conn around its own query, so no call may leave it open
        /// before another method calls Open again.
        /// </summary>
        MySqlConnection conn;
        MySqlConnection MySQLObj;
       
 
            /// <summary>
            /// A new page instance is built for each request, so these empty defaults return every
            /// time and LoadData must refill them before anything reads them.
            /// </summary>
            public systemlog()
            {

                lblActivityTimeplate_str = "";
                lblApplyOnDatetemplate_str = "";
                lblApplyBytemplate_str = "";
                lblActiontemplate_str = "";
                grdTransLogtemplate_str = "";
                lblActivityNameTemplate_str = "";
                lblActivityid = "";
                lblActivityip = "";
                lblRemark = "";
                lblApplyTo = "";
                lblApplyToTemplate_str = "";
                grdColCount = 1;
                js_popup_onclick = "";
                String_Delete = "";
                deleted_popup = "";
                String_Sort_Ascending = "";
                String_Sort_Descending = "";
                String_Last_Page = "";
                String_First_Page = "";
                String_Record = "";
                String_Page = "";
                checkbox_delete_popup = "";

                // Both connections are only constructed here; nothing opens them until a query
                // method runs.
                conn = new MySqlConnection(ConfigurationManager.ConnectionStrings["ConnectLocalMySQL"].ConnectionString);
                MySQLObj = new MySqlConnection(ConfigurationManager.ConnectionStrings["ConnectFenlenix4MySQL"].ConnectionString);
            }

        /// <summary>
        /// The leading space lets these be appended directly after a column name; they are also the
        /// only direction values call(sort, dir) accepts for ORDER BY.
        /// </summary>
        const String SortAscending = " ASC";
        const String SortDescending = " DESC";

        /// <summary>
        /// The order matters: login and permission checks first, then LoadData (its strings become
        /// grid headers), then the count that fills cboPageCount, and only then call(), which reads
        /// the selected page.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.Redirect(string) ends the response, so the rest of Page_Load does not run
            // for a visitor without User_ID.
            if (Session["User_ID"] == null)
            {
                Response.Redirect("login.aspx");
            }
            Session["PAGE"] = "systemlog.aspx";
            //---------------------------The default button must a button control-------------------
            this.Page.Form.DefaultButton = TRANS_BtnSearch.UniqueID;

            if (!IsPostBack)
            {
                // Only the first request sets the default range, so dates the user typed survive
                // postbacks.
                this.TextBox3.Text = clsCommon.GetFirstDayOfMonth(DateTime.Now.Month, DateTime.Now.Year);
                this.TextBox4.Text = clsCommon.GetLastDayOfMonth(DateTime.Now.Month, DateTime.Now.Year);
            }
            //-------------------Common Portion---------------
            if (Session["PREFERRED_LANG"] != null)
            {
                // Runs on postbacks as well because the string fields are reset by the constructor
                // on every request.
                LoadData(clsCommon.GetCulture(Session["PREFERRED_LANG"].ToString()), clsCommon.GetResourceMgr());
            }
            else
            {
                LoadData(clsCommon.GetCulture(""), clsCommon.GetResourceMgr());//load default language
            }
            //-------------------Common Portion---------------
            this.ViewState["Control_DIR"] = clsFuncs.GetControlDIR(Session["Control_DIR"]);
            // The ViewState copies are set every request; only Control_DIR is read here, to choose
            // heading images for right-to-left layout.
            this.ViewState["AlignLeft"] = clsFuncs.GetControlAlign_Left(Session["AlignLeft"]);
            this.ViewState["AlignRight"] = clsFuncs.GetControlAlign_Right(Session["AlignRight"]);

            if (this.ViewState["Control_DIR"].ToString() == "rtl")
            {
                img_titleleft.Src = "bg_index_04.gif";//set heading's gif
                img_titleright.Src = "bg_index_06.gif";
            }
            else
            {
                img_titleleft.Src = "bg_index_04a.gif";
                img_titleright.Src = "bg_index_06a.gif";
            }

            // The SystemLog hashtable carries the permission: "1" allows deleting, "0" is view
            // only and hides the batch delete button; a missing hashtable sends the user to login.
            if (Session["SystemLog"] != null)
            {
                System.Collections.Hashtable h = (System.Collections.Hashtable)Session["SystemLog"];
                if (h["Delete"].ToString().Equals("1"))//content editing
                {
                    this.GridView1.AutoGenerateDeleteButton = true;
                    // Event wiring is not kept between requests, so the handler is attached on
                    // every load; otherwise a postback from a row's delete link would raise no
                    // handler.
                    this.GridView1.RowDeleting += new GridViewDeleteEventHandler(ActionPerformedA);
                    // With the generated delete column at cell 0, the stored indexes (2 for SLID,
                    // 11 and 12 for the dates) are used as written.
                    this.grdColCount = 0;
                    this.imgDirection.ImageUrl = clsFuncs.GetGridViewEditDeleteDirection("images/logdel.gif", Session["Control_DIR"]);

                }
                else if (h["Delete"].ToString().Equals("0"))//only view
                {
                   
                    this.cmdDelete.Visible = false;
                    this.imgDirection.ImageUrl = clsFuncs.GetGridViewEditDeleteDirection("images/logdel.gif", Session["Control_DIR"]);
                }
               
                // Clearing the sort keys on first load stops a sort left in Session from an
                // earlier visit being applied through LoadGridView.
                if (!IsPostBack)
                {
                    Session["SortColumn"] = null;
                    Session["SortDirection"] = null;
                    
                    // Must come before call(): rebuilding the dropdown selects page "1", so call()
                    // computes a LIMIT offset of 0.
                    LoadDefaultGridPagingSettings();
                    //-------------------------1st load no sorting--------------------------------
                    call();
                }
            }
            else
            {
                Response.Redirect("login.aspx");
            }
        }

        /// <summary>
        /// Counts matching rows, stores the page count in Session["PAGE_COUNT"], sets the record
        /// labels and rebuilds the page dropdown, which resets the selection to page 1; any
        /// exception only closes the connection, leaving the previous labels and dropdown.
        /// </summary>
        protected void LoadDefaultGridPagingSettings()
        {
            try
            {
                conn.Open();
                String SqlCommand;
                // Uses the same date and text filters as call(), so the count matches the rows the
                // grid can page through.
                SqlCommand = "Select Count(*) from systemlog where SLDateTime Between";
                SqlCommand = SqlCommand + " '" + clsCommon.ToDate(this.TextBox3.Text, Session["DATE_FORMAT"]) + "' AND ";
                // Appending 23:59:59 to the end date includes the whole last day rather than only
                // its midnight instant.
                SqlCommand = SqlCommand + " '" + clsCommon.ToDate(this.TextBox4.Text, Session["DATE_FORMAT"]) + " 23:59:59' ";

                if (this.TextBox1.Text != "")
                {
                    // The search text goes in as a parameter wrapped in % on both sides, so "abc"
                    // matches the text anywhere in siActivityTemplate.
                    SqlCommand = SqlCommand + " and(siActivityTemplate like @search )";
                }

                MySqlDataAdapter dataadapter = new MySqlDataAdapter(SqlCommand, conn);
                if (this.TextBox1.Text != "")
                {
                    dataadapter.SelectCommand.Parameters.AddWithValue("@search", "%" + this.TextBox1.Text + "%");
                }
                DataTable dt = new DataTable();
                dataadapter.Fill(dt);

                // COUNT(*) without grouping yields one row; the page count rounds up with (total +
                // size - 1) / size, e.g. 25 rows at size 10 give 34 / 10 = 3, and 0 rows give 9 /
                // 10 = 0, which is raised to 1 below.
                if (dt.Rows.Count > 0)
                {
                    //------------Get Page count---------
                    int pageCount = ((clsCommon.ToInt(dt.Rows[0][0].ToString().Trim()) + clsCommon.ToInt(Session["PAGE_SIZE"].ToString())) - 1) / clsCommon.ToInt(Session["PAGE_SIZE"].ToString());
                    if (pageCount == 0)
                    {
                        pageCount = 1;//default
                    }
                    Session["PAGE_COUNT"] = pageCount;

                    //-----------Get Page showing records
                    int totalRecords = clsCommon.ToInt(dt.Rows[0][0].ToString().Trim());
                    int pageSize = clsCommon.ToInt(Session["PAGE_SIZE"].ToString());

                    // With fewer rows than one page the label shows the real total, e.g. 7 rows at
                    // size 10 give "Showing 1 - 7 records".
                    if (totalRecords < pageSize)
                    {
                        this.lblCurrentShowing.Text = "Showing 1 - " + totalRecords + " records";
                    }
                    else
                    {
                        this.lblCurrentShowing.Text = "Showing 1 - " + Session["PAGE_SIZE"].ToString() + " records";
                    }

                    this.lblTotalPage.Text = "Total " + String_Record + " : " + totalRecords + " record(s)";

                    // Rebuilding the list drops the previous selection, which is why delete
                    // handlers re-select a page afterwards.
                    LoadDropdownlistPageCount(pageCount);
                }
                conn.Close();
            }
            catch (Exception e)
            {
                if (conn != null)
                {
                    conn.Close();
                }

            }

        }
     

        /// <summary>
        /// Fills items 1 to pageCount with equal text and value; e.g. 3 gives "1", "2", "3". call()
        /// parses the selected value back into the LIMIT offset.
        /// </summary>
        protected void LoadDropdownlistPageCount(int pageCount)
        {
            this.cboPageCount.Items.Clear();
            ListItem listItems = new ListItem();
            for (int i = 1; i <= pageCount; i++)
            {
                listItems = new ListItem();
                listItems.Text = "" + i + "";
                listItems.Value = "" + i + "";
                this.cboPageCount.Items.Add(listItems);
            }
            listItems = null;
        }

      


        /// <summary>
        /// Localizes the generated delete link and adds a confirm box; cancelling the confirm
        /// returns false and stops the postback.
        /// </summary>
        protected void GridView1_RowDataBound(Object sender, GridViewRowEventArgs e)
        {
            foreach (object obj in e.Row.Cells[0].Controls)
            {
                LinkButton btn = obj as LinkButton;
                if (btn != null)
                {
                    // The generated link is matched by any of three literal captions, and only in
                    // cell 0, where the generated column sits.
                    if (btn.Text == "Delete" || btn.Text == "刪除" || btn.Text=="Exclui")
                    {
                        btn.OnClientClick = "return confirm('" + js_popup_onclick + "')";
                        btn.Text = String_Delete;
                    }
                }
            }
        }
        //============ Gridview 1 ===========================
        void ActionPerformedA(Object sender, GridViewDeleteEventArgs e)
        {
            // Only runs when the delete column is on, so grdColCount is 0 and the SLID is taken
            // from cell 2 of the clicked row; any exception redirects to login.
            try
            {
                //-------Declare and Get the id
                String id = this.GridView1.Rows[e.RowIndex].Cells[2 - this.grdColCount].Text;

                conn.Open();
                MySqlCommand MySqlCmd = new MySqlCommand("delete from systemlog where SLID=@id", conn);
                MySqlCmd.Parameters.AddWithValue("@id", id);
                MySqlCmd.ExecuteNonQuery();
                conn.Close();

                // The page number is read before the recount because LoadDefaultGridPagingSettings
                // rebuilds cboPageCount and loses the selection.
                int currentPageCount = clsCommon.ToInt(this.cboPageCount.SelectedValue);
                LoadDefaultGridPagingSettings();//----get new no of records
                int cboPageCount_item_count = this.cboPageCount.Items.Count;//----get new no of records
                // Clamps to the new last page: with size 10 and 21 rows, deleting the only row of
                // page 3 leaves 2 pages, so 3 >= 2 selects index 1 (page 2); otherwise the same
                // page is re-selected.
                if (currentPageCount >= cboPageCount_item_count)
                {
                    this.cboPageCount.SelectedIndex = this.cboPageCount.Items.Count - 1;//must be after LoadDefaultGridPagingSettings() because we need to get new cboPageCount
                }
                else
                {
                    this.cboPageCount.SelectedIndex = currentPageCount - 1;//must be after LoadDefaultGridPagingSettings() because we need to get new cboPageCount
                }
                // DisplayGridPagingRecords reads GridView1.Rows.Count, so it must run after the
                // grid is rebound.
                LoadGridView();
                DisplayGridPagingRecords();

                if (this.GridView1.Rows.Count == 0)
                {
                    //-----------display no data found----------
                    String script = "alert('No record found.');";
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "", script, true);
                }

                //---------use AJAX to display message--------------
                DisplayAJAXMessage(deleted_popup);
            }
            catch (Exception ex)
            {
                Response.Redirect("login.aspx");
            }
        }

        /// <summary>
        /// Recounting resets the dropdown to page 1, so a new search starts at the first page,
        /// keeping the current sort through LoadGridView.
        /// </summary>
        protected void Search_Click(object sender, EventArgs e)
        {            
            LoadDefaultGridPagingSettings();
            LoadGridView();
        }

        /// <summary>
        /// Loads one unsorted page; on the first request it also creates the eleven bound columns,
        /// so their header text comes from the language in use on that request.
        /// </summary>
        protected void call()
        {
            //-------------Call this for first load no sorting---------------
            try
            {
                conn.Open();
                String SqlCommand;

                // Filters are applied outside the DISTINCT subquery; "where 1=1" lets each
                // optional condition start with "and".
                SqlCommand = "select * from ( select distinct SLID,siActivityTemplate ,SLTransactionTemplate,SLLogin,SLTransactionPerform," +
                             "SLRemark,SLIP,SLApplyTo,SLApplyToTemplate,SLActivityTime,SLDateTime from systemlog";

                SqlCommand = SqlCommand + " )as temppaging";
                SqlCommand = SqlCommand + " where 1=1";

                if (this.TextBox1.Text != "")
                {
                    SqlCommand = SqlCommand + " and(siActivityTemplate like @search )";
                }
               
                SqlCommand = SqlCommand + " and SLDateTime Between '" + clsCommon.ToDate(this.TextBox3.Text, Session["DATE_FORMAT"]) + "' ";
                SqlCommand = SqlCommand + " AND '" + clsCommon.ToDate(this.TextBox4.Text, Session["DATE_FORMAT"]) + " 23:59:59' ";
                // Offset is (page - 1) * size, e.g. page 3 at size 10 gives "LIMIT 20,10", rows 21
                // to 30.
                SqlCommand = SqlCommand + " LIMIT " + (clsCommon.ToInt(this.cboPageCount.SelectedValue) - 1) * clsCommon.ToInt(Session["PAGE_SIZE"].ToString()) + ","
                                        + Session["PAGE_SIZE"].ToString();

                MySqlDataAdapter dataadapter = new MySqlDataAdapter(SqlCommand, conn);
                if (this.TextBox1.Text != "")
                {
                    dataadapter.SelectCommand.Parameters.AddWithValue("@search", "%" + this.TextBox1.Text + "%");
                }
                DataSet ds = new DataSet();
                dataadapter.Fill(ds, "SL");
                DataTable dt = ds.Tables["SL"];

                //-----------Define 11 fields------------------------------
                if (!IsPostBack)
                {
                    // Columns are added in this order after any columns already in the grid, and
                    // the later cell offsets depend on it: with grdColCount 0, the nth bound field
                    // sits in cell n + 1, so SLActivityTime is cell 11 and SLDateTime cell 12.
                    BoundField SLFieldID = new BoundField();
                    SLFieldID.DataField = "SLID";
                    SLFieldID.HeaderText = lblActivityid;                                           //Bound 1
                    SLFieldID.ReadOnly = true;
                    SLFieldID.SortExpression = "SLID";

                    BoundField SltransactionperformFieldID = new BoundField();
                    SltransactionperformFieldID.DataField = "SLTransactionPerform";
                    SltransactionperformFieldID.HeaderText = grdTransLogtemplate_str;             //Bound 2 
                    SltransactionperformFieldID.SortExpression = "SLTransactionPerform";
                    SltransactionperformFieldID.ReadOnly = true;

                    BoundField SiActivitytemplateFieldID = new BoundField();
                    SiActivitytemplateFieldID.DataField = "siActivityTemplate";                  //Bound 3
                    SiActivitytemplateFieldID.HeaderText = lblActivityNameTemplate_str;
                    SiActivitytemplateFieldID.SortExpression = "siActivityTemplate";
                    SiActivitytemplateFieldID.ReadOnly = true;

                    // No SortExpression here, so this header is not a sort link; IsSortColumn also
                    // leaves SLTransactionTemplate out.
                    BoundField SLTransactionTemplateFieldID = new BoundField();
                    SLTransactionTemplateFieldID.DataField = "SLTransactionTemplate";             //Bound 4
                    SLTransactionTemplateFieldID.HeaderText = lblActiontemplate_str;
                    SLTransactionTemplateFieldID.ReadOnly = true;

                    BoundField SLloginFieldID = new BoundField();
                    SLloginFieldID.DataField = "SLLogin";                                          //Bound 5
                    SLloginFieldID.HeaderText = lblApplyBytemplate_str;
                    SLloginFieldID.SortExpression = "SLLogin";
                    SLloginFieldID.ReadOnly = true;

                    BoundField SLremarkFieldID = new BoundField();
                    SLremarkFieldID.DataField = "SLRemark";                                       //Bound 6
                    SLremarkFieldID.HeaderText = lblRemark;
                    SLremarkFieldID.SortExpression = "SLRemark";
                    SLremarkFieldID.ReadOnly = true;

                    BoundField SLIpFieldID = new BoundField();                                           //Bound 7
                    SLIpFieldID.DataField = "SLIP";
                    SLIpFieldID.HeaderText = lblActivityip;
                    SLIpFieldID.ReadOnly = true;
                    SLIpFieldID.SortExpression = "SLIP";

                    BoundField SLApplyToFieldID = new BoundField();                                      //Bound 8
                    SLApplyToFieldID.DataField = "SLApplyTo";
                    SLApplyToFieldID.HeaderText = lblApplyTo;
                    SLApplyToFieldID.SortExpression = "SLApplyTo";
                    SLApplyToFieldID.ReadOnly = true;

                    BoundField SLApplyToTemplateFieldID = new BoundField();                              //Bound 9
                    SLApplyToTemplateFieldID.DataField = "SLApplyToTemplate";
                    SLApplyToTemplateFieldID.HeaderText = lblApplyToTemplate_str;
                    SLApplyToTemplateFieldID.SortExpression = "SLApplyToTemplate";
                    SLApplyToTemplateFieldID.ReadOnly = true;

                    BoundField SLActivityTimeFieldID = new BoundField();                                 //Bound 10
                    SLActivityTimeFieldID.DataField = "SLActivityTime";
                    SLActivityTimeFieldID.HeaderText = lblActivityTimeplate_str;
                    SLActivityTimeFieldID.SortExpression = "SLActivityTime";
                    SLActivityTimeFieldID.ReadOnly = true;
                    
                    BoundField SLDateTimeFieldID = new BoundField();                                    //Bound 11
                    SLDateTimeFieldID.DataField = "SLDateTime";
                    SLDateTimeFieldID.HeaderText = lblApplyOnDatetemplate_str;
                    SLDateTimeFieldID.SortExpression = "SLDateTime";
                    SLDateTimeFieldID.ReadOnly = true;
                    this.GridView1.Columns.Add(SLFieldID);
                    this.GridView1.Columns.Add(SltransactionperformFieldID);
                    this.GridView1.Columns.Add(SiActivitytemplateFieldID);
                    this.GridView1.Columns.Add(SLTransactionTemplateFieldID);
                    this.GridView1.Columns.Add(SLloginFieldID);
                    this.GridView1.Columns.Add(SLremarkFieldID);
                    this.GridView1.Columns.Add(SLIpFieldID);
                    this.GridView1.Columns.Add(SLApplyToFieldID);
                    this.GridView1.Columns.Add(SLApplyToTemplateFieldID);
                    this.GridView1.Columns.Add(SLActivityTimeFieldID);
                    this.GridView1.Columns.Add(SLDateTimeFieldID);
                    
                }

                //--------------Display no data found------------------------
                if (dt.Rows.Count > 0)                  
                {
                    //-------if there's data found------
                    this.GridView1.DataSource = dt;
                    // Rows exist only after DataBind, so the styling and date formatting below
                    // must follow it.
                    this.GridView1.DataBind();
                    this.GridView1.Visible = true;
                    this.Label6.Visible = false;
                    //------------Handling Paging Settings-----------------
                    DisplayHidePagerSetting("show");
                    // Sets fixed widths and black borders on the SLID cell and on cell 4 -
                    // grdColCount, the siActivityTemplate column, for every row and its header.
                    for (int i = 0; i <= this.GridView1.Rows.Count - 1; i++)
                    {
                        //Handle delete(id) border color and exact width in pixel
                        this.GridView1.Rows[i].Cells[2 - this.grdColCount].Attributes.Add("style", "border-color:#000000; width:100px;");
                        this.GridView1.HeaderRow.Cells[2 - this.grdColCount].Attributes.Add("style", "border-color:#000000; width:100px;");

                        //Handle transaction border color and exact width in pixel
                        this.GridView1.Rows[i].Cells[4 - this.grdColCount].Attributes.Add("style", "border-color:#000000; width:120px;");
                        this.GridView1.HeaderRow.Cells[4 - this.grdColCount].Attributes.Add("style", "border-color:#000000; width:120px;");

                        // Rewrites both date cells with the session's date format and separator,
                        // so the shown text is no longer the raw database value.
                        this.GridView1.Rows[i].Cells[11 - this.grdColCount].Text = clsCommon.ToDateFormat(this.GridView1.Rows[i].Cells[11 - this.grdColCount].Text, Session["DATE_FORMAT"].ToString(), Session["DATE_SEPARATOR"]);
                        this.GridView1.Rows[i].Cells[12 - this.grdColCount].Text = clsCommon.ToDateFormat(this.GridView1.Rows[i].Cells[12 - this.grdColCount].Text, Session["DATE_FORMAT"].ToString(), Session["DATE_SEPARATOR"]);

                        // The checkbox cell is styled only in the layout without the delete
                        // column, where it is cell 0.
                        if (this.grdColCount == 1)
                        {
                            //Handle check box border color and exact width in pixel
                            this.GridView1.Rows[i].Cells[1 - this.grdColCount].Attributes.Add("style", "border-color:#000000; width:30px;");
                            this.GridView1.HeaderRow.Cells[1 - this.grdColCount].Attributes.Add("style", "border-color:#000000; width:30px;");
                        }
                    }
                }
                else
                {
                    // Binding the empty table clears rows left from the previous page before the
                    // grid is hidden and the not-found label shown.
                    this.GridView1.DataSource = dt;
                    this.GridView1.DataBind();
                    this.GridView1.Visible = false;
                    this.Label6.Visible = true;
                    //------------Handling Paging Settings-----------------
                    DisplayHidePagerSetting("hide");
                }
                conn.Close();
            }
            catch (Exception e)
            {
                // Any failure, such as a missing PAGE_SIZE or DATE_FORMAT session value, redirects
                // to login.
                Response.Redirect("login.aspx");
            }
        }

        /// <summary>
        /// Same query and display as call() plus ORDER BY; sort and dir are spliced into the SQL
        /// text, so only whitelisted column names and the two direction constants are used, and any
        /// other value leaves the page unsorted.
        /// </summary>
        protected void call(string sort, string dir)
        {
            //-------------Call this for passing sorting or page index---------------
            try
            {
                conn.Open();
                String SqlCommand;
                SqlCommand = "select * from ( select distinct SLID,siActivityTemplate ,SLTransactionTemplate,SLLogin,SLTransactionPerform," +
                            "SLRemark,SLIP,SLApplyTo,SLApplyToTemplate,SLActivityTime,SLDateTime from systemlog ";
                
                SqlCommand = SqlCommand + " )as temppaging";
                SqlCommand = SqlCommand + " where 1=1";

                if (this.TextBox1.Text != "")
                {
                    SqlCommand = SqlCommand + " and(siActivityTemplate like @search )";
                }
               
                SqlCommand = SqlCommand + " and SLDateTime Between '" + clsCommon.ToDate(this.TextBox3.Text, Session["DATE_FORMAT"]) + "' ";
                SqlCommand = SqlCommand + " AND '" + clsCommon.ToDate(this.TextBox4.Text, Session["DATE_FORMAT"]) + " 23:59:59' ";
                if (IsSortColumn(sort) && (dir == SortAscending || dir == SortDescending))
                {
                    // ORDER BY comes before LIMIT, so sorting is over all matching rows and the
                    // page is cut afterwards; e.g. SLDateTime with " DESC" gives the newest
                    // entries on page 1.
                    SqlCommand += " order by " + sort + " " + dir;
                }
                SqlCommand = SqlCommand + " LIMIT " + (clsCommon.ToInt(this.cboPageCount.SelectedValue) - 1) * clsCommon.ToInt(Session["PAGE_SIZE"].ToString()) + ","
                                       + Session["PAGE_SIZE"].ToString();

                MySqlDataAdapter dataadapter = new MySqlDataAdapter(SqlCommand, conn);
                if (this.TextBox1.Text != "")
                {
                    dataadapter.SelectCommand.Parameters.AddWithValue("@search", "%" + this.TextBox1.Text + "%");
                }
                DataSet ds = new DataSet();
                dataadapter.Fill(ds, "A");
                DataTable dt = ds.Tables["A"];

                if (dt.Rows.Count > 0)
                {
                    this.GridView1.DataSource = dt;
                    this.GridView1.DataBind();
                    this.GridView1.Visible = true;
                    this.Label6.Visible = false;
                   
                    DisplayHidePagerSetting("show");

                    for (int i = 0; i <= this.GridView1.Rows.Count - 1; i++)
                    {
                        //Handle delete(id) border color and exact width in pixel
                        this.GridView1.Rows[i].Cells[2 - this.grdColCount].Attributes.Add("style", "border-color:#000000; width:100px;");
                        this.GridView1.HeaderRow.Cells[2 - this.grdColCount].Attributes.Add("style", "border-color:#000000; width:100px;");

                        //Handle transaction border color and exact width in pixel
                        this.GridView1.Rows[i].Cells[4 - this.grdColCount].Attributes.Add("style", "border-color:#000000; width:120px;");
                        this.GridView1.HeaderRow.Cells[4 - this.grdColCount].Attributes.Add("style", "border-color:#000000; width:120px;");

                        this.GridView1.Rows[i].Cells[11 - this.grdColCount].Text = clsCommon.ToDateFormat(this.GridView1.Rows[i].Cells[11 - this.grdColCount].Text, Session["DATE_FORMAT"].ToString(), Session["DATE_SEPARATOR"]);
                        this.GridView1.Rows[i].Cells[12 - this.grdColCount].Text = clsCommon.ToDateFormat(this.GridView1.Rows[i].Cells[12 - this.grdColCount].Text, Session["DATE_FORMAT"].ToString(), Session["DATE_SEPARATOR"]);

                        if (this.grdColCount == 1)
                        {
                            //Handle check box border color and exact width in pixel
                            this.GridView1.Rows[i].Cells[1 - this.grdColCount].Attributes.Add("style", "border-color:#000000; width:30px;");
                            this.GridView1.HeaderRow.Cells[1 - this.grdColCount].Attributes.Add("style", "border-color:#000000; width:30px;");
                        }
                    }
                }
                else
                {
                    this.GridView1.DataSource = dt;
                    this.GridView1.DataBind();
                    this.GridView1.Visible = false;
                    this.Label6.Visible = true;
                    DisplayHidePagerSetting("hide");
                }

                conn.Close();

                //--------------Call this for passing Sort  and manually sort the sorting icon----------------//
                if (Session["SortColumn"] != null && Session["SortDirection"] != null)
                {
                    ShowGridViewSortImage();
                }
            }
            catch (Exception e)
            {
                Response.Redirect("login.aspx");
            }
        }

        /// <summary>
        /// One direction flag is shared by all columns and flips on each click: the first click on
        /// any column sorts descending because the flag starts as Ascending. Both values go to
        /// Session so paging and search keep the sort.
        /// </summary>
        protected void GridView1_Sorting(object sender, GridViewSortEventArgs e)
        {
            string SortExpression = e.SortExpression;
            this.Session["SortColumn"] = SortExpression;
            if (this.GridViewSortDirection == SortDirection.Ascending)
            {
                this.GridViewSortDirection = SortDirection.Descending;
                this.Session["SortDirection"] = SortDescending;
                SortGridView(SortExpression, SortDescending);
            }
            else
            {
                this.GridViewSortDirection = SortDirection.Ascending;
                this.Session["SortDirection"] = SortAscending;
                SortGridView(SortExpression, SortAscending);
            }
        }

        /// <summary>
        /// The direction lives in ViewState, per page view, and is seeded with Ascending on first
        /// read; ShowGridViewSortImage reads it to choose the arrow.
        /// </summary>
        public SortDirection GridViewSortDirection     //Custom, not default
        {
            get
            {
                if (ViewState["sortDirection"] == null)
                    ViewState["sortDirection"] = SortDirection.Ascending;
                return (SortDirection)ViewState["sortDirection"];
            }
            set { ViewState["sortDirection"] = value; }
        }

        private void SortGridView(string sortExpression, string direction)            //Make sorting work
        {
            call(sortExpression, direction);

        }

        /// <summary>
        /// Whitelist for ORDER BY; matching is exact and case-sensitive, and null is rejected.
        /// </summary>
        private static bool IsSortColumn(string sort)
        {
            string[] columns = { "SLID", "SLTransactionPerform", "siActivityTemplate", "SLLogin", "SLRemark",
                                 "SLIP", "SLApplyTo", "SLApplyToTemplate", "SLActivityTime", "SLDateTime" };
            return sort != null && columns.Contains(sort);
        }

        //-------------------------Common Portion---------------
        public void LoadData(CultureInfo ci, ResourceManager rm)
        {
            // Each value is fetched from the resource manager for the chosen culture; controls get
            // their text directly, and grid headers and popup texts are kept in fields for later
            // methods.
            TRANS_BtnSearch.Text = rm.GetString("btnSearch", ci);
            TRANS_DateFrom.Text = rm.GetString("From", ci);
            TRANS_DateTo.Text = rm.GetString("To", ci);
            TRANS_SerialNo.Text = rm.GetString("SerialNo", ci);

            //For updating all gridview
            lblActivityTimeplate_str = rm.GetString("Activity_Time", ci);
            lblApplyOnDatetemplate_str = rm.GetString("Apply_On_Date", ci);
            lblApplyBytemplate_str = rm.GetString("Apply_By", ci);
            lblActiontemplate_str = rm.GetString("Action", ci);
            grdTransLogtemplate_str = rm.GetString("Transaction_Log", ci);
            lblActivityNameTemplate_str = rm.GetString("Activity_Name", ci);
            lblActivityid = rm.GetString("User_id", ci);
            lblActivityip = rm.GetString("IP_Address", ci);
            lblRemark = rm.GetString("Remark", ci);
            lblApplyTo = rm.GetString("Apply_To", ci);
            lblApplyToTemplate_str = rm.GetString("Apply_To_Template", ci);
            js_popup_onclick = rm.GetString("Msg_onclick", ci);
            String_Delete = rm.GetString("Delete", ci);
            deleted_popup = rm.GetString("Deleted_MessageBox_Title", ci);

            Label6.Text = rm.GetString("NoFound", ci);
            lblTitle.Text = rm.GetString("System_Log", ci);
            String_Sort_Ascending = rm.GetString("Sort_Ascending", ci);
            String_Sort_Descending = rm.GetString("Sort_Descending", ci);
            String_Last_Page = rm.GetString("Last_Page", ci);
            String_First_Page = rm.GetString("First_Page", ci);
            String_Page = rm.GetString("Page", ci);
            String_Record = rm.GetString("Record", ci);

            // Each request starts the label at page 1; DisplayGridPagingRecords overwrites it
            // after a page change or delete.
            this.lblCurrentPage.Text = String_Page + " 1 : ";

            //-------------Define paging sentence----------
            cmdFirst.ToolTip = rm.GetString("First_Page", ci);
            cmdLast.ToolTip = rm.GetString("Last_Page", ci);
            cmdNext.ToolTip = rm.GetString("Next_Page", ci);
            cmdPrevious.ToolTip = rm.GetString("Previous_Page", ci);


            checkbox_delete_popup = rm.GetString("Checkbox_MessageBox_Title", ci);
            this.cmdDelete.ToolTip = rm.GetString("Delete", ci);                                    //Delete record
            // The confirm extender shows this text before the batch delete button posts back.
            this.cmdDelete_ConfirmButtonExtender.ConfirmText = rm.GetString("ConfirmText", ci);     //Confirm Dialog Message Text
            
        }

        /// <summary>
        /// The message is placed inside a single-quoted script string; registering through
        /// ScriptManager makes it run after partial (UpdatePanel) postbacks too, and the fixed key
        /// "myalert" allows one such alert per request.
        /// </summary>
        protected void DisplayAJAXMessage(string str)
        {
            Page page = HttpContext.Current.Handler as Page;
            ScriptManager.RegisterStartupScript(page, page.GetType(), "myalert", "alert('" + str + "');", true);
        }

        /// <summary>
        /// Keeps an earlier header sort when paging, searching or deleting; both session keys must
        /// be set to sort, otherwise the unsorted query runs.
        /// </summary>
        protected void LoadGridView()
        {
            if (Session["SortColumn"] != null && Session["SortDirection"] != null)
            {

                String Sort = (String)Session["SortColumn"];
                String Dir = (String)Session["SortDirection"];
                call(Sort, Dir);
            }
            else
            {
                call();
            }
        }

        /// <summary>
        /// Adds an arrow image to the sorted column's header; the column index comes from
        /// clsGridIndex, -1 means no arrow, and grdColCount shifts the index like the other cells.
        /// </summary>
        protected void ShowGridViewSortImage()
        {
            if (Session["SortColumn"] != null && Session["SortDirection"] != null)
            {
                int colIndex = clsGridIndex.GetColumnIndexSysLog(Session["SortColumn"].ToString());
                if (-1 == colIndex) return;


                //----------fill in sorting direction-------------
                Image img = new Image();
                // The arrow follows the ViewState direction flag, which GridView1_Sorting sets
                // together with Session["SortDirection"].
                if (this.GridViewSortDirection == SortDirection.Ascending)
                {
                    img.ImageUrl = "icon/upicon.gif";
                    img.AlternateText = "Sort Ascending";
                    img.ToolTip = String_Sort_Ascending;
                }
                else
                {
                    img.ImageUrl = "icon/downicon.gif";
                    img.AlternateText = "Sort Descending";
                    img.ToolTip = String_Sort_Descending;
                }

                GridViewRow viewRow = this.GridView1.HeaderRow;
                if (viewRow != null)
                {
                    // Dynamically added controls are not kept across postbacks, so checkbox
                    // handlers call this again to restore the arrow.
                    viewRow.Cells[colIndex - this.grdColCount].Controls.Add(img);
                }
            }
        }

        protected void cboPageCount_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An empty action name matches no case in LoadNewGridData, so the page already chosen
            // in the dropdown is loaded.
            LoadNewGridData("");
        }

        protected void cmdFirst_Click(object sender, EventArgs e)
        {
            LoadNewGridData("cmdFirst_Click");
        }
        protected void cmdPrevious_Click(object sender, EventArgs e)
        {
            LoadNewGridData("cmdPrevious_Click");
        }
        protected void cmdNext_Click(object sender, EventArgs e)
        {
            LoadNewGridData("cmdNext_Click");
        }
        protected void cmdLast_Click(object sender, EventArgs e)
        {
            LoadNewGridData("cmdLast_Click");
        }

        /// <summary>
        /// Moves the dropdown selection for the pager buttons and then reloads. At the ends it
        /// alerts and returns without reloading: with PAGE_COUNT 3 and index 2, Next shows the
        /// last-page message. Without Session["PAGE_COUNT"] the selection is left as it is and only
        /// the reload runs.
        /// </summary>
        protected void LoadNewGridData(string str)
        {
            if (Session["PAGE_COUNT"] != null)//when refreshing web page, it's still no refresh session
            {
                int currentSelectedIndex = this.cboPageCount.SelectedIndex;
                switch (str)
                {
                    case "cmdFirst_Click":
                        this.cboPageCount.SelectedIndex = 0;//Records 1
                        break;
                    case "cmdPrevious_Click":
                        if (currentSelectedIndex == 0)
                        {
                            DisplayAJAXMessage(String_First_Page);
                            return;
                        }
                        this.cboPageCount.SelectedIndex = currentSelectedIndex - 1;//Records 1-10
                        break;
                    case "cmdNext_Click":
                        if (currentSelectedIndex == clsCommon.ToInt(Session["PAGE_COUNT"].ToString()) - 1)
                        {
                            DisplayAJAXMessage(String_Last_Page);
                            return;
                        }
                        this.cboPageCount.SelectedIndex = currentSelectedIndex + 1; ;//Records 11-20
                        break;
                    case "cmdLast_Click":
                        this.cboPageCount.SelectedIndex = clsCommon.ToInt(Session["PAGE_COUNT"].ToString()) - 1;//Records 21-30
                        break;
                }
            }
            LoadGridView();
            DisplayGridPagingRecords();
        }


        /// <summary>
        /// Computes the shown range from the selected page and the rows actually bound, e.g. page
        /// 3, size 10, 4 rows: start 21, end 30 reduced to 21 + 4 - 1 = 24, giving "21 - 24
        /// records".
        /// </summary>
        protected void DisplayGridPagingRecords()
        {
            int Record_Start, Record_End;
            Record_Start = (clsCommon.ToInt(cboPageCount.SelectedValue) - 1) * clsCommon.ToInt(Session["PAGE_SIZE"].ToString()) + 1;
            Record_End = clsCommon.ToInt(cboPageCount.SelectedValue) * clsCommon.ToInt(Session["PAGE_SIZE"].ToString());
            if (clsCommon.ToInt(Session["PAGE_SIZE"].ToString()) > GridView1.Rows.Count)
            {
                Record_End = Record_Start + (GridView1.Rows.Count) - 1;
            }
            lblCurrentShowing.Text = Record_Start + " - " + Record_End + " records";
            lblCurrentPage.Text = String_Page + " " + cboPageCount.SelectedValue + " : ";
        }

        /// <summary>
        /// Shows or hides the pager controls on the client; show and hide use different keys, so
        /// both scripts can be registered in one request.
        /// </summary>
        protected void DisplayHidePagerSetting(string str)
        {
            if (str.Equals("show"))
            {
                Page.ClientScript.RegisterStartupScript(System.Type.GetType("System.Boolean"), "AJAX.Show", "clsAJAXControlID.show('cboPageCount','cmdFirst','cmdPrevious','cmdNext','cmdLast','lblCurrentShowing','lblPageIndex');", true);

            }
            else if (str.Equals("hide"))
            {
                Page.ClientScript.RegisterStartupScript(System.Type.GetType("System.Boolean"), "AJAX.Hide", "clsAJAXControlID.hide('cboPageCount','cmdFirst','cmdPrevious','cmdNext','cmdLast','lblCurrentShowing','lblPageIndex');", true);
            }
        }

        /// <summary>
        /// Same client-side toggle for the direction image and the batch delete button.
        /// </summary>
        protected void DisplayHideEditDelete(string str)
        {
            if (str.Equals("show"))
            {
                Page.ClientScript.RegisterStartupScript(System.Type.GetType("System.Boolean"), "AJAX.Show2", "clsAJAXControlID.show('imgDirection','cmdDelete');", true);
            }
            else if (str.Equals("hide"))
            {
                Page.ClientScript.RegisterStartupScript(System.Type.GetType("System.Boolean"), "AJAX.Hide2", "clsAJAXControlID.hide('imgDirection','cmdDelete');", true);
            }
        }

        /// <summary>
        /// The header box is checked only if no row box is unchecked; with no rows the count stays
        /// 0 and the header box is checked.
        /// </summary>
        protected void chkCheck_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox chkCheck = new CheckBox();
            CheckBox chkHeader = new CheckBox();

            int uncheckCount = 0;

            for (int i = 0; i <= this.GridView1.Rows.Count - 1; i++)
            {
                if (!((CheckBox)GridView1.Rows[i].Cells[1 - this.grdColCount].FindControl("chkCheck")).Checked)
                {
                    uncheckCount++;
                }
            }

            //Transfer the result to header item to help you check the header uncheck
            chkHeader = (CheckBox)GridView1.HeaderRow.Cells[1 - this.grdColCount].FindControl("chkSelectAll");
            if (uncheckCount >= 1)
            {
                chkHeader.Checked = false;
            }
            else
            {
                chkHeader.Checked = true;
            }

            ShowGridViewSortImage();
        }

        /// <summary>
        /// Copies the header box state to every row box on the current page.
        /// </summary>
        protected void chkSelectAll_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox chkCheck = new CheckBox();
            CheckBox chkHeader = new CheckBox();

            if (((CheckBox)GridView1.HeaderRow.Cells[1 - this.grdColCount].FindControl("chkSelectAll")).Checked)
            {
                for (int i = 0; i <= this.GridView1.Rows.Count - 1; i++)
                {
                    ((CheckBox)GridView1.Rows[i].Cells[1 - this.grdColCount].FindControl("chkCheck")).Checked = true;
                }
            }
            else
            {
                for (int i = 0; i <= this.GridView1.Rows.Count - 1; i++)
                {
                    ((CheckBox)GridView1.Rows[i].Cells[1 - this.grdColCount].FindControl("chkCheck")).Checked = false;
                }
            }

            ShowGridViewSortImage();
        }

        protected void cmdDelete_Click(object sender, ImageClickEventArgs e)
        {
            //-------------Find the checkbox's value in gridview and store value to select command-----------------------
            CheckBox chkCheck = new CheckBox();

            String str = "";
            String sqlwhere = "delete from systemlog where SLID in (";
            String sqlwhere2 = ");";
            int selectedCount = 0;
            MySqlCommand MySqlCmd = new MySqlCommand();

            for (int i = 0; i <= this.GridView1.Rows.Count - 1; i++)
            {
                if (((CheckBox)GridView1.Rows[i].Cells[1 - this.grdColCount].FindControl("chkCheck")).Checked)
                {
                    selectedCount++;
                    // The SLID is read from the grid cell, so only rows on the current page can be
                    // deleted.
                    String id = GridView1.Rows[i].Cells[2 - this.grdColCount].Text;
                    str = str + sqlwhere + "@id" + selectedCount + sqlwhere2;
                    MySqlCmd.Parameters.AddWithValue("@id" + selectedCount, id);
                }
            }
            //--------------------------
            if (selectedCount > 0)
            {
                conn.Open();

                MySqlCmd.CommandText = str;
                MySqlCmd.Connection = conn;
                MySqlCmd.ExecuteNonQuery();

                conn.Close();

                // Same recount and page clamping as the single-row delete, so the view stays on a
                // page that still exists.
                int currentPageCount = clsCommon.ToInt(this.cboPageCount.SelectedValue);
                LoadDefaultGridPagingSettings();//----get new no of records
                int cboPageCount_item_count = this.cboPageCount.Items.Count;//----get new no of records
                if (currentPageCount >= cboPageCount_item_count)
                {
                    this.cboPageCount.SelectedIndex = this.cboPageCount.Items.Count - 1;//must be after LoadDefaultGridPagingSettings() because we need to get new cboPageCount
                }
                else
                {
                    this.cboPageCount.SelectedIndex = currentPageCount - 1;//must be after LoadDefaultGridPagingSettings() because we need to get new cboPageCount
                }
                LoadGridView();
                DisplayGridPagingRecords();

                // Uses the msgBox control rather than DisplayAJAXMessage to show the result.
                msgBox1.alert(deleted_popup);
            }
            else
            {              
                msgBox1.alert(checkbox_delete_popup);
            }
        }
    }   
}

/*
 * Shows a paged, sortable grid of terminal queue entries from MySQL, filtered by queue status and
 * an optional terminal serial number, with only commands whose command-table row has ACP = 1.
 * Page_Load loads the localized labels on every request; on the first request it fills the status
 * list, clears any stored sort, counts rows to build the page list, and then binds the grid. The
 * search, sort, page-list and navigation handlers then use this order: the count query, which sets
 * Session["pageno"] and the page dropdown; then call(), which reads the selected page and the sort
 * from Session to fetch and format one page. Session["modulepagerecord"] sets the page size for
 * both queries and the "showing" label.
 */
namespace Fenlenix
{
    using System;
    using System.Collections;
    using System.Configuration;
    using System.Data;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Data.OleDb;
    using MySql.Data.MySqlClient;

    public class terminalqueue : System.Web.UI.Page
    {
        const string COMPLETED = "Completed";
        const string PENDING = "Pending";

        const string ASCENDING = " ASC";
        const string DESCENDING = " DESC";

        /// <summary>
        /// Header texts and messages read from resources by LoadData; they live only for one
        /// request, so LoadData must run before call() or the paging handlers use them.
        /// </summary>
        string strMsgDescendingOrder = "";
        string strMsgAscendingOrder = "";
        string strTerminalCommandLabel = "";
        string strTerminalCommandDescriptionLabel = "";
        string strTerminalSerialNoLabel = "";
        string strStatusLabel = "";
        string strSentStatusLabel = "";
        string strErrMsgLabel = "";
        string strQueueStatusLabel = "";
        string strCreatedDatetimeLabel = "";
        string strExecutedDatetimeLabel = "";
        string strMsgAJAXLastPage = "";
        string strMsgAJAXFirstPage = "";
        string strTotalLabel = "";
        string strReturnPolicyPeriodLabel = "";

        /// <summary>
        /// One connection that both the count query and the page query open and close in turn; they
        /// run one after the other within a request, never at the same time.
        /// </summary>
        MySqlConnection myConn = new MySqlConnection(ConfigurationManager.ConnectionStrings["mySQLConn"].ConnectionString);

        MySqlConnection myConnTerminalCommand = new MySqlConnection(ConfigurationManager.ConnectionStrings["mySQLConn"].ConnectionString);

        protected ScriptManager ScriptManager1;
        protected HtmlImage img_titleleft;
        protected Label lblTitle;
        protected HtmlImage img_titleright;
        protected Label lblSerialNo;
        protected ASB.AutoSuggestBox txtSerialNo;
        protected Label lblStatus;
        protected UpdatePanel UpdatePanel2;
        protected DropDownList cboStatus;
        protected Button BtnSearch;
        protected Label Label6;
        protected UpdatePanel UpdatePanel1;
        protected GridView GridView1;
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

        /// <summary>
        /// Sends the user to the login page when the session has no role. Otherwise it localizes
        /// the page and sets the text direction, and on the first request only it sets up the
        /// filters and paging and binds the grid.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {     
            // 2012-10-05 Check if session timeout
            if (Session["UserRole"] == null)
            {
                Response.Redirect("login.aspx");
            }
            else
            {                
                Session["CurrentModule"] = "Terminal Queue";

                // Pressing Enter in the form triggers the search button.
                this.Page.Form.DefaultButton = BtnSearch.UniqueID;
                // 2012-11-02 Get culture from session
                if (Session["Lang"] != null)
                {
                    // 2012-10-09 Loading of Data         
                    LoadData(clsCommon.GetCulture(Session["Lang"].ToString()), clsCommon.GetResourceMgr());
                }
                else
                {
                    // Without a language in session, GetCulture gets an empty name, so the labels
                    // come from whatever culture that call returns for it.
                    LoadData(clsCommon.GetCulture(""), clsCommon.GetResourceMgr());                    
                }            

                // Direction and alignment values are set again on every request from the session
                // language; only "rtl" changes anything here, by picking the mirrored title
                // images.
                ViewState["ControlDIR"] = clsFuncs.GetControlDIR(Session["Lang"]);
                ViewState["ControlAlign_Left"] = clsFuncs.GetControlAlign_Left(Session["Lang"]);
                ViewState["ControlAlign_Right"] = clsFuncs.GetControlAlign_Right(Session["Lang"]);

                if (ViewState["ControlDIR"].ToString() == "rtl")
                {
                    img_titleleft.Src = "Fenlenix/images/rtl/title_left.gif";
                    img_titleright.Src = "Fenlenix/images/rtl/title_right.gif";
                }
                else
                {
                    img_titleleft.Src = "Fenlenix/images/title_left.gif";
                    img_titleright.Src = "Fenlenix/images/title_right.gif";
                }

                // Postbacks skip this block, so the chosen status, page and sort stay as the
                // controls and Session hold them.
                if (!IsPostBack)
                {
                    LoadDropdownlistStatus();
                    // Clearing the stored sort makes call() fall back to its default ordering and
                    // skip drawing a sort arrow.
                    Session["sortExpression"] = null;
                    Session["sortDirection"] = null;

                    // The count has to run first, because call() reads cboPageCount.SelectedValue
                    // to work out the LIMIT offset.
                    LoadDefaultGridPagingSettings();
                    call();
                }                
            }
        }

        /// <summary>
        /// Counts the rows that match the current status and serial-number filters, works out the
        /// number of pages, stores it in Session["pageno"], fills the "showing" and total labels,
        /// and rebuilds the page dropdown so it starts on page 1.
        /// </summary>
        protected void LoadDefaultGridPagingSettings()
        {
            try
            {
                myConn.Open();                
                string strsql = "SELECT COUNT(*) ";
                strsql += "FROM " + clsGlobal.mySQLDBTableTerminalQueue + " ";
                // The status comes from cboStatus as "0" or "1" and is bound as a parameter, so
                // the WHERE clause and the one in call() must stay the same for the counts to
                // match the pages.
                strsql += "WHERE Status = @Status ";
                // Get acp_terminal_command   
                strsql += "AND TerminalCommand IN (SELECT TerminalCommand FROM " + clsGlobal.mySQLDBTableTerminalCommand + " WHERE ACP = 1) ";
                // The serial-number condition and its parameter are added only together, so the
                // SQL text and the parameter list always agree.
                if (txtSerialNo.Text != "")
                {
                    strsql = strsql + "AND TerminalSerialNo = @SerialNo";
                }

                MySqlDataAdapter adapterRows = new MySqlDataAdapter(strsql, myConn);
                adapterRows.SelectCommand.Parameters.AddWithValue("@Status", cboStatus.SelectedValue);
                if (txtSerialNo.Text != "")
                {
                    adapterRows.SelectCommand.Parameters.AddWithValue("@SerialNo", txtSerialNo.Text);
                }
                DataTable dtblCount = new DataTable();
                adapterRows.Fill(dtblCount);
                if (dtblCount.Rows.Count > 0)
                {
                    // COUNT(*) always returns one row, so this branch runs even when no rows
                    // match, with the count 0.
                    int rowCount = clsCommon.ToInt(dtblCount.Rows[0][0].ToString().Trim());

                    // 2012-09-16 Get Record variance                    
                    int pageCount = (clsCommon.ToInt(dtblCount.Rows[0][0].ToString().Trim()) + clsCommon.ToInt(Session["modulepagerecord"].ToString()) - 1) / clsCommon.ToInt(Session["modulepagerecord"].ToString());                    
                    // Ceiling division: 45 rows at 10 per page gives (45 + 10 - 1) / 10 = 5 pages.
                    // Zero rows gives 9 / 10 = 0, which is raised to 1 so the dropdown still has
                    // one page.
                    if (pageCount == 0)
                    {
                        pageCount = 1;
                    }

                    // Session page no
                    Session["pageno"] = pageCount;

                    int recordCount = clsCommon.ToInt(dtblCount.Rows[0][0].ToString().Trim());
                    int pagerecord = clsCommon.ToInt(Session["modulepagerecord"].ToString());

                    // With 7 matches at 10 per page the label reads "1 - 7)"; with 45 matches it
                    // reads "1 - 10)".
                    if (recordCount < pagerecord)
                        lblCurrentShowing.Text = "1 - " + recordCount + ")";
                    else
                        lblCurrentShowing.Text = "1 - " + Session["modulepagerecord"].ToString() + ")";

                    // The total label shows the number of matching rows, not the number of pages.
                    lblTotalPage.Text = strTotalLabel + rowCount.ToString();

                    // Load the Page dropdownlist here
                    LoadDropdownlistPageCount(pageCount);
                }                


                myConn.Close();
            }
            catch (Exception ex)
            {
                // On any failure the exception text is shown in a browser alert, and the labels
                // and page list keep their earlier values.
                if (myConn != null)
                {
                    myConn.Close();
                }
                DisplayAJAXMessage(ex.ToString());
            }
        }

        /// <summary>
        /// Replaces the dropdown items with the pages 1 to pageCount, each with text and value
        /// equal to the page number. After clearing, the first item is the selection, so any new
        /// count sends the grid back to page 1.
        /// </summary>
        protected void LoadDropdownlistPageCount(int pageCount)
        {
            cboPageCount.Items.Clear();

            ListItem li = new ListItem();
            for (int i = 1; i <= pageCount; i++)
            {
                li = new ListItem();
                li.Text = i.ToString();
                li.Value = i.ToString();

                cboPageCount.Items.Add(li);
            }
            li = null;
        }

        /// <summary>
        /// Reads every label, header and tooltip text from the resource manager for the culture
        /// given. The fields set here supply the grid column headers and paging messages that
        /// call() and LoadNewGridData use later in the same request.
        /// </summary>
        public void LoadData(System.Globalization.CultureInfo ci, System.Resources.ResourceManager rm)
        {
            Label6.Text = rm.GetString("lblNoRecord", ci);
            lblTitle.Text = rm.GetString("lblTerminalQueue", ci);
            strMsgDescendingOrder = rm.GetString("lblResult", ci);
            strMsgAscendingOrder = rm.GetString("lblAdded", ci);
            lblSerialNo.Text = rm.GetString("lblSerialNo", ci) + ":";
            lblStatus.Text = rm.GetString("lblStatus", ci) + ":";            
            BtnSearch.Text = rm.GetString("btnSearch", ci);
            strTerminalCommandLabel = rm.GetString("lblTerminalCommand", ci);
            strTerminalCommandDescriptionLabel = rm.GetString("lblTerminalCommandDescription", ci);
            strTerminalSerialNoLabel = rm.GetString("lblTerminalSerialNo", ci);
            strStatusLabel = rm.GetString("lblStatus", ci);
            strCreatedDatetimeLabel = rm.GetString("lblCreatedDate", ci);
            strExecutedDatetimeLabel = rm.GetString("lblExecutedDate", ci);
            strSentStatusLabel = rm.GetString("lblSentStatus", ci);
            strErrMsgLabel = rm.GetString("lblErrMsg", ci);
            strQueueStatusLabel = rm.GetString("lblQueueStatus", ci);
            strMsgAJAXFirstPage = rm.GetString("lblMsgAJAXFirstPage", ci);
            strMsgAJAXLastPage = rm.GetString("lblMsgAJAXLastPage", ci);
            strReturnPolicyPeriodLabel = rm.GetString("lblReturnPolicyPeriod", ci);
            strTotalLabel = rm.GetString("lblTotal", ci);
            lblCurrentPage.Text = strReturnPolicyPeriodLabel + ":";

            // Assing tooltip to the Control
            cmdFirst.ToolTip = rm.GetString("lblTooltipFirstPage", ci);
            cmdLast.ToolTip = rm.GetString("lblTooltipLastPage", ci);            
            cmdNext.ToolTip = rm.GetString("lblTooltipNextPage", ci);
            cmdPrevious.ToolTip = rm.GetString("lblTooltipPreviousPage", ci);
        }

        protected void LoadDropdownlistStatus()
        {
            cboStatus.Items.Clear();

            ListItem li1 = new ListItem();
            li1.Text = "PENDING";
            li1.Value = "0";
            cboStatus.Items.Add(li1);

            ListItem li = new ListItem();
            li.Text = "COMPLETED";
            li.Value = "1";
            cboStatus.Items.Add(li);
        }

        /// <summary>
        /// Recounts first so the page list and totals match the new filters, then binds page 1.
        /// </summary>
        protected void Search_Click(object sender, EventArgs e)
        {
            LoadDefaultGridPagingSettings();
            call();
        }        

        /// <summary>
        /// Builds and runs the page query, using the sort held in Session, the filters and the
        /// selected page. It adds the grid columns on the first request, binds the rows, and then
        /// rewrites some cells. Any exception sends the user to the login error page.
        /// </summary>
        protected void call()
        {

            try
            {
                string sortExpression = "";
                string sortDirection = "";

                // A sort is used only when both the column and the direction are stored; otherwise
                // the default is CreationDate, descending.
                if (Session["sortExpression"] != null && Session["sortDirection"] != null)
                {
                    sortExpression = (string)Session["sortExpression"];
                    sortDirection = (string)Session["sortDirection"];
                }
                else
                {
                    sortExpression = "CreationDate";
                    sortDirection = "DESC";
                }

                // The sort column is pasted into the SQL text, so only names in SortableColumns
                // get through; any other name goes back to the default.
                if (!IsSortableColumn(sortExpression))
                {
                    sortExpression = "CreationDate";
                    sortDirection = "DESC";
                }

                // The direction is pasted into the SQL as well, so anything but "ASC", including
                // an empty string, becomes "DESC".
                if (sortDirection != "ASC")
                {
                    sortDirection = "DESC";
                }

                // A sort on "Selection" becomes "Selection,cb", so the ORDER BY names two columns
                // and the direction applies only to the last.
                if (sortExpression.Equals("Selection"))//Selection is the name of CheckBox column
                {
                    sortExpression += ",cb";//cb is the id of CheckBox
                }


                myConn.Open();
                string strsql = "SELECT TerminalCommand, TerminalCommandDescription, TerminalSerialNo, ";
                strsql += "CreatedDateTime, ExecutedDateTime, SentStatus, ErrMsg, Status ";
                strsql += "FROM " + clsGlobal.mySQLDBTableTerminalQueue + " ";
                strsql += "WHERE Status = @Status ";
                // Get acp_terminal_command   
                strsql += "AND TerminalCommand IN (SELECT TerminalCommand FROM " + clsGlobal.mySQLDBTableTerminalCommand + " WHERE ACP = 1) ";
                if (txtSerialNo.Text != "")
                {
                    strsql = strsql + "AND TerminalSerialNo = @SerialNo ";
                }

                strsql = strsql + "ORDER BY " + sortExpression + " " + sortDirection + " ";

                // 2012-09-16 Paging
                strsql = strsql + "LIMIT " + ((clsCommon.ToInt(cboPageCount.SelectedValue) - 1) * clsCommon.ToInt(Session["modulepagerecord"].ToString())) + ", " + Session["modulepagerecord"].ToString();

                MySqlDataAdapter ad = new MySqlDataAdapter(strsql, myConn);
                ad.SelectCommand.Parameters.AddWithValue("@Status", cboStatus.SelectedValue);
                if (txtSerialNo.Text != "")
                {
                    ad.SelectCommand.Parameters.AddWithValue("@SerialNo", txtSerialNo.Text);
                }
                DataTable dtbl = new DataTable();
                ad.Fill(dtbl);


                // The columns are added only on the initial request; on a postback, call() binds
                // into the columns the grid already has, so adding them again would repeat them.
                if (!IsPostBack)
                {
                    //This need only be created once, not every time the Page is loaded, i.e. PostBack

                    BoundField bfDeviceCommand = new BoundField();
                    bfDeviceCommand.DataField = "TerminalCommand";
                    bfDeviceCommand.HeaderText = strTerminalCommandLabel;
                    bfDeviceCommand.ReadOnly = true;

                    BoundField bfDeviceCommandDescription = new BoundField();
                    bfDeviceCommandDescription.DataField = "TerminalCommandDescription";
                    bfDeviceCommandDescription.HeaderText = strTerminalCommandDescriptionLabel;
                    bfDeviceCommandDescription.ReadOnly = true;
                    bfDeviceCommandDescription.SortExpression = "TerminalCommandDescription";

                    BoundField bfSerialNum = new BoundField();
                    bfSerialNum.DataField = "TerminalSerialNo";
                    bfSerialNum.HeaderText = strTerminalSerialNoLabel;
                    bfSerialNum.ReadOnly = true;
                    bfSerialNum.SortExpression = "TerminalSerialNo";

                    BoundField bfStatus = new BoundField();
                    // This column has no data field; the loop below fills its cells with the
                    // second part of the command description.
                    bfStatus.DataField = "";
                    bfStatus.HeaderText = strStatusLabel;
                    bfStatus.ReadOnly = true;

                    BoundField bfCreatedDateTime = new BoundField();
                    bfCreatedDateTime.DataField = "CreatedDateTime";
                    bfCreatedDateTime.HeaderText = strCreatedDatetimeLabel;
                    bfCreatedDateTime.ReadOnly = true;
                    bfCreatedDateTime.SortExpression = "CreatedDateTime";

                    BoundField bfExecutedDateTime = new BoundField();
                    bfExecutedDateTime.DataField = "ExecutedDateTime";
                    bfExecutedDateTime.HeaderText = strExecutedDatetimeLabel;
                    bfExecutedDateTime.ReadOnly = true;
                    bfExecutedDateTime.SortExpression = "ExecutedDateTime";

                    BoundField bfSentStatus = new BoundField();
                    bfSentStatus.DataField = "SentStatus";
                    bfSentStatus.HeaderText = strSentStatusLabel;
                    bfSentStatus.ReadOnly = true;
                    bfSentStatus.SortExpression = "SentStatus";

                    BoundField bfErrMsg = new BoundField();
                    bfErrMsg.DataField = "ErrMsg";
                    bfErrMsg.HeaderText = strErrMsgLabel;
                    bfErrMsg.ReadOnly = true;
                    bfErrMsg.SortExpression = "ErrMsg";

                    BoundField bfQueueStatus = new BoundField();
                    bfQueueStatus.DataField = "Status";
                    bfQueueStatus.HeaderText = strQueueStatusLabel;
                    bfQueueStatus.ReadOnly = true;
                    bfQueueStatus.SortExpression = "Status";


                    // The order of these Add calls sets the cell indices the formatting loop
                    // relies on: 1 is the description, 3 is the status text, 4 and 5 are the
                    // dates, and 6 is the sent status.
                    GridView1.Columns.Add(bfDeviceCommand);
                    GridView1.Columns.Add(bfDeviceCommandDescription);
                    GridView1.Columns.Add(bfSerialNum);
                    GridView1.Columns.Add(bfStatus);
                    GridView1.Columns.Add(bfCreatedDateTime);
                    GridView1.Columns.Add(bfExecutedDateTime);
                    GridView1.Columns.Add(bfSentStatus);
                    GridView1.Columns.Add(bfErrMsg);
                    GridView1.Columns.Add(bfQueueStatus);
                }


                // When there are rows the grid and pager are shown; with none, the grid is still
                // bound to the empty table but hidden, and the "no record" label is shown.
                if (dtbl.Rows.Count > 0)
                {
                    GridView1.DataSource = dtbl;
                    GridView1.DataBind();
                    GridView1.Visible = true;
                    Label6.Visible = false;
                    pnlPagerSetting.Visible = true;

                    for (int i = 0; i <= GridView1.Rows.Count-1; i++)
                    {
                        // 2012-11-09 Add tooltip for the cells        
                        GridView1.Rows[i].Cells[0].Attributes.Add("title", GridView1.Rows[i].Cells[0].Text);                        
                        // The header tooltip is set again on each pass with the same text, so the
                        // result is the same as setting it once.
                        GridView1.HeaderRow.Cells[0].Attributes.Add("title", GridView1.HeaderRow.Cells[0].Text);

                        // Date & Time
                        if (!GridView1.Rows[i].Cells[4].Text.Equals("&nbsp;"))
                        {
                            // Empty cells render as "&nbsp;", so only cells that hold a value are
                            // reformatted, with the session's date format and calendar setting.
                            GridView1.Rows[i].Cells[4].Text = clsCommon.ToDateFormat(GridView1.Rows[i].Cells[4].Text, Session["_dbDateFormat"].ToString(), Session["GlobalCalStartType"]);
                        }

                        // Date & Time
                        if (!GridView1.Rows[i].Cells[5].Text.Equals("&nbsp;"))
                        {
                            GridView1.Rows[i].Cells[5].Text = clsCommon.ToDateFormat(GridView1.Rows[i].Cells[5].Text, Session["_dbDateFormat"].ToString(), Session["GlobalCalStartType"]);
                        }

                        // Sent Status
                        string strSentStatus = GridView1.Rows[i].Cells[6].Text;
                        // A sent status of "0" shows as Pending and "1" as Completed; any other
                        // value stays as it is.
                        if (strSentStatus.Equals("0"))
                        {
                            GridView1.Rows[i].Cells[6].Text = PENDING;
                        }
                        else if (strSentStatus.Equals("1"))
                        {
                            GridView1.Rows[i].Cells[6].Text = COMPLETED;
                        }

                        string[] strArrCommandDescription = null;

                        // Get the command description
                        strArrCommandDescription = clsFuncs.GetTerminalCommandDescription(GridView1.Rows[i].Cells[1].Text);

                        // The description cell is replaced only when the lookup returns a
                        // non-empty first element; then the status cell gets the second element.
                        // Otherwise both keep their bound text.
                        if (!string.IsNullOrEmpty(strArrCommandDescription[0]))
                        {
                            GridView1.Rows[i].Cells[1].Text = strArrCommandDescription[0];
                            GridView1.Rows[i].Cells[3].Text = strArrCommandDescription[1];
                        }
                    }
                }
                else
                {
                    GridView1.DataSource = dtbl;
                    GridView1.DataBind();
                    GridView1.Visible = false;
                    Label6.Visible = true;
                    pnlPagerSetting.Visible = false;
                }
                myConn.Close();
                // The sort arrow is drawn only when a sort is stored, which is after a header
                // click since Page_Load clears it on the first request.
                if (Session["sortExpression"] != null && Session["sortDirection"] != null)
                {
                    ShowGridViewSortImage();
                }
            }
            catch
            {
                Response.Redirect("../login_err.aspx");
            }
        }

        /// <summary>
        /// The only column names that call() will put into ORDER BY; the name check is exact and
        /// case-sensitive.
        /// </summary>
        private static readonly string[] SortableColumns = new string[] { "CreationDate", "Selection", "TerminalCommandDescription", "TerminalSerialNo", "CreatedDateTime", "ExecutedDateTime", "SentStatus", "ErrMsg", "Status" };

        /// <summary>
        /// Returns false for null and for any name not in the list exactly as written.
        /// </summary>
        private static bool IsSortableColumn(string name)
        {
            return name != null && Array.IndexOf(SortableColumns, name) >= 0;
        }

        /// <summary>
        /// Stores the clicked column and flips the direction kept in ViewState. The first click on
        /// a fresh page finds Ascending, so it stores "DESC". The direction is kept per page, not
        /// per column, so a click on another column also flips it.
        /// </summary>
        protected void GridView1_Sorting(object sender, GridViewSortEventArgs e)
        {
            string SortExpression = e.SortExpression;
            Session["sortExpression"] = SortExpression;

            if (this.GridViewSortDirection == SortDirection.Ascending)
            {
                GridViewSortDirection = SortDirection.Descending;
                Session["sortDirection"] = "DESC";
            }
            else
            {
                GridViewSortDirection = SortDirection.Ascending;
                Session["sortDirection"] = "ASC";
            }
            call();
        }

        /// <summary>
        /// ViewState copy of the sort direction, read by the sort handler and the arrow image; it
        /// defaults to Ascending the first time it is read.
        /// </summary>
        public SortDirection GridViewSortDirection
        {
            get
            {
                if (ViewState["sortDirection"] == null)
                {
                    ViewState["sortDirection"] = SortDirection.Ascending;
                }

                return (SortDirection)ViewState["sortDirection"];
            }
            set { ViewState["sortDirection"] = value; }
        }

        /// <summary>
        /// Shows a browser alert on the next render. JavaScriptStringEncode escapes quotes and line
        /// breaks so the text stays inside the alert's string literal, and the fixed key "Message"
        /// lets only one alert register per request.
        /// </summary>
        protected void DisplayAJAXMessage(string str)
        {
            Page page = HttpContext.Current.Handler as Page;
            ScriptManager.RegisterStartupScript(page, page.GetType(), "Message", "alert('" + HttpUtility.JavaScriptStringEncode(str) + "');", true);
        }

        /// <summary>
        /// Adds an up or down arrow to the header cell of the stored sort column. It does nothing
        /// when the column index lookup returns -1 or the grid has no header row, which happens
        /// when it is hidden with no rows.
        /// </summary>
        protected void ShowGridViewSortImage()
        {
            // Parameter is Sort column
            int iColumnIdx = clsGridIndex.GetColumnIndexTerminalQueue(Session["sortExpression"].ToString());
            if (-1 == iColumnIdx)
            {
                return;
            }

            Image img = new Image();

            if (this.GridViewSortDirection == SortDirection.Ascending)
            {                
                img.ImageUrl = "Fenlenix/images/arrow_up.gif";
                img.AlternateText = "Ascending Order";
                img.ToolTip = strMsgAscendingOrder;  // tooltip
            }
            else
            {                
                img.ImageUrl = "Fenlenix/images/arrow_down.gif";
                img.AlternateText = "Descending Order";
                img.ToolTip = strMsgDescendingOrder;
            }

            // header row index
            GridViewRow headerRow = GridView1.HeaderRow;
            if (null != headerRow)
            {
                headerRow.Cells[iColumnIdx].Controls.Add(img);
            }
        }

        /// <summary>
        /// Changing the page in the dropdown passes an empty command, so the switch below changes
        /// nothing and the page just chosen is loaded.
        /// </summary>
        protected void cboPageCount_SelectedIndexChanged(object sender, EventArgs e)
        {            
            LoadNewGridData("");
        }

        protected void cmdFirst_Click(object sender, EventArgs e)
        {
            LoadNewGridData("First");            
        }

        protected void cmdPrevious_Click(object sender, EventArgs e)
        {
            LoadNewGridData("Previous");            
        }

        protected void cmdNext_Click(object sender, EventArgs e)
        {
            LoadNewGridData("Next");            
        }

        protected void cmdLast_Click(object sender, EventArgs e)
        {
            LoadNewGridData("Last");            
        }

        /// <summary>
        /// Moves the dropdown selection according to the command and then reloads the grid and the
        /// "showing" label. Without Session["pageno"] the selection is left alone. At the first or
        /// last page, Previous or Next shows an alert and returns without reloading.
        /// </summary>
        protected void LoadNewGridData(string str)
        {
            if (Session["pageno"] != null)
            {
                int currentIndex = cboPageCount.SelectedIndex;

                switch (str)
                {
                    case "First":                        
                        cboPageCount.SelectedIndex = 0;
                        break;
                    case "Previous":                        
                        if (currentIndex == 0)
                        {
                            DisplayAJAXMessage(strMsgAJAXFirstPage);
                            return;
                        }
                        else
                        {
                            cboPageCount.SelectedIndex = currentIndex - 1;
                        }

                        break;
                    case "Next":                        
                        // The last page's index is pageno - 1: with 5 pages, Next at index 4 stops
                        // with the last-page message.
                        if (currentIndex == (clsCommon.ToInt(Session["pageno"].ToString()) - 1))
                        {
                            DisplayAJAXMessage(strMsgAJAXLastPage);
                            return;
                        }
                        else
                        {
                            cboPageCount.SelectedIndex = currentIndex + 1;
                        }
                        break;
                    case "Last":
                        cboPageCount.SelectedIndex = (clsCommon.ToInt(Session["pageno"].ToString()) - 1);
                        break;
                }
            }

            // call() reads the selection just set, so the dropdown must be updated first.
            call();        

            DisplayGridPagingRecords();            

        }

        /// <summary>
        /// Works out the range of records on the current page for the "showing" label, using the
        /// page size and the number of rows actually bound.
        /// </summary>
        protected void DisplayGridPagingRecords()
        {
            // maximum record
            int iMaxRecord = 0;

            // minimum record
            int iMinRecord = (clsCommon.ToInt(cboPageCount.SelectedValue) - 1) * clsCommon.ToInt(Session["modulepagerecord"].ToString()) + 1;

            // Page 5 at 10 per page gives min 41 and max 50. If only 5 rows were bound, the check
            // below changes max to 41 + 5 - 1 = 45.
            iMaxRecord = clsCommon.ToInt(cboPageCount.SelectedValue) * clsCommon.ToInt(Session["modulepagerecord"].ToString());

            // if reach last page
            if (clsCommon.ToInt(Session["modulepagerecord"].ToString()) > GridView1.Rows.Count)
            {
                iMaxRecord = iMinRecord + GridView1.Rows.Count - 1;
            }

            lblCurrentShowing.Text = iMinRecord + " - " + iMaxRecord + ")";
        }

        /// <summary>
        /// Registers a client call to showPagerSetting() or hidePagerSetting() under one shared
        /// key; any other value registers nothing.
        /// </summary>
        protected void DisplayHidePagerSetting(string str)
        {
            if (str.Equals("Display"))
            {
                this.Page.ClientScript.RegisterStartupScript(System.Type.GetType("System.Object"), "DisplayPagerSettings", "showPagerSetting();", true);
            }
            else if (str.Equals("Hide"))
            {
                this.Page.ClientScript.RegisterStartupScript(System.Type.GetType("System.Object"), "DisplayPagerSettings", "hidePagerSetting();", true);
            }
        }
    }
}

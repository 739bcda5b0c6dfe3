/*
 * Shows clock-in and clock-out transactions from tbltimetran, joined to employees, for a date
 * range and an optional employee-code filter. The results appear in a paged, sortable grid and can
 * be downloaded as an export. Page_Load checks the session, sets the default date range and loads
 * localized text through LoadData. On the first request it counts the matching rows to build the
 * page list, then binds page one through call(). Search, the pager buttons and the page dropdown
 * all rebind through LoadGridView, which picks the sorted or unsorted query from the Session
 * SortField and SortOrder values. The page number comes from cboPageCount and the page size from
 * Session PagingRecord. Export reruns the same filter in batches of 1000 rows and streams them
 * into the response.
 */
using System;
using System.Data;
using MySql.Data.MySqlClient;
using System.Configuration;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Globalization;
using System.Resources;
using System.Text;
using System.Web.Security;


namespace Fenlenix
{
    public partial class transaction : System.Web.UI.Page
    {
        /// <summary>
        /// Localized texts are instance fields, so they are empty on every new request until
        /// LoadData fills them. The column header texts must be loaded before call() creates the
        /// grid columns.
        /// </summary>
        string colEmpNoText;
        string colEmpNameText;
        string colDateText;
        string colDayText;
        string colTimeText;
        string colInOutText;
        string colDoorNoText;
        string noDataText;
        string fileText;
        string scansText;
        string detailsText;
        string checkInOutText;
        string sortAscendingTip;
        string sortDescendingTip;
        string lastPageText;
        string noNextPageMessage;
        string noPreviousPageMessage;
        string ofText;
        string pageText;
        /// <summary>
        /// cnnMaster serves every query on this page. LoadDefaultGridPagingSettings opens and
        /// closes it directly; the other methods hand it to clsCommon.SQLDataTable.
        /// </summary>
        MySqlConnection cnnMaster;
        MySqlConnection cnnCTAS;

        /// <summary>
        /// Each constant keeps a leading space so it can be appended straight after a column name
        /// in ORDER BY. Session SortOrder stores these exact strings, and call(sort, dir) compares
        /// them after trimming.
        /// </summary>
        const string ASCENDING = " ASC";
        const string DESCENDING = " DESC";

        /// <summary>
        /// Column aliases allowed in ORDER BY; they match the aliases in the SELECT lists and the
        /// BoundField DataField names. A sort expression not in this list produces a query with no
        /// ORDER BY at all.
        /// </summary>
        private static readonly string[] SortFields = { "empno", "empname", "date", "day", "time", "inout", "doorno" };

        /// <summary>
        /// Sets every text field to empty so none is null before LoadData runs. Both connections
        /// are created here but not opened. If a connection string name is missing from
        /// configuration, the ConnectionStrings indexer returns null and reading ConnectionString
        /// throws.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public transaction()
        {
            colEmpNoText = "";
            colEmpNameText = "";
            colDateText = "";
            colDayText = "";
            colTimeText = "";
            colInOutText = "";
            colDoorNoText = "";
            noDataText = "";
            fileText = "";
            scansText = "";
            detailsText = "";
            checkInOutText = "";
            sortAscendingTip = "";
            sortDescendingTip = "";
            lastPageText = "";
            noNextPageMessage = "";
            noPreviousPageMessage = "";
            ofText = "";
            pageText = "";
            cnnMaster = new MySqlConnection(ConfigurationManager.ConnectionStrings["LocalMySqlServer"].ConnectionString);
            cnnCTAS = new MySqlConnection(ConfigurationManager.ConnectionStrings["CTASMySqlServer"].ConnectionString);
        }

        /// <summary>
        /// Runs in a fixed order: session check, default dates, localized text, layout direction,
        /// then the first data load. Only the first request binds the grid here; postbacks rely on
        /// the event handlers to rebind.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void Page_Load(object sender, EventArgs e)
        {
            // Validate user session
            if (Session["User"] == null)
            {
                // Response.Redirect ends the response by default, so nothing below runs for a user
                // who is not signed in.
                Response.Redirect("~/FenlenixAuth.aspx");
            }
            
            Session["MyPage"] = "transaction.aspx";  //--- Should be added on every page ---

            // Pressing Enter anywhere in the form submits the Search button.
            Page.Form.DefaultButton = TRANS_BtnSearch.UniqueID;

            if (!IsPostBack)
            {
                // The default range on first load is the whole current month.
                TextBox3.Text = clsCommon.GetFirstDayOfMonth(DateTime.Now.Month, DateTime.Now.Year);
                TextBox4.Text = clsCommon.GetLastDayOfMonth(DateTime.Now.Month, DateTime.Now.Year);
            }
            
            // A link that carries empno overrides the month default. It fills the employee box and
            // widens the range from a fixed start date through today.
            if (!IsPostBack && Request.QueryString["empno"] != null)
            {
                TextBox1.Text = Request.QueryString["empno"].ToString().Trim();
                TextBox3.Text = "2012-10-01";
                TextBox4.Text = clsCommon.GetCurrentDate();
            }

            // LoadData runs on every request, postbacks included, because the localized fields do
            // not survive between requests.
            if (Session["sel_language"] != null)
            {
                LoadData(clsCommon.GetCulture(Session["sel_language"].ToString()), clsCommon.GetResourceMgr());
            }
            else
            {
                LoadData(clsCommon.GetCulture(""), clsCommon.GetResourceMgr());
            }

            // All three ViewState values are derived from Session LCID. Only FIELDION is read on
            // this page, to mirror the title bullets for right-to-left layouts.
            ViewState["FIELDION"] = clsFuncs.GetControlDIR(Session["LCID"]);
            ViewState["WINMOVR"] = clsFuncs.GetControlAlign_Left(Session["LCID"]);
            ViewState["BSTYER"] = clsFuncs.GetControlAlign_Right(Session["LCID"]);

            // In right-to-left mode the left and right bullet images are swapped so the bullets
            // still point inward.
            if (ViewState["FIELDION"].ToString() == "rtl")
            {
                img_titleleft.Src = "theme/images/yuk/bullet_titleright.jpg";
                img_titleright.Src = "theme/images/yuk/bullet_titleleft.jpg";
            }
            else
            {
                img_titleleft.Src = "theme/images/yuk/bullet_titleleft.jpg";
                img_titleright.Src = "theme/images/yuk/bullet_titleright.jpg";
            }

            if (Session["ConnectionMode"] != null)
            {
                if (!IsPostBack)
                {
                    // Clearing the stored sort makes LoadGridView take the unsorted path until the
                    // user clicks a column header.
                    Session["SortOrder"] = null;
                    Session["SortField"] = null;
                    // This must run before call(), because call() reads cboPageCount.SelectedValue
                    // for its LIMIT. Rebuilding the list selects page 1, which gives offset 0.
                    LoadDefaultGridPagingSettings();
                    call();
                    return;
                }
            }
            else
            {
                // A session without ConnectionMode is sent back to the sign-in page even when User
                // is set.
                Response.Redirect("~/FenlenixAuth.aspx");
            }
        }


        /// <summary>
        /// Counts the rows that match the current filter, turns the count into a page count and
        /// rebuilds the page dropdown. It also sets the record labels. Errors close the connection
        /// and are shown to the user as a browser alert.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void LoadDefaultGridPagingSettings()
        {
            try
            {
                cnnMaster.Open();

                string str = "";
                str += "Select count(a.emp_id) as totalrecords ";
                str += "from tbltimetran a ";
                str += "left join employees b on a.emp_id = b.emp_code ";
                // The range is half-open: time_from is at least the start date and earlier than
                // the end date plus one day. This includes every time on the end date.
                str += "where a.time_from >= '" + clsCommon.ToDate(TextBox3.Text, Session["LCID"]) + "' and a.time_from < '" + clsCommon.ToDate(TextBox4.Text, Session["LCID"]) + "' + INTERVAL 1 DAY ";

                // The filter is a substring match on b.emp_code. Rows with no matching employee
                // have a null emp_code and fail the LIKE, so they drop out whenever a filter is
                // typed.
                if (TextBox1.Text != "")
                    str += "AND (b.emp_code like '%" + MySqlHelper.EscapeString(TextBox1.Text) + "%')  ";

                MySqlDataAdapter daRec = new MySqlDataAdapter(str, cnnMaster);
                DataTable dtRec = new DataTable();
                daRec.Fill(dtRec);

                // A COUNT query with no GROUP BY returns exactly one row, even when nothing
                // matches.
                if (dtRec.Rows.Count > 0)
                {
                    // Ceiling division: 45 records with PagingRecord 20 gives (45 + 19) / 20 = 3
                    // pages, and 40 records gives 59 / 20 = 2.
                    int pageCount = (clsCommon.ToInt(dtRec.Rows[0][0].ToString().Trim()) + clsCommon.ToInt(Session["PagingRecord"].ToString()) - 1) / clsCommon.ToInt(Session["PagingRecord"].ToString());

                    // Zero records would give zero pages. It is raised to 1 so the dropdown still
                    // holds page 1 and the LIMIT offset stays at 0.
                    if (pageCount == 0)
                        pageCount = 1;

                    // LoadNewGridData reads this value to find the last page and to bound the Next
                    // button.
                    Session["PageCount"] = pageCount;

                    int noOfRecord = clsCommon.ToInt(dtRec.Rows[0][0].ToString().Trim());
                    int noOfRecordPaging = clsCommon.ToInt(Session["PagingRecord"].ToString());

                    // When fewer records exist than fit on one page, the label shows the real
                    // count. For example, 7 records with a page size of 20 shows "Records 1 - 7".
                    if (noOfRecord < noOfRecordPaging)
                    {
                        lblCurrentShowing.Text = "Records 1 - " + noOfRecord + " ";
                    }
                    else
                    {
                        lblCurrentShowing.Text = "Records 1 - " + Session["PagingRecord"].ToString() + " ";
                    }

                    // Shows the total number of records, not the number of pages.
                    lblTotalPage.Text = "" + ofText + " / " + noOfRecord + "";

                    LoadDropdownlistPageCount(pageCount);
                }

                cnnMaster.Close();
            }
            catch (Exception ex)
            {
                if (cnnMaster != null)
                    cnnMaster.Close();

                DisplayAJAXMessage(ex.ToString());
            }
        }

        /// <summary>
        /// Fills the dropdown with pages 1 through pageCount, using the page number as both text
        /// and value. This keeps SelectedValue equal to SelectedIndex + 1, which the LIMIT and
        /// pager arithmetic depend on.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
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
        /// Reads each label, tooltip and message for the given culture from the resource manager.
        /// It also stores the texts used later for grid headers, sort-arrow tooltips and pager
        /// messages.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void LoadData(CultureInfo ci, ResourceManager rm)
        {
            //labels            
            TRANS_SerialNo.Text = rm.GetString("TRANS_SerialNo", ci);
            TRANS_DateFrom.Text = rm.GetString("TRANS_DateFrom", ci);
            TRANS_DateTo.Text = rm.GetString("TRANS_DateTo", ci);
            TRANS_BtnSearch.Text = rm.GetString("TRANS_BtnSearch", ci);

            colEmpNoText = rm.GetString("TRANS_COLEmpNo", ci);
            colEmpNameText = rm.GetString("TRANS_COLEmpName", ci);
            colDateText = rm.GetString("TRANS_COLDate", ci);
            colDayText = rm.GetString("TRANS_COLDay", ci);
            colTimeText = rm.GetString("TRANS_COLTime", ci);
            colInOutText = rm.GetString("TRANS_COLInOut", ci);
            colDoorNoText = rm.GetString("TRANS_COLDoorNo", ci);
            noDataText = rm.GetString("TRANS_Nodatafound", ci);
            fileText = rm.GetString("TRANS_File", ci);
            Label6.Text = rm.GetString("TRANS_Nodatafound", ci);
            // The file-type label always ends in a literal ".Txt" after the localized text.
            File.Text = rm.GetString("TRANS_Txt", ci) + ".Txt";
            Export.Text = rm.GetString("TRANS_Export", ci);
            cmdConfirmExport.Text = rm.GetString("TRANS_Confirm", ci);
            cmdConfirmCancel.Text = rm.GetString("TRANS_Cancel", ci);

            scansText = rm.GetString("TRANS_Scans", ci);
            checkInOutText = rm.GetString("TRANS_ChkInOut", ci);
            detailsText = rm.GetString("TRANS_Details", ci);

            lblTitle.Text = rm.GetString("MENU_T1002", ci);

            sortAscendingTip = rm.GetString("TRANS_GVSSort", ci);
            sortDescendingTip = rm.GetString("TRANS_GVASort", ci);
            noNextPageMessage = rm.GetString("TRANS_GVNext", ci);
            noPreviousPageMessage = rm.GetString("TRANS_GVPrevious", ci);
            pageText = rm.GetString("TRANS_Page", ci);
            ofText = rm.GetString("TRANS_Of", ci);
            lblCurrentPage.Text = "" + pageText + "::";
            cmdFirst.ToolTip = rm.GetString("TRANS_GVFirst", ci);
            cmdLast.ToolTip = rm.GetString("TRANS_GVLast", ci);
            cmdNext.ToolTip = rm.GetString("TRANS_GVNext", ci);
            cmdPrevious.ToolTip = rm.GetString("TRANS_GVPrevious", ci);
            lastPageText = rm.GetString("TRANS_GVLast", ci);
        }

        /// <summary>
        /// Recounting first rebuilds the page list for the new filter and resets the selection to
        /// page 1. LoadGridView then binds that page and keeps any sort already chosen.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void Search_Click(object sender, EventArgs e)
        {
            LoadDefaultGridPagingSettings();
            LoadGridView();
        }

        /// <summary>
        /// Binds the selected page without ordering. Only on the first request does it also create
        /// the grid's bound columns. Any exception sends the user to the sign-in page.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void call()
        {
            try
            {
                string str = "";
                // change_status 1 maps to OUT and 0 maps to IN; any other value gives NULL. doorno
                // shows device_location, or door_no when the location is NULL or empty.
                str += "SELECT a.emp_id AS empno, b.emp_name AS empname, date_format(a.time_from, '%Y-%m-%d') AS date, dayname(a.time_from) AS day, date_format(a.time_from, '%H:%i') AS time, case when a.change_status = 1 then 'OUT' when a.change_status = 0 then 'IN' end AS `inout`, if(ifnull(a.device_location,'') = '', a.door_no, a.device_location) AS doorno ";
                str += "from tbltimetran a ";
                str += "left join employees b on a.emp_id = b.emp_code ";
                str += "where a.time_from >= '" + clsCommon.ToDate(TextBox3.Text, Session["LCID"]) + "' and a.time_from < '" + clsCommon.ToDate(TextBox4.Text, Session["LCID"]) + "' + INTERVAL 1 DAY ";
                
                if (TextBox1.Text != "")
                    str += "AND (b.emp_code like '%" + MySqlHelper.EscapeString(TextBox1.Text) + "%')  ";

                // The offset is (page - 1) times the page size. Page 3 with PagingRecord 20 gives
                // LIMIT 40,20.
                str += "LIMIT " + ((clsCommon.ToInt(cboPageCount.SelectedValue) - 1) * clsCommon.ToInt(Session["PagingRecord"].ToString())) + "," + Session["PagingRecord"].ToString() + "";

                DataTable dt = clsCommon.SQLDataTable(str, cnnMaster);

                // Columns are added only on the first request; later binds reuse the columns
                // already on the grid.
                if (!IsPostBack)
                {
                    BoundField bfEmpNo = new BoundField();
                    bfEmpNo.DataField = "empno";
                    bfEmpNo.HeaderText = colEmpNoText;
                    bfEmpNo.ReadOnly = true;
                    bfEmpNo.SortExpression = "empno";

                    BoundField bfEMPName = new BoundField();
                    bfEMPName.DataField = "empname";
                    bfEMPName.HeaderText = colEmpNameText;
                    bfEMPName.SortExpression = "empname";
                    bfEMPName.ReadOnly = true;

                    BoundField bfDate = new BoundField();
                    bfDate.DataField = "date";
                    bfDate.HeaderText = colDateText;
                    bfDate.SortExpression = "date";
                    bfDate.ReadOnly = true;

                    BoundField bfDay = new BoundField();
                    bfDay.DataField = "day";
                    bfDay.HeaderText = colDayText;
                    bfDay.SortExpression = "day";
                    bfDay.ReadOnly = true;

                    BoundField bfTime = new BoundField();
                    bfTime.DataField = "time";
                    bfTime.HeaderText = colTimeText;
                    bfTime.SortExpression = "time";
                    bfTime.ReadOnly = true;

                    BoundField bfInOut = new BoundField();
                    bfInOut.DataField = "inout";
                    bfInOut.HeaderText = colInOutText;
                    bfInOut.SortExpression = "inout";
                    bfInOut.ReadOnly = true;

                    BoundField bfDoorNo = new BoundField();
                    bfDoorNo.DataField = "doorno";
                    bfDoorNo.HeaderText = colDoorNoText;
                    bfDoorNo.SortExpression = "doorno";
                    bfDoorNo.ReadOnly = true;

                    // The display order differs from the SELECT order: empno, inout, empname, day,
                    // time, doorno, date. The cell indexes used below, such as 6 for the date,
                    // depend on this order.
                    GridView1.Columns.Add(bfEmpNo);
                    GridView1.Columns.Add(bfInOut);
                    GridView1.Columns.Add(bfEMPName);
                    GridView1.Columns.Add(bfDay);
                    GridView1.Columns.Add(bfTime);
                    GridView1.Columns.Add(bfDoorNo);
                    GridView1.Columns.Add(bfDate);
                }

                if (dt.Rows.Count > 0)
                {
                    GridView1.DataSource = dt;
                    GridView1.DataBind();
                    GridView1.Visible = true;
                    Label6.Visible = false;
                    DisplayHidePagerSetting("show");

                    for (int i = 0; i <= GridView1.Rows.Count - 1; i++)
                    {
                        // The query returns dates as year-month-day text. Each date cell is
                        // rewritten into the session's JC_DateFormat for display.
                        GridView1.Rows[i].Cells[6].Text = clsCommon.ToDateFormat(GridView1.Rows[i].Cells[6].Text, Session["JC_DateFormat"].ToString(), Session["LCID"]);

                        // Clicking an employee number cell opens the client-side dialog. Returning
                        // false stops the click from doing anything else.
                        GridView1.Rows[i].Cells[0].Attributes.Add("onclick", "launchDialog(); return false;");

                        // The header cell handler is set inside the row loop, so it is attached
                        // only when at least one row is bound.
                        GridView1.HeaderRow.Cells[0].Attributes.Add("onclick", "sortSearch();");
                    }
                }
                else
                {
                    // Binding the empty table clears rows left from an earlier page before the
                    // grid is hidden.
                    GridView1.DataSource = dt;
                    GridView1.DataBind();
                    GridView1.Visible = false;
                    Label6.Visible = true;
                    DisplayHidePagerSetting("nodata");
                }
            }
            catch
            {
                Response.Redirect("~/FenlenixAuth.aspx");
            }
        }

        /// <summary>
        /// Same query as call(), plus an ORDER BY built only from the whitelisted field and a
        /// normalized direction. After binding, it redraws the sort arrow, because DataBind
        /// rebuilds the header row.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void call(String sort, String dir)
        {
            try
            {
                // The whitelist check runs before the date case below adds text to sort. After
                // that change, sort would no longer match any entry.
                bool isSortField = Array.IndexOf(SortFields, sort) >= 0;
                // Any direction other than DESC, compared without case or surrounding spaces,
                // becomes ASC; a null direction also becomes ASC.
                string order = DESCENDING.Trim().Equals((dir ?? "").Trim(), StringComparison.OrdinalIgnoreCase) ? DESCENDING : ASCENDING;

                // Sorting by date also sorts by time in the same direction. With " DESC", sort
                // becomes "date`  DESC, `time", which produces ORDER BY `date`  DESC, `time`
                // DESC.
                if (sort.Equals("date"))
                {
                    sort += "` " + order + ", `time";
                }

                string str = "";
                str += "SELECT a.emp_id AS empno, b.emp_name AS empname, date_format(a.time_from, '%Y-%m-%d') AS date, dayname(a.time_from) AS day, date_format(a.time_from, '%H:%i') AS time, case when a.change_status = 1 then 'OUT' when a.change_status = 0 then 'IN' end AS `inout`, if(ifnull(a.device_location,'') = '', a.door_no, a.device_location) AS doorno ";
                str += "from tbltimetran a ";
                str += "left join employees b on a.emp_id = b.emp_code ";
                str += "where a.time_from >= '" + clsCommon.ToDate(TextBox3.Text, Session["LCID"]) + "' and a.time_from < '" + clsCommon.ToDate(TextBox4.Text, Session["LCID"]) + "' + INTERVAL 1 DAY ";

                if (TextBox1.Text != "")
                    str += "AND (b.emp_code like '%" + MySqlHelper.EscapeString(TextBox1.Text) + "%')  "; 

                if (isSortField)
                    str += "ORDER BY `" + sort + "` " + order;
                // The leading space separates LIMIT from the ORDER BY clause, which ends without
                // one.
                str += " LIMIT " + ((clsCommon.ToInt(cboPageCount.SelectedValue) - 1) * clsCommon.ToInt(Session["PagingRecord"].ToString())) + "," + Session["PagingRecord"].ToString() + "";
                
                DataTable dt = clsCommon.SQLDataTable(str, cnnMaster);

                if (dt.Rows.Count > 0)
                {
                    GridView1.DataSource = dt;
                    GridView1.DataBind();
                    GridView1.Visible = true;
                    Label6.Visible = false;
                    DisplayHidePagerSetting("show");

                    for (int i = 0; i <= GridView1.Rows.Count - 1; i++)
                    {
                        GridView1.Rows[i].Cells[6].Text = clsCommon.ToDateFormat(GridView1.Rows[i].Cells[6].Text, Session["JC_DateFormat"].ToString(), Session["LCID"]);

                        GridView1.Rows[i].Cells[0].Attributes.Add("onclick", "launchDialog(); return false;");

                        GridView1.HeaderRow.Cells[0].Attributes.Add("onclick", "sortSearch();");
                    }
                }
                else
                {
                    GridView1.DataSource = dt;
                    GridView1.DataBind();
                    GridView1.Visible = false;
                    Label6.Visible = true;
                    DisplayHidePagerSetting("nodata");
                }

                // The arrow is drawn only when GridView1_Sorting has stored both the field and the
                // order in Session.
                if (Session["SortField"] != null && Session["SortOrder"] != null)
                {
                    ShowGridViewSortImage();
                }
            }
            catch (Exception)
            {
                Response.Redirect("~/FenlenixAuth.aspx");
            }
        }

        /// <summary>
        /// Each header click flips one shared direction, whichever column is clicked. The first
        /// click sorts descending, because the stored direction starts as Ascending. Field and
        /// order go into Session so that later paging keeps the same sort.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void GridView1_Sorting(object sender, GridViewSortEventArgs e)
        {
            String expr = e.SortExpression;
            Session["SortField"] = expr;

            if (GridViewSortDirection == SortDirection.Ascending)
            {
                GridViewSortDirection = SortDirection.Descending;
                Session["SortOrder"] = DESCENDING;

                SortGridView(expr, DESCENDING);
            }
            else
            {
                GridViewSortDirection = SortDirection.Ascending;
                Session["SortOrder"] = ASCENDING;

                SortGridView(expr, ASCENDING);
            }
        }

        /// <summary>
        /// Backed by ViewState so the direction survives postbacks. The first read stores and
        /// returns Ascending.
        /// </summary>
        public SortDirection GridViewSortDirection
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                if (ViewState["sortOrder"] == null)
                    ViewState["sortOrder"] = SortDirection.Ascending;

                return (SortDirection)ViewState["sortOrder"];
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { ViewState["sortOrder"] = value; }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SortGridView(String expr, String dir)
        {
            call(expr, dir);
        }

        /// <summary>
        /// Sends the text as a browser alert through ScriptManager, which also works during
        /// partial-page updates. JavaScriptStringEncode escapes quotes and line breaks so the text
        /// cannot break out of the alert string.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void DisplayAJAXMessage(string str)
        {
            Page page = HttpContext.Current.Handler as Page;

            ScriptManager.RegisterStartupScript(page, page.GetType(), "displayErrors", "alert(' " + HttpUtility.JavaScriptStringEncode(str) + " ');", true);
        }

        /// <summary>
        /// Shows only the file-type choice and the confirm and cancel buttons; nothing is exported
        /// yet.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void Export_Click(object sender, EventArgs e)
        {
            ShowExportDisplay(1);
        }

        /// <summary>
        /// Streams every matching row, not just the current page, as a download in the file type
        /// chosen in DropDownList1. It starts the response, writes batches of 1000 rows until one
        /// comes back empty, then closes and ends the response.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void cmdConfirmExport_Click(object sender, EventArgs e)
        {
            try
            {
                int iCountRecord = 0;
                String strFileType = DropDownList1.SelectedItem.Value;
                BuildResponseFile(strFileType, true);

                while (true)
                {
                    string strSQL = "";
                    // Unlike the grid, the export formats dates in SQL, using a MySQL pattern
                    // derived from the session's JC_DateFormat.
                    strSQL += "SELECT a.emp_id AS empno, b.emp_name AS empname, date_format(a.time_from,'" + clsCommon.GetSQLDateTimeFormat(Session["JC_DateFormat"].ToString()) + "') AS date, dayname(a.time_from) AS day, date_format(a.time_from, '%H:%i') AS time, case when a.change_status = 1 then 'OUT' when a.change_status = 0 then 'IN' end AS `inout`, if(ifnull(a.device_location,'') = '', a.door_no, a.device_location) AS doorno ";                
                    strSQL += "from tbltimetran a ";
                    strSQL += "left join employees b on a.emp_id = b.emp_code ";
                    strSQL += "where a.time_from >= '" + clsCommon.ToDate(TextBox3.Text, Session["LCID"]) + "' and a.time_from < '" + clsCommon.ToDate(TextBox4.Text, Session["LCID"]) + "' + INTERVAL 1 DAY ";
                    
                    if (TextBox1.Text != "")
                        strSQL += "AND (b.emp_code like '%" + MySqlHelper.EscapeString(TextBox1.Text) + "%')  "; 

                    // Offsets grow by 1000 per batch. With 2500 rows, the batches return 1000,
                    // 1000 and 500 rows, and the fourth, at offset 3000, is empty and ends the
                    // loop.
                    strSQL += "LIMIT " + iCountRecord + ",1000";

                    using (DataTable dt = clsCommon.SQLDataTable(strSQL, cnnMaster))
                    {
                        if (dt.Rows.Count > 0)
                        {
                            // Passing the offset lets ExportToFile write the header row only for
                            // the first batch.
                            ExportToFile(strFileType, dt, iCountRecord);
                            iCountRecord += 1000;
                        }
                        else
                            break;
                    }
                }

                BuildResponseFile(strFileType, false);
            }
            catch
            {
                BuildResponseFile("", false);
                Response.Redirect("~/FenlenixAuth.aspx");
            }

             ShowExportDisplay(1);
        }

        /// <summary>
        /// With isStart true, clears the response and sets the download headers for the type code.
        /// S gets an .xls name, the Excel content type and a worksheet header block. H gets an
        /// .html name, and any other code gets a .txt name with text/plain. The file name includes
        /// the current time in the session's JC_DateFormat. With isStart false, closes the table
        /// for S and H, then ends the response.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void BuildResponseFile(string filetype, bool isStart)
        {
            if (isStart)
            {
                switch (filetype)
                {
                    case "S":
                        Response.Clear();
                        Response.AddHeader("content-disposition", "attachment;filename=Xls_" + DateTime.Now.ToString(Session["JC_DateFormat"].ToString()) + ".xls");
                        Response.ContentType = "application/vnd.ms-excel";

                        Response.Write("<head>");
                        Response.Write("<!--[if gte mso 9]><xml>");
                        Response.Write("<x:ExcelWorkbook>");
                        Response.Write("<x:ExcelWorksheets>");
                        Response.Write("<x:ExcelWorksheet>");
                        Response.Write("<x:Name>Report</x:Name>");
                        Response.Write("<x:WorksheetOptions>");
                        Response.Write("<x:Print>");
                        Response.Write("<x:ValidPrinterInfo/>");
                        Response.Write("</x:Print>");
                        Response.Write("</x:WorksheetOptions>");
                        Response.Write("</x:ExcelWorksheet>");
                        Response.Write("</x:ExcelWorksheets>");
                        Response.Write("</x:ExcelWorkbook>");
                        Response.Write("</xml>");
                        Response.Write("<![endif]--> ");
                        Response.Write("</head>");
                        break;
                    case "H":
                        Response.Clear();
                        Response.AddHeader("content-disposition", "attachment;filename=Fenlenix_" + DateTime.Now.ToString(Session["JC_DateFormat"].ToString()) + ".html");
                        Response.ContentType = "Application/html";
                        break;
                    default:
                        Response.Clear();
                        Response.AddHeader("content-disposition", "attachment;filename=Fenlenix_" + DateTime.Now.ToString(Session["JC_DateFormat"].ToString()) + ".txt");
                        Response.ContentType = "text/plain";
                        break;
                }
            }
            else
            {
                if (filetype == "S" || filetype == "H")
                    Response.Write("</table>");

                Response.End();
            }
        }

        /// <summary>
        /// Writes one batch in the chosen format. S writes straight to the response and uses the
        /// DataTable column names as headers. H builds each batch in memory with fixed header
        /// labels, writes it and flushes. Any other code produces comma-separated text with a fixed
        /// header row.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void ExportToFile(string filetype, DataTable dtData, int iCountRecord)
        {
            int iColumns;

            switch (filetype)
            {
                case "S":
                    iColumns = dtData.Columns.Count;

                    //Adding Header
                    if (iCountRecord == 0)
                    {
                        // The table opened here stays open across every batch; BuildResponseFile
                        // closes it after the last one.
                        Response.Write("<table><tr>");
                        for (int j = 0; j < iColumns; j++)
                        {
                            Response.Write("<td>");
                            Response.Write(dtData.Columns[j].ColumnName);
                            Response.Write("</td>");
                        }
                        Response.Write("</tr>\r\n");
                    }

                    //Adding Rows
                    foreach (DataRow dr in dtData.Rows)
                    {
                        Response.Write("<tr>");
                        for (int i = 0; i < dtData.Columns.Count; i++)
                        {
                            Response.Write("<td>");
                            Response.Write(dr[i]);
                            Response.Write("</td>");
                        }
                        Response.Write("</tr>\r\n");
                    }
                    break;
                case "H":
                    StringBuilder getHTMLString = new StringBuilder();

                    getHTMLString.Clear();

                    //Adding Header
                    if (iCountRecord == 0)
                    {
                        getHTMLString.Append("<table border='1'>");
                        getHTMLString.Append("<tr>");
                        getHTMLString.Append("<td style='" + "text-align: center;width:100px;" + "'>EMP NO</td>");
                        getHTMLString.Append("<td style='" + "text-align: center;width:200px;" + "'>EMP NAME</td>");
                        getHTMLString.Append("<td style='" + "text-align: center;width:100px;" + "'>DATE</td>");
                        getHTMLString.Append("<td style='" + "text-align: center;width:100px;" + "'>DAY</td>");
                        getHTMLString.Append("<td style='" + "text-align: center;width:100px;" + "'>TIME</td>");
                        getHTMLString.Append("<td style='" + "text-align: center;width:100px;" + "'>INOUT</td>");
                        getHTMLString.Append("<td style='" + "text-align: center;width:200px;" + "'>DOOR NO</td>");
                        getHTMLString.Append("</tr>\r\n");
                    }

                    //Adding Rows
                    for (int i = 0; i < dtData.Rows.Count; i++)
                    {
                        getHTMLString.Append("<tr>");
                        for (int j = 0; j < dtData.Columns.Count; j++)
                        {
                            getHTMLString.Append("<td>" + dtData.Rows[i][j].ToString() + "</td>");
                        }
                        getHTMLString.Append("</tr>\r\n");
                    }

                    Response.Write(getHTMLString.ToString());
                    // Flushing sends each finished batch to the client instead of holding the
                    // whole export in the buffer.
                    Response.Flush();
                    break;
                default:
                    StringBuilder getString = new StringBuilder();

                    getString.Clear();

                    //Adding Header
                    if (iCountRecord == 0)
                    {
                        getString.Append("EMP NO");
                        getString.Append(",");
                        getString.Append("EMP NAME");
                        getString.Append(",");
                        getString.Append("DATE");
                        getString.Append(",");
                        getString.Append("DAY");
                        getString.Append(",");
                        getString.Append("TIME");
                        getString.Append(",");
                        getString.Append("INOUT");
                        getString.Append(",");
                        // The header separates labels with a bare comma, while the data rows below
                        // use a comma followed by a space.
                        getString.Append("DOOR NO\r\n");
                    }

                    //Adding Rows
                    for (int i = 0; i < dtData.Rows.Count; i++)
                    {
                        for (int j = 0; j < dtData.Columns.Count; j++)
                        {
                            // No separator follows the last column, so each line ends with its
                            // final value.
                            if (j == dtData.Columns.Count - 1)
                            {
                                getString.Append(dtData.Rows[i][j].ToString());
                            }
                            else
                            {
                                getString.Append(dtData.Rows[i][j].ToString() + ", ");
                            }
                        }
                        getString.Append("\r\n");
                    }

                    Response.Write(getString.ToString());
                    break;
                }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void cmdConfirmCancel_Click(object sender, EventArgs e)
        {
            ShowExportDisplay(0);
        }

        /// <summary>
        /// A value of 0 hides the export choices and shows the Export button; any other value does
        /// the opposite.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void ShowExportDisplay(int i)
        {
            if (i == 0)
            {
                cmdConfirmCancel.Visible = false;
                cmdConfirmExport.Visible = false;
                File.Visible = false;
                DropDownList1.Visible = false;
                Export.Visible = true;
            }
            else
            {
                cmdConfirmCancel.Visible = true;
                cmdConfirmExport.Visible = true;
                File.Visible = true;
                DropDownList1.Visible = true;
                Export.Visible = false;
            }
        }

        /// <summary>
        /// Uses the sorted query only when Session holds both a sort field and an order; otherwise
        /// it uses the unsorted query. Page_Load clears both on first load, and GridView1_Sorting
        /// sets them.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void LoadGridView()
        {

            if (Session["SortOrder"] != null && Session["SortField"] != null)
            {

                string sortExpression = (string)Session["SortField"];
                string sortDirection = (string)Session["SortOrder"];

                call(sortExpression, sortDirection);
            }
            else
            {
                call();
            }
        }

        /// <summary>
        /// Adds an up or down arrow image to the header cell that clsGridIndex.GetColumnIndexTrans
        /// returns for the stored field. An index of -1 adds nothing. The null check covers a grid
        /// with no header row.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void ShowGridViewSortImage()
        {
            int iColIndex = clsGridIndex.GetColumnIndexTrans(Session["SortField"].ToString());

            if (-1 == iColIndex)
                return;

            Image sortImage = new Image();

            if (GridViewSortDirection == SortDirection.Ascending)
            {
                sortImage.ImageUrl = "~/theme/images/SortA.gif";
                sortImage.AlternateText = "Ascending";
                sortImage.ToolTip = sortAscendingTip;
            }
            else
            {
                sortImage.ImageUrl = "~/theme/images/SortD.gif";
                sortImage.AlternateText = "Descending";
                sortImage.ToolTip = sortDescendingTip;
            }

            //Add the Image to the appropriate Header Cell.
            GridViewRow gvr = GridView1.HeaderRow;

            if (gvr != null)
                gvr.Cells[iColIndex].Controls.Add(sortImage);
        }

        /// <summary>
        /// An empty command matches none of the switch cases in LoadNewGridData, so the page picked
        /// in the dropdown is loaded as is.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void cboPageCount_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadNewGridData("");
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void cmdFirst_Click(object sender, EventArgs e)
        {
            LoadNewGridData("first");
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void cmdPrevious_Click(object sender, EventArgs e)
        {
            LoadNewGridData("prev");
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void cmdNext_Click(object sender, EventArgs e)
        {
            LoadNewGridData("next");
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void cmdLast_Click(object sender, EventArgs e)
        {
            LoadNewGridData("last");
        }

        /// <summary>
        /// Moves the dropdown selection for first, previous, next or last, then rebinds and updates
        /// the record range label. At either end, Previous or Next shows a message and returns
        /// without rebinding. Without Session PageCount, it only rebinds the current selection.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void LoadNewGridData(string str)
        {
            if (Session["PageCount"] != null)
            {
                int currentPageIndex = cboPageCount.SelectedIndex;

                switch (str)
                {
                    case "prev":
                        if (currentPageIndex == 0)
                        {
                            DisplayAJAXMessage(noPreviousPageMessage);
                            return;
                        }
                        else
                        {
                            cboPageCount.SelectedIndex = (currentPageIndex - 1);
                        }
                        break;
                    case "next":
                        // With PageCount 3, index 2 is the last page, so Next shows the message
                        // instead of moving to index 3.
                        if (currentPageIndex == clsCommon.ToInt(Session["PageCount"].ToString()) - 1)
                        {
                            DisplayAJAXMessage(noNextPageMessage);
                            return;
                        }
                        else
                        {
                            cboPageCount.SelectedIndex = (currentPageIndex + 1);
                        }
                        break;
                    case "last":
                        cboPageCount.SelectedIndex = clsCommon.ToInt(Session["PageCount"].ToString()) - 1;
                        break;
                    case "first":
                        cboPageCount.SelectedIndex = 0;
                        break;
                }
            }

            // The range label must be computed after binding, because it reads the number of rows
            // actually bound.
            LoadGridView();
            DisplayGridPagingRecords();
        }


        /// <summary>
        /// Page 3 with a page size of 20 gives 41 - 60. If only 5 rows are bound, the end is cut
        /// back to 41 + 5 - 1 = 45.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void DisplayGridPagingRecords()
        {
            int startRec = ((clsCommon.ToInt(cboPageCount.SelectedValue) - 1) * clsCommon.ToInt(Session["PagingRecord"].ToString())) + 1;
            int endRec = clsCommon.ToInt(cboPageCount.SelectedValue) * clsCommon.ToInt(Session["PagingRecord"].ToString());


            if (clsCommon.ToInt(Session["PagingRecord"].ToString()) > GridView1.Rows.Count)
            {
                endRec = startRec + GridView1.Rows.Count - 1;
            }

            lblCurrentShowing.Text = "" + startRec + " - " + endRec + " ";
        }

        /// <summary>
        /// Tells client script whether the grid has rows by setting the pagerowcount element to 0
        /// when there are rows and to -1 when there are none. Any other argument registers nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void DisplayHidePagerSetting(string str)
        {
            if (str.Equals("show"))
            {
                //set pagerowcount = 0 
                this.Page.ClientScript.RegisterStartupScript(Type.GetType("System.String"), "clientScript", "document.getElementById('pagerowcount').value = \"0\";", true);
            }
            else if (str.Equals("nodata"))
            {

                this.Page.ClientScript.RegisterStartupScript(Type.GetType("System.String"), "clientScript", "document.getElementById('pagerowcount').value = \"-1\";", true);
            }
        }
    }
}

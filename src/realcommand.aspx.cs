/*
 * Shows a periodically refreshed grid of terminal commands read from a MySQL table, optionally
 * filtered to one device serial number. Page_Load checks the login session, loads localized
 * headings through LoadData, and picks arrow images for the layout direction. On first load it
 * fills the serial dropdown and draws the grid. Later the timer tick and dropdown change redraw it
 * through call(). Every query shares the dbConn field, and LoadData must run before call() because
 * call() reads the heading fields it sets.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Configuration;
using System.Web.UI.WebControls.WebParts;
using MySql.Data.MySqlClient;
using System.Globalization;
using System.Resources;

namespace Fenlenix
{
    public partial class realcommand : System.Web.UI.Page
    {
        /// <summary>
        /// One connection per page instance, opened and closed around each query, so one request
        /// never holds it open between steps; the named connection string must exist in
        /// configuration.
        /// </summary>
        MySqlConnection dbConn = new MySqlConnection(ConfigurationManager.ConnectionStrings["EasyTimeProMySQLConnectionString"].ConnectionString);

        /// <summary>
        /// Column headings, refilled from resources by LoadData on every request, including
        /// postbacks, and read by call() when it builds the header row.
        /// </summary>
        string sid = "";
        string sSite_Name = "";
        string sTerminal_ID = "";
        string sTerminal_Name = "";
        string sTerminal_Code = "";
        string sUpdate_Date = "";
        string sActive_Status = "";
        string sSerial_No = "";
        string sDevice_Type = "";

        /// <summary>
        /// Compared exactly and case-sensitively against the executed column; any other value,
        /// including empty, is shown as No.
        /// </summary>
        private const string Complete = "Completed";
        private const string Pending = "Pending";

        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.Redirect ends the response by default, so an unauthenticated request never
            // reaches the queries below.
            if (Session[CommonInfo.CommonInfo.EasyTimePro_UserID] == null)
            {
                Response.Redirect(Language.WEB_PAGE_APPLICATION_LOGIN);
            }

            Session[CommonInfo.CommonInfo.EasyTimePro_CurrentPage] = Language.WEB_PAGE_REALTIME;

            if (Session[CommonInfo.CommonInfo.EasyTimePro_Culture] != null)
            {
                LoadData(clsCommon.GetCulture(Session[CommonInfo.CommonInfo.EasyTimePro_Culture].ToString()), clsCommon.GetResourceMgr());
            }
            else
            {
                LoadData(clsCommon.GetCulture(""), clsCommon.GetResourceMgr());
            }

            // The session CultureInfo decides direction and alignment, which are kept in
            // ViewState; the left-alignment value drives the image choice just below.
            ViewState[CommonInfo.CommonInfo.EasyTimePro_ControlDIR] = clsFuncs.GetControlDIR(Session[CommonInfo.CommonInfo.EasyTimePro_CultureInfo]);
            ViewState[CommonInfo.CommonInfo.EasyTimePro_ControlAlign_Left] = clsFuncs.GetControlAlign_Left(Session[CommonInfo.CommonInfo.EasyTimePro_CultureInfo]);
            ViewState[CommonInfo.CommonInfo.EasyTimePro_ControlAlign_Right] = clsFuncs.GetControlAlign_Right(Session[CommonInfo.CommonInfo.EasyTimePro_CultureInfo]);

            // Left alignment selects the left-to-right layout. Otherwise the arrow images are
            // swapped to suit right-to-left cultures.
            if (ViewState[CommonInfo.CommonInfo.EasyTimePro_ControlAlign_Left].ToString() == clsConst.ControlAlign_Left)
            {
                img_titleleft.Src = "Images/arrow_left.gif";
                img_titleright.Src = "Images/arrow_right.gif";
            }
            else
            {
                img_titleleft.Src = "Images/arrow_right.gif";
                img_titleright.Src = "Images/arrow_left.gif";
            }

            // On first load the dropdown is filled before call(), so SelectedValue is the
            // placeholder's empty value and the first grid is unfiltered.
            if (!IsPostBack)
            {
                LoadDropdownlistSerialNo();
                call();

                // With no serial number in the session the selector is hidden, and the grid then
                // stays unfiltered because nothing can change the selection.
                if (Session[CommonInfo.CommonInfo.EasyTimePro_SerialNo] == null)
                {
                    lblSerialNo.Visible = false;
                    cboSerialNo.Visible = false;
                }
            }


            // The session value is in seconds and Timer.Interval is in milliseconds, so 5 becomes
            // 5000. Without a session value the timer keeps the interval set in markup.
            if (Session[CommonInfo.CommonInfo.EasyTimePro_RealTime_Interval] != null)
            {
                IntervalTimer.Interval = clsCommon.ToInt(Session[CommonInfo.CommonInfo.EasyTimePro_RealTime_Interval].ToString()) * 1000;
            } 
        }

        /// <summary>
        /// Overwrites the heading fields for the given culture. ResourceManager.GetString returns
        /// null for a missing key, and C# concatenates null as empty text, so the labels stay blank
        /// rather than failing.
        /// </summary>
        public void LoadData(CultureInfo ci, ResourceManager rm)
        {
            //label                          
            sid = rm.GetString("sid", ci);
            sSite_Name = rm.GetString("sSite_Name", ci);
            sTerminal_ID = rm.GetString("sTerminal_ID", ci);
            sTerminal_Name = rm.GetString("sTerminal_Name", ci);
            sTerminal_Code = rm.GetString("sTerminal_Code", ci);
            sUpdate_Date = rm.GetString("sUpdate_Date", ci);
            sActive_Status = rm.GetString("sActive_Status", ci);
            sSerial_No = rm.GetString("sSerial_No", ci);
            sDevice_Type = rm.GetString("sDevice_Type", ci);

            // The page title and section title are joined with the separator constant.
            lblTitle.Text = rm.GetString("titlePage", ci) + Language.WEB_SEMICOLON + rm.GetString("title", ci);                     
            lblSerialNo.Text = rm.GetString("sselectSerialNo", ci) + Language.WEB_COLON;
        }

        /// <summary>
        /// Rebuilds the serial dropdown from scratch. The empty-valued placeholder comes first,
        /// then one entry per row of the sites table. The query selects the serial column twice, so
        /// columns 0 and 1 of each row hold the same value.
        /// </summary>
        protected void LoadDropdownlistSerialNo()
        {
            cboSerialNo.Items.Clear();

            ListItem itm = new ListItem();
            itm.Text = Language.WEB_PLEASE_SELECT;
            itm.Value = "";         
            cboSerialNo.Items.Add(itm);

            // Open is outside the try, so a failed open propagates without the finally. Once open,
            // the finally closes the connection even when Fill throws, and that exception still
            // reaches the caller.
            dbConn.Open();
            MySqlDataAdapter sda = new MySqlDataAdapter(Language.SQL_COMMAND_SELECT + clsDefaultValue.TableFieldSites.SERIAL_NO + Language.WEB_COMMA + clsDefaultValue.TableFieldSites.SERIAL_NO +
                                                        Language.SQL_COMMAND_FROM + clsDefaultValue.TableFieldSites.TABLE_NAME_SITES, dbConn);
  
            DataTable dt = new DataTable();
            try
            {
                sda.Fill(dt);
            }
            finally
            {
                dbConn.Close();
            }
            // With no rows only the placeholder remains, and call() then runs unfiltered.
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i <= dt.Rows.Count - 1; i++)
                {
                    itm = new ListItem();
                    // A serial "A1" is shown as A1 followed by A1 between the bracket constants,
                    // and the value is the bare A1 used by the filter in call().
                    itm.Text = dt.Rows[i][0].ToString() + Language.WEB_BRACKET_OPEN + dt.Rows[i][1].ToString() + Language.WEB_BRACKET_CLOSE;
                    itm.Value = dt.Rows[i][0].ToString();
                    cboSerialNo.Items.Add(itm);
                }
            }

            itm = null;
        }

        /// <summary>
        /// Redraws the grid with whatever serial is currently selected.
        /// </summary>
        protected void Timer1_Tick(object sender, EventArgs e)
        {
            call();
        }

        /// <summary>
        /// Rebuilds the whole grid as raw HTML in Panel1 on each call. It first clears earlier
        /// output so that repeated calls do not stack grids. Any exception in the block leads to
        /// the redirect in the catch.
        /// </summary>
        protected void call()
        {

            try
            {
                Panel1.Controls.Clear();
                
                // Nine headings that line up by position with the nine cells written for each data
                // row, in array order.
                string[] prop = new string[] { sid, sSite_Name, sTerminal_ID, sTerminal_Name, sSerial_No, sDevice_Type, sTerminal_Code, sUpdate_Date, sActive_Status };
                
                int iCounter = 0;
                string rowBgColor = "";

                dbConn.Open();
                // The selected columns come in the order code, description, executed, queued,
                // read, terminal id, serial no. The row indexes 0 to 6 used below depend on this
                // order.
                string sSelectCommand = Language.SQL_COMMAND_SELECT +  clsDefaultValue.SP_COMMAND_CODE        
                                        + Language.WEB_COMMA + clsDefaultValue.SP_COMMAND_DESCRIPTION    
                                        + Language.WEB_COMMA + clsDefaultValue.SP_COMMAND_EXECUTED 
                                        + Language.WEB_COMMA + clsDefaultValue.SP_COMMAND_QUEUED
                                        + Language.WEB_COMMA + clsDefaultValue.SP_COMMAND_READ
                                        + Language.WEB_COMMA + clsDefaultValue.SP_COMMAND_TERMINAL_ID
                                        + Language.WEB_COMMA + clsDefaultValue.SP_COMMAND_SERIAL_NO;
                sSelectCommand = sSelectCommand +  Language.SQL_COMMAND_FROM +  clsDefaultValue.TableFieldTerminalCommands.TABLE_NAME_TERMINAL_COMMAND;
      
                // The WHERE clause is added only when a real serial is chosen; the placeholder's
                // empty value lists all serials.
                if (cboSerialNo.SelectedValue != "")
                {
                    sSelectCommand = sSelectCommand + Language.SQL_COMMAND_WHERE + clsDefaultValue.TableFieldTerminalCommands.SERIAL_NO + Language.WEB_EQUAL_SIGN + "@SerialNo";
                }
    
                // Orders newest first by command id and caps the row count with the session record
                // limit, appended as text. A missing session value throws here and ends in the
                // redirect below.
                sSelectCommand = sSelectCommand +  Language.SQL_COMMAND_ORDER_BY + clsDefaultValue.TableFieldEmployee.COMMAND_ID + Language.SQL_COMMAND_DESC + " LIMIT " + Session[CommonInfo.CommonInfo.EasyTimePro_RealTime_RecordLimit].ToString().Trim();
                MySqlDataAdapter sda = new MySqlDataAdapter(sSelectCommand, dbConn);                                          
                // The parameter is added in both cases; with no WHERE clause the query simply does
                // not reference it.
                sda.SelectCommand.Parameters.AddWithValue("@SerialNo", cboSerialNo.SelectedValue);
            
                DataTable dt = new DataTable();
                sda.Fill(dt);

                // An empty green block is drawn before the header row.
                Panel1.Controls.Add(new LiteralControl("<div style=' width:120px; height:30px; line-height:30px; background-color:#44b646; text-align: center; float:left; border: 0px solid #000; font-size:14px; color:#fff;'></div>"));

                // Each row is a 1080px floated container holding nine 117px cells; with 1px
                // borders they take 9 × 119 = 1071px.
                Panel1.Controls.Add(new LiteralControl("<div style='width:1080px; float:left; '>"));

                for (int loop = 0; loop < prop.Length; loop++)
                {
                    Panel1.Controls.Add(new LiteralControl("<div style='width:117px; float:left; border: 1px solid #000000;background-color: #6fb146;'><center>" + prop[loop] + "</center></div>"));
                }
                Panel1.Controls.Add(new LiteralControl("</div><br>"));

                for (int loop = 0; loop < dt.Rows.Count; loop++)
                {
                    Panel1.Controls.Add(new LiteralControl("<div style='width:1080px; float:left; '>"));
               
                    // The counter runs one ahead of the loop index, so the first row shows 1.
                    iCounter = iCounter + 1; 
                    //Alternate row color
                    if (loop % 2 == 0)
                    {
                        // Even indexes, starting with the first row, get the light blue
                        // background, and odd indexes get white.
                        rowBgColor = "#CCEDFF"; 
                    }
                    else
                    {
                        rowBgColor = "white";
                    }

                    Panel1.Controls.Add(new LiteralControl("<div style='width:117px; float:left; border: 1px solid #000000;background-color: " + rowBgColor + "; '><center>" + iCounter + "</center></div>"));
                    Panel1.Controls.Add(new LiteralControl("<div style='width:117px; float:left; border: 1px solid #000000;background-color: " + rowBgColor + "; '><center>" + dt.Rows[loop][0].ToString().Trim() + "</center></div>"));
                                        
                    string[] cmddesc = null; 
                    // The helper turns the raw command text into two display parts, which fill the
                    // two description cells.
                    cmddesc = clsFuncs.GetTerminalCommandDescription(dt.Rows[loop][1].ToString().Trim());
                    // A command text too short or unknown to decode is shown as it is.
                    if (cmddesc[0] == null)
                    {
                        cmddesc = new string[] { dt.Rows[loop][1].ToString().Trim(), "" };
                    }
                    Panel1.Controls.Add(new LiteralControl("<div style='width:117px; float:left; border: 1px solid #000000;background-color: " + rowBgColor + "; '><center>" + cmddesc[0] + "</center></div>"));
                    Panel1.Controls.Add(new LiteralControl("<div style='width:117px; float:left; border: 1px solid #000000;background-color: " + rowBgColor + "; '><center>" + cmddesc[1] + "</center></div>"));
                    
                    // Column 2 is the executed value, shown as Yes only when it equals Complete.
                    if ( dt.Rows[loop][2].ToString().Equals(Complete))
                    {
                        Panel1.Controls.Add(new LiteralControl("<div style='width:117px; float:left; border: 1px solid #000000;background-color: " + rowBgColor + "; '><center>Yes</center></div>"));
                    }
                    else
                    {
                        Panel1.Controls.Add(new LiteralControl("<div style='width:117px; float:left; border: 1px solid #000000;background-color: " + rowBgColor + "; '><center>No</center></div>"));
                    }                 
                    
                    Panel1.Controls.Add(new LiteralControl("<div style='width:117px; float:left; border: 1px solid #000000;background-color: " + rowBgColor + "; '><center>" + dt.Rows[loop][3].ToString() + "</center></div>"));                                                    
                    // Column 4 holds the read time, reformatted with the session date format and
                    // culture only when it is non-empty. An empty value gives an empty cell, so
                    // the session date format is needed only when some row has a read time.
                    if (dt.Rows[loop][4].ToString() != "")
                    {
                        Panel1.Controls.Add(new LiteralControl("<div style='width:117px; float:left; border: 1px solid #000000;background-color: " + rowBgColor + "; '><center>" + clsCommon.ToDateFormat(dt.Rows[loop][4].ToString(), Session[CommonInfo.CommonInfo.EasyTimePro_DateFormat].ToString(), Session[CommonInfo.CommonInfo.EasyTimePro_CultureInfo]) + "</center></div>"));              
                    }
                    else
                    {
                        Panel1.Controls.Add(new LiteralControl("<div style='width:117px; float:left; border: 1px solid #000000;background-color: " + rowBgColor + "; '><center>" + dt.Rows[loop][4].ToString() + "</center></div>"));
                    }                                                           
                    // Columns 5 and 6, terminal id and serial number, are written as stored.
                    if (dt.Rows[loop][5].ToString() != "")
                    {                     
                        Panel1.Controls.Add(new LiteralControl("<div style='width:117px; float:left; border: 1px solid #000000;background-color: " + rowBgColor + "; '><center>" + dt.Rows[loop][5].ToString() + "</center></div>"));
                    }
                    else
                    {
                        Panel1.Controls.Add(new LiteralControl("<div style='width:117px; float:left; border: 1px solid #000000;background-color: " + rowBgColor + "; '><center>" + dt.Rows[loop][5].ToString() + "</center></div>"));
                    }                                           
                    if (dt.Rows[loop][6].ToString() != "")
                    {   
                        Panel1.Controls.Add(new LiteralControl("<div style='width:117px; float:left; border: 1px solid #000000;background-color: " + rowBgColor + "; '><center>" + dt.Rows[loop][6].ToString() + "</center></div>"));
                    }
                    else
                    {
                        Panel1.Controls.Add(new LiteralControl("<div style='width:117px; float:left; border: 1px solid #000000;background-color: " + rowBgColor + "; '><center>" + dt.Rows[loop][6].ToString() + "</center></div>"));
                    }                                        
                    Panel1.Controls.Add(new LiteralControl("</div>"));
                      
                }

               
                // The connection is closed on the success path; the catch covers failures.
                dbConn.Close();
            }
            catch (Exception)
            {
                // Any failure, whether in opening, in the query, from a missing session value or
                // while rendering, closes the connection and sends the user to the connection
                // page.
                if (dbConn != null)
                {
                    dbConn.Close();
                }

                Response.Redirect(Language.WEB_PAGE_CONNECTION);
            }
        }

        /// <summary>
        /// On this postback Page_Load has already reloaded the headings and skipped refilling the
        /// dropdown, so the grid is redrawn with the new selection.
        /// </summary>
        protected void cboSerialNo_SelectedIndexChanged(object sender, EventArgs e)
        {
            call();
        }
    }   
}

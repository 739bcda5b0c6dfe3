/*
 * An ASP.NET page that backs up selected database tables as a downloadable SQL script, restores by
 * uploading such a script and running it, optimizes selected tables, and purges old rows from
 * three log tables up to a chosen date. Page_Load localizes all text through LoadData on every
 * request, binds both grids only on the first request, then hides the upload and purge controls
 * unless the session privilege table grants restore level 2 or 3. The checkbox states in the two
 * grids are the shared selection that the backup, optimize and purge handlers read. Purging takes
 * two steps: cmdPurge_Click opens a modal date chooser whose dropdown fills the date box, and
 * cmdOk_Click builds and runs one DELETE per selected table.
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
using System.IO;
using System.Text;
using System.Globalization;
using System.Resources;
using MySql.Data.MySqlClient;
using MessageBox;

namespace Fenlenix
{
public class restore : System.Web.UI.Page
{
	#region "STRING LANGUAGE DETECTION"

	#region "DATABASE CONNECTION"
	/// <summary>
	/// Each page instance builds its own connection from the WS_Conn connection string; the
	/// handlers that query directly open and close it themselves, and purge hands it to
	/// clsCommon.SQLUpdateCommand.
	/// </summary>
	MySqlConnection conn = new MySqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings["WS_Conn"].ConnectionString);
	/// <summary>
	/// Used only for the per-table size lookup in Backup_Click, through clsCommon.SQLDataTable.
	/// </summary>
	MySqlConnection connt = new MySqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings["WSWelbeRix_Conn"].ConnectionString);
	#endregion

	/// <summary>
	/// Page fields don't survive between requests, so these localized messages are refilled by
	/// LoadData in every Page_Load before any click handler reads them.
	/// </summary>
	string sNoREc = "";
	string stxtFilename = "";
	string smsgboxSuccess = "";
	string smsgboxInvalidSelect = "";
	string smsgboxSuccessOptimise = "";
	string smsgboxNoSelected = "";
	string smsgboxReqDate = "";
	string smsgboxSuccessSave = "";
	string smsgboxFailSave = "";
	string smsgboxSuccessPurge = "";
	string slblMaxSize = "";
	string smsgboxErrorPurge = "";

	#endregion

	#region "CONTROLS"
	protected System.Web.UI.ScriptManager ScriptManager1;
	protected HtmlImage img_titleleft;
	protected Label lblHeader;
	protected HtmlImage img_titleright;
	protected Label lblTitle;
	protected Label lblTitle2;
	protected System.Web.UI.UpdatePanel UpdatePanel3;
	protected GridView GridView1;
	protected System.Web.UI.UpdatePanel UpdatePanel1;
	protected GridView grdPurge;
	protected Button cmdPurge;
	protected AjaxControlToolkit.ConfirmButtonExtender cmdPurge_ConfirmButtonExtender;
	protected Button button2;
	protected AjaxControlToolkit.ConfirmButtonExtender button2_ConfirmButtonExtender;
	protected Button cmdOptimized;
	protected AjaxControlToolkit.ConfirmButtonExtender cmdOptimized_ConfirmButtonExtender;
	protected Label lblTitle1;
	protected FileUpload FileUpload1;
	protected Label lblMaximumUploadSize;
	protected Button UploadButton;
	protected msgBox msgBox1;
	protected HiddenField HiddenField1;
	protected AjaxControlToolkit.ModalPopupExtender cmdPurgeDateChooser_ModalPopupExtender;
	protected Panel pnlPurgeDateChooser;
	protected Label lblPurgeDescription;
	protected System.Web.UI.UpdatePanel UpdatePanel2;
	protected Label lblSelectDate;
	protected DropDownList cboDateChooser;
	protected Label lblPurgeDate;
	protected TextBox txtDatePurge;
	protected AjaxControlToolkit.CalendarExtender txtDatePurge_CalendarExtender;
	protected Button cmdOk;
	protected Button cmdCancel;
	#endregion

	protected void Page_Load(object sender, EventArgs e)
	{
        // A request with no Role in session is sent to the start page, and Response.Redirect with
        // a single argument ends the response, so the rest of Page_Load does not run.
        if (Session["Role"] == null) { Response.Redirect("default.aspx"); }
		Session["CHECK_URL"] = "restore";

		#region "STRING LANGUAGE SELECTION"
		// With no language in session an empty string is passed as the culture name, and the
		// resource strings come from whatever culture clsCommon.GetCulture returns for it.
		if (Session["Lang"] != null)
		{
			LoadData(clsCommon.GetCulture(Session["Lang"].ToString()), clsCommon.GetResourceMgr());
		}
		else
		{
			LoadData(clsCommon.GetCulture(""), clsCommon.GetResourceMgr());
		}
		#endregion

		this.ViewState["CtrlRight"] = clsFuncs.GetControlDIR(Session["Lang"]);
		this.ViewState["CtrlLeft"] = clsFuncs.GetControlAlign_Left(Session["Lang"]);
		this.ViewState["CtrlRight"] = clsFuncs.GetControlAlign_Right(Session["Lang"]);

		// The title images switch to the right-to-left set only when the value stored last under
		// CtrlRight equals "RTL".
		if (this.ViewState["CtrlRight"].ToString() == "RTL")
		{
			img_titleleft.Src = "images/image_title_detail_ar.png";
			img_titleright.Src = "images/image_title_left_ar.png";//for image title left
		}
		else
		{
			img_titleleft.Src = "images/image_title_detail.png";
			img_titleright.Src = "images/image_title_left_en.png";
		}

		// The grids are bound only on the first request; on postbacks they are rebuilt from view
		// state, which keeps the checkbox selections the click handlers read, and rebinding here
		// would clear them.
		if (!IsPostBack)
		{
			LoadDefault();
		}
		// This runs on every request, postbacks included, so controls hidden for a low privilege
		// stay hidden after each round trip.
		CheckUserRestorePrivilege();
	}

	#region "LOAD DATA"
	/// <summary>
	/// Sets every caption, confirm prompt and message for the given culture; column 0 of each grid
	/// holds the checkbox and column 1 holds the table name, which is why index 1 gets the header
	/// text.
	/// </summary>
	public void LoadData(CultureInfo ci, ResourceManager rm)
	{
		button2.Text = rm.GetString("lblCancel", ci);

		lblTitle.Text = rm.GetString("lblBackup", ci) + "/" + rm.GetString("lblStrRestore", ci);
		lblTitle1.Text = rm.GetString("lblRestore", ci); ;
		lblHeader.Text = rm.GetString("Header", ci);

		UploadButton.Text = rm.GetString("Upload", ci);
		cmdOptimized.Text = rm.GetString("Optimised", ci);

		sNoREc = rm.GetString("sNoREc", ci);
		smsgboxSuccess = rm.GetString("msgboxSuccess", ci);
		smsgboxNoSelected = rm.GetString("msgboxNoSelected", ci);
		stxtFilename = rm.GetString("txtFilename", ci);
		smsgboxSuccessSave = rm.GetString("msgboxSuccessSave", ci);
		smsgboxFailSave = rm.GetString("msgboxFailSave", ci);
		smsgboxInvalidSelect = rm.GetString("msgboxInvalidSelect", ci);
		smsgboxSuccessOptimise = rm.GetString("msgboxSuccessOptimise", ci);

		GridView1.Columns[1].HeaderText = rm.GetString("HeaderTableName", ci);

		//Purge
		grdPurge.Columns[1].HeaderText = rm.GetString("HeaderTableName", ci);
		button2_ConfirmButtonExtender.ConfirmText = rm.GetString("ResetConfirm", ci);
		cmdOptimized_ConfirmButtonExtender.ConfirmText = rm.GetString("OptimisedConfirm", ci);

		lblTitle2.Text = rm.GetString("Purge", ci);
		cmdPurge.Text = rm.GetString("Purge", ci);
		cmdPurge_ConfirmButtonExtender.ConfirmText = rm.GetString("PurgeConfirm", ci);

		lblSelectDate.Text = rm.GetString("SelectDate", ci);
		lblPurgeDate.Text = rm.GetString("PurgeDate", ci);
		cmdOk.Text = rm.GetString("cmdPurgePage", ci);
		cmdCancel.Text = rm.GetString("cmdPurgeCancel", ci);
		lblPurgeDescription.Text = rm.GetString("PurgeDescription", ci);
		smsgboxReqDate = rm.GetString("msgboxReqDate", ci);
		smsgboxSuccessPurge = rm.GetString("msgboxSuccessPurge", ci);
		smsgboxErrorPurge = rm.GetString("msgboxErrorPurge", ci);
		// The 10MB shown here is hard-coded, and it matches the size limit that Backup_Click
		// checks.
		lblMaximumUploadSize.Text = "*" + rm.GetString("MaximumUploadSize", ci) + " : 10MB" + "<br/>" + "<br/>";
		slblMaxSize = rm.GetString("lblMaxSize", ci);
	}
	#endregion

	#region "LOAD DEFAULT"
	protected void LoadDefault()
	{
		LoadGridViewBackup();
		LoadGridViewPurge();
	}

	/// <summary>
	/// Lists every table in the fixed schema named in the query. When the query returns no rows the
	/// grid is not bound, so it shows nothing on a first load.
	/// </summary>
	protected void LoadGridViewBackup()
	{
		conn.Open();

		MySqlDataAdapter da = new MySqlDataAdapter("Select TABLE_NAME from INFORMATION_SCHEMA.tables where TABLE_SCHEMA = 'welberixaccess' ", conn);
		DataSet ds = new DataSet();
		da.Fill(ds, "View1");
		DataTable dTable = ds.Tables["View1"];
		if (dTable.Rows.Count > 0)
		{
			GridView1.DataSource = dTable;
			GridView1.DataBind();
		}
		conn.Close();
	}

	/// <summary>
	/// The purge list is a fixed set of three log tables. These names must match the ones
	/// cmdOk_Click tests, because any other name would produce no DELETE.
	/// </summary>
	protected void LoadGridViewPurge()
	{
		// create a data table
		DataTable dTable = new DataTable();
		dTable.Columns.Clear();
		dTable.Columns.Add("TABLE_NAME");
		dTable.Rows.Add(new object[] { "att_log" });
		dTable.Rows.Add(new object[] { "att_log2" });
		dTable.Rows.Add(new object[] { "audit_trail_log" });

		//Grid bind
		if (dTable.Rows.Count > 0)
		{
			grdPurge.DataSource = dTable;
			grdPurge.DataBind();
		}
	}
	#endregion

	#region "BACKUP PROCESS"
	/// <summary>
	/// Collects the checked table names, sums their storage size, and if the total is under 10 MB
	/// streams a script that drops, recreates and refills each table.
	/// </summary>
	protected void Backup_Click(object sender, EventArgs e)
	{

		conn.Open();
		CheckBox chk = new CheckBox();
		double Mbyte = 0;

		//data table to store selected table name
		DataTable dt = new DataTable();
		dt.Columns.Add("ColumnName");

		//Get total Mbyte to backup
		for (int I = 0; I <= GridView1.Rows.Count - 1; I++)
		{
			// A row is created for every grid row but added to dt only when its checkbox is
			// checked.
			DataRow dr = dt.NewRow();
			if (((CheckBox)GridView1.Rows[I].Cells[0].FindControl("CheckBox2")).Checked == true)
			{
				dr[0] = GridView1.Rows[I].Cells[1].Text.Trim();
				dt.Rows.Add(dr);

				// data_length + index_length is the table's size in bytes, and escaping the name
				// keeps the quoted literal intact.
				DataTable dt3 = clsCommon.SQLDataTable("SELECT (data_length + index_length) AS Kbytes FROM information_schema.TABLES " +
					"WHERE table_schema = 'welberixaccess' AND table_name = '" + MySqlHelper.EscapeString(dr[0].ToString()) + "' " +
					" ORDER BY (data_length + index_length) DESC ", connt);

				// Bytes are divided by 1048576 to get megabytes; for example, tables of 6291456
				// and 5242880 bytes add up to 6 + 5 = 11 MB.
				Mbyte = (Mbyte + clsCommon.ToDouble(dt3.Rows[0][0].ToString()) / 1048576);

				// Once the running total passes 10 the loop stops counting, so tables after that
				// point are neither sized nor added.
				if (Mbyte > 10)
				{
					break;
				}
			}
		}

		if (dt.Rows.Count > 0)
		{
			// A total of exactly 10 MB also fails this test and gets the size message, because the
			// comparison is strict.
			if (Mbyte < 10)
			{
				// Clearing the response first keeps any buffered page output out of the downloaded
				// file, which is named with the current timestamp.
				Response.Clear();

				Response.AddHeader("Content-Disposition", "attachment; filename= data_welberixaccess_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".txt");
				Response.ContentType = "text/Txt";
				StringBuilder sb2 = new StringBuilder();
				sb2.Append("/*********************************************************************" + "\r\n");
				sb2.Append("STATUS : BACK UP TABLE [welberixaccess] SUCCESSFUL (v 1.0.0.0)" + "\r\n" + "***********************************************************************/" + "\r\n");

				Response.Write(sb2.ToString());

				// For each table the script writes a header line, DROP TABLE IF EXISTS, the CREATE
				// text stored for it in table_restore_query, and then one INSERT per row.
				for (int I = 0; I <= dt.Rows.Count - 1; I++)
				{
					StringBuilder sb = new StringBuilder();
					string sTblName = MySqlHelper.EscapeString(dt.Rows[I][0].ToString());
					//Get Rows
					MySqlDataAdapter da = new MySqlDataAdapter("select * from `" + sTblName + "`", conn);
					DataTable dt2 = new DataTable();
					da.Fill(dt2);

					//Get Column Type
					MySqlDataAdapter da1 = new MySqlDataAdapter("select Column_type from information_schema.columns where table_name = '" + sTblName + "' and Table_schema = 'welberixaccess' " + "" + "", conn);
					DataTable dt4 = new DataTable();
					da1.Fill(dt4);

					//Get table restore query
					MySqlDataAdapter da2 = new MySqlDataAdapter("select table_query from table_restore_query WHERE table_name = '" + sTblName + "'" + " " + "", conn);
					DataTable dt5 = new DataTable();
					da2.Fill(dt5);

					//Append query
					sb.Append("-- Table " + dt.Rows[I][0].ToString() + " --" + "\r\n");
					sb.Append("DROP TABLE IF EXISTS " + dt.Rows[I][0].ToString() + ";" + "\r\n");
					// Each selected table needs a row in table_restore_query, and the first row's
					// table_query is written as-is.
					sb.Append(dt5.Rows[0][0].ToString().Trim() + "\r\n");

					// search datatable and generate script
					if (dt2.Rows.Count > 0)
					{
						for (int i = 0; i < dt2.Rows.Count; i++)
						{
							sb.Append("\r\n" + "INSERT INTO " + dt.Rows[I][0].ToString() + " VALUES(");
							for (int j = 0; j < dt2.Columns.Count; j++)
							{
								//field value is null
								if (dt2.Rows[i][j] is DBNull)
								{
									// DBNull is written as an unquoted NULL so it restores as SQL
									// NULL, not as a string.
									sb.Append("NULL" + ",");
								}
								//field value is date format
								else if (
									dt4.Rows[j][0].ToString().Equals("datetime") ||
									dt4.Rows[j][0].ToString().Equals("date") ||
									dt4.Rows[j][0].ToString().Equals("timestamp")
									)
								{
									// Only the column types datetime, date and timestamp, matched
									// exactly, are parsed again and written in the invariant
									// yyyy-MM-dd HH:mm:ss form, so the output does not depend on
									// the server's culture.
									DateTime result = Convert.ToDateTime(dt2.Rows[i][j].ToString());
									string result1 = result.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
									sb.Append("'" + result1 + "'" + ",");
								}
								//field value is others
								else
								{
									// All other values, numbers included, are written as escaped
									// quoted strings.
									sb.Append("'" + MySqlHelper.EscapeString(dt2.Rows[i][j].ToString()) + "'" + ",");
								}
							}
							// This removes the comma after the last value; for example, a row (1,
							// NULL) becomes VALUES('1',NULL);.
							sb.Remove((sb.Length - 1), 1);
							sb.Append(");");
						}
						sb.Append("\r\n");
					}
					Response.Write(sb.ToString());
				}
				conn.Close();
				// Response.End ends the request here, so the client receives only the script
				// written above.
				Response.End();

				//Display Success DIALOG BOX
				this.DisplayAJAXMessage(smsgboxSuccess);
			}
			else
			{
				this.DisplayAJAXMessage(slblMaxSize);
			}
		}
		else
		{
			this.DisplayAJAXMessage(smsgboxNoSelected);
		}
		conn.Close();
	}
	#endregion

	#region "RESTORE PROCESS"
	/// <summary>
	/// The upload is saved under a fresh temp file name from Path.GetTempFileName and then run by
	/// UploadFile; an error while saving is shown together with the exception message.
	/// </summary>
	protected void UploadButton_Click(object sender, EventArgs e)
	{
		if (FileUpload1.HasFile)
		{
			try
			{
				string filePath = Path.GetTempFileName();

				// Check if directory exist or not
				FileInfo file = new FileInfo(filePath);
				file.Directory.Create(); // If the directory already exists, this method does nothing
				FileUpload1.SaveAs(filePath);

				UploadFile(filePath);
			}
			catch (Exception ex)
			{
				msgBox1.alert("The file could not be uploaded: " + ex.Message);
			}
		}
		else
		{
			msgBox1.alert(stxtFilename);
		}

	}

	/// <summary>
	/// The whole file goes to the server as one command text, so a multi-statement script such as
	/// the one Backup_Click produces runs as a single batch.
	/// </summary>
	protected void UploadFile(string filePath)
	{
		try
		{
			StringBuilder sb = new StringBuilder();

			//To read file, use Textreader class
			using (System.IO.StreamReader sr = new System.IO.StreamReader(filePath))
			{
				//Read data into string and append theminto string builder
				while (sr.EndOfStream != true)
				{
					// ReadToEnd consumes the rest of the stream, so the loop body runs at most
					// once.
					sb.Append(sr.ReadToEnd());
				}
				string conts = Convert.ToString(sb);
				// Open connection
				conn.Open();
				MySqlCommand cmd3 = new MySqlCommand(conts, conn) { Connection = conn };
				cmd3.ExecuteNonQuery();
				conn.Close();
			}
			msgBox1.alert(smsgboxSuccessSave);
		}
		catch
		{
			// Any failure while reading or executing closes the connection and shows the generic
			// failure message.
			conn.Close();
			msgBox1.alert(smsgboxFailSave);
		}
	}
	#endregion

	#region "CHECKBOX CONTROLS"
	/// <summary>
	/// The header checkbox is checked only when no row checkbox is unchecked; for example, with 5
	/// rows and 1 unchecked the counter is 1 and the header is cleared.
	/// </summary>
	protected void chkCheck_CheckedChanged(object sender, EventArgs e)
	{
		CheckBox ckb = new CheckBox();
		CheckBox chkAll = new CheckBox();
		int counter = 0;
		//Counting the unchecked checkboxes
		for (int i = 0; i <= GridView1.Rows.Count - 1; i++)
		{
			if (((CheckBox)GridView1.Rows[i].Cells[0].FindControl("CheckBox2")).Checked == false)
			{
				counter = counter + 1;
			}
		}

		chkAll = (CheckBox)GridView1.HeaderRow.Cells[0].FindControl("chkSelectAll");
		//if there is any un checked checkox
		if (counter >= 1)
		{
			chkAll.Checked = false;
		}
		else
		{
			chkAll.Checked = true;
		}
	}

	/// <summary>
	/// Copies the header checkbox state to the row checkbox in every grid row.
	/// </summary>
	protected void chkSelectAll_CheckedChanged(object sender, EventArgs e)
	{
		CheckBox ckb = new CheckBox();
		CheckBox chkAll = new CheckBox();

		chkAll = (CheckBox)GridView1.HeaderRow.Cells[0].FindControl("chkSelectAll");
		if (chkAll.Checked == true)
		{
			for (int I = 0; I <= GridView1.Rows.Count - 1; I++)
			{
				((CheckBox)GridView1.Rows[I].Cells[0].FindControl("CheckBox2")).Checked = true;
			}
		}
		else
		{
			for (int I = 0; I <= GridView1.Rows.Count - 1; I++)
			{
				((CheckBox)GridView1.Rows[I].Cells[0].FindControl("CheckBox2")).Checked = false;
			}
		}
	}
	#endregion

	#region "DISPLAY MESSAGE"
	protected void DisplayAJAXMessage(String str)
	{
		// Registering through ScriptManager makes the alert run after partial postbacks inside the
		// UpdatePanels, and JavaScriptStringEncode keeps quotes in the message from ending the
		// script string. Because the key is always "MsgBox", only the first alert registered in a
		// request is emitted.
		Page page = HttpContext.Current.Handler as Page;
		ScriptManager.RegisterStartupScript(page, page.GetType(), "MsgBox", "alert('" + HttpUtility.JavaScriptStringEncode(str) + "');", true);
	}
	#endregion

	#region "CHECK PRIVLIEGE"
	/// <summary>
	/// Reads AC_RESTORE from the privilege hashtable in session; any value other than "2" or "3"
	/// hides the upload and purge sections. When that session entry is absent, nothing is hidden.
	/// </summary>
	protected void CheckUserRestorePrivilege()
	{
		if (Session["objUsrPrv"] != null)
		{
			Hashtable ht = (Hashtable)Session["objUsrPrv"];
			//Middle and limited
			if (!ht["AC_RESTORE"].ToString().Equals("2") && !ht["AC_RESTORE"].ToString().Equals("3"))
			{
				// Runs the client function DisableControlByUser when the page starts.
				Page.ClientScript.RegisterStartupScript(System.Type.GetType("System.String"), "Startup", "DisableControlByUser();", true);

				//UPLOAD
				lblTitle1.Visible = false;
				FileUpload1.Visible = false;
				UploadButton.Visible = false;

				//PURGE
				grdPurge.Visible = false;
				cmdPurge.Visible = false;
				lblTitle2.Visible = false;
				lblMaximumUploadSize.Visible = false;
			}
		}
	}
	#endregion

	#region "OPTIMIZE"
	/// <summary>
	/// Sends one OPTIMIZE TABLE statement covering all checked tables; any exception closes the
	/// connection and shows the full exception text.
	/// </summary>
	protected void cmdOptimized_Click(object sender, EventArgs e)
	{
		try
		{
			conn.Open();
			CheckBox chk = new CheckBox();

			//data table to store selected table name
			DataTable dt = new DataTable();
			dt.Columns.Add("TableName");

			for (int I = 0; I <= GridView1.Rows.Count - 1; I++)
			{
				DataRow dr = dt.NewRow();
				if (((CheckBox)GridView1.Rows[I].Cells[0].FindControl("CheckBox2")).Checked == true)
				{
					dr[0] = GridView1.Rows[I].Cells[1].Text.Trim();
					dt.Rows.Add(dr);
				}
			}

			//if there is a table selected
			if (dt.Rows.Count > 0)
			{
				string strOpt = "OPTIMIZE TABLE ";
				for (int Ctr = 0; Ctr <= dt.Rows.Count - 1; Ctr++)
				{
					// Backticks inside a name are doubled and the name is wrapped in backticks, so
					// it stays a single identifier.
					string sTblName = "`" + dt.Rows[Ctr][0].ToString().Replace("`", "``") + "`";
					// Names are joined with commas and the last one gets a semicolon; for example,
					// tables a and b give "OPTIMIZE TABLE `a`, `b`; ".
					if (Ctr == (dt.Rows.Count - 1))
					{
						strOpt = strOpt + sTblName + "; ";
					}
					else
					{
						strOpt = strOpt + sTblName + ", ";
					}
				}

				MySqlCommand cmd4 = new MySqlCommand(strOpt, conn) { Connection = conn };
				cmd4.ExecuteNonQuery();
				DisplayAJAXMessage(smsgboxSuccessOptimise);
			}
			else
			{
				DisplayAJAXMessage(smsgboxInvalidSelect);
			}
			conn.Close();
		}
		catch (Exception ex)
		{
			conn.Close();
			DisplayAJAXMessage(ex.ToString());
		}
	}
	#endregion

	#region "PURGING"
	/// <summary>
	/// Works the same way as chkCheck_CheckedChanged but on the purge grid, which uses the same
	/// checkbox IDs.
	/// </summary>
	protected void chkCheckPurge_CheckedChanged(object sender, EventArgs e)
	{
		CheckBox ckb = new CheckBox();
		CheckBox chkAll = new CheckBox();
		int counter = 0;

		//Counting the unchecked checkboxes
		for (int i = 0; i <= grdPurge.Rows.Count - 1; i++)
		{
			if (((CheckBox)grdPurge.Rows[i].Cells[0].FindControl("CheckBox2")).Checked == false)
			{
				counter = counter + 1;
			}
		}

		chkAll = (CheckBox)grdPurge.HeaderRow.Cells[0].FindControl("chkSelectAll");
		//if there is any un checked checkox
		if (counter >= 1)
		{
			chkAll.Checked = false;
		}
		else
		{
			chkAll.Checked = true;
		}
	}

	protected void chkSelectAllPurge_CheckedChanged(object sender, EventArgs e)
	{
		CheckBox ckb = new CheckBox();
		CheckBox chkAll = new CheckBox();

		chkAll = (CheckBox)grdPurge.HeaderRow.Cells[0].FindControl("chkSelectAll");
		if (chkAll.Checked == true)
		{
			for (int I = 0; I <= grdPurge.Rows.Count - 1; I++)
			{
				((CheckBox)grdPurge.Rows[I].Cells[0].FindControl("CheckBox2")).Checked = true;
			}
		}
		else
		{
			for (int I = 0; I <= grdPurge.Rows.Count - 1; I++)
			{
				((CheckBox)grdPurge.Rows[I].Cells[0].FindControl("CheckBox2")).Checked = false;
			}
		}
	}

	/// <summary>
	/// The date popup opens only when at least one table is checked; each time, the dropdown is
	/// rebuilt and the date box is cleared.
	/// </summary>
	protected void cmdPurge_Click(object sender, EventArgs e)
	{
		if (GetSelectedPurgeTable().Rows.Count > 0)
		{
			//datechooser load
			LoadDropdownlistPurgeDate();
			txtDatePurge.Text = "";
			cmdPurgeDateChooser_ModalPopupExtender.Show();
		}
		else
		{
			msgBox1.alert(sNoREc);
		}
	}

	/// <summary>
	/// Returns the checked names from column 1 of the purge grid in grid order, or an empty table
	/// when none are checked.
	/// </summary>
	protected DataTable GetSelectedPurgeTable()
	{
		CheckBox chk = new CheckBox();

		//data table to store selected table name
		DataTable dt = new DataTable();
		dt.Columns.Add("TABLE_NAME");

		for (int I = 0; I <= grdPurge.Rows.Count - 1; I++)
		{
			DataRow dr = dt.NewRow();
			if (((CheckBox)grdPurge.Rows[I].Cells[0].FindControl("CheckBox2")).Checked == true)
			{
				dr[0] = grdPurge.Rows[I].Cells[1].Text.Trim();
				dt.Rows.Add(dr);
			}
		}
		return dt;
	}

	/// <summary>
	/// The leading blank item means no preset is selected after the list is rebuilt. The item
	/// values are the keys that cboDateChooser_SelectedIndexChanged compares against.
	/// </summary>
	protected void LoadDropdownlistPurgeDate()
	{
		cboDateChooser.Items.Clear();

		//blank
		ListItem item0 = new ListItem();
		item0.Text = "";
		item0.Value = "";
		cboDateChooser.Items.Add(item0);

		//last week
		ListItem item = new ListItem();
		item.Text = "Last week";
		item.Value = "WEEK";
		cboDateChooser.Items.Add(item);

		//last month
		item = new ListItem();
		item.Text = "Last month";
		item.Value = "MONTH";
		cboDateChooser.Items.Add(item);

		//3rd month
		item = new ListItem();
		item.Text = "3rd month";
		item.Value = "MONTH3";
		cboDateChooser.Items.Add(item);

		//6th month
		item = new ListItem();
		item.Text = "6th month";
		item.Value = "MONTH6";
		cboDateChooser.Items.Add(item);

		//last year
		item = new ListItem();
		item.Text = "Last year";
		item.Value = "YEAR1";
		cboDateChooser.Items.Add(item);

		//2nd year
		item = new ListItem();
		item.Text = "2nd year";
		item.Value = "YEAR2";
		cboDateChooser.Items.Add(item);

		//3rd year
		item = new ListItem();
		item.Text = "3rd year";
		item.Value = "YEAR3";
		cboDateChooser.Items.Add(item);

		item = null;
	}

	/// <summary>
	/// With an empty date the user is alerted and the popup is shown again, because a postback
	/// closes the modal.
	/// </summary>
	protected void cmdOk_Click(object sender, EventArgs e)
	{
		if (txtDatePurge.Text.Trim() == "")
		{
			msgBox1.alert(smsgboxReqDate);
			cmdPurgeDateChooser_ModalPopupExtender.Show();
		}
		else
		{
			DataTable dt = GetSelectedPurgeTable();
			string sSQL = "";
			// Adding 23:59:59 to the date from clsCommon.ToDate makes rows stamped at any time on
			// the chosen day part of the purge.
			string sPurgeDate = MySqlHelper.EscapeString(clsCommon.ToDate(txtDatePurge.Text.Trim(), null) + " 23:59:59");
			if (dt.Rows.Count > 0)
			{
				//Build SQL Delete
				for (int I = 0; I <= dt.Rows.Count - 1; I++)
				{
					string sTblName = dt.Rows[I][0].ToString().Trim();

					// Each recognized table adds its own DELETE with the date column it uses. All
					// of them are joined into one batch, and the boolean result of
					// SQLUpdateCommand chooses the message.
					if (sTblName.Equals("att_log"))
					{
						sSQL += " DELETE FROM att_log WHERE scan_date <= '" + sPurgeDate + "';";
					}
					else if (sTblName.Equals("att_log2"))
					{
						sSQL += " DELETE FROM att_log2 WHERE scan_date <= '" + sPurgeDate + "';";
					}
					else if (sTblName.Equals("audit_trail_log"))
					{
						sSQL += " DELETE FROM audit_trail_log WHERE log_date <= '" + sPurgeDate + "';";
					}
				}

				//Execute delte with given filter.
				if (clsCommon.SQLUpdateCommand(sSQL, conn))
				{
					//succeed
					msgBox1.alert(smsgboxSuccessPurge);
				}
				else
				{
					//failed
					msgBox1.alert(smsgboxErrorPurge);
				}
			}
			else
			{
				//failed
				msgBox1.alert(smsgboxErrorPurge);
			}
		}
	}

	protected void cmdCancel_Click(object sender, EventArgs e)
	{

	}

	protected void txtDatePurge_TextChanged(object sender, EventArgs e)
	{

	}

	/// <summary>
	/// Works out the preset cutoff from today's date at midnight and writes it as MM/dd/yyyy in the
	/// invariant culture. AddMonths clamps the day, so going back one month from the 31st lands on
	/// the last day of a shorter month.
	/// </summary>
	protected void cboDateChooser_SelectedIndexChanged(object sender, EventArgs e)
	{
		int day, month, year;
		day = DateTime.Now.Day;
		month = DateTime.Now.Month;
		year = DateTime.Now.Year;
		// Building the date from its parts drops the time of day.
		DateTime today = new DateTime(year, month, day);
		DateTime dt;
		string sDate = "";

		//WEEK
		if (cboDateChooser.SelectedValue == "WEEK")
		{
			dt = today.AddDays(-7);
			sDate = dt.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
		}

		//MONTH
		else if (cboDateChooser.SelectedValue == "MONTH")
		{
			dt = today.AddMonths(-1);
			sDate = dt.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
		}
		//MONTH3
		else if (cboDateChooser.SelectedValue == "MONTH3")
		{
			dt = today.AddMonths(-3);
			sDate = dt.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
		}
		//MONTH6
		else if (cboDateChooser.SelectedValue == "MONTH6")
		{
			dt = today.AddMonths(-6);
			sDate = dt.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
		}

		//YEAR
		else if (cboDateChooser.SelectedValue == "YEAR1")
		{
			dt = today.AddYears(-1);
			sDate = dt.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
		}
		//YEAR2
		else if (cboDateChooser.SelectedValue == "YEAR2")
		{
			dt = today.AddYears(-2);
			sDate = dt.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
		}
		//YEAR3
		else if (cboDateChooser.SelectedValue == "YEAR3")
		{
			dt = today.AddYears(-3);
			sDate = dt.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
		}
		// A blank choice writes an empty string, so pressing OK then asks for a date.
		txtDatePurge.Text = sDate;
	}
	#endregion
}
}

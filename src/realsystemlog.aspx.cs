/*
 * Shows a table of log records read from MySQL and rebuilds it on first load, on each timer tick
 * and when the serial-number filter changes. Page_Load redirects when a required session value is
 * missing. It then fills the ten header-text fields through LoadData, sets view-state values and
 * title images, and on first load fills the filter dropdown and draws the table. call() builds the
 * SQL, reads the rows into a DataTable and writes the table as LiteralControls into Panel1. The
 * shared connection field is opened and closed inside each method that queries, and the header
 * fields must be filled before call() runs.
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
using MySql.Data;
using MySql.Data.MySqlClient;

namespace Fenlenix
{
    public partial class realsystemlog : System.Web.UI.Page
    {
        /// <summary>
        /// One connection per page instance, built from a named connection string and not opened
        /// here; LoadDropdownlistSerialNo and call() each open it and close it again before
        /// returning.
        /// </summary>
        MySqlConnection myconn = new MySqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings[clsCommon.EncryptString("CQ0GLCSvIDHQjiwQCjmk/wLDfJfuZxYHyujyPyBEsfch++O5aoESVcLzc2tQgeH+zl+SPj6MSSP2yz05Qd2J1As1raGdQPU7HoP3NJlFO9pm1FNA2m4ChBWo/BIU8J/F9865cxbz1YHENzjAlImxA0KCaUYaPsTkZj2Y3o/QO5+Y/l9CW42S0nkvOPiMbOsbqKB6cuermsbL9ki2o7Ad0rxtj7iqAV434mfVuUdBIka5fWqeGF4/95R5HPRk4+db+V0FFDP6CeGHDjHVolFqaaAPdy70rG7M5plG8nWv/1jh27QB8DreL77bGfLZUgxJ3wbyXyR85j57BFcosPBydiZnB0tW9/3WIwbznTF/Xv8=")].ConnectionString);
        /// <summary>
        /// Header texts for the table, empty until LoadData fills them; page fields are not kept
        /// between requests, so Page_Load refills them on every request, postbacks included.
        /// </summary>
        string lblDevSN = "", lblIp = "", lblMachineNo = "", lblUserID = "", lblEnrollNo = "", lblInOutMode = "", lblVerifyMode = "", lblWorkCode = "", lblWorkDescription = "", lblUploadTime = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing session value sends the user elsewhere; Response.Redirect with one
            // argument ends the response, so the rest of this method does not run.
            if (Session[clsCommon.EncryptString("b8DrjjrtYVKyn7OY2JMLHw==")] == null)
            {
                Response.Redirect(clsCommon.EncryptString("zqx9KvfYEJeXvKR+a2yHRw=="));
            }
            // Writes a fixed value into a session slot on every load.
            Session[clsCommon.EncryptString("f7dmRSaTxp8e89bTYD06yQ==")] = clsCommon.EncryptString("kNLaSVS2nObkSeeaYKZ7WNQD+0ECxQ48tR5/78nQDPTsKcv/hF03w+VhswR4+/q9");

            if (Session[clsCommon.EncryptString("OTZVmWexKx+zsgunKwLctQ==")] != null)
            {
                // The culture name comes from the session when present; otherwise an empty name is
                // passed and clsCommon.GetCulture decides the culture.
                LoadData(clsCommon.GetCulture(Session[clsCommon.EncryptString("OTZVmWexKx+zsgunKwLctQ==")].ToString()), clsCommon.GetResourceMgr());
            }
            else
            {
                LoadData(clsCommon.GetCulture(""), clsCommon.GetResourceMgr());

            }
            // The three view-state values below all come from the same session entry, each through
            // a different clsFuncs helper.
            ViewState[clsCommon.EncryptString("mXYReOjZ7R1+dqz4java7FzQ8iesnALCF353ysjls4/9P7AdF99FkMMYiV8SMyW4")] = clsFuncs.GetControlDIR(Session[clsCommon.EncryptString("uQpAV6N1nkACStFqSyNtlQ==")]);
            ViewState[clsCommon.EncryptString("WokWQFRbvVfr7++X8veiEDLpEAofObvdcAt7wKcYPEAbMEpst0VZv1UW2YnM1El9")] = clsFuncs.GetControlAlign_Left(Session[clsCommon.EncryptString("uQpAV6N1nkACStFqSyNtlQ==")]);
            ViewState[clsCommon.EncryptString("WokWQFRbvVfr7++X8veiEMIHha7QvIKGbiAfKMCbGuJjLpnrWNmIEXbEAPMJBfRA")] = clsFuncs.GetControlAlign_Right(Session[clsCommon.EncryptString("uQpAV6N1nkACStFqSyNtlQ==")]);
            // A view-state entry compared with a literal string chooses between two pairs of title
            // image sources.
            if (ViewState[clsCommon.EncryptString("WokWQFRbvVfr7++X8veiEGjv9mktuA6iJIp5GvvgLLqYwV7R3ugre2LbGzWQlsTX")].ToString() == (clsCommon.EncryptString("jRHdin0Pn1cSbTWkoYoz4A==")))
            {
                img_titleleft.Src = clsCommon.EncryptString("opJ+vE1tssZyBjf9UXDXWKnYSqM6aW/qgAJUzPqhzW7OgZNmQiZBXtaeTjx646vo");
                img_titleright.Src = clsCommon.EncryptString("kntVq2CO0YADUuNEOqNs6w==");
            }
            else
            {
                img_titleleft.Src = clsCommon.EncryptString("ZiUc0E6IpnP65rvpi/bZOHXbh9XUl+hXlTiDsl1H5s8P6OItVTsQebuKAVi9N8W6");
                img_titleright.Src = clsCommon.EncryptString("XZYO/kHRTXMtwZuE9kjqzg==");
            }
            // Filling and drawing run only on the first request, because on postbacks the timer
            // and dropdown handlers call call() themselves and the dropdown keeps its items
            // through view state.
            if (!IsPostBack)
            {
                LoadDropdownlistSerialNo();
                call();
                // Without this session value the filter label and dropdown are hidden; the
                // dropdown stays on its first item, whose empty value means no filter in call().
                if (Session[clsCommon.EncryptString("Dp5OIiDBuJqTRNz62NaQJImvgaDZXQB+xBrle7o/iiiPx0eWYNo993MiF7rnyevg")] == null)
                {
                    lblSerialNo.Visible = false;
                    cboSerialNo.Visible = false;
                }
            }
            if (Session[clsCommon.EncryptString("L+vWk1SL9FYznxHPIjJVWu1mKY4bEuZZU9RcrOwdk4qEsqMzf+gyJW9mfZuHv4Yv")] != null)
            {
                // The session value is in seconds and the timer interval in milliseconds, so "30"
                // gives 30000; when the value is absent the interval set in the markup stands.
                IntervalTimer.Interval = clsCommon.ToInt(Session[clsCommon.EncryptString("L+vWk1SL9FYznxHPIjJVWu1mKY4bEuZZU9RcrOwdk4qEsqMzf+gyJW9mfZuHv4Yv")].ToString()) * 1000;
            }
        }

        /// <summary>
        /// Looks up each header text and the two label texts in the resource manager for the given
        /// culture; call() reads the header fields, so this must run first.
        /// </summary>
        public void LoadData(CultureInfo ci, ResourceManager rm)
        {
            lblDevSN = rm.GetString(clsCommon.EncryptString("hqisW5XtaBQAzcHqJR2FF2rQNVCRSQljR6Jsjh8fHLs="), ci);
            lblIp = rm.GetString(clsCommon.EncryptString("FQZEpdXDgLZUgwUept3OqB+9kpVNjBrAGwi8689mnEc="), ci);
            lblUploadTime = rm.GetString(clsCommon.EncryptString("5VyvaG0cMJO6JsOWBUNw3lTAJpfC6RzXOuEiKib677E="), ci);
            lblMachineNo = rm.GetString(clsCommon.EncryptString("mvalS7tTf1smi7wW9oxH//OcrbN5mCAyp0l/WCcDMvc="), ci);
            lblEnrollNo = rm.GetString(clsCommon.EncryptString("sX+WXa9BkJfbtRQ46LIEBMeKy2OhU0opQGKCxbCc+cw="), ci);
            lblUserID = rm.GetString(clsCommon.EncryptString("691je35jOyHEofYICB5veA=="), ci);
            lblInOutMode = rm.GetString(clsCommon.EncryptString("TS0YmJ1Gmnc5YX9jBi1GhrmPrkxza3xvBBYizR9+OOo="), ci);
            lblVerifyMode = rm.GetString(clsCommon.EncryptString("3MD25jrtBYC0omWUoMJRKzUDMO5HEJPxY49tfB2Q11ePWied+fGhcUzidYYSduMP"), ci);
            lblWorkCode = rm.GetString(clsCommon.EncryptString("lfDVA23lqS6O4pAJQIpFNYcxlyQNStOb4RMOnLBNQuo="), ci);
            lblWorkDescription = rm.GetString(clsCommon.EncryptString("zfg6IH9I2HrqoM31tdJ7tP8QHFti5b0n2uAFkP0C/9UGXyUwgA71fWKO74LLiKpY"), ci);

            // The title is two resource strings joined by a literal separator.
            lblTitle.Text = rm.GetString(clsCommon.EncryptString("olzDPBjMzzUE+2AGr4VfOw=="), ci) + clsCommon.EncryptString("dZmPgpRfOYt4NmLNmLrMvg==") + rm.GetString(clsCommon.EncryptString("BAgnYPudUGVlEmhY+Dvh4zaiTj60fDUyfGHDgoUNwyM="), ci);
            lblSerialNo.Text = rm.GetString(clsCommon.EncryptString("9s/DPtv5LNKiZFuZo7AzWVbw/1baxY92qOS2ReBKzgc="), ci) + clsCommon.EncryptString("/DlBwYXx3LHXSGdtxIIqYg==");
       
        }

        /// <summary>
        /// Rebuilds the filter dropdown: a first item with an empty value, then one item per row of
        /// the query result.
        /// </summary>
        protected void LoadDropdownlistSerialNo()
        {
            cboSerialNo.Items.Clear();
            ListItem li = new ListItem();
            li.Text = clsCommon.EncryptString("BEThQ9bI0dGOF0NqF4ADXQ==");
            li.Value = "";
            cboSerialNo.Items.Add(li);

            // The connection is opened before the try block, so the finally only closes a
            // connection that did open; an exception from Fill still propagates after the close.
            myconn.Open();
            try
            {
                MySqlDataAdapter da=new MySqlDataAdapter(clsCommon.EncryptString("IMVwv9lg1qXTZrTKmIQf12XTZznlNpWWkRIrTHFXjTQJce6rrV9NNgXshn2PAtfD7N94qQwU28zt0/+ypoI16Q=="),myconn);
                DataTable dt=new DataTable();
                da.Fill(dt);

                if (dt.Rows.Count > 0)
                {
                    for (int i = 0; i <= dt.Rows.Count - 1; i++)
                    {
                        li = new ListItem();
                        // Shows columns 0 and 1 of the row wrapped in literal text, while the
                        // value is column 0 alone, which call() uses as the filter.
                        li.Text = dt.Rows[i][0].ToString() + clsCommon.EncryptString("Lp32UIArJwNYV0n31kqySw==") + dt.Rows[i][1].ToString() + clsCommon.EncryptString("EjBG7xdnt9fYp9L/fBqnTQ==");
                        li.Value = dt.Rows[i][0].ToString();
                        cboSerialNo.Items.Add(li);
                    }
                }
                li = null;
            }
            finally
            {
                myconn.Close();
            }
        }
        /// <summary>
        /// Each tick rebuilds the whole table, so new records appear without a full page reload.
        /// </summary>
        protected void Timer1_Tick(object sender, EventArgs e)
        {
            call();
        }
        /// <summary>
        /// Clears Panel1 and rebuilds it, because controls added at run time are not recreated on
        /// postback. The label array fixes the header order, and the body loop below walks the same
        /// indexes.
        /// </summary>
        protected void call()
        {
            try
            {
                Panel1.Controls.Clear();
                string[] label = { lblDevSN, lblUserID, lblWorkCode, lblIp, lblMachineNo, lblEnrollNo, lblInOutMode, lblVerifyMode, lblUploadTime, lblWorkDescription };
                int rowNumber = 0;
                string rowColor = "";
                myconn.Open();
                string sql=clsCommon.EncryptString("KKfr1cIbraUXCRYsQnYg6kEwr8HXGj/KqWSOda5SyLFCE5SEFK67pvUTLNY0nVmRT4lsR7si/0LO7TYDUhyhtEpn5IdxSxf+lhb5vDV4x6I=");
                sql = sql + clsCommon.EncryptString("SAUi6MJ6lI9xyt7WPVKTJqCZe+OidYFtHGSMQ12g9EiJ7CUl2XNYiQlwFHGDYJ8RQ3434BDX4Xl9TLP164Yht90rDNaiaJ/zZ52IvPMKpA7IhSV/rbeovc0tLCpPV81E9RjpBobzyngIdG3uFu2O2NgMH2uE3uEwcIr4871y74Yl/RZF24hcRwpzd3M8L519XCsc4nP0gaHPiM/8F8vgXg==");
                // The empty value belongs to the placeholder item; any other selection is escaped
                // with MySqlHelper.EscapeString and placed between two literal SQL fragments.
                if (cboSerialNo.SelectedValue != "")
                {
                    sql= sql +(clsCommon.EncryptString("A+Q3j1tlXEDbfmPlsOVJuWdCYPDwqM5l+wT2vcs9te33+uW8fFeXUBBbZFG84UFL")) + MySqlHelper.EscapeString(cboSerialNo.SelectedValue) + clsCommon.EncryptString("XjaPCwh8h7H4HTviIERJ/HvphmKPFMcaraousVEVY85bILexEYumFA==");
                }
                // The final fragment ends with the trimmed session value. If that session entry is
                // null, ToString throws, and the catch below redirects.
                sql = sql + clsCommon.EncryptString("sb2AbaC3COEAlkCtJ1lo9xdVDAcYP4cWuPbg72o3Q8HZp3AbHN1FPcAyj12puWDSe2r0KdaZ0Gmm7X3ykF4rV8et51yioPLJ+lSuv+hj8TckV0V2sMO+udyBAee+iqkKF9XdCHrbrwLOxaM8cR2LYQ==") + Session[clsCommon.EncryptString("ITU1r/uMHIYvx104ATex1JXDQjJEAKLPGUdw2vbBJrZSulyTFTQe1ySu1n1CTScm")].ToString().Trim();
                MySqlDataAdapter da = new MySqlDataAdapter(sql, myconn);
                DataTable dt = new DataTable();
                da.Fill(dt);

                // Opens the table markup, then writes one header cell per label entry, ten in all.
                Panel1.Controls.Add( new LiteralControl(clsCommon.EncryptString("Wt7P7gMSbfGZoO3rGfY3k1okbkKZAWVJfSb7iIRWD7xajttRwc8NEKlLUdwYpunDv7K/Q/xYrKLIbhQHIL1Um977msIs6q+m/afxrD/SP5k9J61YET1griJJFkbZo4Iiic0MLGwjVuoyUDJDpvKO6PMnroRfSsqI9FZ1OhNPPds=")));
                Panel1.Controls.Add(new LiteralControl(clsCommon.EncryptString("Stb+wkndmkKQ3GJ7S+qHsFN5d+MgP0KdG4QUU+14D3ETxug/hrd4d2KpkBqkXHJUXbXqnVGyOksLl2IiJSbDrvcyaMGyH5TaprOXvKbcYzw1+GFqeXELoMWb508p9NDf+Kvqgg/9BARnLP8NIdGzvHC9F2bLjln5FRZRSjtvkSY6xN/aMZvi3FneZbGIYVaDZIIHf898DoYUXiHD9UycFybqoOSLPuenrXgFBbj/WpS0YRPP2yQ=")));
                for (int c = 0; c < label.Length; c++)
                {
                    Panel1.Controls.Add(new LiteralControl(clsCommon.EncryptString("HupDuSM/0J/Q213m+4S8dJA7uRpN9p1G8S8wi8S/1gccxNwW6koV7JfbjsXvhqa4DPB2agG+RPwYh2Oo2sByJw==") + label[c] + clsCommon.EncryptString("wbjI9cluI1xPqOpV4Re45Q==")));
                }
                Panel1.Controls.Add(new LiteralControl(clsCommon.EncryptString("OxBTVCjwhpA2/RwL6ikDwJX8aLhX8hJnD7LC/DwSSC6i1+tjMeIiVs69xQURbmt7UW7M6HrJA/O28XagBQzOaOvPSaaKE1jADO/mKxnTHCA=")));


                // One table row per DataTable row; each row opens here and closes at the literal
                // after the inner loop.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    Panel1.Controls.Add(new LiteralControl(clsCommon.EncryptString("aLvvAmiDm+NcKJBKLwnzyUW+T5WWTNC+jHVi/opw56SDxIdk2PZ0HkurxvkIn+Gh")));
                    // rowNumber is a one-based row number shown in the first cell of each row.
                    rowNumber = rowNumber + 1;
                    // Stripes by zero-based index: rows with i = 0, 2, 4 get the literal colour,
                    // and rows with i = 1, 3, 5 get silver.
                    if (i % 2 == 0)
                    {
                        rowColor = clsCommon.EncryptString("HMT39wMQisupTL8WEfcEHMAaTA9QaoFoClKLHVD3avA=");
                    }
                    else
                    {
                        rowColor = "silver";
                    }

                    // Label index c maps to row column c-1, because cell 0 shows the running
                    // number rowNumber and not a query column. For example, c = 3 (lblIp) reads column 2,
                    // and c = 8 and c = 9 read columns 7 and 8.
                    for (int c = 0; c <= label.Length - 1; c++)
                    {
                        // Cell 0 carries the row colour and running number, e.g. the third data
                        // row shows 3.
                        if (c == 0)
                        {
                            Panel1.Controls.Add(new LiteralControl(clsCommon.EncryptString("WfsWZ4ebWAwKg+/n2274SWTrU+GmNVuvaQ5gv28uNzhonMm8uSAccLk0stkfAorl") + rowColor + clsCommon.EncryptString("jzRRZiOYd7SkShORCTSN2Q==") + rowNumber + clsCommon.EncryptString("ye+71hpeFKqAR4O/B1hh3w==")));

                        }
                        else if (c == 8)
                        {
                            // Only a non-empty value goes through clsCommon.ToDateFormat with two
                            // session settings and is then HTML-encoded; an empty value gives an
                            // empty cell without calling the formatter.
                            if (dt.Rows[i][7].ToString() != "")
                            {
                                Panel1.Controls.Add(new LiteralControl(clsCommon.EncryptString("99EBI9xSdsLuk25RtK2HPcYaTA9QaoFoClKLHVD3avA=") + rowColor + clsCommon.EncryptString("Q3CLLltHxP1J8SAwaFn+eQ==") + HttpUtility.HtmlEncode(clsCommon.ToDateFormat(dt.Rows[i][7].ToString(), Session[clsCommon.EncryptString("Dp5OIiDBuJqTRNz62NaQJBIf8d3ra0NYsP6bDeyp6DD+UTwtqlzK21vz3SiA9pG3")].ToString(), Session[clsCommon.EncryptString("dZ/l3WDphi35vzLBd/5DygANc8oXGkrWjqC9goskpxA=")])) + clsCommon.EncryptString("dmgybIG46PFP0SgbstkqPg==")));
                            }
                            else
                            {
                                Panel1.Controls.Add(new LiteralControl(clsCommon.EncryptString("0QMPCyHbQuMMiM+ceEYW9MYaTA9QaoFoClKLHVD3avA=") + rowColor + clsCommon.EncryptString("Q3CLLltHxP1J8SAwaFn+eQ==") + dt.Rows[i][7].ToString() + clsCommon.EncryptString("BtKE6NAEK4BWL9RKBj3ahA==")));
                            }
                        }
                        else if (c == 9)
                        {
                            // Same rule as the branch above, using its own opening literal for the
                            // cell.
                            if (dt.Rows[i][8].ToString() != "")
                            {
                                Panel1.Controls.Add(new LiteralControl(clsCommon.EncryptString("FV7yKHiednbKKIfKECyv1YEwr8HXGj/KqWSOda5SyLFp6txUPpnQ1qUTqDiDuDkDDELJOz9/66GPxVQEqIaD5E+qDaKT8UWLWa+c9/hz1bETegWuHCqIt8lhk5bM/aC3") + rowColor + clsCommon.EncryptString("Q3CLLltHxP1J8SAwaFn+eQ==") + HttpUtility.HtmlEncode(clsCommon.ToDateFormat(dt.Rows[i][8].ToString(), Session[clsCommon.EncryptString("Dp5OIiDBuJqTRNz62NaQJBIf8d3ra0NYsP6bDeyp6DD+UTwtqlzK21vz3SiA9pG3")].ToString(), Session[clsCommon.EncryptString("dZ/l3WDphi35vzLBd/5DygANc8oXGkrWjqC9goskpxA=")])) + clsCommon.EncryptString("2RIlDby1uriWLKJVz0dmVA==")));
                            }
                            else
                            {
                                Panel1.Controls.Add(new LiteralControl(clsCommon.EncryptString("GXjKsLzWRc1vORuTrefR25h9bSzxx/gXoxcFGBssJZg0guZtBvD6pEwbH4/1eh+B") + rowColor + clsCommon.EncryptString("Q3CLLltHxP1J8SAwaFn+eQ==") + dt.Rows[i][8].ToString() + clsCommon.EncryptString("BtKE6NAEK4BWL9RKBj3ahA==")));
                            }
                        }
                        else
                        {
                            // Other cells show the raw column text, HTML-encoded. The query must
                            // return at least nine columns (indexes 0 to 8); fewer throw an index
                            // error, which the catch turns into a redirect.
                            Panel1.Controls.Add(new LiteralControl(clsCommon.EncryptString("99EBI9xSdsLuk25RtK2HPcYaTA9QaoFoClKLHVD3avA=") + rowColor + clsCommon.EncryptString("Q3CLLltHxP1J8SAwaFn+eQ==") + HttpUtility.HtmlEncode(dt.Rows[i][c - 1].ToString()) + clsCommon.EncryptString("BtKE6NAEK4BWL9RKBj3ahA==")));
                        }
                    }
                    Panel1.Controls.Add(new LiteralControl(clsCommon.EncryptString("BtKE6NAEK4BWL9RKBj3ahA==")));
                }
                Panel1.Controls.Add(new LiteralControl(clsCommon.EncryptString("LjPaf2L/yWT3nxZO2L+OqHvSMMs8IK0ZHg8AmW1UH5gnastezLTRkw99p1KZVCnB")));
                // Closed here on success, and in the catch on any failure, so the shared
                // connection is not left open for the next call.
                myconn.Close();
            }
            catch (Exception)
            {
                if (myconn != null)
                {
                    myconn.Close();
                }
                // Any exception while querying or drawing leaves the table unfinished and sends
                // the user to another page instead of showing the error.
                Response.Redirect(clsCommon.EncryptString("21AsSnVgsTDnxi1JN5UezA=="));
            }
        }
        /// <summary>
        /// A new selection rebuilds the table at once with the chosen serial-number filter.
        /// </summary>
        protected void cboSerialNo_SelectedIndexChanged(object sender, EventArgs e)
        {
            call();
        }
    }
}

/*
 * Serves autosuggest menu fragments for an HTTP request. Page_Load reads the query string, and
 * GetData maps the "s" source key to a column name. GetMenuItems then reads distinct values of
 * that column from tbl_attcode, for rows whose fid equals the "q" text and whose decoded timestamp
 * matches today's date. Each value becomes an ASBMenuItem, and its GenHtml output is written to
 * the response followed by a "--&--" separator. One MySqlConnection per page instance, built from
 * the "myConnection" connection string, is opened and closed inside each query.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using MySql.Data.MySqlClient;
using System.Collections;
using System.Configuration;

namespace ASB
{
    public class GetAutoSuggestData : System.Web.UI.Page
    {
        private MySqlConnection myConnection;

        public GetAutoSuggestData()
        {
            myConnection = new MySqlConnection(ConfigurationManager.ConnectionStrings["myConnection"].ConnectionString);
        }

        private void Page_Load(object sender, EventArgs e)
        {
            
            string prefixText = Request.QueryString["q"];
            // The cp and cs values are attribute-encoded before they reach GenHtml, while q only
            // feeds a query parameter and s only feeds the switch in GetData.
            string cellpadding = HttpUtility.HtmlAttributeEncode(Request.QueryString["cp"]);
            string cellspacing = HttpUtility.HtmlAttributeEncode(Request.QueryString["cs"]);
            string dataSource = Request.QueryString["s"];

            ArrayList fullAsbMenuItems = GetData(dataSource, prefixText);
            for (int i = 0; i < fullAsbMenuItems.Count; i++)
            {
                ASBMenuItem asbMenuItem = (ASBMenuItem)fullAsbMenuItems[i];
                // Items are numbered from 1, so the third item is generated with index 3.
                string menuItemContent = asbMenuItem.GenHtml((i + 1), cellpadding, cellspacing);
                // The separator follows every item, including the last, so items A and B produce
                // "A--&--B--&--", and no matches write nothing.
                Response.Write(menuItemContent + "--&--");
            }
        }

        #region Web Form Designer generated code
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        private ArrayList GetData(string dataSource, string keyWord)
        {
            ArrayList asbMenuItems;

            // The "dept" key reads the firstname column and "attcode" reads fid; any other key,
            // including a missing s, throws and fails the request.
            switch (dataSource)
            {
                case "attcode":
                    asbMenuItems = GetMenuItems("fid", keyWord); 
                    break;
                case "company":
                    asbMenuItems = GetMenuItems("company", keyWord);
                    break;
                case "company_sz":
                    asbMenuItems = GetMenuItems("company_sz", keyWord);
                    break;               
                case "dept":
                    asbMenuItems = GetMenuItems("firstname", keyWord);
                    break;
                case "position":
                    asbMenuItems = GetMenuItems("position", keyWord);
                    break;
                default:
                    throw new Exception("ASB ERROR!" + dataSource + " is not support!");
            }
            return asbMenuItems;
        }

        private ArrayList GetMenuItems(string columnName, string keyWord)
        {
            ArrayList menuItem = new ArrayList();
            
            // The column name is concatenated into the SQL text, but it can only be one of the
            // fixed literals chosen in GetData; the keyword itself is bound as a parameter.
            string sql = "select DISTINCT " + columnName 
                + " from tbl_attcode"
                + " where (fenlenix.decode(eventTimeStamp)-'200000')/100 = DATE_FORMAT(NOW(), '%Y%m%d') and fid = @keyWord";
            myConnection.Open();
            try
            {
                MySqlCommand command = new MySqlCommand(sql, myConnection);
                command.Parameters.AddWithValue("@keyWord", keyWord);

                MySqlDataReader reader = command.ExecuteReader();

                while (reader.Read())
                {
                    //每行只读取第一列，实际的SQL语句中只有一个字段。
                    string label = reader.GetString(0);

                    //这里的label是显示，value将是放在控制内的值。
                    ASBMenuItem asbMenuItem = new ASBMenuItem();
                    asbMenuItem.Label = label;
                    asbMenuItem.Value = label;

                    menuItem.Add(asbMenuItem);
                }
                reader.Close();
            }
            finally
            {
                // Closing the connection also closes a reader left open by a failure.
                myConnection.Close();
            }

            // When no rows match, the list is empty rather than null.
            return menuItem;
        }
    }
}

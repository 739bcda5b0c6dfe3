namespace Fenlenix
{
    public partial class profile
    {
        protected System.Web.UI.ScriptManager ScriptManager1;
        protected System.Web.UI.HtmlControls.HtmlImage img_titleleft;
        protected System.Web.UI.WebControls.Label lblTitle;
        protected System.Web.UI.HtmlControls.HtmlImage img_titleright;
        protected System.Web.UI.WebControls.Label lblUserId;
        protected System.Web.UI.WebControls.Label txtuserId;
        protected System.Web.UI.WebControls.Label lblUsername;
        protected System.Web.UI.WebControls.TextBox txtusername;
        protected System.Web.UI.WebControls.RequiredFieldValidator reqFieldUser;
        protected System.Web.UI.WebControls.Label lblName;
        protected System.Web.UI.WebControls.TextBox txtname;
        protected System.Web.UI.WebControls.RequiredFieldValidator reqFieldName;
        protected System.Web.UI.WebControls.Label lbladdress;
        protected System.Web.UI.WebControls.TextBox txtaddress;
        protected System.Web.UI.WebControls.RequiredFieldValidator reqFieldAddress;
        protected System.Web.UI.WebControls.Label lblphoneno;
        protected System.Web.UI.WebControls.TextBox txtphone;
        protected System.Web.UI.WebControls.RequiredFieldValidator reqFieldPhone;
        protected System.Web.UI.WebControls.Label lblemail;
        protected System.Web.UI.WebControls.TextBox txtemail;
        protected System.Web.UI.WebControls.RequiredFieldValidator reqFieldEmail;
        protected System.Web.UI.WebControls.RegularExpressionValidator validEmail;
        protected System.Web.UI.WebControls.Button btnSubmit;
        protected MessageBox.msgBox msgBox1;
    }
}

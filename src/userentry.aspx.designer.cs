namespace Fenlenix
{
    public partial class userentry
    {
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.WebControls.HyperLink hylAdmin;
        protected global::System.Web.UI.HtmlControls.HtmlImage img_step1;
        protected global::System.Web.UI.WebControls.HyperLink hylCreateAcc;
        protected global::System.Web.UI.HtmlControls.HtmlImage img_step2;
        protected global::System.Web.UI.WebControls.Label lblUserName;
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::System.Web.UI.WebControls.TextBox txtUserName;
        protected global::System.Web.UI.WebControls.Label lblFullName;
        protected global::System.Web.UI.WebControls.TextBox txtFullName;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator reqUserName;
        protected global::System.Web.UI.WebControls.Label lblEmail;
        protected global::System.Web.UI.WebControls.TextBox txtEmail;
        protected global::System.Web.UI.WebControls.Label lblPhoneNo;
        protected global::System.Web.UI.WebControls.TextBox txtPhoneNo;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator reqEmail;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator validEmail;
        protected global::System.Web.UI.WebControls.Label lblPassword;
        protected global::System.Web.UI.WebControls.TextBox txtPass;
        protected global::System.Web.UI.WebControls.Label lblConfirmPass;
        protected global::System.Web.UI.WebControls.TextBox txtConfirmPass;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator reqPass;
        protected global::System.Web.UI.WebControls.CompareValidator compareValid;
        protected global::System.Web.UI.WebControls.Label lblAddress;
        protected global::System.Web.UI.WebControls.TextBox txtAddress;
        protected global::System.Web.UI.WebControls.Label lblRemark;
        protected global::System.Web.UI.WebControls.TextBox txtRemark;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator reqAddress;
        protected global::System.Web.UI.WebControls.Label lblMember;
        protected global::System.Web.UI.UpdatePanel UpdatePanel4;
        protected global::System.Web.UI.WebControls.DropDownList cboMember;
        protected global::System.Web.UI.WebControls.Label lblModules;
        protected global::System.Web.UI.UpdatePanel UpdatePanel3;
        protected global::System.Web.UI.WebControls.GridView GridView1;
        protected global::System.Web.UI.WebControls.Button CreateAccount;
        protected global::System.Web.UI.WebControls.HyperLink hylAddNew;
        protected global::MessageBox.msgBox msgBox1;
    }
}

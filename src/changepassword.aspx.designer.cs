namespace Fenlenix
{
    public partial class changepassword
    {
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.HtmlControls.HtmlImage img_titleleft;
        protected global::System.Web.UI.WebControls.Label lblTitle;
        protected global::System.Web.UI.HtmlControls.HtmlImage img_titleright;
        protected global::System.Web.UI.WebControls.Label lblOldPass;
        protected global::System.Web.UI.WebControls.TextBox userPassword;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator reqOldPass;
        protected global::System.Web.UI.WebControls.Label lblNewPass;
        protected global::System.Web.UI.WebControls.TextBox NewPassword;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator reqNewPass;
        protected global::System.Web.UI.WebControls.Label lblConfirm;
        protected global::System.Web.UI.WebControls.TextBox ConfirmPassword;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator reqConfirmPass;
        protected global::System.Web.UI.WebControls.Label lblRequiredField;
        protected global::System.Web.UI.WebControls.Button cmdChange;
        protected global::MessageBox.msgBox msgBox1;
    }
}

namespace Fenlenix
{
    public partial class uploaduser
    {
        protected global::System.Web.UI.ScriptManager ScriptManager1;

        protected global::System.Web.UI.WebControls.HyperLink hylEMP;

        protected global::System.Web.UI.HtmlControls.HtmlImage img_step1;

        protected global::System.Web.UI.WebControls.HyperLink hylUploadUser;

        protected global::System.Web.UI.HtmlControls.HtmlImage img_step2;

        protected global::System.Web.UI.WebControls.Label lblSerial;

        protected global::System.Web.UI.UpdatePanel UpdatePanel2;

        protected global::System.Web.UI.WebControls.DropDownList cboSerial;

        protected global::System.Web.UI.WebControls.Label lblUserId;

        protected global::System.Web.UI.WebControls.TextBox txtUserId;

        protected global::System.Web.UI.WebControls.Label lblName;

        protected global::System.Web.UI.WebControls.TextBox txtName;

        protected global::System.Web.UI.WebControls.Label lblCardNo;

        protected global::System.Web.UI.WebControls.TextBox txtCardNo;

        protected global::System.Web.UI.WebControls.Label lblPrivilege;

        protected global::System.Web.UI.UpdatePanel UpdatePanel1;

        protected global::System.Web.UI.WebControls.DropDownList cboPrivilege;

        protected global::System.Web.UI.WebControls.Label lblPassword;

        protected global::System.Web.UI.WebControls.TextBox txtPassword;

        protected global::System.Web.UI.WebControls.Label lblUserGroup;

        protected global::System.Web.UI.WebControls.TextBox txtUserGroup;

        protected global::System.Web.UI.WebControls.Label lblRequiredField;

        protected global::System.Web.UI.WebControls.Button cmdUpload;

        protected global::System.Web.UI.WebControls.HyperLink hylAddNew;

        protected global::MessageBox.msgBox msgBox1;
    }
}

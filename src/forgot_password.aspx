<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="forgot_password.aspx.cs" Inherits="Fenlenix.forgotpassword" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <cc1:msgBox ID="msgBox1" runat="server" />
    <div class="login">
        <h2>Forgot Password</h2>
        <p>Enter your user name and the e-mail address of your account; a new password is sent to it.</p>
        <table>
            <tr><td><asp:Label ID="lblUserName" runat="server" Text="User Name" /></td><td><asp:TextBox ID="userName" runat="server" /></td></tr>
            <tr><td><asp:Label ID="lblEmail" runat="server" Text="E-mail" /></td><td><asp:TextBox ID="userEmail" runat="server" /></td></tr>
            <tr><td></td><td>
                <asp:Button ID="Button1" runat="server" Text="Send New Password" OnClick="Request_Click" />
                <asp:Button ID="cmdBack" runat="server" Text="Back" OnClick="cmdBack_Click" CausesValidation="false" />
            </td></tr>
        </table>
        <p>&copy; <%= ViewState["CopyRightYr"] %></p>
    </div>
    </form>
</body>
</html>

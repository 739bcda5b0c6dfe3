<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="login.aspx.cs" Inherits="Fenlenix.login" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title></title>
    <script type="text/javascript">
        function Logout_status(status) {
            if (status == 'Successfully') alert('You have signed out successfully.');
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <cc1:msgBox ID="msgBox1" runat="server" />
    <div class="login">
        <h2>Fingerprint Time Attendance</h2>
        <table>
            <tr><td>User Name</td><td><asp:TextBox ID="userName" runat="server" /></td></tr>
            <tr><td>Password</td><td><asp:TextBox ID="userPassword" runat="server" TextMode="Password" /></td></tr>
            <tr><td></td><td>
                <asp:Button ID="cmdlogin" runat="server" Text="Sign In" OnClick="Login_Click" />
                <asp:Button ID="cmdForgotPassword" runat="server" Text="Forgot Password" OnClick="cmdForgotPassword_Click" CausesValidation="false" />
            </td></tr>
        </table>
        <p>&copy; <%= ViewState["Year"] %></p>
    </div>
    </form>
</body>
</html>

<%@ Page Language="C#" MasterPageFile="~/User2.Master" AutoEventWireup="true" CodeBehind="profile.aspx.cs" Inherits="Fenlenix.profile" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <cc1:msgBox ID="msgBox1" runat="server" />
    <table width="100%" dir="<%= ViewState["ControlDIR"] %>">
        <tr>
            <td><img id="img_titleleft" runat="server" alt="" /></td>
            <td width="100%"><asp:Label ID="lblTitle" runat="server" Font-Bold="true" /></td>
            <td><img id="img_titleright" runat="server" alt="" /></td>
        </tr>
    </table>
    <table dir="<%= ViewState["ControlDIR"] %>">
        <tr>
            <td align="<%= ViewState["ControlAlign_Left"] %>"><asp:Label ID="lblUserId" runat="server" /></td>
            <td><asp:Label ID="txtuserId" runat="server" /></td>
        </tr>
        <tr>
            <td align="<%= ViewState["ControlAlign_Left"] %>"><asp:Label ID="lblUsername" runat="server" /></td>
            <td><asp:TextBox ID="txtusername" runat="server" />
                <asp:RequiredFieldValidator ID="reqFieldUser" runat="server" ControlToValidate="txtusername" Display="Dynamic" /></td>
        </tr>
        <tr>
            <td align="<%= ViewState["ControlAlign_Left"] %>"><asp:Label ID="lblName" runat="server" /></td>
            <td><asp:TextBox ID="txtname" runat="server" />
                <asp:RequiredFieldValidator ID="reqFieldName" runat="server" ControlToValidate="txtname" Display="Dynamic" /></td>
        </tr>
        <tr>
            <td align="<%= ViewState["ControlAlign_Left"] %>"><asp:Label ID="lbladdress" runat="server" /></td>
            <td><asp:TextBox ID="txtaddress" runat="server" />
                <asp:RequiredFieldValidator ID="reqFieldAddress" runat="server" ControlToValidate="txtaddress" Display="Dynamic" /></td>
        </tr>
        <tr>
            <td align="<%= ViewState["ControlAlign_Left"] %>"><asp:Label ID="lblphoneno" runat="server" /></td>
            <td><asp:TextBox ID="txtphone" runat="server" />
                <asp:RequiredFieldValidator ID="reqFieldPhone" runat="server" ControlToValidate="txtphone" Display="Dynamic" /></td>
        </tr>
        <tr>
            <td align="<%= ViewState["ControlAlign_Left"] %>"><asp:Label ID="lblemail" runat="server" /></td>
            <td><asp:TextBox ID="txtemail" runat="server" />
                <asp:RequiredFieldValidator ID="reqFieldEmail" runat="server" ControlToValidate="txtemail" Display="Dynamic" />
                <asp:RegularExpressionValidator ID="validEmail" runat="server" ControlToValidate="txtemail" Display="Dynamic"
                    ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" /></td>
        </tr>
        <tr>
            <td></td>
            <td align="<%= ViewState["ControlAlign_Right"] %>"><asp:Button ID="btnSubmit" runat="server" OnClick="btnSubmit_Click" /></td>
        </tr>
    </table>
</asp:Content>

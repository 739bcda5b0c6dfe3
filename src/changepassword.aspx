<%@ Page Language="C#" MasterPageFile="~/User2.Master" AutoEventWireup="true" CodeBehind="changepassword.aspx.cs" Inherits="Fenlenix.changepassword" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <cc1:msgBox ID="msgBox1" runat="server" />
    <table width="100%" dir="<%= ViewState["ctrlDIR"] %>">
        <tr>
            <td><img id="img_titleleft" runat="server" alt="" /></td>
            <td width="100%"><asp:Label ID="lblTitle" runat="server" Font-Bold="true" /></td>
            <td><img id="img_titleright" runat="server" alt="" /></td>
        </tr>
    </table>
    <table dir="<%= ViewState["ctrlDIR"] %>">
        <tr>
            <td align="<%= ViewState["ctrlAlign1"] %>"><asp:Label ID="lblOldPass" runat="server" /></td>
            <td><asp:TextBox ID="userPassword" runat="server" TextMode="Password" />
                <asp:RequiredFieldValidator ID="reqOldPass" runat="server" ControlToValidate="userPassword" Display="Dynamic" /></td>
        </tr>
        <tr>
            <td align="<%= ViewState["ctrlAlign1"] %>"><asp:Label ID="lblNewPass" runat="server" /></td>
            <td><asp:TextBox ID="NewPassword" runat="server" TextMode="Password" />
                <asp:RequiredFieldValidator ID="reqNewPass" runat="server" ControlToValidate="NewPassword" Display="Dynamic" /></td>
        </tr>
        <tr>
            <td align="<%= ViewState["ctrlAlign1"] %>"><asp:Label ID="lblConfirm" runat="server" /></td>
            <td><asp:TextBox ID="ConfirmPassword" runat="server" TextMode="Password" />
                <asp:RequiredFieldValidator ID="reqConfirmPass" runat="server" ControlToValidate="ConfirmPassword" Display="Dynamic" /></td>
        </tr>
        <tr>
            <td></td>
            <td align="<%= ViewState["ctrlAlign2"] %>"><asp:Button ID="cmdChange" runat="server" OnClick="cmdChange_Click" /></td>
        </tr>
    </table>
    <asp:Label ID="lblRequiredField" runat="server" />
</asp:Content>

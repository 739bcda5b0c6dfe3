<%@ Page Language="C#" MasterPageFile="~/User2.Master" AutoEventWireup="true" CodeBehind="uploaduser.aspx.cs" Inherits="Fenlenix.uploaduser" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="false" />
    <cc1:msgBox ID="msgBox1" runat="server" />
    <p dir="<%= ViewState["DIR"] %>">
        <asp:HyperLink ID="hylEMP" runat="server" NavigateUrl="~/employee.aspx" />
        <img id="img_step1" runat="server" alt="" />
        <asp:HyperLink ID="hylUploadUser" runat="server" NavigateUrl="~/uploaduser.aspx" />
        <img id="img_step2" runat="server" alt="" />
    </p>
    <table dir="<%= ViewState["DIR"] %>">
        <tr>
            <td><asp:Label ID="lblSerial" runat="server" /></td>
            <td><asp:UpdatePanel ID="UpdatePanel2" runat="server"><ContentTemplate>
                <asp:DropDownList ID="cboSerial" runat="server" /> *
            </ContentTemplate></asp:UpdatePanel></td>
        </tr>
        <tr><td><asp:Label ID="lblUserId" runat="server" /></td><td><asp:TextBox ID="txtUserId" runat="server" /> *</td></tr>
        <tr><td><asp:Label ID="lblName" runat="server" /></td><td><asp:TextBox ID="txtName" runat="server" /></td></tr>
        <tr><td><asp:Label ID="lblCardNo" runat="server" /></td><td><asp:TextBox ID="txtCardNo" runat="server" /></td></tr>
        <tr>
            <td><asp:Label ID="lblPrivilege" runat="server" /></td>
            <td><asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
                <asp:DropDownList ID="cboPrivilege" runat="server" />
            </ContentTemplate></asp:UpdatePanel></td>
        </tr>
        <tr><td><asp:Label ID="lblPassword" runat="server" /></td><td><asp:TextBox ID="txtPassword" runat="server" TextMode="Password" /></td></tr>
        <tr><td><asp:Label ID="lblUserGroup" runat="server" /></td><td><asp:TextBox ID="txtUserGroup" runat="server" /></td></tr>
        <tr><td colspan="2"><asp:Label ID="lblRequiredField" runat="server" /></td></tr>
        <tr>
            <td><asp:HyperLink ID="hylAddNew" runat="server" NavigateUrl="~/uploaduser.aspx" /></td>
            <td><asp:Button ID="cmdUpload" runat="server" OnClick="Upload_Click" /></td>
        </tr>
    </table>
</asp:Content>

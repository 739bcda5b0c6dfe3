<%@ Page Language="C#" MasterPageFile="~/User2.Master" AutoEventWireup="true" CodeBehind="systemsetting.aspx.cs" Inherits="Fenlenix.systemsetting" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <cc1:msgBox ID="msgBox1" runat="server" />
    <table width="100%" dir="<%= ViewState["Ctrl_PIC_DIR"] %>">
        <tr>
            <td><img id="img_titleleft" runat="server" alt="" /></td>
            <td width="100%"><asp:Label ID="lblTitle" runat="server" Font-Bold="true" /></td>
            <td><img id="img_titleright" runat="server" alt="" /></td>
        </tr>
    </table>
    <table dir="<%= ViewState["Ctrl_PIC_DIR"] %>">
        <tr>
            <td><asp:Label ID="lblDateFormat" runat="server" /></td>
            <td><asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
                <asp:DropDownList ID="cboDateFormat" runat="server" OnSelectedIndexChanged="cboDateFormat_SelectedIndexChanged" />
            </ContentTemplate></asp:UpdatePanel></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblTimeFormat" runat="server" /></td>
            <td><asp:UpdatePanel ID="UpdatePanel3" runat="server"><ContentTemplate>
                <asp:DropDownList ID="cboTimeFormat" runat="server" />
            </ContentTemplate></asp:UpdatePanel></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblNumOfRow" runat="server" /></td>
            <td><asp:TextBox ID="txtNumOfRow" runat="server" />
                <asp:RequiredFieldValidator ID="reqNoRow" runat="server" ControlToValidate="txtNumOfRow" Display="Dynamic" />
                <asp:RegularExpressionValidator ID="validNoRow" runat="server" ControlToValidate="txtNumOfRow" Display="Dynamic" ValidationExpression="\d+" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblRealTimeRow" runat="server" /></td>
            <td><asp:TextBox ID="txtRealTimeRow" runat="server" />
                <asp:RequiredFieldValidator ID="reqRealNoRow" runat="server" ControlToValidate="txtRealTimeRow" Display="Dynamic" />
                <asp:RegularExpressionValidator ID="validRealNoRow" runat="server" ControlToValidate="txtRealTimeRow" Display="Dynamic" ValidationExpression="\d+" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblAutoRefresh" runat="server" /></td>
            <td><asp:TextBox ID="txtAutoRefresh" runat="server" />
                <asp:RequiredFieldValidator ID="reqAutoRefresh" runat="server" ControlToValidate="txtAutoRefresh" Display="Dynamic" />
                <asp:RegularExpressionValidator ID="validAutoRefresh" runat="server" ControlToValidate="txtAutoRefresh" Display="Dynamic" ValidationExpression="\d+" /></td>
        </tr>
        <tr><td colspan="2"><asp:Label ID="lblEmailSettings" runat="server" Font-Bold="true" /></td></tr>
        <tr>
            <td><asp:Label ID="lblsmtp" runat="server" /></td>
            <td><asp:TextBox ID="txtsmtp" runat="server" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblPort" runat="server" /></td>
            <td><asp:TextBox ID="txtPort" runat="server" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblEmailAddress" runat="server" /></td>
            <td><asp:TextBox ID="txtEmail" runat="server" />
                <asp:RegularExpressionValidator ID="validEmail" runat="server" ControlToValidate="txtEmail" Display="Dynamic" ValidationExpression="[^@\s]+@[^@\s]+" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblEmailPassword" runat="server" /></td>
            <td><asp:TextBox ID="txtEmailPassword" runat="server" TextMode="Password" />
                <asp:CompareValidator ID="compareValid" runat="server" ControlToValidate="txtEmailPassword" ControlToCompare="txtConfirmPassword" Display="Dynamic" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblConfirmPassword" runat="server" /></td>
            <td><asp:TextBox ID="txtConfirmPassword" runat="server" TextMode="Password" /></td>
        </tr>
        <tr>
            <td></td>
            <td><asp:Button ID="cmdSubmit" runat="server" OnClick="cmdSubmit_Click" /></td>
        </tr>
    </table>
</asp:Content>

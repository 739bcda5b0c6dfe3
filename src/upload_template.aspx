<%@ Page Language="C#" MasterPageFile="~/User2.Master" AutoEventWireup="true" CodeBehind="upload_template.aspx.cs" Inherits="Fenlenix.uploadtemplate" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="false" />
    <cc1:msgBox ID="msgBox1" runat="server" />
    <p dir="<%= ViewState["CheckDir"] %>">
        <asp:HyperLink ID="hylEMP" runat="server" NavigateUrl="~/employee.aspx" />
        <img id="img_step1" runat="server" alt="" />
        <asp:HyperLink ID="hylUploadTemplate" runat="server" NavigateUrl="~/upload_template.aspx" />
        <img id="img_step2" runat="server" alt="" />
    </p>
    <table dir="<%= ViewState["CheckDir"] %>">
        <tr>
            <td><asp:Label ID="lblSerial" runat="server" /></td>
            <td><asp:DropDownList ID="cboSerial" runat="server" AutoPostBack="true" OnSelectedIndexChanged="cboSerial_SelectedIndexChanged" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblUserId" runat="server" /></td>
            <td><asp:UpdatePanel ID="UpdatePanel4" runat="server"><ContentTemplate>
                <asp:DropDownList ID="cboUser" runat="server" Enabled="false" AutoPostBack="true" OnSelectedIndexChanged="cboUser_SelectedIndexChanged" />
            </ContentTemplate></asp:UpdatePanel></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblFingerID" runat="server" /></td>
            <td><asp:UpdatePanel ID="UpdatePanel2" runat="server"><ContentTemplate>
                <asp:DropDownList ID="cboFingerID" runat="server" Enabled="false" AutoPostBack="true" OnSelectedIndexChanged="cboFingerID_SelectedIndexChanged" />
            </ContentTemplate></asp:UpdatePanel></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblValid" runat="server" /></td>
            <td><asp:UpdatePanel ID="UpdatePanel3" runat="server"><ContentTemplate>
                <asp:DropDownList ID="cboValid" runat="server" Enabled="false">
                    <asp:ListItem Value="1">Valid</asp:ListItem>
                    <asp:ListItem Value="0">Invalid</asp:ListItem>
                </asp:DropDownList>
            </ContentTemplate></asp:UpdatePanel></td>
        </tr>
        <tr>
            <td valign="top"><asp:Label ID="lblTemplate" runat="server" /></td>
            <td><asp:UpdatePanel ID="UpdatePanel1" runat="server" /><asp:TextBox ID="txtTemplate" runat="server" TextMode="MultiLine" Rows="6" Columns="60" /></td>
        </tr>
        <tr>
            <td><asp:HyperLink ID="hylAddNew" runat="server" NavigateUrl="~/upload_template.aspx" /></td>
            <td><asp:Button ID="cmdUpload" runat="server" OnClick="Upload_Click" /></td>
        </tr>
    </table>
</asp:Content>

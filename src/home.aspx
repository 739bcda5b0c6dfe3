<%@ Page Language="C#" MasterPageFile="~/User2.Master" AutoEventWireup="true" CodeBehind="home.aspx.cs" Inherits="Fenlenix.home" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <cc1:msgBox ID="msgBox1" runat="server" />
    <table width="100%" dir="<%= ViewState["ControlDIR"] %>">
        <tr>
            <td><img id="img_titleleft" runat="server" alt="" /></td>
            <td width="100%"><asp:Label ID="lblTitle" runat="server" Font-Bold="true" /></td>
            <td><img id="img_titleright" runat="server" alt="" /></td>
            <td><asp:Button ID="cmdUpdateNews" runat="server" OnClick="cmdUpdateNews_Click" /></td>
        </tr>
    </table>
    <asp:Panel ID="rssPanel" runat="server" />
    <div style="display:none"><asp:GridView ID="grdView" runat="server" /></div>
</asp:Content>

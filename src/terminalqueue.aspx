<%@ Page Language="C#" MasterPageFile="~/User2.Master" AutoEventWireup="true" CodeBehind="terminalqueue.aspx.cs" Inherits="Fenlenix.terminalqueue" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="false" />
    <table width="100%" dir="<%= ViewState["ControlDIR"] %>">
        <tr>
            <td><img id="img_titleleft" runat="server" alt="" /></td>
            <td width="100%"><asp:Label ID="lblTitle" runat="server" Font-Bold="true" /></td>
            <td><img id="img_titleright" runat="server" alt="" /></td>
        </tr>
    </table>
    <table dir="<%= ViewState["ControlDIR"] %>">
        <tr>
            <td><asp:Label ID="lblSerialNo" runat="server" /></td>
            <td><asb:AutoSuggestBox ID="txtSerialNo" runat="server" /></td>
            <td><asp:Label ID="lblStatus" runat="server" /></td>
            <td>
                <asp:UpdatePanel ID="UpdatePanel2" runat="server">
                    <ContentTemplate><asp:DropDownList ID="cboStatus" runat="server" /></ContentTemplate>
                </asp:UpdatePanel>
            </td>
            <td><asp:Button ID="BtnSearch" runat="server" OnClick="Search_Click" /></td>
        </tr>
    </table>
    <asp:Label ID="Label6" runat="server" Visible="false" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="False" AllowSorting="True" CellPadding="3" OnSorting="GridView1_Sorting" />
        </ContentTemplate>
    </asp:UpdatePanel>
    <asp:Panel ID="pnlPagerSetting" runat="server">
        <asp:UpdatePanel ID="UpdatePanel4" runat="server">
            <ContentTemplate>
                (<asp:Label ID="lblCurrentShowing" runat="server" />
                <asp:Label ID="lblTotalPage" runat="server" />
                <asp:Label ID="lblCurrentPage" runat="server" />
                <asp:DropDownList ID="cboPageCount" runat="server" AutoPostBack="true" OnSelectedIndexChanged="cboPageCount_SelectedIndexChanged" />
                <asp:Button ID="cmdFirst" runat="server" Text="First" OnClick="cmdFirst_Click" />
                <asp:Button ID="cmdPrevious" runat="server" Text="Previous" OnClick="cmdPrevious_Click" />
                <asp:Button ID="cmdNext" runat="server" Text="Next" OnClick="cmdNext_Click" />
                <asp:Button ID="cmdLast" runat="server" Text="Last" OnClick="cmdLast_Click" />
            </ContentTemplate>
        </asp:UpdatePanel>
    </asp:Panel>
</asp:Content>

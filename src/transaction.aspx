<%@ Page Language="C#" MasterPageFile="~/User2.Master" AutoEventWireup="true" CodeBehind="transaction.aspx.cs" Inherits="Fenlenix.transaction" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <input type="hidden" id="pagerowcount" value="0" />
    <table width="100%" dir="<%= ViewState["FIELDION"] %>">
        <tr>
            <td><img id="img_titleleft" runat="server" alt="" /></td>
            <td width="100%"><asp:Label ID="lblTitle" runat="server" Font-Bold="true" /></td>
            <td><img id="img_titleright" runat="server" alt="" /></td>
        </tr>
    </table>
    <table dir="<%= ViewState["FIELDION"] %>">
        <tr>
            <td><asp:Label ID="TRANS_SerialNo" runat="server" /></td>
            <td><asb:AutoSuggestBox ID="TextBox1" runat="server" /></td>
            <td><asp:Label ID="TRANS_DateFrom" runat="server" /></td>
            <td><asp:TextBox ID="TextBox3" runat="server" />
                <ajaxToolkit:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="TextBox3" Format="yyyy-MM-dd" /></td>
            <td><asp:Label ID="TRANS_DateTo" runat="server" /></td>
            <td><asp:TextBox ID="TextBox4" runat="server" />
                <ajaxToolkit:CalendarExtender ID="CalendarExtender2" runat="server" TargetControlID="TextBox4" Format="yyyy-MM-dd" /></td>
            <td><asp:Button ID="TRANS_BtnSearch" runat="server" OnClick="Search_Click" /></td>
        </tr>
    </table>
    <asp:UpdatePanel ID="UpdatePanel2" runat="server">
        <ContentTemplate>
            <asp:Button ID="Export" runat="server" OnClick="Export_Click" />
            <asp:Label ID="File" runat="server" Visible="false" />
            <asp:DropDownList ID="DropDownList1" runat="server" Visible="false">
                <asp:ListItem Value="S">Excel (.xls)</asp:ListItem>
                <asp:ListItem Value="H">HTML (.html)</asp:ListItem>
                <asp:ListItem Value="T">Text (.txt)</asp:ListItem>
            </asp:DropDownList>
            <asp:Button ID="cmdConfirmExport" runat="server" Visible="false" OnClick="cmdConfirmExport_Click" />
            <asp:Button ID="cmdConfirmCancel" runat="server" Visible="false" OnClick="cmdConfirmCancel_Click" />
            <asp:Label ID="Label6" runat="server" Visible="false" />
        </ContentTemplate>
        <Triggers><asp:PostBackTrigger ControlID="cmdConfirmExport" /></Triggers>
    </asp:UpdatePanel>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" AllowSorting="true" OnSorting="GridView1_Sorting" />
        </ContentTemplate>
    </asp:UpdatePanel>
    <asp:Panel ID="pnlPagerSetting" runat="server">
        <asp:UpdatePanel ID="UpdatePanel4" runat="server">
            <ContentTemplate>
                <asp:Label ID="lblCurrentShowing" runat="server" />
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

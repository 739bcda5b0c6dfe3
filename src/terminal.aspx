<%@ Page Language="C#" MasterPageFile="~/User2.Master" AutoEventWireup="true" CodeBehind="terminal.aspx.cs" Inherits="Fenlenix.terminal" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="false" />
    <cc1:msgBox ID="msgBox1" runat="server" />
    <script type="text/javascript">
        function ShowDivPageSetting() { document.getElementById('<%= pnlPagerSetting.ClientID %>').style.display = ''; }
        function HideDivPageSetting() { document.getElementById('<%= pnlPagerSetting.ClientID %>').style.display = 'none'; }
    </script>
    <table width="100%" dir="<%= ViewState["DIR"] %>">
        <tr>
            <td><img id="img_titleleft" runat="server" alt="" /></td>
            <td width="100%"><asp:Label ID="lblTitle" runat="server" Font-Bold="true" /></td>
            <td><img id="img_titleright" runat="server" alt="" /></td>
        </tr>
    </table>
    <table dir="<%= ViewState["DIR"] %>">
        <tr>
            <td><asp:Label ID="TER_SerialNo" runat="server" /></td>
            <td><asb:AutoSuggestBox ID="TextBox1" runat="server" /></td>
            <td><asp:Label ID="TER_DeviceName" runat="server" /></td>
            <td><asp:TextBox ID="TextBox2" runat="server" /></td>
            <td><asp:Label ID="TER_IPAddress" runat="server" /></td>
            <td><asp:TextBox ID="TextBox3" runat="server" /></td>
            <td><asp:Button ID="TER_BtnSearch" runat="server" OnClick="Search_Click" /></td>
        </tr>
    </table>
    <p align="<%= ViewState["ALIGN_L"] %>">
        <asp:Button ID="cmdCheck" runat="server" OnClick="cmdCheck_Click" />
        <asp:Button ID="cmdReload" runat="server" OnClick="cmdReload_Click" />
        <asp:Button ID="cmdRequest" runat="server" OnClick="cmdRequest_Click" />
        <asp:Button ID="cmdReboot" runat="server" OnClick="Reboot_Click" />
        <asp:Button ID="cmdGetInfo" runat="server" OnClick="cmdGetInfo_Click" />
        <asp:Button ID="cmdClearLog" runat="server" OnClick="cmdClearLog_Click" />
        <asp:Button ID="cmdClearData" runat="server" OnClick="cmdClearData_Click" />
        <asp:Button ID="cmdTransferData" runat="server" OnClick="cmdTransferData_Click" />
    </p>
    <asp:Label ID="Label5" runat="server" Visible="false" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="False" AllowSorting="True" CellPadding="3"
                OnRowDataBound="GridView1_RowDataBound" OnRowCreated="GridView1_RowCreated" OnSorting="GridView1_Sorting">
                <Columns>
                    <asp:TemplateField>
                        <HeaderTemplate>
                            <asp:CheckBox ID="chkSelectAll" runat="server" AutoPostBack="true" OnCheckedChanged="chkSelectAll_CheckedChanged" />
                        </HeaderTemplate>
                        <ItemTemplate>
                            <asp:CheckBox ID="chkCheck" runat="server" AutoPostBack="true" OnCheckedChanged="chkCheck_CheckedChanged" />
                        </ItemTemplate>
                    </asp:TemplateField>
                </Columns>
            </asp:GridView>
            <asp:Image ID="imgDirection" runat="server" AlternateText="" />
            <asp:ImageButton ID="cmdEdit" runat="server" AlternateText="Edit" OnClick="cmdEdit_Click" />
            <asp:ImageButton ID="cmdDelete" runat="server" AlternateText="Delete" OnClick="cmdDelete_Click" />
            <ajaxToolkit:ConfirmButtonExtender ID="cmdDelete_ConfirmButtonExtender" runat="server" TargetControlID="cmdDelete" />
        </ContentTemplate>
    </asp:UpdatePanel>
    <asp:Panel ID="pnlPagerSetting" runat="server">
        <asp:UpdatePanel ID="UpdatePanel3" runat="server">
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
    <asp:HiddenField ID="HiddenField1" runat="server" />
    <ajaxToolkit:ModalPopupExtender ID="cmdTransferData_ModalPopupExtender" runat="server" TargetControlID="HiddenField1" PopupControlID="pnlTransferTerminalData" />
    <asp:Panel ID="pnlTransferTerminalData" runat="server">
        <asp:Label ID="lblSelectDevice" runat="server" /><br />
        <asp:UpdatePanel ID="UpdatePanel2" runat="server">
            <ContentTemplate>
                <asp:ListBox ID="ListBox1" runat="server" SelectionMode="Multiple" Rows="8" /><br />
                <asp:Button ID="cmdOk" runat="server" OnClick="cmdOk_Click" />
                <asp:Button ID="cmdCancel" runat="server" OnClick="cmdCancel_Click" />
            </ContentTemplate>
        </asp:UpdatePanel>
    </asp:Panel>
</asp:Content>

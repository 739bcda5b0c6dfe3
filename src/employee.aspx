<%@ Page Language="C#" MasterPageFile="~/User2.Master" AutoEventWireup="true" CodeBehind="employee.aspx.cs" Inherits="Fenlenix.employee" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="false" />
    <cc1:msgBox ID="msgBox1" runat="server" />
    <style type="text/css">.hideGridColumn { display: none; }</style>
    <script type="text/javascript">
        function DisplayAJAXMessage(msg) { alert(msg.replace(/<br \/>/g, '\n')); }
        function DisplayHidePagerSetting(s) { document.getElementById('<%= pnlPagerSetting.ClientID %>').style.display = s == 'Hide' ? 'none' : ''; }
        function DisplayHideEditDelete(s) { document.getElementById('<%= cmdEdit.ClientID %>').style.display = document.getElementById('<%= cmdDelete.ClientID %>').style.display = s == 'Hide' ? 'none' : ''; }
    </script>
    <table width="100%" dir="<%= ViewState["Direction"] %>">
        <tr>
            <td><img id="img_titleleft" runat="server" alt="" /></td>
            <td width="100%"><asp:Label ID="lblTitle" runat="server" Font-Bold="true" /></td>
            <td><img id="img_titleright" runat="server" alt="" /></td>
        </tr>
    </table>
    <table dir="<%= ViewState["Direction"] %>">
        <tr>
            <td><asp:Label ID="EMP_ID" runat="server" /></td>
            <td><asp:TextBox ID="TextBox1" runat="server" /></td>
            <td><asp:Label ID="EMP_Name" runat="server" /></td>
            <td><asp:TextBox ID="TextBox3" runat="server" /></td>
            <td><asp:Label ID="EMP_SerialNo" runat="server" /></td>
            <td><asb:AutoSuggestBox ID="TextBox2" runat="server" /></td>
            <td><asp:Button ID="EMP_BtnSearch" runat="server" OnClick="Search_Click" /></td>
        </tr>
    </table>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <p align="<%= ViewState["Align_Left"] %>">
                <asp:Button ID="Export" runat="server" OnClick="Export_Click" />
                <asp:Label ID="File" runat="server" Visible="false" />
                <asp:DropDownList ID="DropDownList1" runat="server" Visible="false">
                    <asp:ListItem Value="0">Text</asp:ListItem>
                    <asp:ListItem Value="1">CSV with header</asp:ListItem>
                    <asp:ListItem Value="2">CSV</asp:ListItem>
                </asp:DropDownList>
                <asp:Button ID="cmdConfirmExport" runat="server" Visible="false" OnClick="cmdConfirmExport_Click" />
                <asp:Button ID="cmdConfirmCancel" runat="server" Visible="false" OnClick="cmdConfirmCancel_Click" />
                <asp:Button ID="cmdUploadUser" runat="server" Visible="false" OnClick="cmdUploadUser_Click" />
                <asp:Button ID="cmdUploadTemplate" runat="server" OnClick="cmdUploadTemplate_Click" />
                <asp:Button ID="cmdTransferData" runat="server" OnClick="cmdTransferData_Click" />
            </p>
            <asp:Label ID="Label5" runat="server" Visible="false" />
        </ContentTemplate>
    </asp:UpdatePanel>
    <asp:UpdatePanel ID="UpdatePanel3" runat="server">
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
            <asp:Panel ID="pnlPagerSetting" runat="server">
                <asp:UpdatePanel ID="UpdatePanel4" runat="server">
                    <ContentTemplate>
                        ( <asp:Label ID="lblCurrentShowing" runat="server" />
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
        </ContentTemplate>
    </asp:UpdatePanel>
    <asp:HiddenField ID="HiddenField1" runat="server" />
    <ajaxToolkit:ModalPopupExtender ID="cmdTransferData_ModalPopupExtender" runat="server" TargetControlID="HiddenField1" PopupControlID="pnlTransferEmp" />
    <asp:Panel ID="pnlTransferEmp" runat="server">
        <asp:Label ID="lblSelectDevice" runat="server" /><br />
        <asp:UpdatePanel ID="UpdatePanel2" runat="server">
            <ContentTemplate>
                <asp:ListBox ID="ListBox1" runat="server" SelectionMode="Multiple" Rows="8" /><br />
                <asp:Button ID="cmdOk" runat="server" OnClick="cmdOk_Click" />
                <asp:Button ID="cmdCancel" runat="server" OnClientClick="this.parentNode.parentNode.style.display = 'none'; return false;" />
            </ContentTemplate>
        </asp:UpdatePanel>
    </asp:Panel>
</asp:Content>

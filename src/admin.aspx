<%@ Page Language="C#" MasterPageFile="~/User2.Master" AutoEventWireup="true" CodeBehind="admin.aspx.cs" Inherits="Fenlenix.admin" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <cc1:msgBox ID="msgBox1" runat="server" />
    <script type="text/javascript">
        function HideExport() {
            document.getElementById('<%= pnlPagerSetting.ClientID %>').style.display = 'none';
        }
        function ShowGridPaging() {
            document.getElementById('<%= pnlPagerSetting.ClientID %>').style.display = 'block';
        }
    </script>
    <div dir="<%= ViewState["Align_Dir_Right"] %>">
    <p><img id="img_titleleft" runat="server" alt="" /> <asp:Label ID="lblTitle" runat="server" Font-Bold="true" /> <img id="img_titleright" runat="server" alt="" /></p>
    <table>
        <tr>
            <td><asp:Label ID="ADMIN_UserID" runat="server" /></td>
            <td><asp:TextBox ID="TextBox3" runat="server" /></td>
            <td><asp:Label ID="ADMIN_Name" runat="server" /></td>
            <td><asp:TextBox ID="TextBox1" runat="server" /></td>
            <td><asp:Label ID="ADMIN_Email" runat="server" /></td>
            <td><asp:TextBox ID="TextBox2" runat="server" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblMemberSta" runat="server" /></td>
            <td><asp:UpdatePanel ID="UpdatePanel4" runat="server"><ContentTemplate>
                <asp:DropDownList ID="cboStatus" runat="server" />
            </ContentTemplate></asp:UpdatePanel></td>
            <td colspan="4"><asp:Button ID="ADMIN_BtnSearch" runat="server" OnClick="Search_Click" /></td>
        </tr>
    </table>
    <p>
        <asp:Button ID="cmdAddNewAdmin" runat="server" OnClick="cmdAddNewAdmin_Click" />
        <asp:Button ID="cmdUpdateAdmin" runat="server" OnClick="cmdUpdateAdmin_Click" />
        <asp:HyperLink ID="hylAddNew" runat="server" NavigateUrl="admin_add.aspx" />
    </p>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
        <asp:Label ID="Label6" runat="server" Visible="false" />
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" AllowSorting="true"
            OnSorting="GridView1_Sorting" OnRowDataBound="GridView1_RowDataBound" OnRowCreated="GridView1_RowCreated">
            <Columns>
                <asp:TemplateField>
                    <HeaderTemplate><asp:CheckBox ID="chkSelectAll" runat="server" AutoPostBack="true" OnCheckedChanged="chkSelectAll_CheckedChanged" /></HeaderTemplate>
                    <ItemTemplate><asp:CheckBox ID="chkCheck" runat="server" AutoPostBack="true" OnCheckedChanged="chkCheck_CheckedChanged" /></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <p>
            <asp:Image ID="imgDirection" runat="server" AlternateText="" />
            <asp:ImageButton ID="cmdEdit" runat="server" ImageUrl="~/imgs/button_edit.gif" AlternateText="Edit" OnClick="cmdEdit_Click" />
            <asp:ImageButton ID="cmdDelete" runat="server" ImageUrl="~/imgs/button_delete.gif" AlternateText="Delete" OnClick="cmdDelete_Click" />
            <ajaxToolkit:ConfirmButtonExtender ID="cmdDelete_ConfirmButtonExtender" runat="server" TargetControlID="cmdDelete" />
        </p>
    </ContentTemplate></asp:UpdatePanel>
    <asp:Panel ID="pnlPagerSetting" runat="server">
        <asp:UpdatePanel ID="UpdatePanel5" runat="server"><ContentTemplate>
            <asp:Label ID="lblCurrentShowing" runat="server" /> <asp:Label ID="lblTotalPage" runat="server" />
            <asp:Label ID="lblCurrentPage" runat="server" />
            <asp:DropDownList ID="cboPageCount" runat="server" AutoPostBack="true" OnSelectedIndexChanged="cboPageCount_SelectedIndexChanged" />
            <asp:Button ID="cmdFirst" runat="server" Text="First" OnClick="cmdFirst_Click" />
            <asp:Button ID="cmdPrevious" runat="server" Text="Previous" OnClick="cmdPrevious_Click" />
            <asp:Button ID="cmdNext" runat="server" Text="Next" OnClick="cmdNext_Click" />
            <asp:Button ID="cmdLast" runat="server" Text="Last" OnClick="cmdLast_Click" />
        </ContentTemplate></asp:UpdatePanel>
    </asp:Panel>
    <asp:Button ID="cmdTriggerCFromJS" runat="server" style="display:none" OnClick="cmdTriggerCFromJS_Click" />
    <asp:HiddenField ID="hideUserID" runat="server" />
    <asp:HiddenField ID="HiddenField1" runat="server" />
    <ajaxToolkit:ModalPopupExtender ID="cmdUpdateAdmin_ModalPopupExtender" runat="server" TargetControlID="HiddenField1" PopupControlID="Panel1" />
    <asp:Panel ID="Panel1" runat="server">
        <p><asp:Label ID="lblUpdateAdmin" runat="server" Font-Bold="true" /></p>
        <asp:UpdatePanel ID="UpdatePanel3" runat="server"><ContentTemplate>
            <asp:Label ID="lblUserID" runat="server" />
            <asp:DropDownList ID="cboUserID" runat="server" AutoPostBack="true" OnSelectedIndexChanged="cboUserID_SelectedIndexChanged" />
            <asp:Label ID="lblName" runat="server" Visible="false" /> <asp:Label ID="txtname" runat="server" Visible="false" />
        </ContentTemplate></asp:UpdatePanel>
        <asp:UpdatePanel ID="UpdatePanel2" runat="server"><ContentTemplate>
            <asp:GridView ID="GridView3" runat="server" AutoGenerateColumns="false">
                <Columns>
                    <asp:BoundField DataField="field_id" />
                    <asp:BoundField DataField="page_title" />
                    <asp:TemplateField>
                        <HeaderTemplate><asp:Label ID="lblCheckView" runat="server" />
                            <asp:CheckBox ID="chkCheckV" runat="server" AutoPostBack="true" OnCheckedChanged="chkSelectAllV_CheckedChanged" /></HeaderTemplate>
                        <ItemTemplate><asp:CheckBox ID="chkCheckV" runat="server" AutoPostBack="true" OnCheckedChanged="chkCheckV_CheckedChanged" /></ItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField>
                        <HeaderTemplate><asp:Label ID="lblCheckEdit" runat="server" />
                            <asp:CheckBox ID="chkCheckE" runat="server" AutoPostBack="true" OnCheckedChanged="chkSelectAllE_CheckedChanged" /></HeaderTemplate>
                        <ItemTemplate><asp:CheckBox ID="chkCheckE" runat="server" AutoPostBack="true" OnCheckedChanged="chkCheckE_CheckedChanged" /></ItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField>
                        <HeaderTemplate><asp:Label ID="lblCheckDelete" runat="server" />
                            <asp:CheckBox ID="chkCheckD" runat="server" AutoPostBack="true" OnCheckedChanged="chkSelectAllD_CheckedChanged" /></HeaderTemplate>
                        <ItemTemplate><asp:CheckBox ID="chkCheckD" runat="server" AutoPostBack="true" OnCheckedChanged="chkCheckD_CheckedChanged" /></ItemTemplate>
                    </asp:TemplateField>
                </Columns>
            </asp:GridView>
        </ContentTemplate></asp:UpdatePanel>
        <p><asp:Button ID="cmdOK" runat="server" OnClick="cmdOK_Click" /> <asp:Button ID="cmdCancel" runat="server" OnClick="cmdCancel_Click" /></p>
    </asp:Panel>
    </div>
</asp:Content>

<%@ Page Language="C#" MasterPageFile="~/User2.Master" AutoEventWireup="true" CodeBehind="restore.aspx.cs" Inherits="Fenlenix.restore" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <cc1:msgBox ID="msgBox1" runat="server" />
    <table width="100%">
        <tr>
            <td><img id="img_titleleft" runat="server" alt="" /></td>
            <td width="100%"><asp:Label ID="lblTitle" runat="server" Font-Bold="true" /></td>
            <td><img id="img_titleright" runat="server" alt="" /></td>
        </tr>
    </table>
    <p><asp:Label ID="lblHeader" runat="server" /></p>
    <asp:UpdatePanel ID="UpdatePanel3" runat="server"><ContentTemplate>
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false">
            <Columns>
                <asp:TemplateField>
                    <HeaderTemplate><asp:CheckBox ID="chkSelectAll" runat="server" AutoPostBack="true" OnCheckedChanged="chkSelectAll_CheckedChanged" /></HeaderTemplate>
                    <ItemTemplate><asp:CheckBox ID="CheckBox2" runat="server" AutoPostBack="true" OnCheckedChanged="chkCheck_CheckedChanged" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="TABLE_NAME" />
            </Columns>
        </asp:GridView>
    </ContentTemplate></asp:UpdatePanel>
    <p>
        <asp:Button ID="cmdBackup" runat="server" Text="Backup" OnClick="Backup_Click" />
        <asp:Button ID="cmdOptimized" runat="server" OnClick="cmdOptimized_Click" />
        <ajaxToolkit:ConfirmButtonExtender ID="cmdOptimized_ConfirmButtonExtender" runat="server" TargetControlID="cmdOptimized" />
    </p>
    <p><asp:Label ID="lblTitle1" runat="server" Font-Bold="true" /></p>
    <p>
        <asp:FileUpload ID="FileUpload1" runat="server" />
        <asp:Button ID="UploadButton" runat="server" OnClick="UploadButton_Click" /><br />
        <asp:Label ID="lblMaximumUploadSize" runat="server" />
    </p>
    <p><asp:Label ID="lblTitle2" runat="server" Font-Bold="true" /></p>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
        <asp:GridView ID="grdPurge" runat="server" AutoGenerateColumns="false">
            <Columns>
                <asp:TemplateField>
                    <HeaderTemplate><asp:CheckBox ID="chkSelectAll" runat="server" AutoPostBack="true" OnCheckedChanged="chkSelectAllPurge_CheckedChanged" /></HeaderTemplate>
                    <ItemTemplate><asp:CheckBox ID="CheckBox2" runat="server" AutoPostBack="true" OnCheckedChanged="chkCheckPurge_CheckedChanged" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="TABLE_NAME" />
            </Columns>
        </asp:GridView>
        <asp:Button ID="cmdPurge" runat="server" OnClick="cmdPurge_Click" />
        <ajaxToolkit:ConfirmButtonExtender ID="cmdPurge_ConfirmButtonExtender" runat="server" TargetControlID="cmdPurge" />
        <asp:Button ID="button2" runat="server" />
        <ajaxToolkit:ConfirmButtonExtender ID="button2_ConfirmButtonExtender" runat="server" TargetControlID="button2" />
    </ContentTemplate></asp:UpdatePanel>
    <asp:HiddenField ID="HiddenField1" runat="server" />
    <ajaxToolkit:ModalPopupExtender ID="cmdPurgeDateChooser_ModalPopupExtender" runat="server" TargetControlID="HiddenField1" PopupControlID="pnlPurgeDateChooser" />
    <asp:Panel ID="pnlPurgeDateChooser" runat="server">
        <p><asp:Label ID="lblPurgeDescription" runat="server" /></p>
        <asp:UpdatePanel ID="UpdatePanel2" runat="server"><ContentTemplate>
            <asp:Label ID="lblSelectDate" runat="server" />
            <asp:DropDownList ID="cboDateChooser" runat="server" AutoPostBack="true" OnSelectedIndexChanged="cboDateChooser_SelectedIndexChanged" /><br />
            <asp:Label ID="lblPurgeDate" runat="server" />
            <asp:TextBox ID="txtDatePurge" runat="server" OnTextChanged="txtDatePurge_TextChanged" />
            <ajaxToolkit:CalendarExtender ID="txtDatePurge_CalendarExtender" runat="server" TargetControlID="txtDatePurge" Format="MM/dd/yyyy" />
        </ContentTemplate></asp:UpdatePanel>
        <asp:Button ID="cmdOk" runat="server" OnClick="cmdOk_Click" />
        <asp:Button ID="cmdCancel" runat="server" OnClick="cmdCancel_Click" />
    </asp:Panel>
</asp:Content>

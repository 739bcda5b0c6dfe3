<%@ Page Language="C#" MasterPageFile="~/User2.Master" AutoEventWireup="true" CodeBehind="systemlog.aspx.cs" Inherits="Fenlenix.systemlog" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <script type="text/javascript">
        // Shows or hides the named server controls (their client ids end with the control's ID).
        var clsAJAXControlID = {
            set: function (ids, display) {
                for (var i = 0; i < ids.length; i++) {
                    var e = document.querySelector("[id$='" + ids[i] + "']");
                    if (e) e.style.display = display;
                }
            },
            show: function () { clsAJAXControlID.set(arguments, ''); },
            hide: function () { clsAJAXControlID.set(arguments, 'none'); }
        };
    </script>
    <table width="100%" dir="<%= ViewState["Control_DIR"] %>">
        <tr>
            <td><img id="img_titleleft" runat="server" alt="" /></td>
            <td width="100%"><asp:Label ID="lblTitle" runat="server" Font-Bold="true" /></td>
            <td><img id="img_titleright" runat="server" alt="" /></td>
        </tr>
    </table>
    <table dir="<%= ViewState["Control_DIR"] %>">
        <tr>
            <td><asp:Label ID="TRANS_SerialNo" runat="server" /></td>
            <td><asb:AutoSuggestBox ID="TextBox1" runat="server" /></td>
            <td><asp:Label ID="TRANS_DateFrom" runat="server" /></td>
            <td><asp:TextBox ID="TextBox3" runat="server" />
                <ajaxToolkit:CalendarExtender ID="TextBox3_CalendarExtender" runat="server" TargetControlID="TextBox3" Format="yyyy-MM-dd" /></td>
            <td><asp:Label ID="TRANS_DateTo" runat="server" /></td>
            <td><asp:TextBox ID="TextBox4" runat="server" />
                <ajaxToolkit:CalendarExtender ID="TextBox4_CalendarExtender" runat="server" TargetControlID="TextBox4" Format="yyyy-MM-dd" /></td>
            <td><asp:Button ID="TRANS_BtnSearch" runat="server" OnClick="Search_Click" /></td>
        </tr>
    </table>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <asp:Label ID="Label6" runat="server" Visible="false" />
            <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" AllowSorting="true"
                OnSorting="GridView1_Sorting" OnRowDataBound="GridView1_RowDataBound">
                <Columns>
                    <asp:TemplateField>
                        <HeaderTemplate><asp:CheckBox ID="chkSelectAll" runat="server" AutoPostBack="true" OnCheckedChanged="chkSelectAll_CheckedChanged" /></HeaderTemplate>
                        <ItemTemplate><asp:CheckBox ID="chkCheck" runat="server" AutoPostBack="true" OnCheckedChanged="chkCheck_CheckedChanged" /></ItemTemplate>
                    </asp:TemplateField>
                </Columns>
            </asp:GridView>
            <asp:ImageButton ID="cmdDelete" runat="server" AlternateText="Delete" OnClick="cmdDelete_Click" />
            <ajaxToolkit:ConfirmButtonExtender ID="cmdDelete_ConfirmButtonExtender" runat="server" TargetControlID="cmdDelete" />
            <asp:Image ID="imgDirection" runat="server" AlternateText="" />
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
    <cc1:msgBox ID="msgBox1" runat="server" />
</asp:Content>

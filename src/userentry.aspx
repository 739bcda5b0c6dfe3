<%@ Page Language="C#" MasterPageFile="~/User2.Master" AutoEventWireup="true" CodeBehind="userentry.aspx.cs" Inherits="Fenlenix.userentry" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <cc1:msgBox ID="msgBox1" runat="server" />
    <script type="text/javascript">
        function showclientmessage(msg) {
            alert(msg);
        }
    </script>
    <div id="backgroundOver" style="display:none"></div>
    <div id="dispError" style="display:none"><span id="msgError"></span></div>
    <p dir="<%= ViewState["getcontroldir"] %>">
        <asp:HyperLink ID="hylAdmin" runat="server" /> <img id="img_step1" runat="server" alt="" />
        <asp:HyperLink ID="hylCreateAcc" runat="server" /> <img id="img_step2" runat="server" alt="" />
        <asp:HyperLink ID="hylAddNew" runat="server" />
    </p>
    <table>
        <tr>
            <td><asp:Label ID="lblUserName" runat="server" /></td>
            <td><asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
                <asp:TextBox ID="txtUserName" runat="server" AutoPostBack="true" OnTextChanged="txtUserName_TextChanged" />
            </ContentTemplate></asp:UpdatePanel>
                <asp:RequiredFieldValidator ID="reqUserName" runat="server" ControlToValidate="txtUserName" Display="Dynamic" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblFullName" runat="server" /></td>
            <td><asp:TextBox ID="txtFullName" runat="server" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblEmail" runat="server" /></td>
            <td><asp:TextBox ID="txtEmail" runat="server" />
                <asp:RequiredFieldValidator ID="reqEmail" runat="server" ControlToValidate="txtEmail" Display="Dynamic" />
                <asp:RegularExpressionValidator ID="validEmail" runat="server" ControlToValidate="txtEmail" Display="Dynamic"
                    ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblPhoneNo" runat="server" /></td>
            <td><asp:TextBox ID="txtPhoneNo" runat="server" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblPassword" runat="server" /></td>
            <td><asp:TextBox ID="txtPass" runat="server" TextMode="Password" />
                <asp:RequiredFieldValidator ID="reqPass" runat="server" ControlToValidate="txtPass" Display="Dynamic" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblConfirmPass" runat="server" /></td>
            <td><asp:TextBox ID="txtConfirmPass" runat="server" TextMode="Password" />
                <asp:CompareValidator ID="compareValid" runat="server" ControlToValidate="txtConfirmPass" ControlToCompare="txtPass" Display="Dynamic" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblAddress" runat="server" /></td>
            <td><asp:TextBox ID="txtAddress" runat="server" />
                <asp:RequiredFieldValidator ID="reqAddress" runat="server" ControlToValidate="txtAddress" Display="Dynamic" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblRemark" runat="server" /></td>
            <td><asp:TextBox ID="txtRemark" runat="server" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblMember" runat="server" /></td>
            <td><asp:UpdatePanel ID="UpdatePanel4" runat="server"><ContentTemplate>
                <asp:DropDownList ID="cboMember" runat="server" />
            </ContentTemplate></asp:UpdatePanel></td>
        </tr>
    </table>
    <p><asp:Label ID="lblModules" runat="server" Font-Bold="true" /></p>
    <asp:UpdatePanel ID="UpdatePanel3" runat="server"><ContentTemplate>
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false">
            <Columns>
                <asp:BoundField DataField="module_id" />
                <asp:BoundField DataField="module_name" />
                <asp:TemplateField>
                    <HeaderTemplate><asp:Label ID="lblChoice2" runat="server" />
                        <asp:CheckBox ID="chkSelectAllV" runat="server" AutoPostBack="true" OnCheckedChanged="chkSelectAllV_CheckedChanged" /></HeaderTemplate>
                    <ItemTemplate><asp:CheckBox ID="chkCheckV" runat="server" AutoPostBack="true" OnCheckedChanged="chkCheckV_CheckedChanged" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <HeaderTemplate><asp:Label ID="lblChoice3" runat="server" />
                        <asp:CheckBox ID="chkSelectAllE" runat="server" AutoPostBack="true" OnCheckedChanged="chkSelectAllE_CheckedChanged" /></HeaderTemplate>
                    <ItemTemplate><asp:CheckBox ID="chkCheckE" runat="server" AutoPostBack="true" OnCheckedChanged="chkCheckE_CheckedChanged" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <HeaderTemplate><asp:Label ID="lblChoice4" runat="server" />
                        <asp:CheckBox ID="chkSelectAllD" runat="server" AutoPostBack="true" OnCheckedChanged="chkSelectAllD_CheckedChanged" /></HeaderTemplate>
                    <ItemTemplate><asp:CheckBox ID="chkCheckD" runat="server" AutoPostBack="true" OnCheckedChanged="chkCheckD_CheckedChanged" /></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
    </ContentTemplate></asp:UpdatePanel>
    <p><asp:Button ID="CreateAccount" runat="server" OnClick="CreateAcc_Click" /></p>
</asp:Content>

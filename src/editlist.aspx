<%@ Page Language="C#" MasterPageFile="~/User2.Master" AutoEventWireup="true" CodeBehind="editlist.aspx.cs" Inherits="Fenlenix.editlist" %>
<asp:Content ID="Content0" ContentPlaceHolderID="Head" runat="server">
    <script type="text/javascript">
        function messageBox(text) { alert(text); }
    </script>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <cc1:msgBox ID="msgBox1" runat="server" />
    <p>
        <asp:LinkButton ID="hylParent" runat="server" CausesValidation="false" OnClick="hylParent_Click" /> <img id="img_step1" runat="server" alt="" />
        <asp:LinkButton ID="hylChild" runat="server" CausesValidation="false" OnClick="hylChild_Click" /> <img id="img_step2" runat="server" alt="" />
    </p>
    <asp:Panel ID="Panel1" runat="server" />
    <p>
        <asp:Button ID="cmdSave" runat="server" OnClick="cmdSave_Click" />
        <asp:Button ID="cmdCancel" runat="server" CausesValidation="false" OnClick="cmdCancel_Click" />
    </p>
</asp:Content>

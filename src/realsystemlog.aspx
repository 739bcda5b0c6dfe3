<%@ Page Language="C#" MasterPageFile="~/User1.master" AutoEventWireup="true" CodeBehind="realsystemlog.aspx.cs" Inherits="Fenlenix.realsystemlog" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <table width="100%">
        <tr>
            <td><img id="img_titleleft" runat="server" alt="" /></td>
            <td width="100%"><asp:Label ID="lblTitle" runat="server" Font-Bold="true" /></td>
            <td><img id="img_titleright" runat="server" alt="" /></td>
        </tr>
    </table>
    <asp:UpdatePanel ID="UpdatePanel2" runat="server">
        <ContentTemplate>
            <asp:Label ID="lblSerialNo" runat="server" />
            <asp:DropDownList ID="cboSerialNo" runat="server" AutoPostBack="true" OnSelectedIndexChanged="cboSerialNo_SelectedIndexChanged" />
        </ContentTemplate>
    </asp:UpdatePanel>
    <asp:Timer ID="IntervalTimer" runat="server" Interval="60000" OnTick="Timer1_Tick" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate><asp:Panel ID="Panel1" runat="server" /></ContentTemplate>
        <Triggers>
            <asp:AsyncPostBackTrigger ControlID="IntervalTimer" EventName="Tick" />
            <asp:AsyncPostBackTrigger ControlID="cboSerialNo" EventName="SelectedIndexChanged" />
        </Triggers>
    </asp:UpdatePanel>
</asp:Content>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="login.aspx.cs" Inherits="Fenlenix.LogoutProcess" %>
<form id="form1" runat="server">
</form>

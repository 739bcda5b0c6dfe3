<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="_default.aspx.cs" Inherits="Fenlenix._default" %>
<!DOCTYPE html>
<html>
<head><title></title></head>
<body><form id="form1" runat="server"></form></body>
</html>

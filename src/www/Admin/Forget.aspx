<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Forget.aspx.cs" Inherits="www.Admin.Forget" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>Quên mật khẩu</title>
</head>
<body>
    <form id="form1" runat="server">
        <p>Tên đăng nhập: <input type="text" id="txtUsername" runat="server" /></p>
        <p>Email: <input type="text" id="txtEmail" runat="server" /></p>
        <p><input type="submit" id="btnlogin" runat="server" value="Lấy lại mật khẩu" onserverclick="Reset" /> <a href="LoginAdmin.aspx">Đăng nhập</a></p>
    </form>
</body>
</html>

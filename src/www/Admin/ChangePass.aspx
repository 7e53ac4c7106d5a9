<%@ Page Language="C#" MasterPageFile="~/Admin/Admin.master" AutoEventWireup="true" CodeBehind="ChangePass.aspx.cs" Inherits="www.Admin.ChangePass" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Đổi mật khẩu</h3>
    <p>Mật khẩu hiện tại: <input type="password" id="txtPassOld" runat="server" /></p>
    <p>Mật khẩu mới: <input type="password" id="txtPassword" runat="server" /></p>
    <p>Nhập lại mật khẩu mới: <input type="password" id="txtRePassword" runat="server" /></p>
    <p><input type="submit" id="btnlogin" runat="server" value="Đổi mật khẩu" onserverclick="Changed" /></p>
</asp:Content>

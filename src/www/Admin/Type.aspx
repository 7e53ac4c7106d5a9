<%@ Page Language="C#" MasterPageFile="~/Admin/Admin.master" AutoEventWireup="true" CodeBehind="Type.aspx.cs" Inherits="www.Admin.Type" %>
<%@ Register Assembly="www" Namespace="AjaxControlToolkit" TagPrefix="ajaxToolkit" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="false" />
    <div id="pnviews" runat="server">
        <h2>Thể loại</h2>
        <p><asp:LinkButton ID="lbtinsert1" runat="server">Thêm mới</asp:LinkButton> |
            <asp:LinkButton ID="lbtdel1" runat="server">Xóa</asp:LinkButton> |
            <asp:LinkButton ID="lbtrefresh1" runat="server">Làm mới</asp:LinkButton></p>
        <asp:GridView ID="grid_Type" runat="server" />
        <p><asp:LinkButton ID="lbtinsert2" runat="server">Thêm mới</asp:LinkButton> |
            <asp:LinkButton ID="lbtdel2" runat="server">Xóa</asp:LinkButton> |
            <asp:LinkButton ID="lbtrefress2" runat="server">Làm mới</asp:LinkButton></p>
    </div>
    <div id="pncontrols" runat="server" visible="false">
        <p><asp:LinkButton ID="lbtsave1" runat="server">Lưu</asp:LinkButton> |
            <asp:LinkButton ID="lbtdonew1" runat="server">Nhập lại</asp:LinkButton> |
            <asp:LinkButton ID="lbtback1" runat="server">Quay lại</asp:LinkButton></p>
        <ajaxToolkit:TabContainer ID="TabContainer2" runat="server">
            <ajaxToolkit:TabPanel ID="TabBusiness" runat="server" HeaderText="Thể loại">
                <p>Tên: <input type="text" id="txtname" runat="server" /></p>
                <p>Mô tả: <textarea id="txtdecription" runat="server" rows="3" cols="40"></textarea></p>
                <p>Thứ tự: <input type="text" id="txtord" runat="server" /></p>
                <p><input type="checkbox" id="chkactive" runat="server" /> Hiển thị</p>
            </ajaxToolkit:TabPanel>
            <ajaxToolkit:TabPanel ID="TabLanguage" runat="server" HeaderText="Ngôn ngữ khác">
                <asp:UpdatePanel ID="UpdatePanel1" runat="server">
                    <ContentTemplate>
                        <p>Ngôn ngữ: <select id="ddlLanguage" runat="server"></select></p>
                        <p>Tên: <input type="text" id="txtName_Value" runat="server" /></p>
                        <p>Mô tả: <textarea id="txtDecription_Value" runat="server" rows="3" cols="40"></textarea></p>
                        <p><input type="button" id="btnThemValue" runat="server" value="Thêm ngôn ngữ" /></p>
                        <asp:GridView ID="grvNgonngu" runat="server" />
                    </ContentTemplate>
                </asp:UpdatePanel>
            </ajaxToolkit:TabPanel>
        </ajaxToolkit:TabContainer>
        <p><asp:LinkButton ID="lbtsave2" runat="server">Lưu</asp:LinkButton> |
            <asp:LinkButton ID="lbtdonew2" runat="server">Nhập lại</asp:LinkButton> |
            <asp:LinkButton ID="lbtback2" runat="server">Quay lại</asp:LinkButton></p>
    </div>
</asp:Content>

<%@ Page Language="C#" MasterPageFile="~/Admin/Admin.master" AutoEventWireup="true" CodeBehind="ManagerUser.aspx.cs" Inherits="www.Admin.ManagerUser" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Phân quyền nhân viên</h3>
    <asp:GridView ID="grid_ManagerUser" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20"
        OnPageIndexChanging="grid_advertise_PageIndexChanging" OnRowCommand="grid_advertise_RowCommand">
        <Columns>
            <asp:BoundField DataField="Id" HeaderText="Mã" />
            <asp:BoundField DataField="Name" HeaderText="Họ tên" />
            <asp:ImageField DataImageUrlField="Image" DataImageUrlFormatString="~/{0}" HeaderText="Ảnh" ControlStyle-Width="50" />
            <asp:BoundField DataField="Birthday" HeaderText="Ngày sinh" DataFormatString="{0:d}" />
            <asp:TemplateField HeaderText="Giới tính"><ItemTemplate><%# www.Controllers.Utilities.Gender(Convert.ToInt32(Eval("Gender"))) %></ItemTemplate></asp:TemplateField>
            <asp:BoundField DataField="Identification" HeaderText="CMND" />
            <asp:BoundField DataField="Tel" HeaderText="Điện thoại" />
            <asp:BoundField DataField="Ministry" HeaderText="Chức vụ" />
            <asp:TemplateField>
                <ItemTemplate>
                    <asp:LinkButton ID="lbtgrandrole" runat="server" CommandName="cmd_grandrole" CommandArgument='<%# Eval("Id") %>' Text="Phân quyền" />
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>

<%@ Page Language="C#" MasterPageFile="~/Admin/Admin.master" AutoEventWireup="true" CodeBehind="PostPhotoAdmin.aspx.cs" Inherits="www.Admin.PostPhotoAdmin" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <h2>Quản lý ảnh</h2>
    <div id="pnviews" runat="server">
        <p>Nhân viên: <asp:DropDownList ID="ddlStaff" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlStaff_SelectedIndexChanged" />
            Danh mục: <asp:DropDownList ID="ddlCategory1" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlgroups_SelectedIndexChanged" />
            Ngôn ngữ: <asp:DropDownList ID="ddlLanguage" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlgroups_SelectedIndexChanged" />
        </p>
        <p>
            <asp:LinkButton ID="lbtdel1" runat="server" OnClick="lbtdel_Click">Xóa</asp:LinkButton> |
            <asp:LinkButton ID="lbtrefresh1" runat="server" OnClick="lbtrefresh_Click">Làm mới</asp:LinkButton>
        </p>
        <asp:GridView ID="grid_PostConfide" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20"
            OnPageIndexChanging="grid_advertise_PageIndexChanging" OnRowCommand="grid_advertise_RowCommand">
            <Columns>
                <asp:TemplateField HeaderText="Chọn">
                    <ItemTemplate>
                        <asp:CheckBox ID="chkselect" runat="server" />
                        <asp:Label ID="lblId" runat="server" Text='<%# Eval("Id") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="Name" HeaderText="Tên" />
                <asp:TemplateField HeaderText="Ảnh">
                    <ItemTemplate><img src='../<%# Eval("Image") %>' alt="" width="80" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="Date" HeaderText="Ngày" />
                <asp:BoundField DataField="Active" HeaderText="Hiển thị" />
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:LinkButton ID="lbtDetail" runat="server" CommandName="cmd_Detail" CommandArgument='<%# Eval("Id") + "_" + Eval("Languagecode") %>'>Chi tiết</asp:LinkButton>
                        <asp:LinkButton ID="lbtdelete" runat="server" CommandName="cmd_delete" CommandArgument='<%# Eval("Id") + "_" + Eval("Languagecode") %>'>Xóa</asp:LinkButton>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <p>
            <asp:LinkButton ID="lbtdel2" runat="server" OnClick="lbtdel_Click">Xóa</asp:LinkButton> |
            <asp:LinkButton ID="lbtrefress2" runat="server" OnClick="lbtrefresh_Click">Làm mới</asp:LinkButton>
        </p>
    </div>
    <div id="pncontrols" runat="server" visible="false">
        <p>
            <asp:LinkButton ID="lbtsave1" runat="server" OnClick="lbtsave_Click">Ẩn / hiện</asp:LinkButton> |
            <asp:LinkButton ID="lbtdel3" runat="server" OnClick="lbtdel2_Click">Xóa</asp:LinkButton> |
            <asp:LinkButton ID="lbtback1" runat="server" OnClick="lbtback_Click">Quay lại</asp:LinkButton>
        </p>
        <asp:FormView ID="frmDetail" runat="server">
            <ItemTemplate>
                <h3><%# Eval("Name") %></h3>
                <p>Mã: <%# Eval("Id") %> | Ngôn ngữ: <%# Eval("Languagecode") %> | Danh mục: <%# Eval("CategoryId") %> | Ngày: <%# Eval("Date") %></p>
                <p>Người đăng: <%# Eval("Userid") %> | Trạng thái: <%# Eval("Active") %></p>
                <p><img src='../<%# Eval("Image") %>' alt="" /></p>
                <div><%# HttpUtility.HtmlDecode(Convert.ToString(Eval("Detail"))) %></div>
            </ItemTemplate>
        </asp:FormView>
        <p>
            <asp:LinkButton ID="lbtsave2" runat="server" OnClick="lbtsave_Click">Ẩn / hiện</asp:LinkButton> |
            <asp:LinkButton ID="lbtdel4" runat="server" OnClick="lbtdel2_Click">Xóa</asp:LinkButton> |
            <asp:LinkButton ID="lbtback2" runat="server" OnClick="lbtback_Click">Quay lại</asp:LinkButton>
        </p>
    </div>
</asp:Content>

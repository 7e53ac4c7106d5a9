<%@ Page Language="C#" MasterPageFile="~/Admin/Admin.master" AutoEventWireup="true" CodeBehind="BrowerVideoAdmin.aspx.cs" Inherits="www.Admin.BrowerVideoAdmin" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <h3>Video đã duyệt</h3>
    <div id="pnLink" runat="server" visible="false">
        <p>Liên kết:</p>
        <div id="lblMessageLink" runat="server"></div>
    </div>
    <div id="pnviews" runat="server">
        <p>Người duyệt:
            <asp:DropDownList ID="ddlStaff" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlStaff_SelectedIndexChanged" />
            Danh mục:
            <asp:DropDownList ID="ddlCategory1" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlgroups_SelectedIndexChanged" />
            Ngôn ngữ:
            <asp:DropDownList ID="ddlLanguage" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlgroups_SelectedIndexChanged" />
            <asp:LinkButton ID="lbtdel1" runat="server" OnClick="lbtdel_Click">Xóa mục đã chọn</asp:LinkButton>
            <asp:LinkButton ID="lbtrefresh1" runat="server" OnClick="lbtrefresh_Click">Làm mới</asp:LinkButton>
        </p>
        <asp:GridView ID="grid_PostConfide" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20"
            OnPageIndexChanging="grid_advertise_PageIndexChanging" OnRowCommand="grid_advertise_RowCommand" OnRowDataBound="grid_PostConfide_RowDataBound">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:CheckBox ID="chkselect" runat="server" />
                        <asp:Label ID="lblId" runat="server" Text='<%# Eval("Id") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Tên"><ItemTemplate><%# Eval("Name") %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="Mã video"><ItemTemplate><%# Eval("Code") %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="Ngày"><ItemTemplate><%# Eval("Date") %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="Kích hoạt"><ItemTemplate><%# Eval("Active") %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="Người duyệt">
                    <ItemTemplate>
                        <asp:Label ID="lblUserId" runat="server" Visible="false" Text='<%# Eval("UserBrower") %>' />
                        <asp:Label ID="lblUserName" runat="server" />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:LinkButton ID="lbtDetail" runat="server" CommandName="cmd_Detail" CommandArgument='<%# Eval("Id") + "_" + Eval("Languagecode") %>'>Chi tiết</asp:LinkButton>
                        <asp:LinkButton ID="lbtDelete" runat="server" CommandName="cmd_delete" CommandArgument='<%# Eval("Id") + "_" + Eval("Languagecode") %>'>Xóa</asp:LinkButton>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <p>
            <asp:LinkButton ID="lbtdel2" runat="server" OnClick="lbtdel_Click">Xóa mục đã chọn</asp:LinkButton>
            <asp:LinkButton ID="lbtrefress2" runat="server" OnClick="lbtrefresh_Click">Làm mới</asp:LinkButton>
        </p>
    </div>
    <div id="pncontrols" runat="server" visible="false">
        <p>
            <asp:LinkButton ID="lbtsave1" runat="server" OnClick="lbtsave_Click">Duyệt</asp:LinkButton>
            <asp:LinkButton ID="lbtdel3" runat="server" OnClick="lbtdel2_Click">Xóa</asp:LinkButton>
            <asp:LinkButton ID="lbtback1" runat="server" OnClick="lbtback_Click">Quay lại</asp:LinkButton>
        </p>
        <asp:FormView ID="frmDetail" runat="server">
            <ItemTemplate>
                <p>Mã: <%# Eval("Id") %> - Ngôn ngữ: <%# Eval("Languagecode") %></p>
                <p>Tên: <%# Eval("Name") %> (<%# Eval("Tag") %>)</p>
                <p>Mã video: <%# Eval("Code") %></p>
                <p>Danh mục: <%# Eval("CategoryId") %> <%# Eval("CategoryName") %></p>
                <p>Ngày: <%# Eval("Date") %> - Thứ tự: <%# Eval("Priority") %> - Kích hoạt: <%# Eval("Active") %> - Mặc định: <%# Eval("IsDefault") %></p>
                <p>Người đăng: <%# Eval("Userid") %> <%# Eval("UserName") %> - Người duyệt: <%# Eval("UserBrower") %> - Báo cáo: <%# Eval("Report") %></p>
            </ItemTemplate>
        </asp:FormView>
        <p>
            <asp:LinkButton ID="lbtsave2" runat="server" OnClick="lbtsave_Click">Duyệt</asp:LinkButton>
            <asp:LinkButton ID="LinkButton1" runat="server" OnClick="lbtdel2_Click">Xóa</asp:LinkButton>
            <asp:LinkButton ID="lbtback2" runat="server" OnClick="lbtback_Click">Quay lại</asp:LinkButton>
        </p>
    </div>
</asp:Content>

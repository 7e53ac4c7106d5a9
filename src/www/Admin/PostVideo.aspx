<%@ Page Language="C#" MasterPageFile="~/Admin/Admin.master" AutoEventWireup="true" CodeBehind="PostVideo.aspx.cs" Inherits="www.Admin.PostVideo" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Đăng video</h3>
    <div id="pnviews" runat="server">
        <p>Danh mục:
            <asp:DropDownList ID="ddlCategory1" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlgroups_SelectedIndexChanged" />
            <asp:LinkButton ID="lbtinsert1" runat="server" OnClick="lbtinsert_Click">Thêm mới</asp:LinkButton>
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
                <asp:TemplateField HeaderText="Thứ tự"><ItemTemplate><%# Eval("Priority") %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="Ngày"><ItemTemplate><%# Eval("Date") %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="Người đăng">
                    <ItemTemplate>
                        <asp:Label ID="lblUserId" runat="server" Visible="false" Text='<%# Eval("Userid") %>' />
                        <asp:Label ID="lblUserName" runat="server" />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Kích hoạt">
                    <ItemTemplate>
                        <asp:LinkButton ID="lbtActive" runat="server" CommandName="cmd_active" CommandArgument='<%# Eval("Id") %>' Text='<%# Eval("Active") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:LinkButton ID="lbtDetail" runat="server" CommandName="cmd_Detail" CommandArgument='<%# Eval("Id") %>'>Chi tiết</asp:LinkButton>
                        <asp:LinkButton ID="lbtEdit" runat="server" CommandName="cmd_edit" CommandArgument='<%# Eval("Id") %>'>Sửa</asp:LinkButton>
                        <asp:LinkButton ID="lbtDelete" runat="server" CommandName="cmd_delete" CommandArgument='<%# Eval("Id") %>'>Xóa</asp:LinkButton>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
    </div>
    <div id="pncontrols" runat="server" visible="false">
        <p>
            <asp:LinkButton ID="lbtsave1" runat="server" OnClick="lbtsave_Click">Lưu</asp:LinkButton>
            <asp:LinkButton ID="lbtdonew1" runat="server" OnClick="lbtdonew_Click">Nhập lại</asp:LinkButton>
            <asp:LinkButton ID="lbtback1" runat="server" OnClick="lbtback_Click">Quay lại</asp:LinkButton>
        </p>
        <p>Danh mục: <select id="ddlCategory" runat="server"></select></p>
        <p>Tên: <input type="text" id="txtname" runat="server" /></p>
        <p>Link video: <input type="text" id="txtUrl" runat="server" /></p>
        <p>Thứ tự: <input type="text" id="txtord" runat="server" /></p>
        <p><input type="checkbox" id="chkactive" runat="server" /> Kích hoạt</p>
        <h4>Ngôn ngữ khác</h4>
        <p>Ngôn ngữ: <select id="ddlLanguage" runat="server"></select></p>
        <p>Tên: <input type="text" id="txtName_Value" runat="server" /></p>
        <p>Link video: <input type="text" id="txtUrlValue" runat="server" /></p>
        <p><input type="submit" id="btnThemValue" runat="server" value="Thêm ngôn ngữ" onserverclick="btnThemValue_Click" /></p>
        <asp:GridView ID="grvNgonngu" runat="server" AutoGenerateColumns="false" OnRowCommand="grvNgonngu_RowCommand">
            <Columns>
                <asp:TemplateField HeaderText="Ngôn ngữ"><ItemTemplate><%# Eval("Languagecode") %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="Tên"><ItemTemplate><%# Eval("Name") %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="Mã video"><ItemTemplate><%# Eval("Code") %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:LinkButton ID="lbtEdit" runat="server" CommandName="cmd_edit" CommandArgument='<%# Eval("Languagecode") %>'>Sửa</asp:LinkButton>
                        <asp:LinkButton ID="lbtDelete" runat="server" CommandName="cmd_delete" CommandArgument='<%# Eval("Languagecode") %>'>Xóa</asp:LinkButton>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
    </div>
    <div id="pnDetail" runat="server" visible="false">
        <p><asp:LinkButton ID="LinkButton3" runat="server" OnClick="lbtback_Click">Quay lại</asp:LinkButton></p>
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
    </div>
    <div id="pnLink" runat="server" visible="false">
        <p>Liên kết:</p>
        <div id="lblMessageLink" runat="server"></div>
    </div>
</asp:Content>

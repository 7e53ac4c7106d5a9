<%@ Page Language="C#" MasterPageFile="~/Admin/Admin.master" AutoEventWireup="true" CodeBehind="PostConfideAdmin.aspx.cs" Inherits="www.Admin.PostConfideAdmin" ValidateRequest="false" %>
<%@ Register Assembly="www" Namespace="FredCK.FCKeditorV2" TagPrefix="FCKeditorV2" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <h2>Quản lý bài</h2>
    <div id="pnviews" runat="server">
        <p>
            Nhân viên: <asp:DropDownList ID="ddlStaff" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlStaff_SelectedIndexChanged" />
            Danh mục: <asp:DropDownList ID="ddlCategory1" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlgroups_SelectedIndexChanged" />
            Ngôn ngữ: <asp:DropDownList ID="ddlLanguage" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlgroups_SelectedIndexChanged" />
        </p>
        <p>
            <asp:LinkButton ID="lbtdel1" runat="server" OnClick="lbtdel_Click">Xóa</asp:LinkButton>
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
                <asp:TemplateField HeaderText="Tiêu đề">
                    <ItemTemplate><%# Eval("Name") %></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Ảnh">
                    <ItemTemplate><img src='<%# "../" + Eval("Image") %>' width="60" alt="" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Ngày">
                    <ItemTemplate><%# Eval("Date") %></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Kích hoạt">
                    <ItemTemplate><%# Eval("Active") %></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:LinkButton ID="lbtdetail" runat="server" CommandName="cmd_Detail" CommandArgument='<%# Eval("Id") + "_" + Eval("Languagecode") %>'>Sửa</asp:LinkButton>
                        <asp:LinkButton ID="lbtdelete" runat="server" CommandName="cmd_delete" CommandArgument='<%# Eval("Id") + "_" + Eval("Languagecode") %>'>Xóa</asp:LinkButton>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <p>
            <asp:LinkButton ID="lbtdel2" runat="server" OnClick="lbtdel_Click">Xóa</asp:LinkButton>
            <asp:LinkButton ID="lbtrefress2" runat="server" OnClick="lbtrefresh_Click">Làm mới</asp:LinkButton>
        </p>
    </div>
    <div id="pncontrols" runat="server" visible="false">
        <p>
            <asp:LinkButton ID="lbtsave1" runat="server" OnClick="lbtsave_Click">Lưu</asp:LinkButton>
            <asp:LinkButton ID="lbtdel3" runat="server" OnClick="lbtdel2_Click">Xóa</asp:LinkButton>
            <asp:LinkButton ID="lbtback1" runat="server" OnClick="lbtback_Click">Quay lại</asp:LinkButton>
        </p>
        <p>Danh mục: <select id="ddlCategory" runat="server"></select></p>
        <p>Tiêu đề: <input type="text" id="txtname" runat="server" /></p>
        <p>Ảnh: <input type="file" id="fuUpload" runat="server" /></p>
        <p>Từ khóa: <input type="text" id="txtKeyword" runat="server" /></p>
        <p>Mô tả: <textarea id="txtdecription" runat="server" rows="3" cols="60"></textarea></p>
        <p>Nội dung: <FCKeditorV2:FCKeditor ID="txtDetail" runat="server" Rows="8" Columns="60" /></p>
        <p>Thứ tự: <input type="text" id="txtord" runat="server" /></p>
        <p><input type="checkbox" id="chkactive" runat="server" /> Kích hoạt</p>
        <p>
            <asp:LinkButton ID="lbtsave2" runat="server" OnClick="lbtsave_Click">Lưu</asp:LinkButton>
            <asp:LinkButton ID="lbtdel4" runat="server" OnClick="lbtdel2_Click">Xóa</asp:LinkButton>
            <asp:LinkButton ID="lbtback2" runat="server" OnClick="lbtback_Click">Quay lại</asp:LinkButton>
        </p>
    </div>
</asp:Content>

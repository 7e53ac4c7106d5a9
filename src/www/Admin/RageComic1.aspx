<%@ Page Language="C#" MasterPageFile="~/Admin/Admin.master" AutoEventWireup="true" CodeBehind="RageComic1.aspx.cs" Inherits="www.Admin.RageComic1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Rage comic / Meme</h2>
    <p>Loại:
        <asp:DropDownList ID="ddlTypes" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlTypes_SelectedIndexChanged">
            <asp:ListItem Value="0" Text="Rage comic" />
            <asp:ListItem Value="1" Text="Meme" />
        </asp:DropDownList>
    </p>
    <div id="pnviews" runat="server">
        <p>
            <asp:LinkButton ID="lbtinsert1" runat="server" OnClick="lbtinsert_Click">Thêm mới</asp:LinkButton> |
            <asp:LinkButton ID="lbtdel1" runat="server" OnClick="lbtdel_Click">Xóa</asp:LinkButton> |
            <asp:LinkButton ID="lbtrefresh1" runat="server" OnClick="lbtrefresh_Click">Làm mới</asp:LinkButton>
        </p>
        <asp:GridView ID="grid_Ragecomic" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20"
            OnRowCommand="grid_Ragecomic_RowCommand" OnPageIndexChanging="grid_Ragecomic_PageIndexChanging">
            <Columns>
                <asp:TemplateField HeaderText="Chọn">
                    <ItemTemplate>
                        <asp:CheckBox ID="chkselect" runat="server" />
                        <asp:Label ID="lblId" runat="server" Text='<%# Eval("Id") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Ảnh">
                    <ItemTemplate><img src='../<%# Eval("Image") %>' alt="" width="100" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="Type" HeaderText="Loại" />
                <asp:TemplateField HeaderText="Hiển thị">
                    <ItemTemplate>
                        <asp:LinkButton ID="lbtactive" runat="server" CommandName="cmd_active" CommandArgument='<%# Eval("Id") %>'><%# Eval("Active") %></asp:LinkButton>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:LinkButton ID="lbtedit" runat="server" CommandName="cmd_edit" CommandArgument='<%# Eval("Id") %>'>Sửa</asp:LinkButton>
                        <asp:LinkButton ID="lbtdelete" runat="server" CommandName="cmd_delete" CommandArgument='<%# Eval("Id") %>'>Xóa</asp:LinkButton>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <p>
            <asp:LinkButton ID="lbtinsert2" runat="server" OnClick="lbtinsert_Click">Thêm mới</asp:LinkButton> |
            <asp:LinkButton ID="lbtdel2" runat="server" OnClick="lbtdel_Click">Xóa</asp:LinkButton> |
            <asp:LinkButton ID="lbtrefress2" runat="server" OnClick="lbtrefresh_Click">Làm mới</asp:LinkButton>
        </p>
    </div>
    <div id="pncontrols" runat="server" visible="false">
        <p>
            <asp:LinkButton ID="lbtsave1" runat="server" OnClick="lbtsave_Click">Lưu</asp:LinkButton> |
            <asp:LinkButton ID="lbtdonew1" runat="server" OnClick="lbtdonew_Click">Nhập lại</asp:LinkButton> |
            <asp:LinkButton ID="lbtback1" runat="server" OnClick="lbtback_Click">Quay lại</asp:LinkButton>
        </p>
        <p>Ảnh: <input type="file" id="fufile" runat="server" /></p>
        <p>Loại:
            <select id="ddlType" runat="server">
                <option value="0">Rage comic</option>
                <option value="1">Meme</option>
            </select>
        </p>
        <p><input type="checkbox" id="chkactive" runat="server" /> Hiển thị</p>
        <p>
            <asp:LinkButton ID="lbtsave2" runat="server" OnClick="lbtsave_Click">Lưu</asp:LinkButton> |
            <asp:LinkButton ID="lbtdonew2" runat="server" OnClick="lbtdonew_Click">Nhập lại</asp:LinkButton> |
            <asp:LinkButton ID="lbtback2" runat="server" OnClick="lbtback_Click">Quay lại</asp:LinkButton>
        </p>
    </div>
</asp:Content>

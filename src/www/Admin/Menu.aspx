<%@ Page Language="C#" MasterPageFile="~/Admin/Admin.master" AutoEventWireup="true" CodeBehind="Menu.aspx.cs" Inherits="www.Admin.Menu" %>
<%@ Register Assembly="www" Namespace="AjaxControlToolkit" TagPrefix="ajaxToolkit" %>
<%@ Import Namespace="Core.Contract.DataContract" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="false" />
    <div id="pnwrapView" runat="server">
        <h2>Menu</h2>
        <p>Loại menu: <asp:DropDownList ID="ddlTypeMenu" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlTypeMenu_SelectedIndexChanged">
            <asp:ListItem Value="1">Menu trang chủ</asp:ListItem>
            <asp:ListItem Value="2">Menu quản trị</asp:ListItem>
        </asp:DropDownList></p>
        <div id="pnview" runat="server">
            <p><asp:LinkButton ID="lbtinsert1" runat="server" OnClick="lbtInsert_Click">Thêm mới</asp:LinkButton> |
                <asp:LinkButton ID="lbtord1" runat="server" OnClick="lbtOrder_Click">Sắp xếp</asp:LinkButton> |
                <asp:LinkButton ID="lbtrefresh1" runat="server" OnClick="lbtrefresh_Click">Làm mới</asp:LinkButton></p>
            <asp:GridView ID="grid_menu" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20"
                OnPageIndexChanging="grid_advertise_PageIndexChanging" OnRowCommand="grid_advertise_RowCommand" OnRowDataBound="grid_menu_RowDataBound">
                <Columns>
                    <asp:BoundField DataField="Id" HeaderText="Id" />
                    <asp:BoundField DataField="Name" HeaderText="Tên" />
                    <asp:BoundField DataField="Link" HeaderText="Liên kết" />
                    <asp:BoundField DataField="Target" HeaderText="Target" />
                    <asp:TemplateField HeaderText="Menu cha">
                        <ItemTemplate><asp:Label ID="lblParent" runat="server" Visible="false" Text='<%# Eval("Parent") %>' /><asp:Label ID="lblParentDisplay" runat="server" /></ItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="Danh mục">
                        <ItemTemplate><asp:Label ID="lblCategoryId" runat="server" Visible="false" Text='<%# Eval("CategoryId") %>' /><asp:Label ID="lblCategoryName" runat="server" /></ItemTemplate>
                    </asp:TemplateField>
                    <asp:BoundField DataField="Ord" HeaderText="Thứ tự" />
                    <asp:TemplateField HeaderText="Trạng thái">
                        <ItemTemplate><asp:LinkButton ID="lbtactive" runat="server" CommandName="cmd_active" CommandArgument='<%# Eval("Id") %>'
                            ToolTip='<%# www.Controllers.Utilities.TooltipActive((int)Eval("Active")) %>' Text='<%# www.Controllers.Utilities.Active((int)Eval("Active")) %>' /></ItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField>
                        <ItemTemplate><asp:LinkButton ID="lbtedit" runat="server" CommandName="cmd_edit" CommandArgument='<%# Eval("Id") %>'>Sửa</asp:LinkButton></ItemTemplate>
                    </asp:TemplateField>
                </Columns>
            </asp:GridView>
            <p><asp:LinkButton ID="lbtInsert2" runat="server" OnClick="lbtInsert_Click">Thêm mới</asp:LinkButton> |
                <asp:LinkButton ID="lbtord2" runat="server" OnClick="lbtOrder_Click">Sắp xếp</asp:LinkButton> |
                <asp:LinkButton ID="lbtrefress2" runat="server" OnClick="lbtrefresh_Click">Làm mới</asp:LinkButton></p>
        </div>
        <div id="pnposition" runat="server" visible="false">
            <p><asp:LinkButton ID="lbtsave3" runat="server" OnClick="lbtSave_Click">Lưu</asp:LinkButton> |
                <asp:LinkButton ID="lbtback3" runat="server" OnClick="lbtback_Click">Quay lại</asp:LinkButton></p>
            <p>Menu: <select id="ddlmenu" runat="server"></select></p>
            <p>Thứ tự: <input type="text" id="txtord2" runat="server" /></p>
            <p><asp:LinkButton ID="lbtsave4" runat="server" OnClick="lbtSave_Click">Lưu</asp:LinkButton> |
                <asp:LinkButton ID="lbtback4" runat="server" OnClick="lbtback_Click">Quay lại</asp:LinkButton></p>
        </div>
    </div>
    <div id="pnControl" runat="server" visible="false">
        <p><asp:LinkButton ID="lbtSave5" runat="server" OnClick="lbtSaveMenu_Click">Lưu</asp:LinkButton> |
            <asp:LinkButton ID="lbtdonew1" runat="server" OnClick="lbtDonew_Click">Nhập lại</asp:LinkButton> |
            <asp:LinkButton ID="lbtback5" runat="server" OnClick="lbtback_Click">Quay lại</asp:LinkButton></p>
        <ajaxToolkit:TabContainer ID="TabContainer1" runat="server">
            <ajaxToolkit:TabPanel ID="tabmmenuinfo" runat="server" HeaderText="Thông tin menu">
                <p>Loại menu: <asp:DropDownList ID="ddlType" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlType_SelectedIndexChanged">
                    <asp:ListItem Value="1">Menu trang chủ</asp:ListItem>
                    <asp:ListItem Value="2">Menu quản trị</asp:ListItem>
                </asp:DropDownList></p>
                <p>Danh mục: <asp:DropDownList ID="ddlCategory" runat="server" /></p>
                <p>Tên: <input type="text" id="txtName" runat="server" /></p>
                <p>Menu cha: <asp:DropDownList ID="ddlParent" runat="server" /></p>
                <p>Liên kết: <input type="text" id="txtLink" runat="server" /></p>
                <p>Target: <asp:DropDownList ID="ddlTarget" runat="server">
                    <asp:ListItem Value="_self">_self</asp:ListItem>
                    <asp:ListItem Value="_blank">_blank</asp:ListItem>
                </asp:DropDownList></p>
                <p>Từ khóa: <input type="text" id="txtKeyword" runat="server" /></p>
                <p>Mô tả: <textarea id="txtDecription" runat="server" rows="3" cols="40"></textarea></p>
                <p>Thứ tự: <input type="text" id="txtOrd" runat="server" /></p>
                <p><input type="checkbox" id="chkActive" runat="server" /> Hiển thị</p>
            </ajaxToolkit:TabPanel>
            <ajaxToolkit:TabPanel ID="tabLanguageOther" runat="server" HeaderText="Ngôn ngữ khác">
                <asp:UpdatePanel ID="UpdatePanel1" runat="server">
                    <ContentTemplate>
                        <p>Ngôn ngữ: <asp:DropDownList ID="ddlLanguage" runat="server" /></p>
                        <p>Tên: <input type="text" id="txtNameValue" runat="server" /></p>
                        <p>Từ khóa: <input type="text" id="txtKeywordValue" runat="server" /></p>
                        <p>Mô tả: <textarea id="txtDecriptionValue" runat="server" rows="3" cols="40"></textarea></p>
                        <p><input type="button" id="btnThem" runat="server" value="Thêm ngôn ngữ" onserverclick="btnThemValue_Click" /></p>
                        <asp:GridView ID="grvNgonngu" runat="server" AutoGenerateColumns="false" OnRowCommand="grvNgonngu_RowCommand">
                            <Columns>
                                <asp:TemplateField HeaderText="Ngôn ngữ"><ItemTemplate><%# ((RelaxMenuDataContract)Container.DataItem).Languagecode %></ItemTemplate></asp:TemplateField>
                                <asp:TemplateField HeaderText="Tên"><ItemTemplate><%# HttpUtility.HtmlEncode(((RelaxMenuDataContract)Container.DataItem).Name) %></ItemTemplate></asp:TemplateField>
                                <asp:TemplateField HeaderText="Từ khóa"><ItemTemplate><%# HttpUtility.HtmlEncode(((RelaxMenuDataContract)Container.DataItem).Keyword) %></ItemTemplate></asp:TemplateField>
                                <asp:TemplateField HeaderText="Mô tả"><ItemTemplate><%# HttpUtility.HtmlEncode(((RelaxMenuDataContract)Container.DataItem).Decription) %></ItemTemplate></asp:TemplateField>
                                <asp:TemplateField>
                                    <ItemTemplate><asp:LinkButton ID="lbtedit" runat="server" CommandName="cmd_edit" CommandArgument='<%# ((RelaxMenuDataContract)Container.DataItem).Languagecode %>'>Sửa</asp:LinkButton>
                                        <asp:LinkButton ID="lbtdelete" runat="server" CommandName="cmd_delete" CommandArgument='<%# ((RelaxMenuDataContract)Container.DataItem).Languagecode %>'>Xóa</asp:LinkButton></ItemTemplate>
                                </asp:TemplateField>
                            </Columns>
                        </asp:GridView>
                    </ContentTemplate>
                </asp:UpdatePanel>
            </ajaxToolkit:TabPanel>
        </ajaxToolkit:TabContainer>
        <p><asp:LinkButton ID="lbtSave6" runat="server" OnClick="lbtSaveMenu_Click">Lưu</asp:LinkButton> |
            <asp:LinkButton ID="lbtdonew2" runat="server" OnClick="lbtDonew_Click">Nhập lại</asp:LinkButton> |
            <asp:LinkButton ID="lbtback6" runat="server" OnClick="lbtback_Click">Quay lại</asp:LinkButton></p>
    </div>
</asp:Content>

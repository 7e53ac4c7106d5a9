<%@ Page Language="C#" MasterPageFile="~/Admin/Admin.master" AutoEventWireup="true" CodeBehind="Category.aspx.cs" Inherits="www.Admin.Category" %>
<%@ Register Assembly="www" Namespace="AjaxControlToolkit" TagPrefix="ajaxToolkit" %>
<%@ Import Namespace="Core.Contract.DataContract" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="false" />
    <div id="pnviews" runat="server">
        <h2>Danh mục</h2>
        <p>Nhóm: <asp:DropDownList ID="ddlType1" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlType_SelectedIndexChanged" />
            <asp:LinkButton ID="lbtinsert1" runat="server" OnClick="lbtinsert_Click">Thêm mới</asp:LinkButton> |
            <asp:LinkButton ID="lbtdel1" runat="server" OnClick="lbtdel_Click">Xóa</asp:LinkButton> |
            <asp:LinkButton ID="lbtrefresh1" runat="server" OnClick="lbtrefresh_Click">Làm mới</asp:LinkButton></p>
        <asp:GridView ID="grid_Category" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20"
            OnPageIndexChanging="grid_advertise_PageIndexChanging" OnRowCommand="grid_advertise_RowCommand">
            <Columns>
                <asp:TemplateField HeaderText="Id">
                    <ItemTemplate><asp:CheckBox ID="chkselect" runat="server" /> <asp:Label ID="lblid" runat="server" Text='<%# Eval("Id") %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="Name" HeaderText="Tên" />
                <asp:BoundField DataField="Keyword" HeaderText="Từ khóa" />
                <asp:BoundField DataField="Decription" HeaderText="Mô tả" />
                <asp:BoundField DataField="Ord" HeaderText="Thứ tự" />
                <asp:TemplateField HeaderText="Trạng thái">
                    <ItemTemplate><asp:LinkButton ID="lbtactive" runat="server" CommandName="cmd_active" CommandArgument='<%# Eval("Id") %>'
                        ToolTip='<%# www.Controllers.Utilities.TooltipActive((int)Eval("Active")) %>' Text='<%# www.Controllers.Utilities.Active((int)Eval("Active")) %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:LinkButton ID="lbtedit" runat="server" CommandName="cmd_edit" CommandArgument='<%# Eval("Id") %>'>Sửa</asp:LinkButton>
                        <asp:LinkButton ID="lbtdelete" runat="server" CommandName="cmd_delete" CommandArgument='<%# Eval("Id") %>'>Xóa</asp:LinkButton></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <p><asp:LinkButton ID="lbtinsert2" runat="server" OnClick="lbtinsert_Click">Thêm mới</asp:LinkButton> |
            <asp:LinkButton ID="lbtdel2" runat="server" OnClick="lbtdel_Click">Xóa</asp:LinkButton> |
            <asp:LinkButton ID="lbtrefress2" runat="server" OnClick="lbtrefresh_Click">Làm mới</asp:LinkButton></p>
    </div>
    <div id="pncontrols" runat="server" visible="false">
        <p><asp:LinkButton ID="lbtsave1" runat="server" OnClick="lbtsave_Click">Lưu</asp:LinkButton> |
            <asp:LinkButton ID="lbtdonew1" runat="server" OnClick="lbtdonew_Click">Nhập lại</asp:LinkButton> |
            <asp:LinkButton ID="lbtback1" runat="server" OnClick="lbtback_Click">Quay lại</asp:LinkButton></p>
        <ajaxToolkit:TabContainer ID="TabContainer2" runat="server">
            <ajaxToolkit:TabPanel ID="TabBusiness" runat="server" HeaderText="Danh mục">
                <p>Nhóm: <select id="ddlType" runat="server"></select></p>
                <p>Tên: <input type="text" id="txtname" runat="server" /></p>
                <p>Từ khóa: <input type="text" id="txtKeyword" runat="server" /></p>
                <p>Mô tả: <textarea id="txtdecription" runat="server" rows="3" cols="40"></textarea></p>
                <p>Thứ tự: <input type="text" id="txtord" runat="server" /></p>
                <p><input type="checkbox" id="chkactive" runat="server" /> Hiển thị</p>
            </ajaxToolkit:TabPanel>
            <ajaxToolkit:TabPanel ID="TabLanguage" runat="server" HeaderText="Ngôn ngữ khác">
                <asp:UpdatePanel ID="UpdatePanel1" runat="server">
                    <ContentTemplate>
                        <p>Ngôn ngữ: <select id="ddlLanguage" runat="server"></select></p>
                        <p>Tên: <input type="text" id="txtName_Value" runat="server" /></p>
                        <p>Từ khóa: <input type="text" id="txtKeywordValue" runat="server" /></p>
                        <p>Mô tả: <textarea id="txtDecription_Value" runat="server" rows="3" cols="40"></textarea></p>
                        <p><input type="button" id="btnThemValue" runat="server" value="Thêm ngôn ngữ" onserverclick="btnThemValue_Click" /></p>
                        <asp:GridView ID="grvNgonngu" runat="server" AutoGenerateColumns="false" OnRowCommand="grvNgonngu_RowCommand">
                            <Columns>
                                <asp:TemplateField HeaderText="Ngôn ngữ"><ItemTemplate><%# ((RelaxCategoryDataContract)Container.DataItem).Languagecode %></ItemTemplate></asp:TemplateField>
                                <asp:TemplateField HeaderText="Tên"><ItemTemplate><%# HttpUtility.HtmlEncode(((RelaxCategoryDataContract)Container.DataItem).Name) %></ItemTemplate></asp:TemplateField>
                                <asp:TemplateField HeaderText="Từ khóa"><ItemTemplate><%# HttpUtility.HtmlEncode(((RelaxCategoryDataContract)Container.DataItem).Keyword) %></ItemTemplate></asp:TemplateField>
                                <asp:TemplateField HeaderText="Mô tả"><ItemTemplate><%# HttpUtility.HtmlEncode(((RelaxCategoryDataContract)Container.DataItem).Decription) %></ItemTemplate></asp:TemplateField>
                                <asp:TemplateField>
                                    <ItemTemplate><asp:LinkButton ID="lbtedit" runat="server" CommandName="cmd_edit" CommandArgument='<%# ((RelaxCategoryDataContract)Container.DataItem).Languagecode %>'>Sửa</asp:LinkButton>
                                        <asp:LinkButton ID="lbtdelete" runat="server" CommandName="cmd_delete" CommandArgument='<%# ((RelaxCategoryDataContract)Container.DataItem).Languagecode %>'>Xóa</asp:LinkButton></ItemTemplate>
                                </asp:TemplateField>
                            </Columns>
                        </asp:GridView>
                    </ContentTemplate>
                </asp:UpdatePanel>
            </ajaxToolkit:TabPanel>
        </ajaxToolkit:TabContainer>
        <p><asp:LinkButton ID="lbtsave2" runat="server" OnClick="lbtsave_Click">Lưu</asp:LinkButton> |
            <asp:LinkButton ID="lbtdonew2" runat="server" OnClick="lbtdonew_Click">Nhập lại</asp:LinkButton> |
            <asp:LinkButton ID="lbtback2" runat="server" OnClick="lbtback_Click">Quay lại</asp:LinkButton></p>
    </div>
</asp:Content>

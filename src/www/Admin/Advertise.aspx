<%@ Page Language="C#" MasterPageFile="~/Admin/Admin.master" AutoEventWireup="true" CodeBehind="Advertise.aspx.cs" Inherits="www.Admin.Advertise" %>
<%@ Register Assembly="www" Namespace="AjaxControlToolkit" TagPrefix="ajaxToolkit" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <h2>Quảng cáo</h2>
    <div id="pnviews" runat="server">
        <p>Nhóm: <asp:DropDownList ID="ddlgroups" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlgroups_SelectedIndexChanged" />
           Ngôn ngữ: <asp:DropDownList ID="ddlLanguage1" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlLanguage_SelectedIndexChanged" /></p>
        <p><asp:LinkButton ID="lbtinsert1" runat="server" OnClick="lbtinsert_Click">Thêm mới</asp:LinkButton> |
           <asp:LinkButton ID="lbtdel1" runat="server" OnClick="lbtdel_Click">Xóa</asp:LinkButton> |
           <asp:LinkButton ID="lbtrefresh1" runat="server" OnClick="lbtrefresh_Click">Làm mới</asp:LinkButton></p>
        <asp:GridView ID="grid_advertise" runat="server" AutoGenerateColumns="false" AllowPaging="true"
            OnPageIndexChanging="grid_advertise_PageIndexChanging" OnRowCommand="grid_advertise_RowCommand">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:CheckBox ID="chkselect" runat="server" />
                        <asp:Label ID="lblid" runat="server" Text='<%# Eval("Id") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="Name" HeaderText="Tên" />
                <asp:TemplateField HeaderText="Ảnh">
                    <ItemTemplate><img src='../<%# Eval("Image") %>' alt='<%# Eval("Image") %>' height="40" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="Link" HeaderText="Liên kết" />
                <asp:BoundField DataField="Target" HeaderText="Target" />
                <asp:BoundField DataField="Ord" HeaderText="Thứ tự" />
                <asp:BoundField DataField="FromDate" HeaderText="Từ ngày" DataFormatString="{0:d}" />
                <asp:BoundField DataField="ToDate" HeaderText="Đến ngày" DataFormatString="{0:d}" />
                <asp:BoundField DataField="Price" HeaderText="Giá" DataFormatString="{0:#,##0}" />
                <asp:TemplateField HeaderText="Trạng thái">
                    <ItemTemplate>
                        <asp:LinkButton ID="lbtactive" runat="server" CommandName="cmd_active" CommandArgument='<%# Eval("Id") %>'
                            ToolTip='<%# www.Controllers.Utilities.TooltipActive((int)Eval("Active")) %>'><%# www.Controllers.Utilities.Active((int)Eval("Active")) %></asp:LinkButton>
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
        <p><asp:LinkButton ID="lbtinsert2" runat="server" OnClick="lbtinsert_Click">Thêm mới</asp:LinkButton> |
           <asp:LinkButton ID="lbtdel2" runat="server" OnClick="lbtdel_Click">Xóa</asp:LinkButton> |
           <asp:LinkButton ID="lbtrefress2" runat="server" OnClick="lbtrefresh_Click">Làm mới</asp:LinkButton></p>
    </div>
    <div id="pncontrols" runat="server" visible="false">
        <p><asp:LinkButton ID="lbtsave1" runat="server" OnClick="lbtsave_Click">Lưu</asp:LinkButton> |
           <asp:LinkButton ID="lbtdonew1" runat="server" OnClick="lbtdonew_Click">Làm lại</asp:LinkButton> |
           <asp:LinkButton ID="lbtback1" runat="server" OnClick="lbtback_Click">Quay lại</asp:LinkButton></p>
        <table>
            <tr><td>Ngôn ngữ</td><td><select id="ddlLanguage" runat="server"></select></td></tr>
            <tr><td>Tên</td><td><input type="text" id="txtname" runat="server" /></td></tr>
            <tr><td>Vị trí</td><td><select id="ddltype_advertise" runat="server"></select></td></tr>
            <tr><td>Ảnh</td><td><input type="file" id="fuadvertise" runat="server" /></td></tr>
            <tr><td>Liên kết</td><td><input type="text" id="txtlink" runat="server" /></td></tr>
            <tr><td>Target</td><td><select id="ddltype_link" runat="server"></select></td></tr>
            <tr><td>Giá</td><td><input type="text" id="txtprice" runat="server" /></td></tr>
            <tr><td>Từ ngày</td><td><asp:TextBox ID="txtDateBegin" runat="server" />
                <ajaxToolkit:CalendarExtender ID="CalendarExtender4" runat="server" TargetControlID="txtDateBegin" /></td></tr>
            <tr><td>Đến ngày</td><td><asp:TextBox ID="txtDateEnd" runat="server" />
                <ajaxToolkit:CalendarExtender ID="CalendarExtender3" runat="server" TargetControlID="txtDateEnd" /></td></tr>
            <tr><td>Mô tả</td><td><textarea id="txtdecription" runat="server" rows="4" cols="60"></textarea></td></tr>
            <tr><td>Thứ tự</td><td><input type="text" id="txtord" runat="server" /></td></tr>
            <tr><td>Hiển thị</td><td><input type="checkbox" id="chkactive" runat="server" /></td></tr>
        </table>
        <p><asp:LinkButton ID="lbtsave2" runat="server" OnClick="lbtsave_Click">Lưu</asp:LinkButton> |
           <asp:LinkButton ID="lbtdonew2" runat="server" OnClick="lbtdonew_Click">Làm lại</asp:LinkButton> |
           <asp:LinkButton ID="lbtback2" runat="server" OnClick="lbtback_Click">Quay lại</asp:LinkButton></p>
    </div>
</asp:Content>

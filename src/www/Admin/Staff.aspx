<%@ Page Language="C#" MasterPageFile="~/Admin/Admin.master" AutoEventWireup="true" CodeBehind="Staff.aspx.cs" Inherits="www.Admin.Staff" %>
<%@ Register Assembly="www" Namespace="AjaxControlToolkit" TagPrefix="ajaxToolkit" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <div id="pnview" runat="server">
        <h3>Nhân viên</h3>
        <p>
            <asp:LinkButton ID="lbtinsert1" runat="server" OnClick="lbtinsert_Click" Text="Thêm mới" />
            <asp:LinkButton ID="lbtdel1" runat="server" OnClick="lbtdel_Click" Text="Xóa" />
            <asp:LinkButton ID="lbtrefresh1" runat="server" OnClick="lbtrefresh_Click" Text="Làm mới" />
        </p>
        <asp:GridView ID="grid_staff" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20"
            OnPageIndexChanging="grid_advertise_PageIndexChanging" OnRowCommand="grid_advertise_RowCommand">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:CheckBox ID="chkselect" runat="server" />
                        <asp:Label ID="lblid" runat="server" Text='<%# Eval("Id") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="Name" HeaderText="Họ tên" />
                <asp:BoundField DataField="UserName" HeaderText="Tên đăng nhập" />
                <asp:ImageField DataImageUrlField="Image" DataImageUrlFormatString="~/{0}" HeaderText="Ảnh" ControlStyle-Width="50" />
                <asp:BoundField DataField="Birthday" HeaderText="Ngày sinh" DataFormatString="{0:d}" />
                <asp:TemplateField HeaderText="Giới tính"><ItemTemplate><%# www.Controllers.Utilities.Gender(Convert.ToInt32(Eval("Gender"))) %></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="Tel" HeaderText="Điện thoại" />
                <asp:BoundField DataField="Email" HeaderText="Email" />
                <asp:BoundField DataField="Ministry" HeaderText="Chức vụ" />
                <asp:TemplateField HeaderText="Trạng thái">
                    <ItemTemplate>
                        <asp:LinkButton ID="lbtactive" runat="server" CommandName="cmd_active" CommandArgument='<%# Eval("Id") %>' Text='<%# www.Controllers.Utilities.Active(Convert.ToInt32(Eval("Active"))) %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:LinkButton ID="lbtdetail" runat="server" CommandName="cmd_detail" CommandArgument='<%# Eval("Id") %>' Text="Chi tiết" />
                        <asp:LinkButton ID="lbtedit" runat="server" CommandName="cmd_edit" CommandArgument='<%# Eval("Id") %>' Text="Sửa" />
                        <asp:LinkButton ID="lbtdelete" runat="server" CommandName="cmd_delete" CommandArgument='<%# Eval("Id") %>' Text="Xóa" OnClientClick="return confirm('Xóa nhân viên này?');" />
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <p>
            <asp:LinkButton ID="lbtinsert2" runat="server" OnClick="lbtinsert_Click" Text="Thêm mới" />
            <asp:LinkButton ID="lbtdel2" runat="server" OnClick="lbtdel_Click" Text="Xóa" />
            <asp:LinkButton ID="lbtrefress2" runat="server" OnClick="lbtrefresh_Click" Text="Làm mới" />
        </p>
    </div>
    <div id="pncontrol" runat="server" visible="false">
        <p>
            <asp:LinkButton ID="lbtsave1" runat="server" OnClick="lbtsave_Click" Text="Lưu" />
            <asp:LinkButton ID="lbtdonew1" runat="server" OnClick="lbtdonew_Click" Text="Làm lại" />
            <asp:LinkButton ID="lbtback1" runat="server" OnClick="lbtback_Click" Text="Quay lại" />
        </p>
        <table>
            <tr><td>Họ tên</td><td><input type="text" id="txtname" runat="server" /></td></tr>
            <tr><td>Ngày sinh</td><td><asp:TextBox ID="txtbirthday" runat="server" />
                <ajaxToolkit:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="txtbirthday" Format="yyyy-MM-dd" /></td></tr>
            <tr><td>Giới tính</td><td><asp:DropDownList ID="ddlgender" runat="server">
                <asp:ListItem Value="1" Text="Nam" />
                <asp:ListItem Value="0" Text="Nữ" />
            </asp:DropDownList></td></tr>
            <tr><td>Ảnh</td><td><input type="file" id="fustaff" runat="server" /> <img id="img_upload" runat="server" alt="" /></td></tr>
            <tr><td>CMND</td><td><input type="text" id="txtidentification" runat="server" /></td></tr>
            <tr><td>Điện thoại</td><td><input type="text" id="txttel" runat="server" /></td></tr>
            <tr><td>Trình độ</td><td><input type="text" id="txtdegree" runat="server" /></td></tr>
            <tr><td>Chức vụ</td><td><input type="text" id="txtministry" runat="server" /></td></tr>
            <tr><td>Hệ số lương</td><td><input type="text" id="txtsalaryratio" runat="server" /></td></tr>
            <tr><td>Lương</td><td><input type="text" id="txtsalary" runat="server" /></td></tr>
            <tr><td>Phụ cấp</td><td><input type="text" id="txtallowance" runat="server" /></td></tr>
            <tr><td>Quê quán</td><td><input type="text" id="txthometown" runat="server" /></td></tr>
            <tr><td>Ngày bắt đầu</td><td><asp:TextBox ID="txtdatebegin" runat="server" />
                <ajaxToolkit:CalendarExtender ID="CalendarExtender2" runat="server" TargetControlID="txtdatebegin" Format="yyyy-MM-dd" /></td></tr>
            <tr><td>Ngày kết thúc</td><td><asp:TextBox ID="txtdateend" runat="server" />
                <ajaxToolkit:CalendarExtender ID="CalendarExtender3" runat="server" TargetControlID="txtdateend" Format="yyyy-MM-dd" /></td></tr>
            <tr><td>Email</td><td><input type="text" id="txtemail" runat="server" /></td></tr>
            <tr><td>Hoạt động</td><td><input type="checkbox" id="chkactive" runat="server" /></td></tr>
            <tr><td>Tên đăng nhập</td><td><input type="text" id="txtusername" runat="server" /></td></tr>
            <tr><td>Mật khẩu</td><td><input type="password" id="txtpassword" runat="server" /></td></tr>
            <tr><td>Nhập lại mật khẩu</td><td><input type="password" id="txtrepassword" runat="server" /></td></tr>
            <tr><td>Quyền</td><td><select id="ddlRole" runat="server">
                <option value="1">Quản trị</option>
                <option value="2">Biên tập</option>
                <option value="3">Nhân viên</option>
            </select></td></tr>
        </table>
        <p>
            <asp:LinkButton ID="lbtsave2" runat="server" OnClick="lbtsave_Click" Text="Lưu" />
            <asp:LinkButton ID="lbtdonew2" runat="server" OnClick="lbtdonew_Click" Text="Làm lại" />
            <asp:LinkButton ID="lbtback2" runat="server" OnClick="lbtback_Click" Text="Quay lại" />
        </p>
    </div>
    <div id="pndetaistaff" runat="server" visible="false">
        <p><asp:LinkButton ID="lbtback3" runat="server" OnClick="lbtback_Click" Text="Quay lại" /></p>
        <asp:FormView ID="frvstaff" runat="server">
            <ItemTemplate>
                <table>
                    <tr><td>Mã</td><td><%# Eval("Id") %></td></tr>
                    <tr><td>Họ tên</td><td><%# Eval("Name") %></td></tr>
                    <tr><td>Ảnh</td><td><img src='<%# ResolveUrl("~/" + Eval("Image")) %>' alt="" width="100" /></td></tr>
                    <tr><td>Ngày sinh</td><td><%# Eval("Birthday", "{0:d}") %></td></tr>
                    <tr><td>Giới tính</td><td><%# www.Controllers.Utilities.Gender(Convert.ToInt32(Eval("Gender"))) %></td></tr>
                    <tr><td>CMND</td><td><%# Eval("Identification") %></td></tr>
                    <tr><td>Điện thoại</td><td><%# Eval("Tel") %></td></tr>
                    <tr><td>Trình độ</td><td><%# Eval("Degree") %></td></tr>
                    <tr><td>Chức vụ</td><td><%# Eval("Ministry") %></td></tr>
                    <tr><td>Hệ số lương</td><td><%# Eval("SalaryRatio") %></td></tr>
                    <tr><td>Lương</td><td><%# Eval("Salary") %></td></tr>
                    <tr><td>Phụ cấp</td><td><%# Eval("Allowance") %></td></tr>
                    <tr><td>Quê quán</td><td><%# Eval("Hometown") %></td></tr>
                    <tr><td>Ngày bắt đầu</td><td><%# Eval("DateBegin", "{0:d}") %></td></tr>
                    <tr><td>Ngày kết thúc</td><td><%# Eval("DateEnd", "{0:d}") %></td></tr>
                    <tr><td>Email</td><td><%# Eval("Email") %></td></tr>
                    <tr><td>Trạng thái</td><td><%# www.Controllers.Utilities.Active(Convert.ToInt32(Eval("Active"))) %></td></tr>
                </table>
            </ItemTemplate>
        </asp:FormView>
        <p><asp:LinkButton ID="lbtback4" runat="server" OnClick="lbtback_Click" Text="Quay lại" /></p>
    </div>
</asp:Content>

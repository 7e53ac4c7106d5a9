<%@ Page Language="C#" MasterPageFile="~/Admin/Admin.master" AutoEventWireup="true" CodeBehind="Contact.aspx.cs" Inherits="www.Admin.Contact" ValidateRequest="false" %>
<%@ Register Assembly="www" Namespace="AjaxControlToolkit" TagPrefix="ajaxToolkit" %>
<%@ Register Assembly="www" Namespace="FredCK.FCKeditorV2" TagPrefix="FCKeditorV2" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <h2>Liên hệ</h2>
    <asp:UpdatePanel ID="UpdatePanel2" runat="server">
        <ContentTemplate>
            <ajaxToolkit:TabContainer ID="TabContainer1" runat="server">
                <ajaxToolkit:TabPanel ID="TabPanel1" runat="server" HeaderText="Thư liên hệ">
                    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
                        <ContentTemplate>
                            <div id="pnview" runat="server">
                                <p><asp:LinkButton ID="lbtdel1" runat="server" OnClick="lbtdel_Click">Xóa</asp:LinkButton> |
                                   <asp:LinkButton ID="lbtrefresh1" runat="server" OnClick="lbtrefresh_Click">Làm mới</asp:LinkButton></p>
                                <asp:GridView ID="grid_contact" runat="server" AutoGenerateColumns="false" OnRowCommand="grid_contact_RowCommand">
                                    <Columns>
                                        <asp:TemplateField>
                                            <ItemTemplate>
                                                <asp:CheckBox ID="chkselect" runat="server" />
                                                <asp:Label ID="lblid" runat="server" Text='<%# Eval("Id") %>' />
                                            </ItemTemplate>
                                        </asp:TemplateField>
                                        <asp:BoundField DataField="Name" HeaderText="Họ tên" />
                                        <asp:BoundField DataField="Email" HeaderText="E-mail" />
                                        <asp:BoundField DataField="Title" HeaderText="Tiêu đề" />
                                        <asp:BoundField DataField="Date" HeaderText="Ngày" DataFormatString="{0:d}" />
                                        <asp:TemplateField HeaderText="Trả lời">
                                            <ItemTemplate><%# www.Controllers.Utilities.Isanswer((int)Eval("IsAnswer")) %></ItemTemplate>
                                        </asp:TemplateField>
                                        <asp:TemplateField HeaderText="Trạng thái">
                                            <ItemTemplate>
                                                <asp:LinkButton ID="lbtactive" runat="server" CommandName="cmd_active" CommandArgument='<%# Eval("Id") %>'><%# www.Controllers.Utilities.Active((int)Eval("Active")) %></asp:LinkButton>
                                            </ItemTemplate>
                                        </asp:TemplateField>
                                        <asp:TemplateField>
                                            <ItemTemplate>
                                                <asp:LinkButton ID="lbtdetail" runat="server" CommandName="cmd_detail" CommandArgument='<%# Eval("Id") %>'>Xem</asp:LinkButton>
                                                <asp:LinkButton ID="lbtanswer" runat="server" CommandName="cmd_answer" CommandArgument='<%# Eval("Id") %>'>Trả lời</asp:LinkButton>
                                                <asp:LinkButton ID="lbtdelete" runat="server" CommandName="cmd_delete" CommandArgument='<%# Eval("Id") %>'>Xóa</asp:LinkButton>
                                            </ItemTemplate>
                                        </asp:TemplateField>
                                    </Columns>
                                </asp:GridView>
                                <p><asp:LinkButton ID="lbtdel2" runat="server" OnClick="lbtdel_Click">Xóa</asp:LinkButton> |
                                   <asp:LinkButton ID="lbtrefress2" runat="server" OnClick="lbtrefresh_Click">Làm mới</asp:LinkButton></p>
                            </div>
                            <div id="pndetail" runat="server" visible="false">
                                <p><asp:LinkButton ID="lbtback1" runat="server" OnClick="lbtback_Click">Quay lại</asp:LinkButton></p>
                                <asp:FormView ID="frvcontact" runat="server">
                                    <ItemTemplate>
                                        <p>Họ tên: <%# ((Core.Contract.DataContract.RelaxContactDataContract)Container.DataItem).Name %></p>
                                        <p>Công ty: <%# ((Core.Contract.DataContract.RelaxContactDataContract)Container.DataItem).Company %></p>
                                        <p>Địa chỉ: <%# ((Core.Contract.DataContract.RelaxContactDataContract)Container.DataItem).Address %></p>
                                        <p>Điện thoại: <%# ((Core.Contract.DataContract.RelaxContactDataContract)Container.DataItem).Tel %></p>
                                        <p>E-mail: <%# ((Core.Contract.DataContract.RelaxContactDataContract)Container.DataItem).Email %></p>
                                        <p>Ngày: <%# ((Core.Contract.DataContract.RelaxContactDataContract)Container.DataItem).Date %></p>
                                        <p>Tiêu đề: <%# ((Core.Contract.DataContract.RelaxContactDataContract)Container.DataItem).Title %></p>
                                        <div><%# ((Core.Contract.DataContract.RelaxContactDataContract)Container.DataItem).Detail %></div>
                                    </ItemTemplate>
                                </asp:FormView>
                                <p><asp:LinkButton ID="lbtback2" runat="server" OnClick="lbtback_Click">Quay lại</asp:LinkButton></p>
                            </div>
                            <div id="pnfeedback" runat="server" visible="false">
                                <p><asp:LinkButton ID="lbtsend1" runat="server" OnClick="lbtsend_Click">Gửi</asp:LinkButton> |
                                   <asp:LinkButton ID="lbthuy1" runat="server" OnClick="lbthuy_Click">Hủy</asp:LinkButton> |
                                   <asp:LinkButton ID="lbtback3" runat="server" OnClick="lbtback_Click">Quay lại</asp:LinkButton></p>
                                <table>
                                    <tr><td>Gửi tới</td><td><input type="text" id="txtmailto" runat="server" /></td></tr>
                                    <tr><td>Mail gửi</td><td><input type="text" id="txtmailfrom" runat="server" /></td></tr>
                                    <tr><td>Mật khẩu</td><td><input type="password" id="txtpassword" runat="server" /></td></tr>
                                    <tr><td>Tiêu đề</td><td><input type="text" id="txtname" runat="server" /></td></tr>
                                    <tr><td>Nội dung</td><td><FCKeditorV2:FCKeditor ID="txtdetail1" runat="server" /></td></tr>
                                </table>
                                <p><asp:LinkButton ID="lbtsend2" runat="server" OnClick="lbtsend_Click">Gửi</asp:LinkButton> |
                                   <asp:LinkButton ID="lbthuy2" runat="server" OnClick="lbthuy_Click">Hủy</asp:LinkButton> |
                                   <asp:LinkButton ID="lbtback4" runat="server" OnClick="lbtback_Click">Quay lại</asp:LinkButton></p>
                            </div>
                            <div id="pnMessage" runat="server" visible="false"><span id="lblMessage" runat="server"></span></div>
                        </ContentTemplate>
                    </asp:UpdatePanel>
                </ajaxToolkit:TabPanel>
                <ajaxToolkit:TabPanel ID="TabPanel2" runat="server" HeaderText="Thông tin liên hệ">
                    <div id="pnviewinfo" runat="server">
                        <p><asp:LinkButton ID="lbtinsertinfo1" runat="server" OnClick="lbtinsertinfo_Click">Thêm mới</asp:LinkButton> |
                           <asp:LinkButton ID="lbtdeleteinfo1" runat="server" OnClick="lbtdeleteinfo_Click">Xóa</asp:LinkButton> |
                           <asp:LinkButton ID="lbtrefressinfo1" runat="server" OnClick="lbtrefressinfo_Click">Làm mới</asp:LinkButton></p>
                        <asp:GridView ID="grid_info" runat="server" AutoGenerateColumns="false" OnRowCommand="grid_info_RowCommand">
                            <Columns>
                                <asp:TemplateField>
                                    <ItemTemplate>
                                        <asp:CheckBox ID="chkselect" runat="server" />
                                        <asp:Label ID="lblid" runat="server" Text='<%# Eval("Id") %>' />
                                    </ItemTemplate>
                                </asp:TemplateField>
                                <asp:BoundField DataField="Title" HeaderText="Tiêu đề" />
                                <asp:BoundField DataField="Company" HeaderText="Công ty" />
                                <asp:BoundField DataField="Date" HeaderText="Ngày" DataFormatString="{0:d}" />
                                <asp:TemplateField HeaderText="Trạng thái">
                                    <ItemTemplate>
                                        <asp:LinkButton ID="lbtactive" runat="server" CommandName="cmd_active" CommandArgument='<%# Eval("Id") %>'><%# www.Controllers.Utilities.Active((int)Eval("Active")) %></asp:LinkButton>
                                    </ItemTemplate>
                                </asp:TemplateField>
                                <asp:TemplateField>
                                    <ItemTemplate>
                                        <asp:LinkButton ID="lbtdetail" runat="server" CommandName="cmd_detail" CommandArgument='<%# Eval("Id") %>'>Xem</asp:LinkButton>
                                        <asp:LinkButton ID="lbtedit" runat="server" CommandName="cmd_edit" CommandArgument='<%# Eval("Id") %>'>Sửa</asp:LinkButton>
                                        <asp:LinkButton ID="lbtdelete" runat="server" CommandName="cmd_delete" CommandArgument='<%# Eval("Id") %>'>Xóa</asp:LinkButton>
                                    </ItemTemplate>
                                </asp:TemplateField>
                            </Columns>
                        </asp:GridView>
                        <p><asp:LinkButton ID="lbtinsertinfo2" runat="server" OnClick="lbtinsertinfo_Click">Thêm mới</asp:LinkButton> |
                           <asp:LinkButton ID="lbtdeleteinfo2" runat="server" OnClick="lbtdeleteinfo_Click">Xóa</asp:LinkButton> |
                           <asp:LinkButton ID="lbtrefressinfo2" runat="server" OnClick="lbtrefressinfo_Click">Làm mới</asp:LinkButton></p>
                    </div>
                    <div id="pncontrolinfo" runat="server" visible="false">
                        <p><asp:LinkButton ID="lbtsaveinfo1" runat="server" OnClick="lbtsaveinfo_Click">Lưu</asp:LinkButton> |
                           <asp:LinkButton ID="lbtdonewinfo1" runat="server" OnClick="lbtdonewinfo_Click">Làm lại</asp:LinkButton> |
                           <asp:LinkButton ID="lbtbackinfo1" runat="server" OnClick="lbtbackinfo_Click">Quay lại</asp:LinkButton></p>
                        <table>
                            <tr><td>Tiêu đề</td><td><input type="text" id="txttitleinfo" runat="server" /></td></tr>
                            <tr><td>Công ty</td><td><input type="text" id="txtcompanyinfo" runat="server" /></td></tr>
                            <tr><td>Nội dung</td><td><FCKeditorV2:FCKeditor ID="txtdetailContact" runat="server" /></td></tr>
                            <tr><td>Ngày</td><td><asp:TextBox ID="txtdateinfo" runat="server" />
                                <ajaxToolkit:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="txtdateinfo" /></td></tr>
                            <tr><td>Hiển thị</td><td><input type="checkbox" id="chkactiveinfo" runat="server" /></td></tr>
                        </table>
                        <p><asp:LinkButton ID="lbtsaveinfo2" runat="server" OnClick="lbtsaveinfo_Click">Lưu</asp:LinkButton> |
                           <asp:LinkButton ID="lbtdonewinfo2" runat="server" OnClick="lbtdonewinfo_Click">Làm lại</asp:LinkButton> |
                           <asp:LinkButton ID="lbtbackinfo2" runat="server" OnClick="lbtbackinfo_Click">Quay lại</asp:LinkButton></p>
                    </div>
                    <div id="pndetaiinfo" runat="server" visible="false">
                        <p><asp:LinkButton ID="lbtbackinfo3" runat="server" OnClick="lbtbackinfo_Click">Quay lại</asp:LinkButton></p>
                        <asp:FormView ID="frv_detailinfo" runat="server">
                            <ItemTemplate>
                                <p>Tiêu đề: <%# ((Core.Contract.DataContract.RelaxContactDataContract)Container.DataItem).Title %></p>
                                <p>Công ty: <%# ((Core.Contract.DataContract.RelaxContactDataContract)Container.DataItem).Company %></p>
                                <p>Địa chỉ: <%# ((Core.Contract.DataContract.RelaxContactDataContract)Container.DataItem).Address %></p>
                                <p>Điện thoại: <%# ((Core.Contract.DataContract.RelaxContactDataContract)Container.DataItem).Tel %></p>
                                <p>E-mail: <%# ((Core.Contract.DataContract.RelaxContactDataContract)Container.DataItem).Email %></p>
                                <p>Ngày: <%# ((Core.Contract.DataContract.RelaxContactDataContract)Container.DataItem).Date %></p>
                                <div><%# HttpUtility.HtmlDecode(((Core.Contract.DataContract.RelaxContactDataContract)Container.DataItem).Detail) %></div>
                            </ItemTemplate>
                        </asp:FormView>
                        <p><asp:LinkButton ID="lbtbackinfo4" runat="server" OnClick="lbtbackinfo_Click">Quay lại</asp:LinkButton></p>
                    </div>
                    <div id="pnMesageInfo" runat="server" visible="false"><span id="lblMessageInfo" runat="server"></span></div>
                </ajaxToolkit:TabPanel>
            </ajaxToolkit:TabContainer>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>

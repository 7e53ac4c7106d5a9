<%@ Page Language="C#" MasterPageFile="~/Admin/Admin.master" AutoEventWireup="true" CodeBehind="PostPhoto.aspx.cs" Inherits="www.Admin.PostPhoto" %>
<%@ Register Assembly="www" Namespace="AjaxControlToolkit" TagPrefix="ajaxToolkit" %>
<%@ Register Assembly="www" Namespace="FredCK.FCKeditorV2" TagPrefix="FCKeditorV2" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <h2>Đăng ảnh</h2>
    <div id="pnviews" runat="server">
        <p>Danh mục: <asp:DropDownList ID="ddlCategory1" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlgroups_SelectedIndexChanged" /></p>
        <p>
            <asp:LinkButton ID="lbtinsert1" runat="server" OnClick="lbtinsert_Click">Thêm mới</asp:LinkButton> |
            <asp:LinkButton ID="lbtdel1" runat="server" OnClick="lbtdel_Click">Xóa</asp:LinkButton> |
            <asp:LinkButton ID="lbtrefresh1" runat="server" OnClick="lbtrefresh_Click">Làm mới</asp:LinkButton>
        </p>
        <asp:GridView ID="grid_PostConfide" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20"
            OnPageIndexChanging="grid_advertise_PageIndexChanging" OnRowCommand="grid_advertise_RowCommand" OnRowDataBound="grid_PostConfide_RowDataBound">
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
                <asp:TemplateField HeaderText="Người đăng">
                    <ItemTemplate>
                        <asp:Label ID="lblUserId" runat="server" Text='<%# Eval("Userid") %>' />
                        <asp:Label ID="lblUserName" runat="server" />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Hiển thị">
                    <ItemTemplate>
                        <asp:LinkButton ID="lbtactive" runat="server" CommandName="cmd_active" CommandArgument='<%# Eval("Id") %>'><%# Eval("Active") %></asp:LinkButton>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:LinkButton ID="lbtDetail" runat="server" CommandName="cmd_Detail" CommandArgument='<%# Eval("Id") %>'>Chi tiết</asp:LinkButton>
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
        <ajaxToolkit:TabContainer ID="TabContainer2" runat="server">
            <ajaxToolkit:TabPanel ID="TabBusiness" runat="server" HeaderText="Thông tin chung">
                <p>Danh mục: <select id="ddlCategory" runat="server"></select></p>
                <p>Tên: <input type="text" id="txtname" runat="server" /></p>
                <p>
                    <asp:RadioButton ID="radSingleSelect" runat="server" GroupName="select" Checked="true" AutoPostBack="true" OnCheckedChanged="radSelect_CheckedChanged" Text="Một ảnh" />
                    <asp:RadioButton ID="radMultiSelect" runat="server" GroupName="select" AutoPostBack="true" OnCheckedChanged="radSelect_CheckedChanged" Text="Nhiều ảnh (trong nội dung)" />
                </p>
                <div id="selectSingle" runat="server"><p>Ảnh: <input type="file" id="fuUpload" runat="server" /></p></div>
                <div id="selectMulti" runat="server" visible="false"><p>Nội dung:</p><FCKeditorV2:FCKeditor ID="txtDetail" runat="server" /></div>
                <p>Thứ tự: <input type="text" id="txtord" runat="server" /></p>
                <p><input type="checkbox" id="chkactive" runat="server" /> Hiển thị</p>
            </ajaxToolkit:TabPanel>
            <ajaxToolkit:TabPanel ID="TabLanguage" runat="server" HeaderText="Ngôn ngữ khác">
                <asp:UpdatePanel ID="UpdatePanel1" runat="server">
                    <ContentTemplate>
                        <p>Ngôn ngữ: <select id="ddlLanguage" runat="server"></select></p>
                        <p>Tên: <input type="text" id="txtName_Value" runat="server" /></p>
                        <p>
                            <asp:RadioButton ID="radSingleSelectValue" runat="server" GroupName="selectValue" Checked="true" AutoPostBack="true" OnCheckedChanged="radSelectValue_CheckedChanged" Text="Một ảnh" />
                            <asp:RadioButton ID="radMultiSelectValue" runat="server" GroupName="selectValue" AutoPostBack="true" OnCheckedChanged="radSelectValue_CheckedChanged" Text="Nhiều ảnh (trong nội dung)" />
                        </p>
                        <div id="imgSingleValue" runat="server"><p>Ảnh: <input type="file" id="fuUploadValue" runat="server" /></p></div>
                        <div id="imgMultiValue" runat="server" visible="false"><p>Nội dung:</p><FCKeditorV2:FCKeditor ID="txtDetailValue" runat="server" /></div>
                        <p><input type="button" id="btnThemValue" runat="server" value="Thêm ngôn ngữ" onserverclick="btnThemValue_Click" /></p>
                        <asp:GridView ID="grvNgonngu" runat="server" AutoGenerateColumns="false" OnRowCommand="grvNgonngu_RowCommand">
                            <Columns>
                                <asp:BoundField DataField="Languagecode" HeaderText="Ngôn ngữ" />
                                <asp:BoundField DataField="Name" HeaderText="Tên" />
                                <asp:TemplateField HeaderText="Ảnh">
                                    <ItemTemplate><img src='../<%# Eval("Image") %>' alt="" width="80" /></ItemTemplate>
                                </asp:TemplateField>
                                <asp:TemplateField>
                                    <ItemTemplate>
                                        <asp:LinkButton ID="lbtedit" runat="server" CommandName="cmd_edit" CommandArgument='<%# Eval("Languagecode") %>'>Sửa</asp:LinkButton>
                                        <asp:LinkButton ID="lbtdelete" runat="server" CommandName="cmd_delete" CommandArgument='<%# Eval("Languagecode") %>'>Xóa</asp:LinkButton>
                                    </ItemTemplate>
                                </asp:TemplateField>
                            </Columns>
                        </asp:GridView>
                    </ContentTemplate>
                    <Triggers>
                        <asp:PostBackTrigger ControlID="btnThemValue" />
                    </Triggers>
                </asp:UpdatePanel>
            </ajaxToolkit:TabPanel>
        </ajaxToolkit:TabContainer>
        <p>
            <asp:LinkButton ID="lbtsave2" runat="server" OnClick="lbtsave_Click">Lưu</asp:LinkButton> |
            <asp:LinkButton ID="lbtdonew2" runat="server" OnClick="lbtdonew_Click">Nhập lại</asp:LinkButton> |
            <asp:LinkButton ID="lbtback2" runat="server" OnClick="lbtback_Click">Quay lại</asp:LinkButton>
        </p>
    </div>
    <div id="pnDetail" runat="server" visible="false">
        <p><asp:LinkButton ID="LinkButton3" runat="server" OnClick="lbtback_Click">Quay lại</asp:LinkButton></p>
        <asp:FormView ID="frmDetail" runat="server">
            <ItemTemplate>
                <h3><%# Eval("Name") %></h3>
                <p>Mã: <%# Eval("Id") %> | Ngôn ngữ: <%# Eval("Languagecode") %> | Danh mục: <%# Eval("CategoryId") %> | Ngày: <%# Eval("Date") %></p>
                <p>Người đăng: <%# Eval("Userid") %> | Thứ tự: <%# Eval("Priority") %> | Trạng thái: <%# Eval("Active") %></p>
                <p><img src='../<%# Eval("Image") %>' alt="" /></p>
                <div><%# HttpUtility.HtmlDecode(Convert.ToString(Eval("Detail"))) %></div>
            </ItemTemplate>
        </asp:FormView>
        <p><asp:LinkButton ID="LinkButton1" runat="server" OnClick="lbtback_Click">Quay lại</asp:LinkButton></p>
    </div>
    <div id="pnLink" runat="server" visible="false">
        <p>Liên kết:</p>
        <div id="lblMessageLink" runat="server"></div>
    </div>
</asp:Content>

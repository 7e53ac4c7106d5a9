<%@ Page Language="C#" MasterPageFile="~/Admin/Admin.master" AutoEventWireup="true" CodeBehind="PostConfide.aspx.cs" Inherits="www.Admin.PostConfide" ValidateRequest="false" %>
<%@ Register Assembly="www" Namespace="AjaxControlToolkit" TagPrefix="ajaxToolkit" %>
<%@ Register Assembly="www" Namespace="FredCK.FCKeditorV2" TagPrefix="FCKeditorV2" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <h2>Đăng bài</h2>
    <div id="pnviews" runat="server">
        <p>Danh mục: <asp:DropDownList ID="ddlCategory1" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlgroups_SelectedIndexChanged" /></p>
        <p>
            <asp:LinkButton ID="lbtinsert1" runat="server" OnClick="lbtinsert_Click">Thêm mới</asp:LinkButton>
            <asp:LinkButton ID="lbtdel1" runat="server" OnClick="lbtdel_Click">Xóa</asp:LinkButton>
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
                <asp:TemplateField HeaderText="Tiêu đề">
                    <ItemTemplate><%# Eval("Name") %></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Ảnh">
                    <ItemTemplate><img src='<%# "../" + Eval("Image") %>' width="60" alt="" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Ngày">
                    <ItemTemplate><%# Eval("Date") %></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Người đăng">
                    <ItemTemplate>
                        <asp:Label ID="lblUserId" runat="server" Text='<%# Eval("Userid") %>' Visible="false" />
                        <asp:Label ID="lblUserName" runat="server" />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Kích hoạt">
                    <ItemTemplate>
                        <asp:LinkButton ID="lbtactive" runat="server" CommandName="cmd_active" CommandArgument='<%# Eval("Id") %>'><%# Eval("Active") %></asp:LinkButton>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:LinkButton ID="lbtdetail" runat="server" CommandName="cmd_Detail" CommandArgument='<%# Eval("Id") %>'>Xem</asp:LinkButton>
                        <asp:LinkButton ID="lbtedit" runat="server" CommandName="cmd_edit" CommandArgument='<%# Eval("Id") %>'>Sửa</asp:LinkButton>
                        <asp:LinkButton ID="lbtdelete" runat="server" CommandName="cmd_delete" CommandArgument='<%# Eval("Id") %>'>Xóa</asp:LinkButton>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <p>
            <asp:LinkButton ID="lbtinsert2" runat="server" OnClick="lbtinsert_Click">Thêm mới</asp:LinkButton>
            <asp:LinkButton ID="lbtdel2" runat="server" OnClick="lbtdel_Click">Xóa</asp:LinkButton>
            <asp:LinkButton ID="lbtrefress2" runat="server" OnClick="lbtrefresh_Click">Làm mới</asp:LinkButton>
        </p>
    </div>
    <div id="pncontrols" runat="server" visible="false">
        <p>
            <asp:LinkButton ID="lbtsave1" runat="server" OnClick="lbtsave_Click">Lưu</asp:LinkButton>
            <asp:LinkButton ID="lbtdonew1" runat="server" OnClick="lbtdonew_Click">Làm lại</asp:LinkButton>
            <asp:LinkButton ID="lbtback1" runat="server" OnClick="lbtback_Click">Quay lại</asp:LinkButton>
        </p>
        <ajaxToolkit:TabContainer ID="TabContainer2" runat="server">
            <ajaxToolkit:TabPanel ID="TabBusiness" runat="server" HeaderText="Thông tin (Tiếng Việt)">
                <p>Danh mục: <select id="ddlCategory" runat="server"></select></p>
                <p>Tiêu đề: <input type="text" id="txtname" runat="server" /></p>
                <p>Ảnh: <input type="file" id="fuUpload" runat="server" /></p>
                <p>Từ khóa: <input type="text" id="txtKeyword" runat="server" /></p>
                <p>Mô tả: <textarea id="txtdecription" runat="server" rows="3" cols="60"></textarea></p>
                <p>Nội dung: <FCKeditorV2:FCKeditor ID="txtDetail" runat="server" Rows="8" Columns="60" /></p>
                <p>Thứ tự: <input type="text" id="txtord" runat="server" /></p>
                <p><input type="checkbox" id="chkactive" runat="server" /> Kích hoạt</p>
            </ajaxToolkit:TabPanel>
            <ajaxToolkit:TabPanel ID="TabLanguage" runat="server" HeaderText="Ngôn ngữ khác">
                <asp:UpdatePanel ID="UpdatePanel1" runat="server">
                    <ContentTemplate>
                        <p>Ngôn ngữ: <select id="ddlLanguage" runat="server"></select></p>
                        <p>Tiêu đề: <input type="text" id="txtName_Value" runat="server" /></p>
                        <p>Từ khóa: <input type="text" id="txtKeywordValue" runat="server" /></p>
                        <p>Mô tả: <textarea id="txtDecription_Value" runat="server" rows="3" cols="60"></textarea></p>
                        <p>Nội dung: <FCKeditorV2:FCKeditor ID="txtDetailValue" runat="server" Rows="8" Columns="60" /></p>
                        <p><input type="submit" id="btnThemValue" runat="server" value="Thêm ngôn ngữ" onserverclick="btnThemValue_Click" /></p>
                        <asp:GridView ID="grvNgonngu" runat="server" AutoGenerateColumns="false" OnRowCommand="grvNgonngu_RowCommand">
                            <Columns>
                                <asp:TemplateField HeaderText="Ngôn ngữ">
                                    <ItemTemplate><%# Eval("Languagecode") %></ItemTemplate>
                                </asp:TemplateField>
                                <asp:TemplateField HeaderText="Tiêu đề">
                                    <ItemTemplate><%# Eval("Name") %></ItemTemplate>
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
                </asp:UpdatePanel>
            </ajaxToolkit:TabPanel>
        </ajaxToolkit:TabContainer>
        <p>
            <asp:LinkButton ID="lbtsave2" runat="server" OnClick="lbtsave_Click">Lưu</asp:LinkButton>
            <asp:LinkButton ID="lbtdonew2" runat="server" OnClick="lbtdonew_Click">Làm lại</asp:LinkButton>
            <asp:LinkButton ID="lbtback2" runat="server" OnClick="lbtback_Click">Quay lại</asp:LinkButton>
        </p>
    </div>
    <div id="pnDetail" runat="server" visible="false">
        <p><asp:LinkButton ID="LinkButton3" runat="server" OnClick="lbtback_Click">Quay lại</asp:LinkButton></p>
        <asp:FormView ID="frmDetail" runat="server">
            <ItemTemplate>
                <h3><%# Eval("Name") %></h3>
                <p>Danh mục: <%# Eval("CategoryId") %> · Ngày: <%# Eval("Date") %> · Kích hoạt: <%# Eval("Active") %> · Lượt xem: <%# Eval("View") %></p>
                <p><img src='<%# "../" + Eval("Image") %>' width="200" alt="" /></p>
                <p>Từ khóa: <%# Eval("Keyword") %></p>
                <p><%# Eval("Decription") %></p>
                <div><%# HttpUtility.HtmlDecode((string)Eval("Detail")) %></div>
            </ItemTemplate>
        </asp:FormView>
        <p><asp:LinkButton ID="LinkButton1" runat="server" OnClick="lbtback_Click">Quay lại</asp:LinkButton></p>
    </div>
    <div id="pnLink" runat="server" visible="false">
        <p>Liên kết:</p>
        <div id="lblMessageLink" runat="server"></div>
    </div>
</asp:Content>

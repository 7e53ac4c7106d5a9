<%@ Page Language="C#" MasterPageFile="~/Admin/Admin.master" AutoEventWireup="true" CodeBehind="GrandRole.aspx.cs" Inherits="www.Admin.GrandRole" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Quyền đã cấp</h3>
    <asp:GridView ID="grvExists" runat="server" AutoGenerateColumns="false" OnRowCommand="grvExists_RowCommand" OnRowDataBound="grvExists_RowDataBound">
        <Columns>
            <asp:ButtonField CommandName="Select" Text="Chọn" />
            <asp:BoundField DataField="Name" HeaderText="Chức năng" />
            <asp:TemplateField HeaderText="Trạng thái">
                <ItemTemplate>
                    <asp:LinkButton ID="lbtactive" runat="server" CommandName="cmd_Active" CommandArgument='<%# Eval("Id") %>' Text='<%# www.Controllers.Utilities.Active(Convert.ToInt32(Eval("Active"))) %>' />
                </ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField>
                <ItemTemplate>
                    <asp:LinkButton ID="lbtdelete" runat="server" CommandName="cmd_Delete" CommandArgument='<%# Eval("Id") %>' Text="Hủy quyền" />
                    <asp:GridView ID="grvSubExists" runat="server" AutoGenerateColumns="false" OnRowCommand="grvSubExists_RowCommand">
                        <Columns>
                            <asp:BoundField DataField="Name" HeaderText="Chức năng con" />
                            <asp:TemplateField>
                                <ItemTemplate>
                                    <asp:LinkButton ID="lbtdeletesub" runat="server" CommandName="cmd_DeleteSub" CommandArgument='<%# Eval("Id") %>' Text="Hủy quyền" />
                                </ItemTemplate>
                            </asp:TemplateField>
                        </Columns>
                    </asp:GridView>
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <h3>Chức năng chưa cấp</h3>
    <asp:GridView ID="grvnotmap" runat="server" AutoGenerateColumns="false" OnRowCommand="grvnotmap_RowCommand" OnRowDataBound="grvnotmap_RowDataBound">
        <Columns>
            <asp:ButtonField CommandName="Select" Text="Chọn" />
            <asp:BoundField DataField="Name" HeaderText="Chức năng" />
            <asp:BoundField DataField="Link" HeaderText="Liên kết" />
            <asp:TemplateField>
                <ItemTemplate>
                    <asp:LinkButton ID="lbtinsert" runat="server" CommandName="cmd_insert" CommandArgument='<%# Eval("Id") %>' Text="Cấp quyền" />
                    <asp:GridView ID="grvnotmapSub" runat="server" AutoGenerateColumns="false" Visible="false">
                        <Columns>
                            <asp:BoundField DataField="Name" HeaderText="Chức năng con" />
                        </Columns>
                    </asp:GridView>
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>

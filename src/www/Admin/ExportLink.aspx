<%@ Page Language="C#" MasterPageFile="~/Admin/Admin.master" AutoEventWireup="true" CodeBehind="ExportLink.aspx.cs" Inherits="www.Admin.ExportLink" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Xuất liên kết</h2>
    <div id="pnviews" runat="server">
        <p>Danh mục: <asp:DropDownList ID="ddlCategory1" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlgroups_SelectedIndexChanged" />
           Ngôn ngữ: <asp:DropDownList ID="ddlLanguage" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlgroups_SelectedIndexChanged" /></p>
        <p><asp:LinkButton ID="lblPrint" runat="server" OnClick="lbtPrint_Click">Xuất Excel</asp:LinkButton></p>
        <asp:GridView ID="grid_PostConfide" runat="server" AutoGenerateColumns="false" AllowPaging="true"
            OnPageIndexChanging="grid_advertise_PageIndexChanging">
            <Columns>
                <asp:BoundField DataField="Link" HeaderText="Link" />
            </Columns>
        </asp:GridView>
        <p><asp:LinkButton ID="lblPrint1" runat="server" OnClick="lbtPrint_Click">Xuất Excel</asp:LinkButton></p>
    </div>
</asp:Content>

<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<H.Models.RouteSetting[]>" %>

<asp:Content ContentPlaceHolderID="TitleContent" runat="server">路由规则</asp:Content>

<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>路由规则</h2>
    <p><%= Html.ActionLink("新建路由", "Create") %> | <%= Html.ActionLink("重新加载路由", "Load") %> (修改后需重新加载才生效)</p>
    <table>
        <tr><th>名称</th><th>URL</th><th>默认值</th><th>约束</th><th>顺序</th><th>描述</th><th>状态</th><th>操作</th></tr>
    <% foreach (var item in Model ?? new RouteSetting[0]) {
           bool enable = item.Enable == true; %>
        <tr>
            <td><%= Html.Encode(item.Name) %></td>
            <td><%= Html.Encode(item.Url) %></td>
            <td><%= Html.Encode(item.Defaults) %></td>
            <td><%= Html.Encode(item.Constraints) %></td>
            <td><%= item.Sequence %></td>
            <td><%= Html.Encode(item.Description) %></td>
            <td><%= enable ? "启用" : "已禁用" %></td>
            <td>
                <%= Html.ActionLink("修改", "Edit", new { id = item.ID }) %>
                <%= Html.ActionLink(enable ? "禁用" : "启用", "ChangEnable", new { id = item.ID, enable = enable }) %>
                <%= Html.ActionLink("删除", "Remove", new { id = item.ID }) %>
            </td>
        </tr>
    <% } %>
    </table>
</asp:Content>

<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<H.Models.MvcSetting[]>" %>

<asp:Content ContentPlaceHolderID="TitleContent" runat="server">栏目菜单</asp:Content>

<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>栏目菜单</h2>
    <p><%= Html.ActionLink("新建栏目", "Create") %></p>
    <table>
        <tr><th>菜单顺序</th><th>名称</th><th>控制器/动作</th><th>路由值</th><th>视图/母版</th><th>状态</th><th>操作</th></tr>
    <% foreach (var item in Model ?? new MvcSetting[0]) {
           bool enable = item.Enable == true; %>
        <tr>
            <td><%= Html.Encode(item.MenuSequence) %></td>
            <td><%= Html.Encode(KeyNumberHelper.GetTreeNodeText(item.MenuSequence, item.Name)) %></td>
            <td><%= Html.Encode(item.ControllerName) %>/<%= Html.Encode(item.ActionName) %></td>
            <td><%= Html.Encode(item.RouteValues) %></td>
            <td><%= Html.Encode(item.ViewName) %>/<%= Html.Encode(item.MasterName) %></td>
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

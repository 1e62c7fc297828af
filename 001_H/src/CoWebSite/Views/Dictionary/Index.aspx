<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<H.Models.Dictionary[]>" %>

<asp:Content ContentPlaceHolderID="TitleContent" runat="server">数据字典</asp:Content>

<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <% var father = (Dictionary)ViewData["father"];
       var fatherKey = (father.KeyNumber ?? "").Trim(); %>
    <h2>数据字典：<%= Html.Encode(father.Name) %></h2>
    <p>
        <% if (fatherKey.Length > 0) {
               // 顶层之下的一级节点，父节点是顶层
               int? parentID = fatherKey.Length <= Dictionary.TYPESPAN ? Dictionary.GetTopID() : Dictionary.GetID(KeyNumberHelper.GetParentKeyNumber(Dictionary.TYPESPAN, fatherKey)); %>
            <%= Html.ActionLink("返回上级", "Index", new { id = parentID }) %> |
        <% } %>
        <%= Html.ActionLink("新建下级", "Create", new { id = father.ID }) %>
    </p>
    <table>
        <tr><th>编号</th><th>名称</th><th>描述</th><th>状态</th><th>操作</th></tr>
    <% foreach (var item in Model ?? new Dictionary[0]) {
           bool enable = item.Enable ?? true; %>
        <tr>
            <td><%= Html.Encode(item.KeyNumber) %></td>
            <td><%= Html.ActionLink(String.IsNullOrEmpty(item.Name) ? "(无名称)" : item.Name, "Index", new { id = item.ID }) %></td>
            <td><%= Html.Encode(item.Description) %></td>
            <td><%= enable ? "启用" : "已禁用" %></td>
            <td>
                <%= Html.ActionLink("修改", "Edit", new { id = item.ID, fid = father.ID }) %>
                <%= Html.ActionLink(enable ? "禁用" : "启用", "ChangEnable", new { id = item.ID, enable = enable }) %>
                <%= Html.ActionLink("删除", "Remove", new { id = item.ID, fid = father.ID }) %>
            </td>
        </tr>
    <% } %>
    </table>
</asp:Content>

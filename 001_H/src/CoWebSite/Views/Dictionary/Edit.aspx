<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<H.Models.Dictionary>" %>

<asp:Content ContentPlaceHolderID="TitleContent" runat="server">修改数据字典项</asp:Content>

<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>修改数据字典项</h2>
    <% if (Model == null) { %>
        <p>保存失败。</p>
        <p><%= Html.ActionLink("返回数据字典", "Index") %></p>
    <% } else { %>
        <% using (Html.BeginForm("Edit", "Dictionary")) { %>
            <%= Html.Hidden("ID", Model.ID) %>
            <%= Html.Hidden("fid", ViewData["fid"]) %>
            <p><label for="KeyNumber">编号：</label><%= Html.TextBox("KeyNumber", (Model.KeyNumber ?? "").Trim()) %></p>
            <p><label for="Name">名称：</label><%= Html.TextBox("Name", Model.Name) %></p>
            <p><label for="Description">描述：</label><%= Html.TextBox("Description", Model.Description) %></p>
            <p><input type="submit" value="保存" /></p>
        <% } %>
        <p><%= Html.ActionLink("返回", "Index", new { id = ViewData["fid"] }) %></p>
    <% } %>
</asp:Content>

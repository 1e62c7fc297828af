<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<H.Models.Dictionary>" %>

<asp:Content ContentPlaceHolderID="TitleContent" runat="server">新建数据字典项</asp:Content>

<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>新建数据字典项</h2>
    <% if (Model == null) { %>
        <p>保存失败。</p>
        <p><%= Html.ActionLink("返回数据字典", "Index") %></p>
    <% } else { %>
        <p>上级：<%= Html.Encode(Dictionary.GetName(Model.ID.Value)) %></p>
        <% using (Html.BeginForm("Create", "Dictionary")) { %>
            <%= Html.Hidden("ID", Model.ID) %>
            <p><label for="KeyNumber">编号：</label><%= Html.TextBox("KeyNumber", Dictionary.GetNewChildKeyNumber((Model.KeyNumber ?? "").Trim())) %></p>
            <p><label for="Name">名称：</label><%= Html.TextBox("Name", "") %></p>
            <p><label for="Description">描述：</label><%= Html.TextBox("Description", "") %></p>
            <p><input type="submit" value="保存" /></p>
        <% } %>
        <p><%= Html.ActionLink("返回", "Index", new { id = Model.ID }) %></p>
    <% } %>
</asp:Content>

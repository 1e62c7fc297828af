<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<H.Models.DbAppSetting>" %>

<asp:Content ContentPlaceHolderID="TitleContent" runat="server">修改设置</asp:Content>

<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>修改设置</h2>
    <% if (Model == null) { %>
        <p>保存失败。</p>
    <% } else { %>
        <% using (Html.BeginForm("Edit", "DbAppSetting")) { %>
            <%= Html.Hidden("ID", Model.ID) %>
            <p>键：<%= Html.Encode(Model.Key) %></p>
            <p><label for="Value">值：</label><%= Html.TextBox("Value", Model.Value, new { size = 60 }) %></p>
            <p><label for="Description">描述：</label><%= Html.TextBox("Description", Model.Description, new { size = 60 }) %></p>
            <p><input type="submit" value="保存" /></p>
        <% } %>
    <% } %>
    <p><%= Html.ActionLink("返回系统设置", "Index") %></p>
</asp:Content>

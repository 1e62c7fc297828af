<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<H.Models.RouteSetting>" %>

<asp:Content ContentPlaceHolderID="TitleContent" runat="server">修改路由</asp:Content>

<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>修改路由</h2>
    <% if (Model == null) { %>
        <p>保存失败。</p>
    <% } else { %>
        <% using (Html.BeginForm("Edit", "RouteSetting")) { %>
            <%= Html.Hidden("ID", Model.ID) %>
            <% Html.RenderPartial("Form", Model); %>
            <p><input type="submit" value="保存" /></p>
        <% } %>
    <% } %>
    <p><%= Html.ActionLink("返回路由规则", "Index") %></p>
</asp:Content>

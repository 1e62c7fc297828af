<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<H.Models.MvcSetting>" %>

<asp:Content ContentPlaceHolderID="TitleContent" runat="server">新建栏目</asp:Content>

<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>新建栏目</h2>
    <% if (Model == null) { %>
        <p>保存失败。</p>
    <% } else { %>
        <% using (Html.BeginForm("Create", "MvcSetting")) { %>
            <% Html.RenderPartial("Form", Model); %>
            <p><input type="submit" value="保存" /></p>
        <% } %>
    <% } %>
    <p><%= Html.ActionLink("返回栏目菜单", "Index") %></p>
</asp:Content>

<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<H.Models.CMS>" %>

<asp:Content ContentPlaceHolderID="TitleContent" runat="server"><%= Html.Encode(Model != null ? Model.Title : "") %></asp:Content>

<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <% if (Model == null || Model.Title == null) { %>
        <h2>暂无内容</h2>
        <p>本栏目还没有文章。</p>
    <% } else { %>
        <h2><%= Html.Encode(Model.Title) %></h2>
        <%-- 内容是编辑器保存的 HTML --%>
        <div><%= Model.Content %></div>
        <% var resources = ViewData["Resources"] as IPagedList<Resources>; %>
        <% if (resources != null && resources.Count > 0) { %>
            <h3>附件</h3>
            <ul>
            <% foreach (var r in resources) { %>
                <li><a href="<%= Html.Encode(r.Path) %>"><%= Html.Encode(r.Title ?? r.Path) %></a></li>
            <% } %>
            </ul>
        <% } %>
    <% } %>
</asp:Content>

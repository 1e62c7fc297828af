<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<H.Models.CMS>" %>

<asp:Content ContentPlaceHolderID="TitleContent" runat="server"><%= Html.Encode(Model.Title) %></asp:Content>

<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2><%= Html.Encode(Model.Title) %></h2>
    <p>
        来源：<%= Html.Encode(Model.SourceTypeID.HasValue ? H.Models.Dictionary.GetName(Model.SourceTypeID.Value) : "") %>
        日期：<%= Model.ReleaseData.HasValue ? Model.ReleaseData.Value.ToString("yyyy-MM-dd HH:mm") : "" %>
    </p>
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
</asp:Content>

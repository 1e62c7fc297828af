<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<H.Models.CMS>" %>

<asp:Content ContentPlaceHolderID="TitleContent" runat="server">文章图片</asp:Content>

<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>文章图片：<%= Html.Encode(Model.Title) %></h2>
    <p>当前图片：<%= Html.Encode(Model.ImagePath) %></p>
    <% if (!string.IsNullOrEmpty(Model.ImagePath)) { %><p><img src="<%= Html.Encode(Model.ImagePath) %>" alt="" width="100" /></p><% } %>
    <% var jpg = ViewData["jpg"] as string[] ?? new string[0]; %>
    <% if (jpg.Length == 0) { %><p>没有已上传的 jpg 图片，请先在资源中上传。</p><% } %>
    <ul>
    <% foreach (var path in jpg) { %>
        <li><img src="<%= Html.Encode(path) %>" alt="" width="100" /> <%= Html.Encode(path) %>
            <%= Html.ActionLink("设为文章图片", "BeginEditImagePath", new { cmsID = Model.ID, imagePath = path }) %></li>
    <% } %>
    </ul>
    <p><%= Html.ActionLink("上传资源", "EditResourcesList", new { cmsid = Model.ID, mvcSettingTypeID = Model.MvcSettingTypeID }) %>
        <%= Html.ActionLink("返回列表", "ManagerList", new { mvcSettingTypeID = Model.MvcSettingTypeID }) %></p>
</asp:Content>

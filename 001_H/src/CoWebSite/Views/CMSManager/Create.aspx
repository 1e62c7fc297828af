<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<H.Models.CMS>" %>

<asp:Content ContentPlaceHolderID="TitleContent" runat="server">添加文章</asp:Content>

<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>添加文章</h2>
    <script type="text/javascript" src="/fckeditor2.3.6/fckeditor.js"></script>
    <% using (Html.BeginForm("Create", "CMSManager")) { %>
        <% Html.RenderPartial("Form", Model); %>
        <p><input type="submit" value="添加" /> <%= Html.ActionLink("返回列表", "ManagerList", new { mvcSettingTypeID = Model.MvcSettingTypeID }) %></p>
    <% } %>
</asp:Content>

<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<H.Models.CMS>" %>

<asp:Content ContentPlaceHolderID="TitleContent" runat="server">修改文章</asp:Content>

<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>修改文章</h2>
    <script type="text/javascript" src="/fckeditor2.3.6/fckeditor.js"></script>
    <% using (Html.BeginForm("Edit", "CMSManager", new { cmsID = Model.ID })) { %>
        <% Html.RenderPartial("Form", Model); %>
        <p><input type="submit" value="保存" /> <%= Html.ActionLink("资源", "EditResourcesList", new { cmsid = Model.ID, mvcSettingTypeID = Model.MvcSettingTypeID }) %> <%= Html.ActionLink("图片", "EditImagePath", new { cmsid = Model.ID }) %> <%= Html.ActionLink("返回列表", "ManagerList", new { mvcSettingTypeID = Model.MvcSettingTypeID }) %></p>
    <% } %>
</asp:Content>

<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>

<asp:Content ContentPlaceHolderID="TitleContent" runat="server">首页</asp:Content>

<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>欢迎访问</h2>
    <%-- 每个启用的列表栏目显示最新的文章 --%>
    <% foreach (var column in MvcSetting.ThenMenuSequenceQuery(true).ToModels<MvcSetting>() ?? new MvcSetting[0]) { %>
        <% if (column.ID.HasValue && column.ActionName != null && column.ActionName.StartsWith("ListViewToPage")) { %>
            <h3><%= Html.Encode(column.Name) %></h3>
            <% Html.RenderAction("UC_CMSList", "CMS", new { startIndex = 1, size = 5, mvcSettingTypeID = column.ID.Value }); %>
        <% } %>
    <% } %>
</asp:Content>

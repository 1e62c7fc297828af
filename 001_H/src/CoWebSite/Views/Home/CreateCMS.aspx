<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>

<asp:Content ContentPlaceHolderID="TitleContent" runat="server">帮助：添加文章</asp:Content>

<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>添加文章</h2>
    <p>在文章管理中选择栏目，填写标题、来源和内容后保存即可添加文章。</p>
    <p><%= Html.ActionLink("添加文章", "Create", "CMSManager") %></p>
    <p><%= Html.ActionLink("返回帮助", "Help", "Home") %></p>
</asp:Content>

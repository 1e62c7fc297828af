<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>

<asp:Content ContentPlaceHolderID="TitleContent" runat="server">帮助：删除文章</asp:Content>

<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>删除文章</h2>
    <p>在文章列表中点击“删除”即可删除文章。</p>
    <p><%= Html.ActionLink("进入文章管理", "ManagerList", "CMSManager") %></p>
    <p><%= Html.ActionLink("返回帮助", "Help", "Home") %></p>
</asp:Content>

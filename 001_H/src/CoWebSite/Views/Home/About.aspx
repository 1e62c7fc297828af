<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>

<asp:Content ContentPlaceHolderID="TitleContent" runat="server">帮助：关于本系统</asp:Content>

<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>关于本系统</h2>
    <p>本系统是一个小型内容管理网站：前台显示栏目、文章和留言，后台管理文章、留言、栏目、路由和系统参数。</p>
    <p><%= Html.ActionLink("进入首页", "Index", "CMS") %></p>
    <p><%= Html.ActionLink("返回帮助", "Help", "Home") %></p>
</asp:Content>

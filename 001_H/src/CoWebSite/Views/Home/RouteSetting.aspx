<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>

<asp:Content ContentPlaceHolderID="TitleContent" runat="server">帮助：路由设置</asp:Content>

<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>路由设置</h2>
    <p>路由设置把友好的网址映射到栏目页面，修改后需要重新加载路由表。</p>
    <p><%= Html.ActionLink("进入路由设置", "Index", "RouteSetting") %></p>
    <p><%= Html.ActionLink("返回帮助", "Help", "Home") %></p>
</asp:Content>

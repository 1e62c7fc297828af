<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>

<asp:Content ContentPlaceHolderID="TitleContent" runat="server">帮助：系统管理</asp:Content>

<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>系统管理</h2>
    <p>系统管理包括数据字典、栏目设置、路由设置和系统参数。</p>
    <p><%= Html.ActionLink("进入管理首页", "Index", "Home") %></p>
    <p><%= Html.ActionLink("返回帮助", "Help", "Home") %></p>
</asp:Content>

<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>

<asp:Content ContentPlaceHolderID="TitleContent" runat="server">帮助：管理导航</asp:Content>

<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>管理导航</h2>
    <p>管理导航列出后台的全部管理功能。</p>
    <p><%= Html.ActionLink("进入管理首页", "Index", "Home") %></p>
    <p><%= Html.ActionLink("返回帮助", "Help", "Home") %></p>
</asp:Content>

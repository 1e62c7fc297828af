<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>

<asp:Content ContentPlaceHolderID="TitleContent" runat="server">帮助：栏目设置</asp:Content>

<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>栏目设置</h2>
    <p>栏目设置决定菜单上的栏目、它们的顺序以及各栏目使用的页面。</p>
    <p><%= Html.ActionLink("进入栏目设置", "Index", "MvcSetting") %></p>
    <p><%= Html.ActionLink("返回帮助", "Help", "Home") %></p>
</asp:Content>

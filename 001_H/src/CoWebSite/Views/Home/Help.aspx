<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>

<asp:Content ContentPlaceHolderID="TitleContent" runat="server">帮助</asp:Content>

<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>帮助</h2>
    <p>选择一个主题查看说明。</p>
    <ul>
        <li><%= Html.ActionLink("关于本系统", "About") %></li>
        <li><%= Html.ActionLink("文章管理", "CMS") %></li>
        <li><%= Html.ActionLink("添加文章", "CreateCMS") %></li>
        <li><%= Html.ActionLink("修改文章", "EditCMS") %></li>
        <li><%= Html.ActionLink("删除文章", "RemoveCMS") %></li>
        <li><%= Html.ActionLink("数据字典", "Dictionary") %></li>
        <li><%= Html.ActionLink("栏目设置", "MvcSetting") %></li>
        <li><%= Html.ActionLink("路由设置", "RouteSetting") %></li>
        <li><%= Html.ActionLink("系统参数", "DbAppSetting") %></li>
        <li><%= Html.ActionLink("系统管理", "SystemManager") %></li>
        <li><%= Html.ActionLink("管理导航", "ManagerMap") %></li>
        <li><%= Html.ActionLink("管理员注册", "ManagerReg") %></li>
        <li><%= Html.ActionLink("添加管理员", "CreateManager") %></li>
        <li><%= Html.ActionLink("修改密码", "ChangePWD") %></li>
        <li><%= Html.ActionLink("在线帮助", "LinkHelp") %></li>
    </ul>
</asp:Content>

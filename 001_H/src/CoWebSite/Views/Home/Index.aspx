<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>

<asp:Content ContentPlaceHolderID="TitleContent" runat="server">管理首页</asp:Content>

<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>管理首页</h2>
    <p>欢迎，<%= Html.Encode(User.Identity.Name) %>。</p>
    <ul>
        <li><%= Html.ActionLink("文章管理", "ManagerList", "CMSManager") %></li>
        <li><%= Html.ActionLink("留言管理", "ManagerList", "Msg") %></li>
        <li><%= Html.ActionLink("数据字典", "Index", "Dictionary") %></li>
        <li><%= Html.ActionLink("栏目设置", "Index", "MvcSetting") %></li>
        <li><%= Html.ActionLink("路由设置", "Index", "RouteSetting") %></li>
        <li><%= Html.ActionLink("系统参数", "Index", "DbAppSetting") %></li>
        <li><%= Html.ActionLink("修改密码", "ChangePassword", "Account") %></li>
        <li><%= Html.ActionLink("注销", "LogOff", "Account") %></li>
    </ul>
    <p><%= Html.ActionLink("帮助", "Help") %></p>
</asp:Content>

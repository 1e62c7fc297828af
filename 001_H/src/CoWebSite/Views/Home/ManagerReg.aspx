<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>

<asp:Content ContentPlaceHolderID="TitleContent" runat="server">帮助：管理员注册</asp:Content>

<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>管理员注册</h2>
    <p>新管理员在注册页填写用户名、电子邮件和密码后即可登录后台。</p>
    <p><%= Html.ActionLink("进入注册页", "Register", "Account") %></p>
    <p><%= Html.ActionLink("返回帮助", "Help", "Home") %></p>
</asp:Content>

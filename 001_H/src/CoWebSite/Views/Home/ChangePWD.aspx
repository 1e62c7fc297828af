<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>

<asp:Content ContentPlaceHolderID="TitleContent" runat="server">帮助：修改密码</asp:Content>

<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>修改密码</h2>
    <p>登录后输入当前密码和新密码即可修改密码。</p>
    <p><%= Html.ActionLink("进入修改密码", "ChangePassword", "Account") %></p>
    <p><%= Html.ActionLink("返回帮助", "Help", "Home") %></p>
</asp:Content>

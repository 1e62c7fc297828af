<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>

<asp:Content ContentPlaceHolderID="TitleContent" runat="server">帮助：添加管理员</asp:Content>

<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>添加管理员</h2>
    <p>通过注册页添加新的管理员帐户。</p>
    <p><%= Html.ActionLink("进入注册页", "Register", "Account") %></p>
    <p><%= Html.ActionLink("返回帮助", "Help", "Home") %></p>
</asp:Content>

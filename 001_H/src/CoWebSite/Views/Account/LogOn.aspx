<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>

<asp:Content ContentPlaceHolderID="TitleContent" runat="server">登录</asp:Content>

<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>登录</h2>
    <p>请输入用户名和密码。没有帐户？<%= Html.ActionLink("注册", "Register") %></p>
    <%= Html.ValidationSummary("登录失败，请改正错误后重试。") %>
    <% using (Html.BeginForm()) { %>
        <p><label for="userName">用户名：</label><%= Html.TextBox("userName") %> <%= Html.ValidationMessage("username") %></p>
        <p><label for="password">密码：</label><%= Html.Password("password") %> <%= Html.ValidationMessage("password") %></p>
        <p><%= Html.CheckBox("rememberMe") %> <label for="rememberMe">记住我</label></p>
        <%= Html.Hidden("returnUrl", Request.QueryString["ReturnUrl"]) %>
        <p><input type="submit" value="登录" /></p>
    <% } %>
</asp:Content>

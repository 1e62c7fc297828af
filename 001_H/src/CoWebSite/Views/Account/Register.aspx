<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>

<asp:Content ContentPlaceHolderID="TitleContent" runat="server">注册</asp:Content>

<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>注册新帐户</h2>
    <p>密码不能少于 <%= Html.Encode(ViewData["PasswordLength"]) %> 个字符。</p>
    <%= Html.ValidationSummary("注册失败，请改正错误后重试。") %>
    <% using (Html.BeginForm()) { %>
        <p><label for="userName">用户名：</label><%= Html.TextBox("userName") %> <%= Html.ValidationMessage("username") %></p>
        <p><label for="email">电子邮件：</label><%= Html.TextBox("email") %> <%= Html.ValidationMessage("email") %></p>
        <p><label for="password">密码：</label><%= Html.Password("password") %> <%= Html.ValidationMessage("password") %></p>
        <p><label for="confirmPassword">确认密码：</label><%= Html.Password("confirmPassword") %></p>
        <p><input type="submit" value="注册" /></p>
    <% } %>
</asp:Content>

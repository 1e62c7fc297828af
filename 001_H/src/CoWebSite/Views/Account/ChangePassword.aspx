<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>

<asp:Content ContentPlaceHolderID="TitleContent" runat="server">修改密码</asp:Content>

<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>修改密码</h2>
    <p>新密码不能少于 <%= Html.Encode(ViewData["PasswordLength"]) %> 个字符。</p>
    <%= Html.ValidationSummary("修改密码失败，请改正错误后重试。") %>
    <% using (Html.BeginForm()) { %>
        <p><label for="currentPassword">当前密码：</label><%= Html.Password("currentPassword") %> <%= Html.ValidationMessage("currentPassword") %></p>
        <p><label for="newPassword">新密码：</label><%= Html.Password("newPassword") %> <%= Html.ValidationMessage("newPassword") %></p>
        <p><label for="confirmPassword">确认新密码：</label><%= Html.Password("confirmPassword") %></p>
        <p><input type="submit" value="修改密码" /></p>
    <% } %>
</asp:Content>

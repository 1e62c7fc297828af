<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>

<asp:Content ContentPlaceHolderID="TitleContent" runat="server">修改密码</asp:Content>

<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>修改密码</h2>
    <p>密码已成功修改。</p>
    <p><%= Html.ActionLink("返回管理首页", "Index", "Home") %></p>
</asp:Content>

<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>

<asp:Content ContentPlaceHolderID="TitleContent" runat="server">删除失败</asp:Content>

<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>删除失败</h2>
    <p>删除路由失败。</p>
    <p><%= Html.ActionLink("返回路由规则", "Index") %></p>
</asp:Content>

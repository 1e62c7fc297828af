<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>

<asp:Content ContentPlaceHolderID="TitleContent" runat="server">加载失败</asp:Content>

<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>加载失败</h2>
    <p>加载系统设置失败。</p>
    <p><%= Html.ActionLink("返回系统设置", "Index") %></p>
</asp:Content>

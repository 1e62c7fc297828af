<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>

<asp:Content ContentPlaceHolderID="TitleContent" runat="server">加载失败</asp:Content>

<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>加载失败</h2>
    <p>加载数据字典失败。</p>
    <p><%= Html.ActionLink("返回数据字典", "Index") %></p>
</asp:Content>

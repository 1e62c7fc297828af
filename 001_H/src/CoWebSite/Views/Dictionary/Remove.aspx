<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>

<asp:Content ContentPlaceHolderID="TitleContent" runat="server">删除失败</asp:Content>

<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>删除失败</h2>
    <p>未指定要删除的项，或删除失败。</p>
    <p><%= Html.ActionLink("返回数据字典", "Index") %></p>
</asp:Content>

<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>

<asp:Content ContentPlaceHolderID="TitleContent" runat="server">帮助：数据字典</asp:Content>

<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>数据字典</h2>
    <p>数据字典按编号分层保存栏目类型、文章来源和留言类型等分类。</p>
    <p><%= Html.ActionLink("进入数据字典", "Index", "Dictionary") %></p>
    <p><%= Html.ActionLink("返回帮助", "Help", "Home") %></p>
</asp:Content>

<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>

<asp:Content ContentPlaceHolderID="TitleContent" runat="server">帮助：修改文章</asp:Content>

<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>修改文章</h2>
    <p>在文章列表中点击“修改”即可编辑文章内容、图片和附件。</p>
    <p><%= Html.ActionLink("进入文章管理", "ManagerList", "CMSManager") %></p>
    <p><%= Html.ActionLink("返回帮助", "Help", "Home") %></p>
</asp:Content>

<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>

<asp:Content ContentPlaceHolderID="TitleContent" runat="server">帮助：文章管理</asp:Content>

<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>文章管理</h2>
    <p>文章管理按栏目列出文章，可以添加、修改、删除文章并上传附件。</p>
    <p><%= Html.ActionLink("进入文章管理", "ManagerList", "CMSManager") %></p>
    <p><%= Html.ActionLink("返回帮助", "Help", "Home") %></p>
</asp:Content>

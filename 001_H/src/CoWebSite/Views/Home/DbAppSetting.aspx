<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>

<asp:Content ContentPlaceHolderID="TitleContent" runat="server">帮助：系统参数</asp:Content>

<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>系统参数</h2>
    <p>系统参数保存上传目录、文件自动编号等网站设置，可以修改并重新加载。</p>
    <p><%= Html.ActionLink("进入系统参数", "Index", "DbAppSetting") %></p>
    <p><%= Html.ActionLink("返回帮助", "Help", "Home") %></p>
</asp:Content>

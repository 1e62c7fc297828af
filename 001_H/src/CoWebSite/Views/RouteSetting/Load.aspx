<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>

<asp:Content ContentPlaceHolderID="TitleContent" runat="server">加载路由失败</asp:Content>

<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>加载路由失败</h2>
    <p>路由表拒绝了数据库中的某条路由（例如 URL 以 / 或 ~ 开头、含有 ?，或名称重复），其后的路由没有加载，默认路由仍然可用。</p>
    <p>请删除或修改出错的路由后重新加载。</p>
    <p><a href="<%= Url.Content("~/RouteSetting/Index") %>">返回路由规则</a></p>
</asp:Content>

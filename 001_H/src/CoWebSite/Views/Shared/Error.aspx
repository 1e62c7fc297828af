<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<System.Web.Mvc.HandleErrorInfo>" %>

<asp:Content ContentPlaceHolderID="TitleContent" runat="server">出错了</asp:Content>

<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>出错了</h2>
    <p>处理您的请求时发生错误，请稍后再试。</p>
</asp:Content>

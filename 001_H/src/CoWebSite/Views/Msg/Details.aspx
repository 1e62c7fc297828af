<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<H.Models.Msg>" %>

<asp:Content ContentPlaceHolderID="TitleContent" runat="server">留言</asp:Content>

<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <% if (Model == null) { %>
        <h2>留言不存在</h2>
    <% } else { %>
        <h2><%= Html.Encode(Model.Title) %></h2>
        <p>
            作者：<%= Html.Encode(Model.Author) %>
            类型：<%= Html.Encode(Model.MsgTypeName) %>
            时间：<%= Model.ReleaseData.HasValue ? Model.ReleaseData.Value.ToString("yyyy-MM-dd HH:mm") : "" %>
        </p>
        <p><%= Html.Encode(Model.Content) %></p>
    <% } %>
    <p><%= Html.ActionLink("返回留言板", "Index") %></p>
</asp:Content>

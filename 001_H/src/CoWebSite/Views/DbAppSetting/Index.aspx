<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<H.Models.DbAppSetting[]>" %>

<asp:Content ContentPlaceHolderID="TitleContent" runat="server">系统设置</asp:Content>

<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>系统设置</h2>
    <table>
        <tr><th>键</th><th>值</th><th>描述</th><th>操作</th></tr>
    <% foreach (var item in Model ?? new DbAppSetting[0]) { %>
        <tr>
            <td><%= Html.Encode(item.Key) %></td>
            <td><%= Html.Encode(item.Value) %></td>
            <td><%= Html.Encode(item.Description) %></td>
            <td><%= Html.ActionLink("修改", "Edit", new { id = item.ID }) %></td>
        </tr>
    <% } %>
    </table>
</asp:Content>

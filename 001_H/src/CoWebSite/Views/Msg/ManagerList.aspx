<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<MvcPaging.IPagedList<H.Models.Msg>>" %>

<asp:Content ContentPlaceHolderID="TitleContent" runat="server">留言管理</asp:Content>

<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>留言管理</h2>
    <table>
        <tr><th>标题</th><th>作者</th><th>时间</th><th>审核</th><th>操作</th></tr>
    <% foreach (var msg in Model) { %>
        <tr>
            <td><%= Html.Encode(msg.Title) %></td>
            <td><%= Html.Encode(msg.Author) %></td>
            <td><%= msg.ReleaseData.HasValue ? msg.ReleaseData.Value.ToString("yyyy-MM-dd HH:mm") : "" %></td>
            <td><%= msg.Examine.HasValue ? Html.Encode((ExamineType)msg.Examine.Value) : "" %></td>
            <td><%= Html.ActionLink("回复", "Respond", new { msgid = msg.ID }) %></td>
        </tr>
    <% } %>
    </table>
    <p>
        第 <%= Model.PageNumber %> / <%= Model.PageCount %> 页，共 <%= Model.TotalItemCount %> 条
        <% if (Model.HasPreviousPage) { %><%= Html.ActionLink("上一页", "ManagerList", new { page = Model.PageNumber - 1 }) %><% } %>
        <% if (Model.HasNextPage) { %><%= Html.ActionLink("下一页", "ManagerList", new { page = Model.PageNumber + 1 }) %><% } %>
    </p>
</asp:Content>

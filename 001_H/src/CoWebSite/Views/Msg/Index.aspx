<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<MvcPaging.IPagedList<H.Models.Msg>>" %>

<asp:Content ContentPlaceHolderID="TitleContent" runat="server">留言板</asp:Content>

<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>留言板</h2>
    <ul>
    <% foreach (var msg in Model) { %>
        <li><%= Html.ActionLink(String.IsNullOrEmpty(msg.Title) ? "(无标题)" : msg.Title, "Details", new { msgid = msg.ID }) %>
            <%= Html.Encode(msg.Author) %>
            <% if (msg.ReleaseData.HasValue) { %><span><%= msg.ReleaseData.Value.ToString("yyyy-MM-dd HH:mm") %></span><% } %></li>
    <% } %>
    </ul>
    <p>
        第 <%= Model.PageNumber %> / <%= Model.PageCount %> 页，共 <%= Model.TotalItemCount %> 条
        <% if (Model.HasPreviousPage) { %><%= Html.ActionLink("上一页", "Index", new { page = Model.PageNumber - 1 }) %> <% } %>
        <% if (Model.HasNextPage) { %><%= Html.ActionLink("下一页", "Index", new { page = Model.PageNumber + 1 }) %><% } %>
    </p>

    <h3>发表留言</h3>
    <p>留言经管理员审核后显示。</p>
    <% using (Html.BeginForm("Send", "Msg")) { %>
        <p><label for="Title">标题：</label><%= Html.TextBox("Title") %></p>
        <p><label for="Author">作者：</label><%= Html.TextBox("Author") %></p>
        <p><label for="MsgTypeID">类型：</label><%= Html.DropDownList("MsgTypeID", H.Models.Dictionary.ToMVCSelectListItem(H.Models.Dictionary.MsgTypeKeyNumber)) %></p>
        <p><label for="Content">内容：</label><br /><%= Html.TextArea("Content", new { rows = 6, cols = 60 }) %></p>
        <p><input type="submit" value="提交" /></p>
    <% } %>
</asp:Content>

<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<H.Models.Msg>" %>

<asp:Content ContentPlaceHolderID="TitleContent" runat="server">回复留言</asp:Content>

<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>回复留言</h2>
    <h3><%= Html.Encode(Model.Title) %></h3>
    <p><%= Html.Encode(Model.Author) %>
        <%= Model.ReleaseData.HasValue ? Model.ReleaseData.Value.ToString("yyyy-MM-dd HH:mm") : "" %></p>
    <div><%= Html.Encode(Model.Content) %></div>

    <% using (Html.BeginForm("Respond", "Msg")) { %>
        <%= Html.Hidden("ID", Model.ID) %>
        <%= Html.Hidden("MsgTypeID", Model.MsgTypeID) %>
        <p><label for="Content">回复内容：</label><br /><%= Html.TextArea("Content", "", new { rows = 6, cols = 60 }) %></p>
        <p><input type="submit" value="回复" /></p>
    <% } %>
    <p><%= Html.ActionLink("返回留言管理", "ManagerList") %></p>
</asp:Content>

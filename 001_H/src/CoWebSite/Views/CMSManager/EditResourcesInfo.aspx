<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<H.Models.Resources>" %>

<asp:Content ContentPlaceHolderID="TitleContent" runat="server">编辑资源</asp:Content>

<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>编辑资源</h2>
    <p>路径：<a href="<%= Html.Encode(Model.Path) %>"><%= Html.Encode(Model.Path) %></a></p>
    <% using (Html.BeginForm("EditResourcesInfo", "CMSManager")) { %>
        <%= Html.Hidden("id", Model.ID) %>
        <%= Html.Hidden("cmsid", Model.CMSID) %>
        <%= Html.Hidden("mvcSettingTypeID", ViewData["mvcSettingTypeID"]) %>
        <p><label for="Title">标题：</label><%= Html.TextBox("Title") %></p>
        <p><label for="Description">说明：</label><%= Html.TextBox("Description") %></p>
        <p><input type="submit" value="保存" />
            <%= Html.ActionLink("返回资源列表", "EditResourcesList", new { cmsid = Model.CMSID, mvcSettingTypeID = ViewData["mvcSettingTypeID"] }) %></p>
    <% } %>
</asp:Content>

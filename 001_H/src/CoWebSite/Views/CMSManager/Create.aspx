<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<H.Models.CMS>" %>

<asp:Content ContentPlaceHolderID="TitleContent" runat="server">添加文章</asp:Content>

<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>添加文章</h2>
    <script type="text/javascript" src="/fckeditor2.3.6/fckeditor.js"></script>
    <% using (Html.BeginForm("Create", "CMSManager")) { %>
        <p><label for="Title">标题：</label><%= Html.TextBox("Title") %></p>
        <p><label for="MvcSettingTypeID">栏目：</label><%= Html.DropDownList("MvcSettingTypeID", MvcSetting.ToMVCSelectListItem()) %></p>
        <p><label for="SourceTypeID">来源：</label><%= Html.DropDownList("SourceTypeID", H.Models.Dictionary.ToMVCSelectListItem(H.Models.Dictionary.SourceTypeKeyNumber)) %></p>
        <p><label for="Overview">概述：</label><%= Html.TextArea("Overview") %></p>
        <p>内容：</p>
        <%= Html.FckEditor("Content") %>
        <p><label for="KeyWord">关键字：</label><%= Html.TextBox("KeyWord") %></p>
        <p><input type="submit" value="添加" /> <%= Html.ActionLink("返回列表", "ManagerList", new { mvcSettingTypeID = Model.MvcSettingTypeID }) %></p>
    <% } %>
</asp:Content>

<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<MvcPaging.IPagedList<H.Models.Resources>>" %>

<asp:Content ContentPlaceHolderID="TitleContent" runat="server">文章资源</asp:Content>

<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <% var cmsid = Request.QueryString["cmsid"]; var typeID = ViewData["mvcSettingTypeID"]; %>
    <h2>文章资源：<%= Html.Encode(H.Models.CMS.GetTitle(new Guid(cmsid))) %></h2>
    <table>
        <tr><th>标题</th><th>路径</th><th>大小</th><th>说明</th><th>操作</th></tr>
    <% foreach (var r in Model) { %>
        <tr>
            <td><%= Html.Encode(r.Title) %></td>
            <td><a href="<%= Html.Encode(r.Path) %>"><%= Html.Encode(r.Path) %></a></td>
            <td><%= r.ContentLength %></td>
            <td><%= Html.Encode(r.Description) %></td>
            <td>
                <%= Html.ActionLink("编辑", "EditResourcesInfo", new { id = r.ID, mvcSettingTypeID = typeID }) %>
                <%= Html.ActionLink("删除", "RemoveResources", new { id = r.ID, cmsID = r.CMSID, mvcSettingTypeID = typeID }) %>
            </td>
        </tr>
    <% } %>
    </table>
    <p>
        第 <%= Model.PageNumber %> / <%= Model.PageCount %> 页，共 <%= Model.TotalItemCount %> 条
        <% if (Model.HasPreviousPage) { %><%= Html.ActionLink("上一页", "EditResourcesList", new { cmsid = cmsid, mvcSettingTypeID = typeID, page = Model.PageNumber - 1 }) + " " %><% } %>
        <% for (int i = 1; i <= Model.PageCount; i++) { %>
            <% if (i == Model.PageNumber) { %><%= i + " " %><% } else { %><%= Html.ActionLink(i.ToString(), "EditResourcesList", new { cmsid = cmsid, mvcSettingTypeID = typeID, page = i }) + " " %><% } %>
        <% } %>
        <% if (Model.HasNextPage) { %><%= Html.ActionLink("下一页", "EditResourcesList", new { cmsid = cmsid, mvcSettingTypeID = typeID, page = Model.PageNumber + 1 }) + " " %><% } %>
    </p>
    <h3>上传资源</h3>
    <% using (Html.BeginForm("EditResourcesList", "CMSManager", FormMethod.Post, new { enctype = "multipart/form-data" })) { %>
        <%= Html.Hidden("cmsid", cmsid) %>
        <%= Html.Hidden("mvcSettingTypeID", typeID) %>
        <p><label for="Title">标题：</label><%= Html.TextBox("Title") %></p>
        <p><label for="Description">说明：</label><%= Html.TextBox("Description") %></p>
        <p><label for="file">文件：</label><input type="file" name="file" id="file" /></p>
        <p><input type="submit" value="上传" /></p>
    <% } %>
    <p><%= Html.ActionLink("文章图片", "EditImagePath", new { cmsid = cmsid }) %>
        <%= Html.ActionLink("修改文章", "Edit", new { cmsID = cmsid }) %>
        <%= Html.ActionLink("返回列表", "ManagerList", new { mvcSettingTypeID = typeID }) %></p>
</asp:Content>

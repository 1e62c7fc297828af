<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<MvcPaging.IPagedList<H.Models.CMS>>" %>

<asp:Content ContentPlaceHolderID="TitleContent" runat="server">文章管理 <%= Html.Encode(ViewData["webpage_title"]) %></asp:Content>

<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <% string typeID = Request.QueryString["mvcSettingTypeID"]; %>
    <h2>文章管理：<%= Html.Encode(ViewData["webpage_title"]) %></h2>
    <% using (Html.BeginForm("ManagerList", "CMSManager", FormMethod.Get)) { %>
        <p>栏目：<%= Html.DropDownList("mvcSettingTypeID", new SelectList(MvcSetting.ToMVCSelectListItem(), "Value", "Text", typeID)) %>
            <input type="submit" value="查看" /></p>
    <% } %>
    <p><%= Html.ActionLink("添加文章", "Create", new { mvcSettingTypeID = typeID }) %></p>
    <table>
        <tr><th>标题</th><th>发布时间</th><th>操作</th></tr>
    <% foreach (var cms in Model) { %>
        <tr>
            <td><%= Html.ActionLink(String.IsNullOrEmpty(cms.Title) ? "(无标题)" : cms.Title, "Details", "CMS", new { id = cms.ID }, null) %></td>
            <td><%= cms.ReleaseData.HasValue ? cms.ReleaseData.Value.ToString("yyyy-MM-dd HH:mm") : "" %></td>
            <td>
                <%= Html.ActionLink("编辑", "Edit", new { cmsID = cms.ID }) %>
                <%= Html.ActionLink("图片", "EditImagePath", new { cmsid = cms.ID }) %>
                <%= Html.ActionLink("资源", "EditResourcesList", new { cmsid = cms.ID, mvcSettingTypeID = cms.MvcSettingTypeID }) %>
                <%= Html.ActionLink("删除", "Remove", new { cmsid = cms.ID }) %>
            </td>
        </tr>
    <% } %>
    </table>
    <p>
        第 <%= Model.PageNumber %> / <%= Model.PageCount %> 页，共 <%= Model.TotalItemCount %> 条
        <% if (Model.HasPreviousPage) { %><%= Html.ActionLink("上一页", "ManagerList", new { mvcSettingTypeID = typeID, page = Model.PageNumber - 1 }) + " " %><% } %>
        <% for (int i = 1; i <= Model.PageCount; i++) { %>
            <% if (i == Model.PageNumber) { %><%= i + " " %><% } else { %><%= Html.ActionLink(i.ToString(), "ManagerList", new { mvcSettingTypeID = typeID, page = i }) + " " %><% } %>
        <% } %>
        <% if (Model.HasNextPage) { %><%= Html.ActionLink("下一页", "ManagerList", new { mvcSettingTypeID = typeID, page = Model.PageNumber + 1 }) + " " %><% } %>
    </p>
</asp:Content>

<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<MvcPaging.IPagedList>" %>

<asp:Content ContentPlaceHolderID="TitleContent" runat="server"><%= Html.Encode(ViewData["webpage_title"]) %></asp:Content>

<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2><%= Html.Encode(ViewData["webpage_title"]) %></h2>
    <ul>
    <% foreach (var cms in (IEnumerable<H.Models.CMS>)Model) { %>
        <li><%= Html.ActionLink(String.IsNullOrEmpty(cms.Title) ? "(无标题)" : cms.Title, "Details", "CMS", new { id = cms.ID }, null) %>
            <% if (cms.ReleaseData.HasValue) { %><span><%= cms.ReleaseData.Value.ToString("yyyy-MM-dd") %></span><% } %></li>
    <% } %>
    </ul>
    <%
        // 分页链接：保留栏目编号、每页条数和当前 action
        string action = (string)ViewContext.RouteData.Values["action"];
        object typeID = ViewContext.RouteData.Values["mvcSettingTypeID"] ?? Request["mvcSettingTypeID"];
        string pageSize = Request.QueryString["pageSize"];
        Func<int, RouteValueDictionary> pageValues = n =>
        {
            var values = new RouteValueDictionary();
            values["mvcSettingTypeID"] = typeID;
            if (!string.IsNullOrEmpty(pageSize))
                values["pageSize"] = pageSize;
            values["page"] = n;
            return values;
        };
    %>
    <p>
        第 <%= Model.PageNumber %> / <%= Model.PageCount %> 页，共 <%= Model.TotalItemCount %> 条
        <% if (Model.HasPreviousPage) { %><%= Html.ActionLink("上一页", action, pageValues(Model.PageNumber - 1)) %> <% } %>
        <% for (int i = 1; i <= Model.PageCount; i++) { %><%= i == Model.PageNumber ? i.ToString() : Html.ActionLink(i.ToString(), action, pageValues(i)).ToString() %> <% } %>
        <% if (Model.HasNextPage) { %><%= Html.ActionLink("下一页", action, pageValues(Model.PageNumber + 1)) %><% } %>
    </p>
</asp:Content>

<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<H.Models.CMS[]>" %>
<ul>
<% foreach (var cms in Model ?? new H.Models.CMS[0]) { %>
    <li><%= Html.ActionLink(String.IsNullOrEmpty(cms.Title) ? "(无标题)" : cms.Title, "Details", "CMS", new { id = cms.ID }, null) %>
        <% if (cms.ReleaseData.HasValue) { %><span><%= cms.ReleaseData.Value.ToString("yyyy-MM-dd") %></span><% } %></li>
<% } %>
</ul>

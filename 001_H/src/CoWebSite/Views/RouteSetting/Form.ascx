<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<H.Models.RouteSetting>" %>
<%-- 新建和修改共用的路由字段 --%>
<% var enableItems = new[] {
       new SelectListItem { Value = "true", Text = "启用", Selected = Model.Enable != false },
       new SelectListItem { Value = "false", Text = "禁用", Selected = Model.Enable == false } }; %>
<p><label for="name">名称：</label><%= Html.TextBox("name", Model.Name) %></p>
<p><label for="Url">URL：</label><%= Html.TextBox("Url", Model.Url) %> (如 news/{page}，不能以 / 或 ~ 开头)</p>
<p><label for="Defaults">默认值：</label><%= Html.TextBox("Defaults", Model.Defaults, new { size = 60 }) %> (如 controller="CMS", action="Index")</p>
<p><label for="Constraints">约束：</label><%= Html.TextBox("Constraints", Model.Constraints) %></p>
<p><label for="Namespaces">命名空间：</label><%= Html.TextBox("Namespaces", Model.Namespaces) %></p>
<p><label for="Description">描述：</label><%= Html.TextBox("Description", Model.Description) %></p>
<p><label for="State">状态值：</label><%= Html.TextBox("State", Model.State ?? 0) %></p>
<p><label for="Enable">启用：</label><%= Html.DropDownList("Enable", enableItems) %></p>
<p><label for="Sequence">顺序：</label><%= Html.TextBox("Sequence", Model.Sequence ?? 0) %></p>

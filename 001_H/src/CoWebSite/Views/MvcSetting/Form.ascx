<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<H.Models.MvcSetting>" %>
<%-- 新建和修改共用的栏目字段 --%>
<% var enableItems = new[] {
       new SelectListItem { Value = "true", Text = "启用", Selected = Model.Enable != false },
       new SelectListItem { Value = "false", Text = "禁用", Selected = Model.Enable == false } }; %>
<p><label for="KeyNumber">编号：</label><%= Html.TextBox("KeyNumber", Model.KeyNumber) %></p>
<p><label for="MTypeID">栏目类型：</label><%= Html.DropDownList("MTypeID", Dictionary.ToMVCSelectListItem(Dictionary.CMSTypeKeyNumber)) %></p>
<p><label for="Name">名称：</label><%= Html.TextBox("Name", Model.Name) %></p>
<p><label for="ControllerName">控制器：</label><%= Html.TextBox("ControllerName", Model.ControllerName) %></p>
<p><label for="ActionName">动作：</label><%= Html.TextBox("ActionName", Model.ActionName) %></p>
<p><label for="RouteValues">路由值：</label><%= Html.TextBox("RouteValues", Model.RouteValues) %> (如 mvcSettingTypeID=1)</p>
<p><label for="ViewName">视图：</label><%= Html.TextBox("ViewName", Model.ViewName) %></p>
<p><label for="MasterName">母版：</label><%= Html.TextBox("MasterName", Model.MasterName) %></p>
<p><label for="RouteName">路由名：</label><%= Html.TextBox("RouteName", Model.RouteName) %></p>
<p><label for="Enable">状态：</label><%= Html.DropDownList("Enable", enableItems) %></p>
<p><label for="MenuSequence">菜单顺序：</label><%= Html.TextBox("MenuSequence", Model.MenuSequence) %></p>

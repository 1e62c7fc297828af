<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<H.Models.CMS>" %>
<%-- 添加和修改共用的文章字段 --%>
<p><label for="Title">标题：</label><%= Html.TextBox("Title") %></p>
<p><label for="MvcSettingTypeID">栏目：</label><%= Html.DropDownList("MvcSettingTypeID", MvcSetting.ToMVCSelectListItem()) %></p>
<p><label for="SourceTypeID">来源：</label><%= Html.DropDownList("SourceTypeID", H.Models.Dictionary.ToMVCSelectListItem(H.Models.Dictionary.SourceTypeKeyNumber)) %></p>
<p><label for="Overview">概述：</label><%= Html.TextArea("Overview") %></p>
<p>内容：</p>
<%= Html.FckEditor("Content") %>
<p><label for="KeyWord">关键字：</label><%= Html.TextBox("KeyWord") %></p>

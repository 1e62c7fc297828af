<%@ Page Language="C#" Inherits="MvcFckEditor.Views.FckEditor.Browser" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title><%= Html.Encode(ViewData["PageTitle"]) %></title>
    <script type="text/javascript">
        // 把选中的文件地址交回打开本窗口的编辑器
        function OpenFile(url) {
            if (window.opener && window.opener.SetUrl) window.opener.SetUrl(url);
            window.close();
        }
    </script>
</head>
<body>
    <h2><%= Html.Encode(ViewData["PageTitle"]) %>：<%= Html.Encode(ViewData["CurrentFolder"]) %></h2>
    <% if (TempData["Error"] != null && TempData["Error"].ToString() != "") { %><p><strong><%= Html.Encode(TempData["Error"]) %></strong></p><% } %>
    <ul>
    <% foreach (var item in Model) { %>
        <li><a href="<%= Html.Encode(item.Url) %>" title="<%= Html.Encode(item.Tip) %>"><img src="<%= Html.Encode(item.Icon) %>" width="<%= item.ThumbWidth %>" height="<%= item.ThumbHeight %>" alt="" /> <%= Html.Encode(item.Name) %></a></li>
    <% } %>
    </ul>
    <% using (Html.BeginForm("UploadFile", "FckEditor", FormMethod.Post, new { enctype = "multipart/form-data" })) { %>
        <%= Html.Hidden("fFolder", ViewData["CurrentFolder"]) %>
        <%= Html.Hidden("ftype", ViewData["Type"]) %>
        <p>上传文件：<input type="file" name="NewFile" /> <input type="submit" value="上传" /></p>
    <% } %>
    <% using (Html.BeginForm("CreateFolder", "FckEditor", FormMethod.Post)) { %>
        <%= Html.Hidden("cFolder", ViewData["CurrentFolder"]) %>
        <%= Html.Hidden("ctype", ViewData["Type"]) %>
        <p>新建目录：<%= Html.TextBox("newFolder", "") %> <input type="submit" value="创建" /></p>
    <% } %>
</body>
</html>

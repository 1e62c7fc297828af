<%@ Page Language="C#" Inherits="H.CoWebSite._Default" %>

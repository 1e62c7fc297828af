<%@ Application Inherits="H.CoWebSite.MvcApplication" Language="C#" %>

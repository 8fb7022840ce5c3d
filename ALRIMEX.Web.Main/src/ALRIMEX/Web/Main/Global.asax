<%@ Application Inherits="ALRIMEX.Web.Main.Startup" Language="C#" %>

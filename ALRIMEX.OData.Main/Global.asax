<%@ Application Inherits="ALRIMEX.OData.Main.Startup" Language="C#" %>

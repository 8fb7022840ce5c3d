/* kendoMvc.js: a plain stand-in for Kendo UI for ASP.NET MVC's client script (outside UI framework, not served by NuGet); the page runs without it. */

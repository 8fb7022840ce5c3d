/* jquerySignalR.js: a plain stand-in for the jQuery client of ASP.NET SignalR (outside library); the page runs without it. */

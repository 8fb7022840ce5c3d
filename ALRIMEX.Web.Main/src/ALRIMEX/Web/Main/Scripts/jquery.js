/* jquery.js: a plain stand-in for jQuery (outside UI framework, not served by NuGet); the page runs without it. */

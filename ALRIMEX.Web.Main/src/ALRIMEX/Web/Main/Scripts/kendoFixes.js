/* kendoFixes.js: a plain stand-in for the site's Kendo UI fixes; the page runs without it. */

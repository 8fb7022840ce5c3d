/* jqueryExtensions.js: a plain stand-in for the site's jQuery extensions; the page runs without it. */

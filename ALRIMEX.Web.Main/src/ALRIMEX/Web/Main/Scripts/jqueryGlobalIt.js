/* jqueryGlobalIt.js: a plain stand-in for jQuery Globalize's Italian culture; the page runs without it. */

/* jqueryGlobalCa.js: a plain stand-in for jQuery Globalize's Catalan culture; the page runs without it. */

/* jqueryGlobalEs.js: a plain stand-in for jQuery Globalize's Spanish culture; the page runs without it. */

/* jqueryGlobalFr.js: a plain stand-in for jQuery Globalize's French culture; the page runs without it. */

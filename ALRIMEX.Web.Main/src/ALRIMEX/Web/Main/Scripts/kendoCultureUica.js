/* kendoCultureUica.js: a plain stand-in for Kendo UI's Catalan culture; the page runs without it. */

/* kendoCultureUipt.js: a plain stand-in for Kendo UI's Portuguese culture; the page runs without it. */

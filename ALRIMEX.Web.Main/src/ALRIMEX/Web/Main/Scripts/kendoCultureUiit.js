/* kendoCultureUiit.js: a plain stand-in for Kendo UI's Italian culture; the page runs without it. */

/* kendoCultureUien.js: a plain stand-in for Kendo UI's English culture; the page runs without it. */

/* kendoCultureUifr.js: a plain stand-in for Kendo UI's French culture; the page runs without it. */

/* kendoCultureUies.js: a plain stand-in for Kendo UI's Spanish culture; the page runs without it. */

/* index.js: a plain stand-in for the site's home page client script; the page runs without it. */

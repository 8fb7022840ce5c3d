/* layout.js: a plain stand-in for the site's layout client script; the page runs without it. */

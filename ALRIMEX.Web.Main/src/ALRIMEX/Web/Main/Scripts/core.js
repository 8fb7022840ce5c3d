/* core.js: a plain stand-in for the site's core client script; the page runs without it. */

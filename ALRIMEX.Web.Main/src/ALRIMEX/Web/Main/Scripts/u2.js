/* u2.js: a plain stand-in for the site's u2 client script; the page runs without it. */

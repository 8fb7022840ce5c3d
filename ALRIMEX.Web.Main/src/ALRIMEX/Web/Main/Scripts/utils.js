/* utils.js: a plain stand-in for the site's client utilities; the page runs without it. */

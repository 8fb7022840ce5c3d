/* gridLayoutConfiguration.js: a plain stand-in for the site's grid layout configuration script; the page runs without it. */

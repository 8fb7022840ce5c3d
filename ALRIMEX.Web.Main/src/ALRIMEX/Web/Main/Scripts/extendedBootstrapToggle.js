/* extendedBootstrapToggle.js: a plain stand-in for the site's Bootstrap Toggle extension; the page runs without it. */

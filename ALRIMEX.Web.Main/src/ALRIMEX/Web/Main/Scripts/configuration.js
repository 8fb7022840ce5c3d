/* configuration.js: a plain stand-in for the site's client configuration script; the page runs without it. */

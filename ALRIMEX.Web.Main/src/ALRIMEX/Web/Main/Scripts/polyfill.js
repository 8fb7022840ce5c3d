/* polyfill.js: a plain stand-in for the site's browser polyfills; the page runs without it. */

/* customValidation.js: a plain stand-in for the site's custom client validation; the page runs without it. */

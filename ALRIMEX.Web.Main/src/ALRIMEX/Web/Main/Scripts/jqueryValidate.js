/* jqueryValidate.js: a plain stand-in for jQuery Validation (outside UI framework); the page runs without it. */

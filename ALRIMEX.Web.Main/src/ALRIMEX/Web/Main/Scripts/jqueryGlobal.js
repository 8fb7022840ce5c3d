/* jqueryGlobal.js: a plain stand-in for jQuery Globalize (outside UI framework); the page runs without it. */

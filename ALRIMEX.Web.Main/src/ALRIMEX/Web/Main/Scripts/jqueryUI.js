/* jqueryUI.js: a plain stand-in for jQuery UI (outside UI framework); the page runs without it. */

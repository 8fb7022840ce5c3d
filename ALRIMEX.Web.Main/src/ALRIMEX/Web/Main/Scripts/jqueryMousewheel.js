/* jqueryMousewheel.js: a plain stand-in for jQuery Mousewheel (outside UI framework); the page runs without it. */

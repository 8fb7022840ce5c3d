/* bootstrapToggle.js: a plain stand-in for Bootstrap Toggle (outside UI framework); the page runs without it. */

/* bootstrap.js: a plain stand-in for Bootstrap's script (outside UI framework); the page runs without it. */

/* jqueryValidateUnobtrusive.js: a plain stand-in for jQuery Validation Unobtrusive (outside UI framework); the page runs without it. */

/* jqueryMigrate.js: a plain stand-in for jQuery Migrate (outside UI framework); the page runs without it. */

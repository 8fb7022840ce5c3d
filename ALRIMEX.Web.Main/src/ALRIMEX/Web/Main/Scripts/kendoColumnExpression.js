/* kendoColumnExpression.js: a plain stand-in for the site's Kendo UI grid column expressions; the page runs without it. */

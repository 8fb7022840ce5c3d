/* kendoNumerictextboxCalc.js: a plain stand-in for the site's calculator numeric text box (a Kendo UI widget); the page runs without it. */

/* kendoDateTimePickerComplex.js: a plain stand-in for the site's complex date-time picker (a Kendo UI widget); the page runs without it. */

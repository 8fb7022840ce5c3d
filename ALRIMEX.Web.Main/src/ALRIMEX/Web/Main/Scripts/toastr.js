/* toastr.js: a plain stand-in for toastr, the notification library (outside UI framework); the page runs without it. */

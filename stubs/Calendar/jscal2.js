/*
 * Stand-in for JSCal2 (the "Calendar.setup" date picker); the real script is not available from the package
 * registries this project uses. MyControls.TextDate writes a read-only date field and calls Calendar.setup
 * on it; this stand-in only makes the field editable, so the date is typed in the format shown as its hint.
 */
var Calendar = window.Calendar || {
    setup: function (opt) {
        var field = document.getElementById(opt.inputField);
        if (!field) return;
        field.removeAttribute("readonly");
        field.title = (opt.dateFormat || "%Y-%m-%d").replace("%Y", "yyyy").replace("%m", "MM").replace("%d", "dd")
            .replace("%H", "HH").replace("%M", "mm").replace("%S", "ss");
    }
};

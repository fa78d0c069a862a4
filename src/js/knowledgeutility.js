// Helpers of the knowledge pages (libbudgetreport).

// The Ajax proxy of the current page: new Scrap().ShowReport(...) calls the page's own method.
function Scrap() {
    return Page;
}

// Opens a date picker (dd/mm/yy) on the text box of that id.
function displayDatePicker(id) {
    OnDatePickerClick(id);
}

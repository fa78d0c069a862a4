// Script of the library control (library/uctllibrary.ascx): its two tabs, the subjects with their quick search,
// the chosen subject's call number, the departments of the Employee tab, print and help.
var _subjects = $();   // every subject of the list, as loaded

$(document).ready(function () {
    $('.tabber').each(function () { tabberInit(this); });
    var res = Library_uctllibrary.FillLibrarySubjects();
    if (res.error == null) {
        $('#ddlsubjects').html($(res.value).find('option'));
        _subjects = $('#ddlsubjects option').clone();
    }
});

// a tab a .tabbertab, named by its h2
function tabberInit(tabber) {
    var nav = $('<ul class="tabbernav"></ul>');
    $(tabber).children('.tabbertab').each(function (i) {
        var name = $.trim($(this).children('h2').hide().text());
        $('<li><a href="#">' + name + '</a></li>').appendTo(nav).click(function () { showTab(tabber, i); return false; });
    });
    $(tabber).prepend(nav);
    showTab(tabber, 0);
}

function showTab(tabber, index) {
    var tab = $(tabber).children('.tabbertab').hide().eq(index).show();
    $(tabber).find('.tabbernav li').removeClass('tabberactive').eq(index).addClass('tabberactive');
    if (tab.find('#updDepartments').length > 0) {
        if ($.trim($('#updDepartments').html()) == '') {
            var res = Library_uctllibrary.FillDepartmentsList();
            $('#updDepartments').html(res.error != null ? res.error : res.value);
        }
        $('#divEmpDept').show();
    }
}

// the subjects holding the typed text
function showquicksearch() {
    var word = $('#txtsubject').val().toLowerCase();
    $('#ddlsubjects').html(_subjects.filter(function () { return $(this).text().toLowerCase().indexOf(word) >= 0; }).clone());
}

// the chosen subject with its call number
function loadsubjects() {
    var subject = $('#ddlsubjects option:selected');
    if (subject.length > 0)
        $('#divsubjectreport').text(subject.text() + ' : Call No ' + subject.attr('title'));
}

var _helpTexts = {
    '1': 'Choose the departments, then Fetch.',
    '2': 'Type a few letters of a subject to narrow the list; click a subject for its call number; print it with the printer.'
};

// the help of the ? box (its rel names the text) beside it
function ShowHelpCode(box) {
    $('<div class="helpText"></div>').text(_helpTexts[$(box).attr('rel')]).appendTo(document.body)
        .css({ top: $(box).offset().top + $(box).outerHeight(), left: $(box).offset().left });
}

function HideHelpCode(box) {
    $('.helpText').remove();
}

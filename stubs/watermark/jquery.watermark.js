// Stand-in for the jQuery watermark plugin, which no registry serves: $(box).watermark(text) sets the box's placeholder text.
(function ($) {
    $.fn.watermark = function (text) {
        return this.attr('placeholder', text);
    };
})(jQuery);

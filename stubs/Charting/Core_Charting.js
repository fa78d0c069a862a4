// Stand-in for Core_Charting.js, the ASYNTAX Awesomechart renderer (third party, served by no registry): draws plain HTML bars.
// What the chart pages call: Graph(data), Awesomechart(json), JS2PHP_JSON(data). The data: Series, an array of
// [[value, value, ...], 'caption'] (one group of bars a caption; a value 0 has no bar), and Control.Control with Title, SubTitle (or Subtitle),
// Labels.Value ('Over' or 'Inside'), Cylinder.Width, Font and Legend.Data (escaped HTML). The chart goes into #ChartOutput.
var ChartColors = ['Blue', '#97D95C', '#f28b50', '#55DAF2'];

// Turns the data into the JSON text that Awesomechart takes.
function JS2PHP_JSON(data) {
    return JSON.stringify(data);
}

// Draws the chart from the data (an object, or its JSON text).
function Awesomechart(json) {
    var data = typeof json == 'string' ? JSON.parse(json) : json || {};
    var c = (data.Control && data.Control.Control) || {};
    var series = data.Series || [];
    var max = 0, i, j;
    for (i = 0; i < series.length; i++)
        for (j = 0; j < series[i][0].length; j++) max = Math.max(max, Number(series[i][0][j]));
    var width = Math.max(8, Math.floor((c.Cylinder ? parseInt(c.Cylinder.Width, 10) : 40) / 2));
    var inside = c.Labels && c.Labels.Value == 'Inside';
    var font = c.Font ? 'font-family:' + c.Font.Family + ';font-size:' + c.Font.Size + 'px' : '';
    var html = '<div class="chart" style="' + font + '"><div class="chartTitle"><b>' + (c.Title || '') + '</b></div>' +
        '<div class="chartSubTitle" style="display:inline-block">' + (c.SubTitle || c.Subtitle || '') + '</div><div style="clear:both"></div>';
    if (series.length > 0) {
        var bars = '', captions = '';
        for (i = 0; i < series.length; i++) {
            bars += '<td valign="bottom" align="center" style="white-space:nowrap">';
            for (j = 0; j < series[i][0].length; j++) {
                var v = series[i][0][j], h = max > 0 ? Math.round(Number(v) * 300 / max) : 0;
                if (Number(v) == 0) continue;
                var label = '<span class="chartValue">' + v + '</span>';
                bars += '<div style="display:inline-block;vertical-align:bottom;margin:0 1px">' + (inside ? '' : label) +
                    '<div class="chartBar" title="' + series[i][1] + ': ' + v + '" style="width:' + width + 'px;height:' + h +
                    'px;background-color:' + ChartColors[j % ChartColors.length] + '">' + (inside ? label : '') + '</div></div>';
            }
            bars += '</td>';
            captions += '<td align="center" class="chartCaption">' + series[i][1] + '</td>';
        }
        html += '<table class="chartBars" cellpadding="4" cellspacing="0" style="margin:auto;border-bottom:1px solid #000">' +
            '<tr style="height:330px">' + bars + '</tr><tr>' + captions + '</tr></table>';
    }
    if (c.Legend && c.Legend.Data)
        html += '<div class="chartLegend" style="display:inline-block;margin-top:8px">' + unescape(c.Legend.Data) + '</div>';
    document.getElementById('ChartOutput').innerHTML = html + '</div>';
}

// Draws the chart of the data that rptbarchart builds.
function Graph(data) {
    Awesomechart(data);
}

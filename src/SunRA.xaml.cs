/*
 * Shows a page whose WebView hosts an HTML document that charts the Sun's right ascension for
 * every day of the current year with ECharts and prints today's value. The constructor only
 * assembles the markup and assigns it; the page's scripts do all the work on load. There, tday
 * converts the current local time to a Julian day through jdy and fills the year and today fields
 * from ra. drawra then samples ra once per day and plots degrees from 0 to 360, with tooltips also
 * showing hours.
 */
using Microsoft.Maui.Controls;
using Plugin.MauiMTAdmob.Controls;
using System;

namespace SunCalc
{
    public partial class SunRA : ContentPage
    {
        /// <summary>
        /// Everything is set up here; nothing on the C# side changes after the source is assigned.
        /// </summary>
        public SunRA()
        {
            // Creates the XAML controls, including the WebView named wv, which must exist before
            // its Source is assigned at the end.
            InitializeComponent();
            // Carries the page to the WebView as a literal HTML string rather than a URL.
            HtmlWebViewSource ht = new HtmlWebViewSource();
// drawra calls jdy(year, 1, 0, 0, 0), day zero of January, so njd + t is midnight UT of day t.
// dateFromDay(t) labels that day, and setDate lets days past 31 overflow into later months (t = 32
// is 1 February). ra computes atan2(cos oblqcorr · sin Aplon, cos Aplon) in degrees and adds 360
// to negatives, so the result lies in 0..360; dividing by 15 gives hours. For jdy, 21 Dec 2022 at
// 0h gives b = 5 - 20 + 505 = 490 and a2 = 397, so 2459026.5 + 490 + 397 + 21 = 2459934.5.
ht.Html = "<!DOCTYPE html>\r\n<html>\r\n<head>\r\n<meta charset='utf-8' />\r\n<meta name='viewport'" +
" content='width=device-width, initial-scale=1.0'>\r\n<title>Sun Right Ascension</title>" +
"\r\n\r\n</head>\r\n<body>\r\n\r\n" +
"<label for='yr1'>Year</label>\r\n<input type='number' id='yr1' readonly><br><br>\r\n" +
"<div id='grf' style='height: 370px; width: 100%;'></div>\r\n<hr />\r\n" +
"<label for='rtc'>Sun Right Ascension Today : </label>\r\n" +
"<input type='text' id='rtc' readonly>\r\n" +
"<script src='https://cdn.jsdelivr.net/npm/echarts@5.3.1/dist/echarts.min.js'></script>" +
"\r\n\r\n<script> " +
"\r\nfunction drawra() { \r\nvar dps = []; " +
"\r\nvar nyr = new Date().getFullYear();" +
"\r\nvar njd = jdy(nyr, 1, 0, 0, 0);" +
"\r\nfor (var t = 1; t <= 366; t++) {" +
"\r\ndps.push([dateFromDay(t), ra(njd + t).toFixed(2)]);\r\n\r\n}" +
"\r\nvar dom = document.getElementById('grf'); " +
"\r\nvar myChart = echarts.init(dom); " +
"\r\nvar option; " +
"\r\noption = {" +
"\r\nanimation: true, " +
"\r\ngrid: {" +
"\r\ntop: 40," +
"\r\nleft: 50," +
"\r\nright: 40," +
"\r\nbottom: 50\r\n" +
"},\r\ntitle: {" +
"\r\ntext: 'Rt Ascension', left: 'center'" +
"\r\n},\r\n\r\ntooltip: {" +
"\r\ntrigger: 'axis'" +
"\r\n},\r\n\r\nxAxis: {" +
"\r\ntype : 'category', " +
"\r\ntitle: 'Day Of Year'," +
"\r\nname: 'Day', " +
"\r\nminorTick: {" +
"\r\nshow: true" +
"\r\n}," +
"\r\nminorSplitLine: {" +
"\r\nshow: true" +
"\r\n}," +
"\r\naxisLabel: {" +
"\r\nformatter: value => value" +
"\r\n}," +
"\r\n\r\n},\r\nlegend: {left : 'right'}, " +
"\r\nyAxis: {" +
"\r\nname: 'RA', " +
"\r\nmin: 0," +
"\r\nmax: 360," +
"\r\nminorTick: {" +
"\r\nshow: true" +
"\r\n}," +
"\r\nminorSplitLine: {" +
"\r\nshow: true" +
"\r\n},\r\naxisLabel: {" +
"\r\nformatter: value => value + '°'" +
"\r\n},\r\n}," +
"\r\n\r\nseries: [" +
"\r\n{" +
"\r\ntype: 'line'," +
"\r\nname: 'RA', " +
"\r\nshowSymbol: false, " +
"\r\nclip: true," +
"\r\ndata: dps, " +
"\r\ncolor: 'blue', " +
"\r\nlineStyle: {" +
"\r\nwidth: 5" +
"\r\n}," +
"\r\ntooltip: {" +
"\r\nvalueFormatter: value => value + '° (' + (value / 15).toFixed(2) + ' hr)'" +
"\r\n}\r\n}" +
"\r\n]" +
"\r\n\r\n\r\n};\r\n\r\n\r\nmyChart.setOption(option);" +
"\r\n}\r\n</script>" +
"\r\n<script>\r\nfunction ra(jd) {" +
"\r\nvar rd = Math.PI / 180; " +
"\r\nvar dg = 1 / rd; " +
"\r\nvar jc = (jd - 2451545) / 36525;" +
"\r\nvar geolon = (280.46646 + (jc * (36000.76983 + jc * 0.0003032))) % 360; " +
"\r\nvar geoanom = 357.52911 + (jc * (35999.05029 - 0.0001537 * jc));" +
"\r\nvar eqctr = Math.sin(geoanom * rd) * (1.914602 - (jc * (0.004817 + 0.000014 * jc))) " +
"+(Math.sin(2 * geoanom * rd) * (0.019993 - 0.000101 * jc)) + (Math.sin(3 * geoanom * rd) * 0.000289); " +
"\r\nvar trlon = geolon + eqctr;\r\nvar Aplon = trlon - 0.00569 - (0.00478 * Math.sin((125.04 - 1934.136 * jc) * rd));" +
"\r\nvar obeclip = 23 + (26 + ((21.448 - jc * (46.815 + jc * (0.00059 - jc * 0.001813)))) / 60) / 60;" +
"\r\nvar oblqcorr = obeclip + 0.00256 * Math.cos((125.04 - 1934.136 * jc) * rd); " +
"\r\nvar rtascn = dg * (Math.atan2((Math.cos(oblqcorr * rd) * Math.sin(Aplon * rd)), (Math.cos(Aplon * rd))));" +
"\r\nif (rtascn < 0) { rtascn = rtascn + 360; }" +
"\r\nreturn rtascn;" +
"\r\n}\r\n</script>\r\n" +
"<script>\r\n" +

"\r\nfunction jdy(year, mnth, day, Tzne, Ltm) {" +
"\r\n\r\nvar a; " +
"\r\nvar b; " +
"\r\nvar jd;"+
"\r\n\r\na = (10000.0 * year) + (100.0 * (mnth)) + day;" +
"\r\nif (a < -47120101) { alert('Warning: date too early for algorithm'); }" +
"\r\n\r\nif (mnth <= 2) {" +
"\r\nmnth = mnth + 12;" +
"\r\nyear = year - 1;\r\n}" +
"\r\nvar b1 = parseInt(year / 400);" +
"\r\n\r\nvar b2 = parseInt(year / 100);" +
"\r\nvar b3 = parseInt(year / 4);" +
"\r\nvar a2 = parseInt(30.6001 * (mnth + 1));" +
"\r\nb = b1 - b2 + b3;" +
"\r\nvar tzone = Tzne / 24;" +
"\r\nvar localtt = Ltm / 24;" +
"\r\na = (365.0 * year) + 1720996.5;" +
"\r\njd = a + b + a2 + day - tzone + localtt;" +
"\r\n\r\nreturn jd;" +
"\r\n\r\n}" +
"\r\n\r\n</script>\r\n" +
 "<script>\r\nfunction dateFromDay(x) {" +
 "\r\nvar d = new Date(new Date().getFullYear(), 0); " +
 "\r\nd.setDate(x); " +
 "\r\nreturn d.toLocaleDateString();\r\n}\r\n\r\n</script>\r\n" +
 "<script>\r\nfunction tday() {" +
 "\r\nvar dt = new Date();" +
 "\r\nvar dy = dt.getDate();" +
 "\r\nvar mo = 1 + dt.getMonth();" +
 "\r\nvar yr = dt.getFullYear();" +
 "\r\nvar hour = dt.getHours();" +
 "\r\nvar mint = dt.getMinutes();" +
 "\r\nvar sec = dt.getSeconds();" +
 "\r\nvar tzn = dt.getTimezoneOffset() / -60;" +
 "\r\nvar lct = hour / 1 + mint / 60 + sec / 3600;" +
 "\r\nvar jd1 = jdy(yr, mo, dy, tzn, lct);" +
 "\r\ndocument.getElementById('yr1').value = yr;" +
 "\r\ndocument.getElementById('rtc').value = ra(jd1).toFixed(4) + '°  (' + (ra(jd1) / 15).toFixed(2) + ' hrs)';" +
 "\r\n}\r\n</script>"+
 "\r\n<script>\r\nwindow.onload = function () {\r\ntday();\r\ndrawra();\r\n}" +
 "\r\n</script>"+
"\r\n<br><br> - Created with Apache echarts" +

"\r\n\r\n</body>\r\n</html>";
            // Loading the source triggers window.onload, which runs tday before drawra. tday
            // passes the UTC offset into jdy, so 14:30 at UTC+2 adds (14.5 - 2)/24 of a day to
            // midnight. The ECharts script is a plain blocking tag, so echarts is defined by the
            // time onload fires.
            wv.Source = ht;
        }
    }
}

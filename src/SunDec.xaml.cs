/*
 * Shows the Sun's declination in an embedded web page. The constructor builds an HTML document
 * string containing Apache ECharts and inline scripts, and sets it as the web view's HTML source.
 * When the page loads, its last script turns the device's local date, time and zone offset into a
 * Julian date with jdy. It then prints dec for that moment and calls getdec to chart every day of
 * the current year.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using System;
using Plugin.MauiMTAdmob.Controls;

namespace SunCalc
{
    public partial class SunDec : ContentPage
    {
		public SunDec()
		{
			InitializeComponent();
            // In the page, jdy treats January and February as months 13 and 14 of the previous
            // year, and b adds the Gregorian leap-day count. For 1 March 2024 at 0h, b = 5 − 20 +
            // 506 = 491 and a2 = 122, giving 2459756.5 + 491 + 122 + 1 = 2460370.5. The zone
            // offset is subtracted and the local hour added, each as a fraction of a day.
            var HSource = new HtmlWebViewSource();
            // dec works in Julian centuries from 2451545 and returns asin(sin corrected obliquity
            // × sin apparent longitude) in degrees, so the fixed −30° to 30° axis holds the yearly
            // swing. getdec starts from day 0 of January, so t = 1 lands on 1 January.
            HSource.Html = @"<!DOCTYPE html>
<html>
<head>
<meta charset='utf-8' />
<meta name='viewport' content='width=device-width, initial-scale=1.0'>
<title>Sun Declination</title>

</head>
<body>
<br />
<label for='yr1'>Year</label>
<input type='number' id='yr1' readonly><br><br>

<div id='grf' style='height: 400px; width: 100%;'></div>
<hr />
<label for='dst'>Sun Declination Today : </label>
<input type='text' id='dst' readonly> 
<br><br>- created with apache echarts
<script src='https://cdn.jsdelivr.net/npm/echarts@5.3.1/dist/echarts.min.js'></script>

<script>
function getdec() {
var dps = [];
var nyr = new Date().getFullYear();
var njd = jdy(nyr, 1, 0, 0, 0);

for (var t = 1; t <= 366; t++) {
dps.push([dateFromDay(t), dec(njd + t).toFixed(2)]);

}

var dom = document.getElementById('grf');
var myChart = echarts.init(dom);
var option;
option = {
animation: true,
grid: {
top: 40,
left: 50,
right: 40,
bottom: 50
},

tooltip: {
trigger: 'axis'
},
legend: {
},
xAxis: {
type: 'category',
title: 'Day Of Year',
name : 'Day',
minorTick: {
show: true
},
minorSplitLine: {
show: true
},
axisLabel: {
formatter: value => value
},
},
yAxis: {
name: 'Dec',
min: -30,
max: 30,
minorTick: {
show: true
},
minorSplitLine: {
show: true
},

axisLabel: {
formatter: value => value + '°'
}
},

series: [
{
type: 'line',
name: 'Declination',
showSymbol: false,
clip: true,
data: dps,
color: 'red',
lineStyle: {
width: 5
},
tooltip: {
valueFormatter: value => value + '°'
}
}

]


};


myChart.setOption(option);
}
</script>
<script>

function jdy(year, mnth, day, Tzne, Ltm) {

var a;
var b;
var jd;

a = (10000.0 * year) + (100.0 * (mnth)) + day;
if (a < -47120101) { alert('Warning: date too early for algorithm'); }

if (mnth <= 2) {
mnth = mnth + 12;
year = year - 1;
}
var b1 = parseInt(year / 400);

var b2 = parseInt(year / 100);
var b3 = parseInt(year / 4);
var a2 = parseInt(30.6001 * (mnth + 1));
b = b1 - b2 + b3;
var tzone = Tzne / 24;
var localtt = Ltm / 24;
a = (365.0 * year) + 1720996.5;
jd = a + b + a2 + day - tzone + localtt;

return jd;

}

</script>
<script>
function dec(jd) {
var rd = Math.PI / 180;
var dg = 1 / rd;
var jc = (jd - 2451545) / 36525;
var geolon = (280.46646 + (jc * (36000.76983 + jc * 0.0003032))) % 360;
var geoanom = 357.52911 + (jc * (35999.05029 - 0.0001537 * jc));
var eqctr = Math.sin(geoanom * rd) * (1.914602 - (jc * (0.004817 + 0.000014 * jc))) + (Math.sin(2 * geoanom * rd) * (0.019993 - 0.000101 * jc)) + (Math.sin(3 * geoanom * rd) * 0.000289);
var trlon = geolon / 1 + eqctr / 1;
var Aplon = 1 * trlon - 0.00569 - (0.00478 * Math.sin((125.04 - 1934.136 * jc) * rd));
var obeclip = 23 + (26 + ((21.448 - jc * (46.815 + jc * (0.00059 - jc * 0.001813)))) / 60) / 60;
var oblqcorr = obeclip + 0.00256 * Math.cos((125.04 - 1934.136 * jc) * rd);
var dec = (Math.asin(Math.sin((oblqcorr) * rd) * Math.sin((Aplon) * rd))) * dg;
return dec;
}
</script>
<script>
function dateFromDay(x) {
var d = new Date(new Date().getFullYear(), 0);
d.setDate(x);
return d.toLocaleDateString();
}

</script>
<script>

var dt = new Date();
var dy = dt.getDate();
var mo = 1 + dt.getMonth();
var yr = dt.getFullYear();
var hour = dt.getHours();
var mint = dt.getMinutes();
var sec = dt.getSeconds();
var tzn = dt.getTimezoneOffset() / -60;
var lct = hour / 1 + mint / 60 + sec / 3600;
var jd1 = jdy(yr, mo, dy, tzn, lct);
document.getElementById('yr1').value = yr;
document.getElementById('dst').value = dec(jd1).toFixed(4) + '°';
getdec();
</script>

</body>
</html>
";
			// Nothing is computed in C#; every value comes from the page's scripts once the page
			// loads.
			wv.Source = HSource;
		}
    }
}

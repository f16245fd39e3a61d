/*
 * Shows the Earth–Sun distance in an embedded web page. The constructor builds an HTML document
 * string containing Apache ECharts and inline scripts, and sets it as the web view's HTML source.
 * On load, tday converts the current local date, time and time-zone offset to a Julian date with
 * jdy and prints distance for that moment. sdist then charts the distance for each day of the
 * year.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using System;
using Plugin.MauiMTAdmob.Controls;

namespace SunCalc
{
    public partial class SunDist : ContentPage
    {
        public SunDist()
        {
            InitializeComponent();
            // distance takes the mean anomaly plus the equation of centre as the true anomaly. It
            // applies the ellipse radius formula with the slowly drifting eccentricity to get
            // astronomical units. It then multiplies by kilometres per unit and divides by one
            // million, so both the result and the 146–153 axis are in millions of kilometres.
            var HSource = new HtmlWebViewSource();
            // The order of the closing script matters: sdist reads its year from the yr1 field,
            // which tday fills, so swapping the two calls would pass an empty string to jdy. The
            // chart starts at January day 0, so t = 1 is 1 January, while dateFromDay labels
            // points using the device clock's year rather than yr1.
            HSource.Html = @"<!DOCTYPE html>
<html>

<head>
<meta charset='utf-8'>
<meta name='viewport' content='width=device-width, initial-scale=1.0'>
<title>DayLight Hours</title>
<style>
label {
padding: 10px;
color: blue
}
</style>
</head>
<body>
<br />
<label for='yr1'>Year</label>
<input type='number' id='yr1' readonly><br><br>

<div id='grf' style='height: 400px; width: 100%; background : lavender'></div>
<hr />
<label for='dst'>Sun Distance Today : </label>
<input type='text' id='dst' readonly>
<script src='https://cdn.jsdelivr.net/npm/echarts@5.3.1/dist/echarts.min.js'></script>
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
function distance(jd) {
var rd = Math.PI / 180;

var jc = (jd - 2451545) / 36525;

var geoanom = 357.52911 + (jc * (35999.05029 - 0.0001537 * jc));
var ecc = 0.016708634 - (jc * (0.000042037 + 0.0000001267 * jc));
var eqctr = Math.sin(geoanom * rd) * (1.914602 - (jc * (0.004817 + 0.000014 * jc))) + (Math.sin(2 * geoanom * rd) * (0.019993 - 0.000101 * jc)) + (Math.sin(3 * geoanom * rd) * 0.000289);

var tranom = geoanom + eqctr;
var RVec = (1.000001018 * (1 - Math.pow(ecc, 2))) / (1 + ecc * Math.cos(tranom * rd));
dist = RVec * 149597870.700;
return dist/1000000;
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
function tday() {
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
document.getElementById('dst').value = distance(jd1).toFixed(2) + ' Million Kms';
}
</script>
<script>
function sdist() {
var dps = [];
var nyr = document.getElementById('yr1').value ; //new Date().getFullYear();
var njd = jdy(nyr, 1, 0, 0, 0);
for (var t = 1; t <= 366; t++) {
dps.push([dateFromDay(t), distance(njd + t).toFixed(2)]);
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
title: {
text: 'Sun Distance Curve', left: 'center'
},
tooltip: {
trigger: 'axis'
},
legend: {
left: 'right'
},
xAxis: {
type: 'category',
title: 'Day Of Year',
name: 'Day',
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
name: 'Million Kms',
min: 146,
max: 153,
minorTick: {
show: true
},
minorSplitLine: {
show: true
},

/*   axisLabel: {
formatter: value => value
}*/
},

series: [
{
type: 'line',
name: 'Distance',
showSymbol: false,
clip: true,
data: dps,
color: 'darkorange',
lineStyle: {
width: 5,

},
tooltip: {
valueFormatter: value => value + ' M Kms'
}
}
]

};

myChart.setOption(option);

}
</script>
<script>
tday();
sdist();
</script>
<br><br>- Created with Apache Echarts

</body>
</html>
";
			// Assigned only after the full string is built; all figures are produced by the
			// scripts inside the page, not in C#.
			wv.Source = HSource;
		}
    }
}

/*
 * Shows a page whose whole content is a self-contained HTML document that charts the Moon's
 * illuminated fraction for a chosen month and year. The constructor builds the markup, styling and
 * scripts as one string and hands it to wv. Inside the page, window.onload first sets the month
 * and year inputs to the current date, then draws the chart, then fills in today's value. The
 * charting library is loaded from a public CDN, so the chart needs network access, while the
 * illumination arithmetic runs locally.
 */
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Graphics;
using System.Text.Json;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using System;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.VisualBasic;
using Microsoft.Maui.Handlers;
namespace SunCalc;
public partial class Illumination : ContentPage
{
	/// <summary>
	/// Has no parameters and keeps no state of its own; everything the page shows is computed by
	/// the embedded scripts after loading.
	/// </summary>
	public Illumination()
	{
		// Must run first, because it creates the XAML-named elements, including wv, which is used
		// at the end of this constructor.
		InitializeComponent();
            // No BaseUrl is set, so the page depends only on the inline markup and the absolute
            // CDN address for external content.
            var source = new HtmlWebViewSource();
// The HTML uses single quotes so the C# verbatim string needs no escaped double quotes. jdy turns
// a date plus hours into a Julian day: January and February count as months 13 and 14 of the
// previous year, and Ltm/24 is added, so Ltm=18 adds 0.75 day at zone 0. Illum maps the resulting
// angle i to 100*(1+cos i)/2, so i=0 gives 100 and i=90 gives 50. getChart counts days with new
// Date(y, mnth, 0): for mnth=2, y=2020, day 0 of JavaScript month 2 is Feb 29, giving 29 points.
// Each point pairs a localized date label with a two-decimal string.
source.Html = @"<!DOCTYPE html>
<html>
<head>
<meta charset='utf-8' />
<meta name='viewport' content='width=device-width, initial-scale=1.0'>
<title>Moon App</title>
<style>
H1 {
background: dodgerblue;
color: white;
text-align: center;
font-size : 20px;
}

footer {
color: white;
background: black;
text-align:center

}

button {
color: white;
background: dodgerblue;
}


#btnclc {
color: white;
background: dodgerblue;
}
.headingc{
background : blue;
color : white;
font-size: 20px;
padding:5px;
text-align:center;
}

#grf{
height : 400px;
width: 100%;
background : aliceblue;
}
</style>
</head>

<body>

<br>
<H1> Moon Illumination Fraction</H1>
<br /> <input type='text' id='hjr' readonly style='background : dodgerblue ; color : white ; font-weight : bold' /><br /><br />
<label for='mo'>Month</label>
<input type='number' id='mo' value='8' min='1' max='12' onchange='getChart()'>
<label for='yr'>Year</label>
<input type='number' id='yr' value='2020' min='2000' max='2050' onchange='getChart()'><br><br>
<hr />
<nav class='headingc'>Moon Ilumination Curve at 18 hrs UTC</nav>
<div id='grf'></div><hr />
Moon Illumination Today at 18 hrs UTC : <input type='text' id='illumtxt' readonly><br/>
<footer>Created with Apache echarts</footer>
<script type='text/javascript' src='https://cdn.jsdelivr.net/npm/echarts@5.3.1/dist/echarts.min.js'></script>

<script>
function Illum(jd) {
var jc = (jd - 2451545) / 36525;
var l0 = 0.606433 + 1336.855225 * jc - parseInt(0.606433 + 1336.855225 * jc);
var l = 2 * Math.PI * (0.374897 + 1325.55241 * jc - parseInt(0.374897 + 1325.55241 * jc));
var ls = 2 * Math.PI * (0.993133 + 99.997361 * jc - parseInt(0.993133 + 99.997361 * jc));
var d = 2 * Math.PI * (0.827361 + 1236.853086 * jc - parseInt(0.827361 + 1236.853086 * jc));
var f = 2 * Math.PI * (0.259086 + 1342.227825 * jc - parseInt(0.259086 + 1342.227825 * jc));
var dl = 22640 * Math.sin(l) - 4586 * Math.sin(l - 2 * d) + 2370 * Math.sin(2 * d) + 769 * Math.sin(2 * l) - 668 * Math.sin(ls) - 412 * Math.sin(2 * f) - 212 * Math.sin(2 * l - 2 * d) - 206 * Math.sin(l + ls - 2 * d) + 192 * Math.sin(l + 2 * d) - 165 * Math.sin(ls - 2 * d) - 125 * Math.sin(d) - 110 * Math.sin(l + ls) + 148 * Math.sin(l - ls) - 55 * Math.sin(2 * f - 2 * d);
var s = f + (dl + 412 * Math.sin(2 * f) + 541 * Math.sin(ls)) / 206264.8062;
var h = f - 2 * d
var n = (-526 * Math.sin(h)) + (44 * Math.sin(l + h)) - (31 * Math.sin(-l + h)) - (23 * Math.sin(ls + h)) + (11 * Math.sin(-ls + h)) - (25 * Math.sin(-2 * l + f)) + (21 * Math.sin(-l + f));
var lmoon = 2 * Math.PI * ((l0 + (dl / 1296000)) - parseInt(l0 + (dl / 1296000)));
var bmoon = (18520 * Math.sin(s) + n) / 206264.8062;
var lsun = (280.4664567 + 360007.6982779 * jc / 10 + 0.03032028 * Math.pow(jc, 2) / 100 + Math.pow(jc, 3) / 49931000) % 360;
var theta = lsun + (1.9146 - 0.004817 * jc - 0.000014 * Math.pow(jc, 2)) * Math.sin(ls) + (0.019993 - 0.000101 * jc) * Math.sin(2 * ls) + 0.00029 * Math.sin(3 * ls);
var d2 = Math.acos(Math.cos(lmoon - (Math.PI / 180) * theta) * Math.cos(bmoon)) * (180 / Math.PI);
var i = 180 - d2 - 0.1468 * (1 - 0.0549 * Math.sin(ls)) * Math.sin((Math.PI / 180) * d2) / (1 - 0.0167 * Math.sin((Math.PI / 180) * theta));
var illumfrac = 100 * (1 + Math.cos((Math.PI / 180) * i)) / 2;
return illumfrac;
}

</script>
<script>
function gettodaynow() {
var dnow = new Date();
document.getElementById('mo').value = dnow.getMonth() + 1;
document.getElementById('yr').value = dnow.getFullYear();
hjrid();

}
</script>
<script>
function hjrid() {

var d = new Date();
var x = new Intl.DateTimeFormat('ar-FR-u-ca-islamicc', { day: 'numeric', month: 'long', weekday: 'long', year: 'numeric' }).format(d);
document.getElementById('hjr').value = x;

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
window.onload = function () {
gettodaynow();
getChart();
todayillum();
}

</script>
<script>
function getChart() {
var mnth = document.getElementById('mo').value / 1;
var y = document.getElementById('yr').value / 1;
var dps = [];
var frac = 0;
var jd;

for (var i = 0; i < new Date(y, mnth, 0).getDate(); i++) {
jd = jdy(y, mnth, i+1, 0, 18);
frac = Illum(jd).toFixed(2);
dps.push([makedt(i+1), frac]);
}

var dom = document.getElementById('grf');
var myChart = echarts.init(dom);
let option = {
animation: true,
grid: {
top: 40,
left: 50,
right: 40,
bottom: 50
},
legend: { left: 'right' },
title: { text: 'Moon Illumination %', left: 'center' },
xAxis: {
type: 'category',
name: 'Day',
minorTick: {
show: true
},
minorSplitLine: {
show: true
},
axisLabel: {
formatter: value => (value)
}
},
yAxis: {

name: 'Illumination',
min: 0,
max: 100,
minorTick: {
show: true
},
minorSplitLine: {
show: true
},
axisLabel: {
formatter: value => value + '%'
}


},
tooltip: {
trigger: 'axis'
},

series: [
{
name: 'Illumination',
type: 'line',
showSymbol: false,
clip: true,
color: 'blue',
smooth : true,
lineStyle: {

opacity: 1,
width: 4
},
data: dps, //generateData(),
tooltip: {
valueFormatter: value => value + ' %'
}
}
]
};

if (option && typeof option === 'object') {
myChart.setOption(option);
}
function makedt(x) {
var mnth = document.getElementById('mo').value / 1;
var y = document.getElementById('yr').value / 1;
var dt = new Date(y , mnth -1).setDate(x);
return new Date(dt).toLocaleDateString();

}
}
</script>
<script>
   function todayillum(){
var jd = jdy(new Date().getFullYear(),new Date().getMonth()+1 , new Date().getDate(),0,18 );
document.getElementById('illumtxt').value =Illum(jd).toFixed(2) + ' %';
}
</script>
</body>
</html >
";
            // Assigning the source loads the page, which runs its onload sequence. Editing the
            // inputs later only redraws the chart; it does not refresh today's value or the Hijri
            // date.
            wv.Source = source;
        }
    }

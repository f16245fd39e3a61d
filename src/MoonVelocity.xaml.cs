/*
 * Shows the Moon's orbital speed as line charts inside a web view, with all of the work done by
 * the HTML document the constructor loads. On load, the page's scripts set the month and year
 * inputs from the current date. They then plot one point per day for the chosen month, and one per
 * day for the current calendar year beside a flat mean line at 1022 m/s. Each point turns a date
 * into a Julian day, with January and February counted as months 13 and 14 of the previous year.
 * It then estimates the Earth–Moon distance from a sum of periodic cosine terms and converts that
 * distance to a circular orbital speed. Changing either input redraws only the monthly chart.
 */
namespace SunCalc;

public partial class MoonVelocity : ContentPage
{
    /// <summary>
    /// Keeps no state on the C# side; everything shown is computed by JavaScript once the web view
    /// renders the markup. The charts depend on the external echarts script tag loading. The onload
    /// handler runs gettodaynow before getChart, so the first monthly chart reads the current month
    /// and year rather than the inputs' default values.
    /// </summary>
    public MoonVelocity()
    {
        // Creates the elements declared in the XAML half of this partial class, including wv, so
        // it has to run before wv is used below; otherwise the field would still be unset when
        // Source is assigned.
        InitializeComponent();

        // The markup sits in a verbatim string, where a double quote would have to be written
        // twice, so every attribute uses single quotes. In getChart, new Date(y, mnth, 0) with the
        // 1-based month asks for day 0 of the following month, which JavaScript resolves to the
        // last day of month mnth; for mnth 2 the loop therefore runs 28 or 29 times. vel reduces
        // to sqrt(GM/r): with r = 3.85e8 m and GM near 3.986e14 that is about 1017 m/s, inside the
        // 900 to 1100 axis range. getChartyr starts jdy at day 0 and adds 1 before each use,
        // giving 366 points.
        wv.Source = new HtmlWebViewSource
        {
            Html = @"<!DOCTYPE html>
<html>
<head>
<meta charset='utf-8' />
<meta name='viewport' content='width=device-width, initial-scale=1.0'>
<title>Moon App</title>
<style>
H1 {
background: dodgerblue;
color: white;
text-align: center
}

label {
color: blue;
font-weight: bold;
}

footer {
color: white;
background: black;
text-align: center
}

.headingc {
background: blue;
color: white;
font-size: 20px;
padding: 5px;
text-align: center;
}

#grf {
height: 400px;
width: 100%;
background: aliceblue;
}

#grf2 {
height: 400px;
width: 100%;
background: aliceblue;
}

button {
color: white;
background: dodgerblue;
}
</style>
</head>

<body>

<H1> Moon Velocity</H1><br>
<label for='mo'>Month</label>
<input type='number' id='mo' value='8' min='1' max='12' onchange='getChart()'>
<label for='yr'>Year</label>
<input type='number' id='yr' value='2020' min='2000' max='2050' onchange='getChart()'><br><br>
<hr />
<nav class='headingc'>Moon Velocity at 0 hrs UTC</nav>
<div id='grf'></div><hr />
<nav class='headingc' id='nav2'>Moon velocity at 0 hrs UTC for</nav>
<div id='grf2'></div><hr />
<footer>Created with Apache echarts</footer>
<script type='text/javascript' src='https://cdn.jsdelivr.net/npm/echarts@5.3.1/dist/echarts.min.js'></script>

<script>
function Moondist(jd) {

var jc = (jd - 2451545) / 36525;
var l = 2 * Math.PI * (0.374897 + 1325.55241 * jc - parseInt(0.374897 + 1325.55241 * jc));
var ls = 2 * Math.PI * (0.993133 + 99.997361 * jc - parseInt(0.993133 + 99.997361 * jc));
var d = 2 * Math.PI * (0.827361 + 1236.853086 * jc - parseInt(0.827361 + 1236.853086 * jc));
var f = 2 * Math.PI * (0.259086 + 1342.227825 * jc - parseInt(0.259086 + 1342.227825 * jc));
var rkm = 385000.56 + (-20905355 * Math.cos(l) - 3699111 * Math.cos(2 * d - l) - 2955968 * Math.cos(2 * d) - 569925 * Math.cos(2 * l) +
(1 - 0.002516 * jc) * 48888 * Math.cos(ls) - 3149 * Math.cos(2 * f) + 246158 * Math.cos(2 * d - 2 * l) - (1 - 0.002516 * jc) * 152138 * Math.cos(2 * d - ls - l) -
170733 * Math.cos(2 * d + l) - (1 - 0.002516 * jc) * 204586 * Math.cos(2 * d - ls) - (1 - 0.002516 * jc) * 129620 * Math.cos(ls - l) + 108743 * Math.cos(d) +
(1 - 0.002516 * jc) * 104755 * Math.cos(ls + l) + 10321 * Math.cos(2 * d - 2 * f) + 79661 * Math.cos(l - 2 * f) - 34782 * Math.cos(4 * d - l) - 23210 * Math.cos(3 * l) - 21636 * Math.cos(4 * d - 2 * l) +
(1 - 0.002516 * jc) * 24208 * Math.cos(2 * d + ls - l) + (1 - 0.002516 * jc) * 30824 * Math.cos(2 * d + ls) - 8379 * Math.cos(d - l) - (1 - 0.002516 * jc) * 16675 * Math.cos(d + ls) - (1 - 0.002516 * jc) * 12831 * Math.cos(2 * d - ls + l) - 10445 * Math.cos(2 * d + 2 * l) - 11650 * Math.cos(4 * d) +
14403 * Math.cos(2 * d - 3 * l) - (1 - 0.002516 * jc) * 7003 * Math.cos(ls - 2 * l) + (1 - 0.002516 * jc) * 10056 * Math.cos(2 * d - ls - 2 * l) + 6322 * Math.cos(d + l) - (1 - 0.002516 * jc) * (1 - 0.002516 * jc) * 9884 * Math.cos(2 * d - 2 * ls) +
(1 - 0.002516 * jc) * 5751 * Math.cos(ls + 2 * l) - (1 - 0.002516 * jc) * (1 - 0.002516 * jc) * 4950 * Math.cos(2 * d - 2 * ls - l) + 4130 * Math.cos(2 * d + l - 2 * f) - (1 - 0.002516 * jc) * 3958 * Math.cos(4 * d - ls - l) + 3258 * Math.cos(3 * d - l) +
(1 - 0.002516 * jc) * 2616 * Math.cos(2 * d + ls + l) - (1 - 0.002516 * jc) * 1897 * Math.cos(4 * d - ls - 2 * l) - (1 - 0.002516 * jc) * (1 - 0.002516 * jc) * 2117 * Math.cos(2 * ls - l) +
(1 - 0.002516 * jc) * (1 - 0.002516 * jc) * 2354 * Math.cos(2 * d + 2 * ls - l) - 1423 * Math.cos(4 * d + l) - 1117 * Math.cos(4 * l) - (1 - 0.002516 * jc) * 1571 * Math.cos(4 * d - ls) - 1739 * Math.cos(d - 2 * l) - 4421 * Math.cos(2 * l - 2 * f) + (1 - 0.002516 * jc) * (1 - 0.002516 * jc) * 1165 * Math.cos(2 * ls + l) + 8752 * Math.cos(2 * d - l - 2 * f)) / 1000;
var v = vel(rkm*1000);
return v;
}

</script>
<script>
function gettodaynow() {
var dnow = new Date();
document.getElementById('mo').value = dnow.getMonth() + 1;
document.getElementById('yr').value = dnow.getFullYear();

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
getChartyr();
}

</script>
<script>
function getChart() {
var mnth = document.getElementById('mo').value / 1;
var y = document.getElementById('yr').value / 1;
var dps = [];
var dist = 0;
var jd;
for (var i = 0; i < new Date(y, mnth, 0).getDate(); i++) {
jd = jdy(y, mnth, i + 1, 0, 0);
dist = Moondist(jd).toFixed(2);
dps.push([makedt(i + 1), dist]);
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
title: { text: 'Moon Velocity', left: 'center' },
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

name: 'm/s',
min: 900,
max: 1100,
minorTick: {
show: true
},
minorSplitLine: {
show: true
},
axisLabel: {
formatter: value => value
}


},
tooltip: {
trigger: 'axis'
},

series: [
{
name: 'Velocity',
type: 'line',
showSymbol: false,
clip: true,
color: 'darkblue',
smooth: true,
lineStyle: {

opacity: 1,
width: 4
},
data: dps, //generateData(),
tooltip: {
valueFormatter: value => value + ' m/s'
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
var dt = new Date(y, mnth - 1).setDate(x);
return new Date(dt).toLocaleDateString();

}
}
</script>
<script>
function getChartyr() {
var y = new Date().getFullYear();
var jd = jdy(y, 1, 0, 0, 0);
var davg = [];
var dps = [];
var dist = 0;
for (var i = 0; i <= 365; i++) {
jd += 1;
dist = Moondist(jd).toFixed(2);
dps.push([makedt(i + 1), dist]);
davg.push([makedt(i + 1), 1022]);
}

var dom = document.getElementById('grf2');
var myChart = echarts.init(dom);
let option = {
animation: true,
grid: {
top: 40,
left: 50,
right: 40,
bottom: 50
},
legend: { left: 'center' },
//title: { text: 'Moon Velocity', left: 'center' },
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

name: 'm/s',
min: 900,
max: 1100,
minorTick: {
show: true
},
minorSplitLine: {
show: true
},
axisLabel: {
formatter: value => value
}


},
tooltip: {
trigger: 'axis'
},

series: [
{
name: 'Velocity',
type: 'line',
showSymbol: false,
clip: true,
color: 'darkorange',
smooth: true,
lineStyle: {

opacity: 1,
width: 4
},
data: dps,
tooltip: {
valueFormatter: value => value + ' m/s'
}
},
{
name: ' Mean Velocity',
type: 'line',
showSymbol: false,
clip: true,
color: 'black',
smooth: true,
lineStyle: {

opacity: 1,
width: 2
},
data: davg,
tooltip: {
valueFormatter: value => value + ' m/s'
}
}
]
};

if (option && typeof option === 'object') {
myChart.setOption(option);
}
document.getElementById('nav2').innerHTML = document.getElementById('nav2').innerHTML + ' ' + new Date().getFullYear();
function makedt(x) {
var y = document.getElementById('yr').value / 1;
var dt = new Date(y, 0).setDate(x);
return new Date(dt).toLocaleDateString();

}
}
</script>
<script>
function vel(r) {
var G = 6.6743 * Math.pow(10, -11);
var M = 5.972 * Math.pow(10, 24);
var T = 2 * Math.PI * r * Math.sqrt(r / (G * M));
var v = 2 * Math.PI * r / T;
return v;
}
</script>
</body>
</html>
"};
    }
}

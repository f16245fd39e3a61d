/*
 * Shows a web page that charts the equation of time, in minutes, for each day of the current year.
 * The constructor only loads the XAML and hands the page to the web view. On load, the script
 * converts 1 January of the current year to a Julian day with jdy and steps one day at a time
 * through getEq. It labels each point with a date from dytdt before drawing the line with echarts.
 */
namespace SunCalc;

public partial class Eqoftime : ContentPage
{
    /// <summary>
    /// Takes no input: the year comes from the device clock inside the page, and every Julian day
    /// is taken at 00:00 in zone 0.
    /// </summary>
    public Eqoftime()
    {
        // Must come before the Source assignment because it creates the named web view wv.
        InitializeComponent();
        // The loop starts one day before 1 January and adds a day before each computation, so d
        // runs from 1 to 366 and the first point is 1 January; in a common year the 366th point is
        // the next 1 January, since setDate rolls past the year end. getEq finds the Sun's mean
        // longitude, anomaly, orbital eccentricity and corrected obliquity, with vyr as the
        // squared tangent of half the obliquity. The result is in radians, converted to degrees by
        // dg and to minutes by the factor 4, since the Earth turns one degree every four minutes.
        wv.Source = new HtmlWebViewSource
        {
            Html = @"<!DOCTYPE html>
<html>
<head>
<meta charset='utf-8' />
<meta name='viewport' content='width=device-width, initial-scale=1.0'>
<title>Equation of Time</title>
</head>
<body>
<script type='text/javascript' src='https://cdn.jsdelivr.net/npm/echarts@5.3.1/dist/echarts.min.js'></script>
<header style='color : White; font-size : 20px; background : maroon; font-weight : bold; text-align : center;'>Equation Of Time </header>
<br />
<p id='yr' style='text-align:center'>
<>
<div id='chart' style='height: 450px; width : 100%;'></div><br />
<script>
window.onload = function () {

var ds = [];
var year = new Date().getFullYear();
var d = 0;
var jd = jdy(year, 1, 1, 0, 0) - 1;
var eqt;
while (d < 366) {
d += 1;
jd += 1;
eqt = getEq(jd);
ds.push([
dytdt(d),
eqt.toFixed(2)
]);
}
var dom = document.getElementById('chart');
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
legend: { left: 'right' },
title: { text: 'Eq of time', left: 'center' },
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
formatter: value => value
}
},
yAxis: {

name: 'eqt',
// min: 0,
//  max: 24,
minorTick: {
show: true
},
minorSplitLine: {
show: true
},
axisLabel: {
formatter: value => value + 'mn'
}


},
tooltip: {
trigger: 'axis'
},

series: [
{
name: 'Eq of time',
type: 'line',
showSymbol: false,
clip: true,
color: 'purple',
lineStyle: {

opacity: 1,
width: 4
},
data: ds,
tooltip: {
valueFormatter: value => value + ' mins'
}
}
]
};

if (option && typeof option === 'object') {
myChart.setOption(option);
}

document.getElementById('yr').innerHTML = 'EOT ' + year;
}


</script>

<script>
function dytdt(day) {
var year = new Date().getFullYear();
var date = new Date(year, 0);

return new Date(date.setDate(day)).toLocaleDateString();
}

</script>
<script>
function getEq(jd) {
var rd = Math.PI / 180;
var dg = 1 / rd;
var jc = (jd - 2451545) / 36525;
var geolon = (280.46646 + (jc * (36000.76983 + jc * 0.0003032))) % 360;
var geoanom = 357.52911 + (jc * (35999.05029 - 0.0001537 * jc));
var ecc = 0.016708634 - (jc * (0.000042037 + 0.0000001267 * jc));
var obeclip = 23 + (26 + ((21.448 - jc * (46.815 + jc * (0.00059 - jc * 0.001813)))) / 60) / 60;
var oblqcorr = obeclip + 0.00256 * Math.cos((125.04 - 1934.136 * jc) * rd);
var vyr = Math.pow(Math.tan((oblqcorr / 2) * rd), 2);
var eqtime = ((vyr * Math.sin(2 * geolon * rd)) - (2 * ecc * Math.sin(geoanom * rd)) + (4 * ecc * vyr * Math.sin(geoanom * rd) * Math.cos(2 * geolon * rd)) - (0.5 * Math.pow(vyr, 2) * Math.sin(4 * geolon * rd)) - (1.25 * Math.pow(ecc, 2) * Math.sin(2 * geoanom * rd))) * dg * 4;

return eqtime;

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
Equation of time is the difference between apparent solar time and mean solar time.<br><br>              
EOT = apparent solar time – mean solar time.<br><br>
It is a measure of the slight variation in the length of each day depending on the time of year.<br>
Apparent Solar Time / True Solar Time : A sundial shows the true or apparent solar time. Because the Earth's rotation is not constant, solar days vary slightly in length. This means that the speed of true solar time is not constant.(timeanddate.com)<br>
Mean Solar Time is based on the length of a mean or average solar day, which is 24 hours long. It moves at a constant speed.
Local Mean Time is the Mean Solar Time for a specific location on Earth. It is the same for all locations that share the same longitude.(timeanddate.com)<br>

<footer style='background: black;color: white;text-align: center;'>Solar Calculator</footer>
</body>
</html>
"
        };
    }
}

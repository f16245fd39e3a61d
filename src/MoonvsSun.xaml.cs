/*
 * Charts the altitude of the Moon and the Sun across one day for a given latitude and longitude.
 * The constructor builds a whole HTML document as a string, putting the two coordinates into input
 * fields, and gives it to the web view wv, so every calculation runs as JavaScript inside the view
 * and not in C#. In the page, mcrv steps local time across the day, calls mooncalc and suncalc at
 * each step, and passes the two series to an echarts line chart. Those functions share values only
 * through hidden input fields, so each step must set the time field before calling them and read
 * the altitude fields afterwards. Any change to the date, the time zone or the coordinates reruns
 * the whole sweep.
 */
using System;
using System.Globalization;
using Plugin.MauiMTAdmob;

namespace SunCalc;

public partial class MoonvsSun : ContentPage
{

	
	/// <summary>
	/// lat and lon become the starting values of the Latitude and Longitude inputs, read as
	/// degrees. Longitude is added to sidereal time and gives 4 minutes per degree in solar time,
	/// so east counts as positive. Nothing else passes from C# to the page; the date and time zone
	/// come from the device clock when the page loads.
	/// </summary>
	public MoonvsSun(double lat ,  double lon)
	{
		// Builds the controls from the page's XAML; it has to run before wv is used below.
		InitializeComponent();
				
		// The page is given as an inline string, not a URL, but the chart library still comes from
		// a script tag pointing at a CDN, so the chart draws only when that script can be fetched.
		var htmlSource = new HtmlWebViewSource();
        // Coordinates are formatted with InvariantCulture so the decimal separator is always a
        // period; a comma, as in 48,85, would make the page's '* 1' conversions give NaN. jdy
        // turns the date plus local hours into a Julian day, treating January and February as
        // months 13 and 14 of the previous year. For 2000-01-01, zone 0, hour 12: b = 4 - 19 + 499
        // = 484, a2 = 428, and 2450631.5 + 484 + 428 + 1 + 0.5 = 2451545, the epoch that jc counts
        // centuries from. mcrv samples every 0.08 hours, starting at 0.08, until the time passes
        // 23.9999, giving about 300 points.
        htmlSource.Html = @"<!DOCTYPE html>
<html>
<head>
<meta charset='utf-8' />
<meta name='viewport' content='width=device-width, initial-scale=1.0'>

<title>Moon vs Sun</title>

</head>
<body>
<script type='text/javascript' src='https://cdn.jsdelivr.net/npm/echarts@5.3.1/dist/echarts.min.js'></script>
<br>
<label for='dms'>Day</label>
<input type='number' id='dms' value='15' min='1' max='31' onchange='mcrv()'>
<label for='mms'>Month</label>
<input type='number' id='mms' value='8' min='1' max='12' onchange='mcrv()'>
<label for='yms'>Year</label>
<input type='number' id='yms' value='2020' min='2000' max='2050' onchange='mcrv()'>

<!--<input type='text' id='lstm' hidden>-->
<input type='text' id='lctms' hidden />
<hr />
<label for='tznms'>TimeZone</label>
<input type='number' id='tznms' value='1' min='-12' max='12' onchange='mcrv()'>

<label for='latims'>Latitude</label>
<input type='text' id='latims'  value=" + lat.ToString(CultureInfo.InvariantCulture) + @" onchange='mcrv()'>

<label for='longims'>Longitude</label>
<input type='text' id='longims'  value=" + lon.ToString(CultureInfo.InvariantCulture) + @" onchange='mcrv()'><br><br>
<input type='text' id='altm' hidden />
<input type='text' id='alts' hidden />

<hr />

<nav style='color : white ; background : deepskyblue ; text-align : center ; font-size : 22px ; font-weight : bold'>Moon Vs Sun</nav>
<p id='nowt' style='text-align : center'></p>
<div id='myfirstchart' style='height: 450px; width : 100%; background:aliceblue; '></div><br />

<footer style='color : white; background : blue; text-align:center'>Moon Vs Sun  -  Created with Apache echarts</footer>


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
function mooncalc() {

var d = document.getElementById('dms').value;
var m = document.getElementById('mms').value;
var y = document.getElementById('yms').value;
var tz = document.getElementById('tznms').value;

var loct = document.getElementById('lctms').value;

var jd = jdy(y * 1, m * 1, d * 1, tz * 1, loct * 1);

var jc = (jd - 2451545) / 36525;
var jc2 = Math.pow(jc, 2);
var jc3 = Math.pow(jc, 3);
var term2 = 360.98564736629 * (jd - 2451545);
var term3 = 0.000387933 * jc2;


var lon = document.getElementById('longims').value;
var lat = document.getElementById('latims').value;
var term4 = jc3 / 38710000;

var lst = (280.46061837 + term2 + term3 - term4 + lon * 1) % 360;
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
var x = Math.cos(bmoon) * Math.cos(lmoon);
var v = Math.cos(bmoon) * Math.sin(lmoon);
var w = Math.sin(bmoon);
var y = Math.cos((Math.PI / 180) * (23.4393 - 46.815 * jc / 3600)) * v - Math.sin((Math.PI / 180) * (23.4393 - 46.815 * jc / 3600)) * w;
var z = Math.sin((Math.PI / 180) * (23.4393 - 46.815 * jc / 3600)) * v + Math.cos((Math.PI / 180) * (23.4393 - 46.815 * jc / 3600)) * w;
var rho = Math.sqrt(1 - Math.pow(z, 2));
var dec = Math.atan(z / rho) * (180 / Math.PI);
var ra
if (24 * Math.atan(y / (x + rho)) / Math.PI > 0) {
ra = 24 * Math.atan(y / (x + rho)) / Math.PI;
}

else {
ra = (24 * Math.atan(y / (x + rho)) / Math.PI) + 24;
}
var lha;
if (lst > (15 * ra)) {
lha = lst - (15 * ra);
}

else {
lha = lst - (15 * ra) + 360;
}


var elev1 = Math.cos((Math.PI / 180) * lat) * Math.cos((Math.PI / 180) * dec) * Math.cos((Math.PI / 180) * lha) + Math.sin((Math.PI / 180) * lat) * Math.sin((Math.PI / 180) * dec);
elev1 = Math.asin(elev1) * (180 / Math.PI)

document.getElementById('altm').value = elev1;  //Math.round(elev1 * 100) / 100;

}


</script>

<script>
function suncalc() {
var rd = Math.PI / 180;
var dg = 1 / rd;
var d = document.getElementById('dms').value;
var m = document.getElementById('mms').value;
var y = document.getElementById('yms').value;

var loct = document.getElementById('lctms').value;
var tz = document.getElementById('tznms').value;
var jd = jdy(y * 1, m * 1, d * 1, tz * 1, loct * 1);

var jc = (jd - 2451545) / 36525;
var geolon = (280.46646 + (jc * (36000.76983 + jc * 0.0003032))) % 360;
var geoanom = 357.52911 + (jc * (35999.05029 - 0.0001537 * jc));
var ecc = 0.016708634 - (jc * (0.000042037 + 0.0000001267 * jc));
var eqctr = Math.sin(geoanom * rd) * (1.914602 - (jc * (0.004817 + 0.000014 * jc))) + (Math.sin(2 * geoanom * rd) * (0.019993 - 0.000101 * jc)) + (Math.sin(3 * geoanom * rd) * 0.000289);
var trlon = geolon / 1 + eqctr / 1;

var Aplon = 1 * trlon - 0.00569 - (0.00478 * Math.sin((125.04 - 1934.136 * jc) * rd));
var obeclip = 23 + (26 + ((21.448 - jc * (46.815 + jc * (0.00059 - jc * 0.001813)))) / 60) / 60;
var oblqcorr = obeclip + 0.00256 * Math.cos((125.04 - 1934.136 * jc) * rd);
var dec = (Math.asin(Math.sin((oblqcorr) * rd) * Math.sin((Aplon) * rd))) * dg;

var vyr = Math.pow(Math.tan((oblqcorr / 2) * rd), 2);
var eqtime = ((vyr * Math.sin(2 * geolon * rd)) - (2 * ecc * Math.sin(geoanom * rd)) + (4 * ecc * vyr * Math.sin(geoanom * rd) * Math.cos(2 * geolon * rd)) - (0.5 * Math.pow(vyr, 2) * Math.sin(4 * geolon * rd)) - (1.25 * Math.pow(ecc, 2) * Math.sin(2 * geoanom * rd))) * dg * 4;
var lat = document.getElementById('latims').value;
var lon = document.getElementById('longims').value;
var solartime = ((1 * loct * 60) + (4 * lon / 1) - (60 * tz / 1) + eqtime / 1) % 1440;

var hrangle;
if (solartime < 0) {
hrangle = 180 + solartime / 4;

}
else {
hrangle = solartime / 4 - 180;
}

var znthangle = dg / 1 * Math.acos((Math.sin(1 * lat * rd) * Math.sin(1 * dec * rd)) + (Math.cos(1 * lat * rd) * Math.cos(1 * dec * rd) * Math.cos(1 * hrangle * rd))) / 1;

var sunalt = 90 - znthangle / 1;
document.getElementById('alts').value = sunalt;

}


</script>
<script>
function deci2deg(x){
return parseInt(x) + ' : ' + parseInt(x * 60 % 60);
}
</script>
<script>

function mcrv() {

var dps = []; // dataPoints
var dps2 = [];
var xVal = 0;

var yVal = 0;
do {

document.getElementById('lctms').value = xVal + 0.08;
mooncalc();
suncalc();
yVal = document.getElementById('altm').value / 1;
yVal2 = document.getElementById('alts').value / 1;
xVal = document.getElementById('lctms').value / 1;
dps.push([
deci2deg(xVal),
yVal.toFixed(2)
]);
dps2.push([deci2deg(xVal),yVal2.toFixed(2)]);
}
while (xVal <= 23.9999);

var dom = document.getElementById('myfirstchart');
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
legend: {left : 'right'},
title: { text: 'Moon Vs Sun', left: 'center' },
xAxis: {
type: 'category',
name: 'Time',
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

name: 'Altitude',
min: -90,
max: 90,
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
tooltip: {
trigger: 'axis'
},

series: [
{
name: 'Moon',
type: 'line',
showSymbol: false,
// clip: true,
color: 'dodgerblue',
lineStyle: {
width: 5
},
data: dps, //generateData(),
tooltip: {
valueFormatter: value => value  + '°'
},
},
{
name: 'Sun',
type: 'line',
showSymbol: false,
// clip: true,
color: 'orange',
lineStyle: {
width: 5
},
data: dps2, //generateData(),
tooltip: {
valueFormatter: value => value + '°'
}

}

]
};

if (option && typeof option === 'object') {
myChart.setOption(option);
}
var dy = document.getElementById('dms').value;
var mt = document.getElementById('mms').value - 1;
var yr = document.getElementById('yms').value;

document.getElementById('nowt').innerHTML = new Date(yr, mt, dy).toDateString()
}
</script>

<script>
window.onload = function () {
var dnow = new Date();
document.getElementById('dms').value = dnow.getDate();
document.getElementById('mms').value = dnow.getMonth() + 1;
document.getElementById('yms').value = dnow.getFullYear();

document.getElementById('tznms').value = dnow.getTimezoneOffset() / 60 * -1
mcrv();

}
</script>
<script>
function FormatTime(x) {
return parseInt(x) + ' : ' + parseInt(x * 60 % 60);
}
</script>

</body>
</html>
";
        // Once assigned, the view loads the page and its onload handler fills day, month and year
        // from the device date. It sets the time zone to minus getTimezoneOffset divided by 60, so
        // an offset of -120 minutes becomes +2, and then runs the first mcrv. In mooncalc, angles
        // are kept as fractions of a revolution and as arcseconds (206264.8062 per radian, 1296000
        // per circle), then rotated by the obliquity into right ascension and declination. suncalc
        // turns solar time in minutes into an hour angle of minutes / 4 - 180 degrees, so 720
        // minutes gives 0, the Sun on the meridian.
        wv.Source = htmlSource;
    }
			
}

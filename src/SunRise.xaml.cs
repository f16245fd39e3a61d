/*
 * Builds an HTML page as a string, writes the given latitude and longitude into its input fields,
 * and sets it as the source of wv. In the page, azmdraw reads the year, time zone and coordinates
 * and calls azimuth for each of 366 days, starting from the Julian date that jdy gives for the
 * year. It plots sunrise azimuth and sunrise time as two ECharts line charts, with the library
 * loaded from a CDN. On window load, tday first replaces the year with the current year and the
 * time zone with the browser's offset in hours, then azmdraw runs; editing a field or pressing
 * Refresh redraws both charts.
 */
using Microsoft.Maui.Controls;
using System.Globalization;
using Microsoft.Maui.Media;
namespace SunCalc;
public partial class SunRise : ContentPage
{
	/// <summary>
	/// lat and lon are formatted with the invariant culture so the page gets a dot as decimal
	/// separator; under a locale such as German, 12.5 would become 12,5, which the script's value/1
	/// turns into NaN. They are written as unquoted attribute values, which the plain number text
	/// fits because it has no spaces.
	/// </summary>
	public SunRise(double lat, double lon)
	{
		// Runs the generated XAML setup before the page content is built and assigned.
		InitializeComponent();
		// Inside the page, jdy(year, 1, 0, 0, 0) treats January as month 13 of the previous year,
		// so day 0 gives midnight of 31 December before the chosen year: for 2022, 365 × 2021 +
		// 1720996.5 + (5 − 20 + 505) + 428 = 2459579.5, and jdd + t then lands on 1 January for t
		// = 1. The loop runs t up to 366, so in a non-leap year the last point is 1 January of the
		// next year.
		HtmlWebViewSource h = new HtmlWebViewSource();
        // azimuth converts the Julian date to centuries since 2451545, derives the sun's
        // declination and the equation of time in minutes, then gets the sunrise hour angle ha
        // from a 90.833° zenith. Solar noon is a fraction of a day, and sunrise in hours is (noon
        // minutes − 4·ha)/60: with noon at 720 and ha = 90°, that is (720 − 360)/60 = 6. That time
        // becomes an hour angle again to get zenith and azimuth, with the branch chosen by its
        // sign. index 0 returns azimuth, anything else sunrise hours; if acos gets an out-of-range
        // argument, everything from ha on is NaN and azimuth falls back to 0.
        h.Html = @"<!DOCTYPE html>
<html>
<head>
<meta charset='utf-8' />
<meta name='viewport' content='width=device-width, initial-scale=1.0'>
<title>Sun Rise/Set Angle</title>

</head>
<body>
<script src='https://cdn.jsdelivr.net/npm/echarts@5.3.1/dist/echarts.min.js'></script>
<header>
<nav style='color : White; font-size : 20px; background : blue; font-weight : bold; text-align : center;'>
Sun Rise Angle and Time
</nav>

</header><br />
<!--<label for='dyaz'>Day</label>
<input type='number' id='dyaz' min='1' max='31' value='8' onchange='azmdraw()'>
<label for='moaz'>Month</label>
<input type='number' id='moaz' min='1' max='12' value='4' onchange='azmdraw()'>-->
<label for='yraz'>Year</label>
<input type='number' id='yraz' min='2000' max='2200' value='2022' onchange='azmdraw()' readonly><br /><br />

<label for='tznaz'>  Time Zone </label>
<input type='text' id='tznaz' value='3' onchange='azmdraw()'><br>
<br />
<label for='latiaz'> Latitude</label>
<input type='text' id='latiaz' value=" + lat.ToString(CultureInfo.InvariantCulture) + " onchange='azmdraw()'><br><br>\r\n" + @"
<label for='longiaz'> Longitude</label>
<input type='text' id='longiaz' value=" + lon.ToString(CultureInfo.InvariantCulture) + " onchange='azmdraw()'><br><br>\r\n" + @"
<button onclick='azmdraw()'> Refresh</button><br><br>
<nav style='font-size : 20px; background : orange; font-weight : bold; text-align : center;'>Sun Rise Angel</nav>
<div id='gph' style='height: 450px; width : 100%;'></div><br /><br />
<nav style='color : White; font-size : 20px; background : dodgerblue; font-weight : bold; text-align : center;'>Sun Rise Time</nav>
<div id='gpht' style='height: 450px; width : 100%;'></div><br /><br />

<footer style='color : white; background : black; text-align:center'>Sun Rise</footer>
<p>Created With Apache echarts</p>
<script>
function azimuth(jd, lat, lon, tz, index) {
var rd = Math.PI / 180;
var dg = 1 / rd;

var jc = (jd - 2451545) / 36525;
var geolon = (280.46646 + (jc * (36000.76983 + jc * 0.0003032))) % 360;
var geoanom = 357.52911 + (jc * (35999.05029 - 0.0001537 * jc));
var ecc = 0.016708634 - (jc * (0.000042037 + 0.0000001267 * jc));
var eqctr = Math.sin(geoanom * rd) * (1.914602 - (jc * (0.004817 + 0.000014 * jc))) + (Math.sin(2 * geoanom * rd) * (0.019993 - 0.000101 * jc)) + (Math.sin(3 * geoanom * rd) * 0.000289);
var trlon = geolon + eqctr;

var Aplon = trlon - 0.00569 - (0.00478 * Math.sin((125.04 - 1934.136 * jc) * rd));
var obeclip = 23 + (26 + ((21.448 - jc * (46.815 + jc * (0.00059 - jc * 0.001813)))) / 60) / 60;
var oblqcorr = obeclip + 0.00256 * Math.cos((125.04 - 1934.136 * jc) * rd);
var dec = (Math.asin(Math.sin((oblqcorr) * rd) * Math.sin((Aplon) * rd))) * dg;
var vyr = Math.pow(Math.tan((oblqcorr / 2) * rd), 2);
var eqtime = ((vyr * Math.sin(2 * geolon * rd)) - (2 * ecc * Math.sin(geoanom * rd)) + (4 * ecc * vyr * Math.sin(geoanom * rd) * Math.cos(2 * geolon * rd)) - (0.5 * Math.pow(vyr, 2) * Math.sin(4 * geolon * rd)) - (1.25 * Math.pow(ecc, 2) * Math.sin(2 * geoanom * rd))) * dg * 4;

var ha = (Math.acos(Math.cos(90.833 * rd) / (Math.cos(lat * rd) * Math.cos(dec * rd)) - Math.tan(lat * rd) * Math.tan(dec * rd))) * dg;
var snoon = ((720 - 4 * lon - eqtime + tz * 60) / 1440);

var srise = ((snoon * 1440 - ha * 4) / 1440) * 24;
var solartime = (srise * 60) + (4 * (lon - (15 * tz))) + eqtime;
if (solartime < 0) {
solartime = 1440 + solartime;
}
var hrangle = (solartime / 4) - 180;
if (solartime < 0) {
hrangle = (solartime / 4) + 180;
}
var znthangle = dg * Math.acos((Math.sin(lat * rd) * Math.sin(dec * rd)) + (Math.cos(lat * rd) * Math.cos(dec * rd) * Math.cos(hrangle * rd)));

var azm1a = ((Math.acos(((Math.sin((lat * rd)) * Math.cos((znthangle * rd))) - Math.sin((dec * rd))) / (Math.cos((lat * rd)) * Math.sin((znthangle * rd))))) * dg) + 180;

var azm1 = azm1a % 360;
var azm2a1 = (Math.acos(((Math.sin(lat * rd) * Math.cos(znthangle * rd)) - Math.sin(dec * rd)) / (Math.cos(lat * rd) * Math.sin((znthangle * rd))))) * dg;
var azm2a = 540 - azm2a1;
var azm2 = azm2a % 360;

var azm;
if (isNaN(hrangle)) { azm = 0 }

else if (hrangle > 0) {
azm = azm1;
}
else {
azm = azm2;
}

var result;
if (index == 0) {
result = azm;
}
else {
result = srise;
}
return result;
}

</script>


<script>
function azmdraw() {

var dps = [];
var dps2 = [];
var yrd =document.getElementById('yraz').value / 1;// new Date().getFullYear();
var jdd = jdy(yrd, 1, 0, 0, 0);
var lat = document.getElementById('latiaz').value/1;
var lon = document.getElementById('longiaz').value/1;
var tz = document.getElementById('tznaz').value/1;
for (var t = 1; t <= 366; t++) {
dps.push([
 dytdt2(t),
azimuth(jdd + t, lat, lon, tz, 0).toFixed(2),
]);
dps2.push([
dytdt2(t),
azimuth(jdd + t, lat, lon, tz, 1).toFixed(4),
]);
}

var dom = document.getElementById('gph');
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
text: 'Sun Rise Curve', left: 'center'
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
name: 'Sunrise Angle',
min: 0,
max: 180,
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
name: 'Sunrise Angle',
showSymbol: false,
clip: true,
data: dps,
color: 'darkorange',
lineStyle: {
width: 5,

},
tooltip: {
valueFormatter: value => value + '°'
}
}
]
};


myChart.setOption(option);

var dom2 = document.getElementById('gpht');
var myChart2 = echarts.init(dom2);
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
text: 'SunRise Time ', left: 'center'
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
name: 'Sunset Time',
min: 0,
max: 24,
minorTick: {
show: true
},
minorSplitLine: {
show: true
},

axisLabel: {
formatter: value => value + 'hrs'
}
},

series: [
{
type: 'line',
name: 'Sunrise Time',
showSymbol: false,
clip: true,
data: dps2,
color: 'blue',
lineStyle: {
width: 5,

},
tooltip: {
valueFormatter: value => decitodeg(value)
}
}
]
};


myChart2.setOption(option);

}

</script>
<script>
function tday() {
//document.getElementById('dyaz').value = new Date().getDate();
//document.getElementById('moaz').value = new Date().getMonth() + 1;
document.getElementById('yraz').value = new Date().getFullYear();
document.getElementById('tznaz').value = new Date().getTimezoneOffset() / -60;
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
window.onload = function() {
tday();
azmdraw();
}
</script>
<script>
function decitodeg(x) {
return parseInt(x) + ' : ' + parseInt(x * 60 % 60);
}
</script>
<script>
function dytdt2(day) {
var year = new Date().getFullYear();
var date = new Date(year, 0);

return new Date(date.setDate(day)).toLocaleDateString();
}
</script>
</body>
</html>
";
		// Assigning the source loads the page, whose onload handler draws the charts. The time
		// chart's tooltip passes values through decitodeg, which splits decimal hours into hours
		// and minutes, e.g. 6.5 gives "6 : 30"; dytdt2 labels day t by letting Date.setDate roll
		// past month ends, so day 32 becomes 1 February.
		wv.Source = h;
	}
}

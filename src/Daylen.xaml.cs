/*
 * Builds a page that plots the hours of daylight for each day of the current year at a chosen
 * latitude, and shows today's day length. The constructor places the latitude into inline HTML.
 * Scripts in that page turn each date into a Julian date with jdy and pass it, with the latitude,
 * to suncalc to get hours of daylight. lighthr then draws the series with Apache ECharts. lighthr
 * runs on page load and again whenever the latitude field changes, and it finishes by calling tday
 * to refresh today's value from the same formulas.
 */
namespace SunCalc;

				public partial class Daylen : ContentPage
				{
					/// <summary>
					/// lat is a latitude in degrees, since suncalc multiplies it by π/180. It only
					/// seeds the latitude input, so the user can change it later inside the page
					/// without this constructor running again.
					/// </summary>
					public Daylen(double lat)
					{
// InitializeComponent loads the page's XAML, and fields named there are set only by this call, so
// it must come before the Source assignment.
InitializeComponent();
// lat is formatted with the invariant culture so the number input gets '.' as its decimal
// separator on any device culture. jdy gives the Julian date at 0h. For 2000-01-01, January
// becomes month 13 of 1999, b = 4 − 19 + 499 = 484 and a2 = 428, giving 2451544.5. lighthr asks
// for day 0 of January and adds t = 1 onward, so t = 1 is 1 January. suncalc converts the sunrise
// hour angle ha (zenith 90.833°) to hours as 8·ha/60, so 90° gives 12 h. When acos has no
// solution, it returns 24 if |lat − dec| < 90, else 0. tday shows 12.5 as '12 : 30'.
this.wv.Source = new HtmlWebViewSource { 
	Html = @"<!--
THIS EXAMPLE WAS DOWNLOADED FROM https://echarts.apache.org/examples/en/editor.html?c=line-function
-->
<!DOCTYPE html>
<html style='height: 100%'>
<head>
<meta charset='utf-8'>
<meta name='viewport' content='width=device-width, initial-scale=1.0'>
<title>DayLight Hours</title>
<style>
label{
padding:10px;
color:blue
}
</style>
</head>
<body style='height: 100%; margin: 0'>
<br />
<label for='latt' >Latitude</label>
<input type='number' id='latt' value="+lat.ToString(System.Globalization.CultureInfo.InvariantCulture)+@" onchange='lighthr()'><br><br>
<div id='container' style='height: 400px; width: 100%'></div>
<hr />
<label for='lthr'>Day Length Today for the above latitude: </label>
<input type='text' id='lthr' style='padding : 10px' readonly>
<br><br> -  Created with Apache echarts

<script type='text/javascript' src='https://cdn.jsdelivr.net/npm/echarts@5.3.1/dist/echarts.min.js'></script>
<!-- Uncomment this line if you want to dataTool extension
<script type='text/javascript' src='https://cdn.jsdelivr.net/npm/echarts@5.3.1/dist/echarts.min.js'></script>
<script type='text/javascript' src='https://cdn.jsdelivr.net/npm/echarts@5.3.1/dist/extension/dataTool.min.js'></script>
-->
<!-- Uncomment this line if you want to use gl extension
<script type='text/javascript' src='https://cdn.jsdelivr.net/npm/echarts-gl@2/dist/echarts-gl.min.js'></script>
-->
<!-- Uncomment this line if you want to echarts-stat extension
<script type='text/javascript' src='https://cdn.jsdelivr.net/npm/echarts-stat@latest/dist/ecStat.min.js'></script>
-->
<!-- Uncomment this line if you want to use map
<script type='text/javascript' src='https://cdn.jsdelivr.net/npm/echarts@5.3.1/map/js/china.js'></script>
<script type='text/javascript' src='https://cdn.jsdelivr.net/npm/echarts@5.3.1/map/js/world.js'></script>
-->
<!-- Uncomment these two lines if you want to use bmap extension
<script type='text/javascript' src='https://api.map.baidu.com/api?v=2.0&ak=<Your Key Here>'></script>
<script type='text/javascript' src='https://cdn.jsdelivr.net/npm/echarts@{{version}}/dist/extension/bmap.min.js'></script>
-->


<script>
function tday() {
var lat2 = document.getElementById('latt').value;
var dt = new Date();
var jd2 = jdy(dt.getFullYear(), dt.getMonth() + 1, dt.getDate(), 0, 0);
var todaylen = suncalc(jd2, lat2);
document.getElementById('lthr').value = parseInt(todaylen) + ' : ' + parseInt(todaylen*60 % 60);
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

function suncalc(jd, lat) {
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
var ha = (Math.acos(Math.cos(90.833 * rd) / (Math.cos(lat * rd) * Math.cos(dec * rd)) - Math.tan(lat * rd) * Math.tan(dec * rd))) * dg;
var daylen = 8 * ha / 60;
var x;
var diff = Math.abs(lat - dec);
if (diff < 90) {
if (isNaN(ha)) { x = 24 }
else { x = daylen }
}
else if (diff > 90) {
if (isNaN(ha)) { x = 0 }
else { x = daylen }
}

return x;
}
</script>

<script>
function dateFromDay(day) {
var year = new Date().getFullYear();
var date = new Date(year, 0); 
return new Date(date.setDate(day)).toLocaleDateString(); 
}
</script>
<script type='text/javascript'>
function lighthr() {
var dom = document.getElementById('container');
var myChart = echarts.init(dom);

var option;
let data = [];
var dlen;
var lat = document.getElementById('latt').value;;
let yr2 = new Date().getFullYear();
let jd2 = jdy(yr2, 1, 0, 0, 0);

for (t = 1; t < 367; t++) {

dlen = suncalc(jd2 + t, lat).toFixed(2);
data.push([
dateFromDay(t),
dlen]);
}


option = {
animation: true,
grid: {
top: 40,
left: 50,
right: 40,
bottom: 50
},
legend: {},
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

name: 'RA',
min: 0,
max: 24,
minorTick: {
show: true
},
minorSplitLine: {
show: true
},
axisLabel: {
formatter: value => value + 'hr'
}


},
tooltip: {
trigger: 'axis'
},

series: [
{
name: 'Light Hours',
type: 'line',
showSymbol: false,
clip: true,
color: 'purple',
lineStyle: {
opacity: 1,
width: 4
},
data: data, //generateData(),
tooltip: {
valueFormatter: value => value + ' hrs'
}
}
]
};

if (option && typeof option === 'object') {
myChart.setOption(option);
}
tday();
}

</script>
<script>
window.onload = function () {
lighthr();
}

</script>

</body>
</html>
"};
					}
				}

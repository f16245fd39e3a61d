/*
 * Builds a page that shows a self-contained HTML sun calculator and then requests an interstitial
 * ad. The constructor takes a latitude and longitude, splices them into an inline HTML string as
 * the default field values, and hands that string over as the page's source. All astronomy happens
 * in the page's JavaScript. A startup script fills the date, time and timezone fields from the
 * device clock. A button then runs calc, which turns the inputs into a Julian day through jdy and
 * reads each table value from Sun, shifting dawn and dusk times with twilight. The ad is loaded
 * and shown last, after the source is set.
 */
using System.Globalization;
using Plugin.MauiMTAdmob;

namespace SunCalc;

public partial class Sunglobal : ContentPage
{
	/// <summary>
	/// lat and lon are formatted with the invariant culture so they always use '.' as the decimal
	/// separator. A comma, as some cultures produce, would make the page's arithmetic coerce the
	/// text to NaN. The values go into the value attribute without quotes, which HTML accepts for a
	/// plain number such as 51.5 or -0.12.
	/// </summary>
	public Sunglobal(double lat, double lon)
	{
		// InitializeComponent loads the XAML markup and creates its named elements, so it has to
		// run before the source is assigned at the end of the constructor.
		InitializeComponent();
		// At load, a startup script in the page overwrites the fixed defaults (day 10, month 9,
		// year 2022, 12:00:00, timezone 3) with the device clock. It sets the timezone to
		// getTimezoneOffset divided by -60: a clock three hours ahead of UTC reports -180 minutes,
		// giving 3. Latitude and longitude are not overwritten, so they keep the constructor's
		// values unless the user edits them.
		HtmlWebViewSource wc = new HtmlWebViewSource();
		// calc reads every field and turns hour, minute and second into decimal hours, so 14:30:00
		// becomes 14.5. It then calls jdy, which returns a Julian day shifted by local time minus
		// timezone, both in days. Sun recomputes the whole solar position on every call and
		// returns only the value chosen by sw, from 0 (distance) to 10 (azimuth), so calc calls it
		// once per table cell. Times come back as fractions of a day: with longitude 0, timezone 0
		// and zero equation of time, solar noon is 720/1440 = 0.5. Times 24 that is 12, which
		// parseInt(h) and parseInt(h*60%60) show as '12 : 0'.
		wc.Html = @"<!DOCTYPE html>
<html>
<head>
<meta charset='utf-8' />
<meta name='viewport' content='width=device-width, initial-scale=1.0'>
<title>Sun Calculator </title>

<style>
label {
color: blue;
font-weight: bold;
}

footer {
padding: 10px;
text-align: left;
}

#sec {
text-align: left;
padding: 20px;
}

table, thead, td {
border: 2px solid;
align-content: center;
border-collapse: collapse;
padding: 10px;
}

</style>
</head>
<body>

<section id='sec'>
<h3 style='color: black; text-align: center; background-color : gold;'>Values anywhere </h3>
<label for='dy'>Day</label><br />
<input type='number' id='dy' value='10' min='1' max='31'><br />
<label for='mo'>Month</label><br />
<input type='number' id='mo' value='9' min='1' max='12'><br />
<label for='yr'>Year</label><br />
<input type='number' id='yr' value='2022' min='2000' max='2100'><br><br>

<label for='hour'>Hour</label><br />
<input type='number' id='hour' value='12' min='0' max='23'><br />

<label for='mint'>Minute</label><br />
<input type='number' id='mint' value='0' min='0' max='60'><br />

<label for='sec'>Second</label><br />
<input type='number' id='secnd' value='0' min='0' max='60'><br>

<label for='tzn'>TimeZone</label><br />
<input type='number' id='tzn' value='3'><br>


<label for='lati'>Latitude</label><br />
<input type='text' id='lati' value=" + lat.ToString(CultureInfo.InvariantCulture) + @"><br />

<label for='longi'>Longitude</label><br />
<input type='text' id='longi' value=" + lon.ToString(CultureInfo.InvariantCulture) + @"><br><br>

<input type='button' onclick='calc();' value='Click for values' style='background : black ; color : beige;padding:10px'><br><br>


</section>
<section>
<table>
<thead>
<tr>
<td>Item</td>
<td>Value</td>
</tr>
</thead>
<tr>
<td>SunDistance</td>
<td id='dist'></td>
</tr>
<tr>
<td>Rt Ascention</td>
<td id='Rtasc'></td>
</tr>
<tr>
<td>Declination</td>
<td id='decl'></td>
</tr>
<tr>
<td>Astronomical dawn</td>
<td id='astrod'></td>
</tr>
<tr>
<td>Nautical dawn</td>
<td id='nautid'></td>
</tr>
<tr>
<td>Civil dawn</td>
<td id='cvld'></td>
</tr>
<tr>
<td>Golden hour morning</td>
<td id='goldhr'></td>
</tr>
<tr>
<td>Sun Rise</td>
<td id='srtxt'></td>
</tr>
<tr>
<td>Solar Noon</td>
<td id='nun'></td>
</tr>
<tr>
<td>Golden hour evening</td>
<td id='goldhr2'></td>
</tr>
<tr>
<td>Sun Set</td>
<td id='stxt'></td>
</tr>
<tr>
<td>Civil dusk</td>
<td id='cvlsk'></td>
</tr>
<tr>
<td>Nautical dusk</td>
<td id='nautisk'></td>
</tr>
<tr>
<td>Astronomical dusk</td>
<td id='astrosk'></td>
</tr>
<tr>
<td>Light duration</td>
<td id='dayln'></td>
</tr>
<tr>
<td>Zenith</td>
<td id='zth'></td>
</tr>
<tr>
<td>Sun Altitude</td>
<td id='alt'></td>
</tr>
<tr>
<td>Corrected Altitude</td>
<td id='altcr'></td>
</tr>
<tr>
<td>Azimuth</td>
<td id='azmtx'></td>
</tr>
</table>
</section>

<hr />


<script>
function calc() {
var rd = Math.PI / 180;
var dg = 1 / rd;
var d = document.getElementById('dy').value / 1;
var m = 1 * document.getElementById('mo').value;
var y = document.getElementById('yr').value / 1;

var hr = document.getElementById('hour').value / 1;
var min = document.getElementById('mint').value / 1;
var second = document.getElementById('secnd').value / 1;
var loct = (hr / 1) + (min / 60) + (second / 3600);
var tz = document.getElementById('tzn').value / 1;
var lat = document.getElementById('lati').value;
var lon = document.getElementById('longi').value;
var jd = jdy(y, m, d, tz, loct);
document.getElementById('dist').innerHTML = Sun(jd, lat, lon, tz, loct, 0).toFixed(2) + ' km';// Math.round(RVec * 149597870.7) + ' km';

document.getElementById('Rtasc').innerHTML = Sun(jd, lat, lon, tz, loct, 1).toFixed(2) + '° (' + (Sun(jd, lat, lon, tz, loct, 1) / 15).toFixed(2) + ' hrs)';// Math.round(rtascn * 100) / 100 + '° (' + Math.round((rtascn / 15) * 100) / 100 + ' hrs)';
document.getElementById('decl').innerHTML = Sun(jd, lat, lon, tz, loct, 2).toFixed(2) + '° ';
var snoon = Sun(jd, lat, lon, tz, loct, 3) * 24;
document.getElementById('nun').innerHTML = parseInt(snoon) + ' : ' + parseInt(snoon * 60 % 60);
var srise = Sun(jd, lat, lon, tz, loct, 4) * 24;
document.getElementById('srtxt').innerHTML = parseInt(srise) + ' : ' + parseInt(srise * 60 % 60);
var goldenhr = srise - 24 * twilight(Sun(jd, lat, lon, tz, 12, 6), 4, lat);
var goldenhre = srise - 24 * twilight(Sun(jd, lat, lon, tz, 12, 6), -6, lat);
document.getElementById('goldhr').innerHTML = parseInt(goldenhr) + ' : ' + parseInt(goldenhr * 60 % 60) + '   to   ' + parseInt(goldenhre) + ' : ' + parseInt(goldenhre * 60 % 60);
var astr1 = srise - 24 * twilight(Sun(jd, lat, lon, tz, 12, 6), 18, lat);
document.getElementById('astrod').innerHTML = parseInt(astr1) + ' : ' + parseInt(astr1 * 60 % 60);
var naut1 = srise - 24 * twilight(Sun(jd, lat, lon, tz, 12, 6), 12, lat);
document.getElementById('nautid').innerHTML = parseInt(naut1) + ' : ' + parseInt(naut1 * 60 % 60);
var cvil1 = srise - 24 * twilight(Sun(jd, lat, lon, tz, 12, 6), 6, lat);
document.getElementById('cvld').innerHTML = parseInt(cvil1) + ' : ' + parseInt(cvil1 * 60 % 60);

var sset = Sun(jd, lat, lon, tz, loct, 5) * 24;
var goldenhr2 = sset + 24 * twilight(Sun(jd, lat, lon, tz, 12, 6), -6, lat);
var goldenhre2 = sset + 24 * twilight(Sun(jd, lat, lon, tz, 12, 6), 4, lat);
document.getElementById('goldhr2').innerHTML = parseInt(goldenhr2) + ' : ' + parseInt(goldenhr2 * 60 % 60) + '   to   ' + parseInt(goldenhre2) + ' : ' + parseInt(goldenhre2 * 60 % 60);
document.getElementById('stxt').innerHTML = parseInt(sset) + ' : ' + parseInt(sset * 60 % 60);
var dusk1 = sset + 24 * twilight(Sun(jd, lat, lon, tz, 12, 6), 6, lat);
document.getElementById('cvlsk').innerHTML = parseInt(dusk1) + ' : ' + parseInt(dusk1 * 60 % 60);
var dusk2 = sset + 24 * twilight(Sun(jd, lat, lon, tz, 12, 6), 12, lat);
document.getElementById('nautisk').innerHTML = parseInt(dusk2) + ' : ' + parseInt(dusk2 * 60 % 60);
var dusk3 = sset + 24 * twilight(Sun(jd, lat, lon, tz, 12, 6), 18, lat);
document.getElementById('astrosk').innerHTML = parseInt(dusk3) + ' : ' + parseInt(dusk3 * 60 % 60);
var daylen = Sun(jd, lat, lon, tz, loct, 6);
document.getElementById('dayln').innerHTML = parseInt(daylen) + ' : ' + parseInt(daylen * 60 % 60);
document.getElementById('zth').innerHTML = Sun(jd, lat, lon, tz, loct, 7).toFixed(2) + '° ';
document.getElementById('alt').innerHTML = Sun(jd, lat, lon, tz, loct, 8).toFixed(2) + '° ';

document.getElementById('altcr').innerHTML = Sun(jd, lat, lon, tz, loct, 9).toFixed(2) + '°';
document.getElementById('azmtx').innerHTML = Sun(jd, lat, lon, tz, loct, 10).toFixed(2) + '°';

}



</script>
<!--
<script>

function getLocation() {
if (navigator.geolocation) {
navigator.geolocation.getCurrentPosition(showPosition);
} else {
Alert('Geolocation is not supported by this browser.');
}
}
function showPosition(position) {
document.getElementById('lati').value = position.coords.latitude;
document.getElementById('longi').value = position.coords.longitude;
}
</script>
-->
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
var dtm = new Date();
document.getElementById('dy').value = dtm.getDate();
document.getElementById('mo').value = dtm.getMonth() + 1;
document.getElementById('yr').value = dtm.getFullYear();
document.getElementById('hour').value = dtm.getHours();
document.getElementById('mint').value = dtm.getMinutes();
document.getElementById('secnd').value = dtm.getSeconds();
document.getElementById('tzn').value = dtm.getTimezoneOffset() * 1 / -60;
</script>
<script>
function Sun(jd, lat, lon, tz, loct, sw) {
var rd = Math.PI / 180;
var dg = 1 / rd;
var jc = (jd - 2451545) / 36525;
var geolon = (280.46646 + (jc * (36000.76983 + jc * 0.0003032))) % 360;
var geoanom = 357.52911 + (jc * (35999.05029 - 0.0001537 * jc));
var ecc = 0.016708634 - (jc * (0.000042037 + 0.0000001267 * jc));
var eqctr = Math.sin(geoanom * rd) * (1.914602 - (jc * (0.004817 + 0.000014 * jc))) + (Math.sin(2 * geoanom * rd) * (0.019993 - 0.000101 * jc)) + (Math.sin(3 * geoanom * rd) * 0.000289);
var trlon = geolon + eqctr;
var tranom = geoanom + eqctr;
var RVec = (1.000001018 * (1 - Math.pow(ecc, 2))) / (1 + ecc * Math.cos(tranom * rd));
var Aplon = trlon - 0.00569 - (0.00478 * Math.sin((125.04 - 1934.136 * jc) * rd));
var obeclip = 23 + (26 + ((21.448 - jc * (46.815 + jc * (0.00059 - jc * 0.001813)))) / 60) / 60;
var oblqcorr = obeclip + 0.00256 * Math.cos((125.04 - 1934.136 * jc) * rd);
var rtascn = dg * (Math.atan2((Math.cos(oblqcorr * rd) * Math.sin(Aplon * rd)), (Math.cos(Aplon * rd))));
if (rtascn < 0) { rtascn = rtascn + 360; }
var dec = (Math.asin(Math.sin((oblqcorr) * rd) * Math.sin((Aplon) * rd))) * dg;
var vyr = Math.pow(Math.tan((oblqcorr / 2) * rd), 2);
var eqtime = ((vyr * Math.sin(2 * geolon * rd)) - (2 * ecc * Math.sin(geoanom * rd)) + (4 * ecc * vyr * Math.sin(geoanom * rd) * Math.cos(2 * geolon * rd)) - (0.5 * Math.pow(vyr, 2) * Math.sin(4 * geolon * rd)) - (1.25 * Math.pow(ecc, 2) * Math.sin(2 * geoanom * rd))) * dg * 4;

var ha = (Math.acos(Math.cos(90.833 * rd) / (Math.cos(lat * rd) * Math.cos(dec * rd)) - Math.tan(lat * rd) * Math.tan(dec * rd))) * dg;
var snoon = ((720 - 4 * lon - eqtime + tz * 60) / 1440);

var srise = (snoon * 1440 - ha * 4) / 1440;

var sset = (snoon * 1440 + ha * 4) / 1440;

var daylen = 8 * ha / 60;

var solartime = (loct * 60) + (4 * (lon - (15 * tz))) + eqtime;
if (solartime < 0) {
solartime = 1440 + solartime;
}
var hrangle = (solartime / 4) - 180;
if (solartime < 0) {
hrangle = (solartime / 4) + 180;
}
var znthangle = dg * Math.acos((Math.sin(lat * rd) * Math.sin(dec * rd)) + (Math.cos(lat * rd) * Math.cos(dec * rd) * Math.cos(hrangle * rd)));
var sunalt = 90 - znthangle;
var atm

if (sunalt > 85) { atm = 0; }
if (sunalt > 5) {
if (sunalt <= 85) { atm = ((58.1 / Math.tan(sunalt * rd)) - (0.07 / Math.pow(Math.tan(sunalt * rd), 3)) + (0.000086 / Math.pow(Math.tan(sunalt * rd), 5))) / 3600; }
}
if (sunalt > -0.575) {
if (sunalt <= 5) { atm = (1735 + (sunalt * (-518.2 + (sunalt * (103.4 + sunalt * (-12.79 + sunalt * 0.711)))))) / 3600; }
}
if (sunalt <= -0.575) {
atm = (-20.772 / Math.tan(sunalt * rd)) / 3600;
}
var elevcorr;
elevcorr = atm + sunalt;
//to be corrected
var azm1a = ((Math.acos(((Math.sin((lat * rd)) * Math.cos((znthangle * rd))) - Math.sin((dec * rd))) / (Math.cos((lat * rd)) * Math.sin((znthangle * rd))))) * dg) + 180;

var azm1 = azm1a % 360;
var azm2a1 = (Math.acos(((Math.sin(lat * rd) * Math.cos(znthangle * rd)) - Math.sin(dec * rd)) / (Math.cos(lat * rd) * Math.sin((znthangle * rd))))) * dg;
var azm2a = 540 - azm2a1;
var azm2 = azm2a % 360;

var azm = azm2;
if (hrangle > 0) {
azm = azm1;
}

var result;
switch (sw) {
case 0:
result = RVec * 149597870.7;
break;
case 1:
result = rtascn;
break;
case 2:
result = dec;
break;
case 3:
result = snoon;
break;
case 4:
result = srise;
break;
case 5:
result = sset;
break;
case 6:
result = daylen;
break;
case 7:
result = znthangle;
break;
case 8:
result = sunalt;
break;
case 9:
result = elevcorr;
break;
case 10:
result = azm;
break;
}
return result;
}

</script>
<script>
function twilight(d, alt, lat) {
var b = d / 24;
var m = 1 - Math.cos(b * Math.PI);
var ddt = Math.tan(alt * Math.PI / 180) / Math.cos(lat * Math.PI / 180);
var nn = m + ddt;
if (nn < 0) {
nn = 0
}
else if (nn > 2) {
nn = 2
}

var twi = 0.5 * ((Math.acos(1 - nn) / Math.PI) - b);
return twi;
}
</script>

</body>
</html>
";
		// The page computes nothing until its button calls calc. The dawn and dusk rows use
		// twilight, which takes three inputs: the day length in hours (Sun with sw 6), an angle
		// and the latitude. It clamps its intermediate to 0..2 so Math.acos stays defined, and it
		// returns a fraction of a day. calc multiplies that by 24 and subtracts it from sunrise or
		// adds it to sunset. Golden hour uses angles 4 and -6; civil, nautical and astronomical
		// rows use 6, 12 and 18.
		wv.Source = wc;
		// The interstitial is requested only after the HTML source is assigned, so the page
		// content is set up regardless of the ad call; the request repeats each time this page is
		// constructed.
		CrossMauiMTAdmob.Current.LoadInterstitial("YOUR_INTERSTITIAL_AD_UNIT_ID");
		// ShowInterstitial is the last step of the constructor and follows the load call directly.
		CrossMauiMTAdmob.Current.ShowInterstitial();
	}
}

/*
 * Shows a page whose whole content is an HTML document with inline scripts, run in the wv WebView,
 * that estimates eclipse dates for a year and then times a chosen one. The constructor builds the
 * XAML controls, asks the AdMob plugin to load and show an interstitial, and only then hands the
 * markup to wv. In the page, getEclipse scans the year in 6-hour steps. It pairs moonfrac's
 * illuminated percentage with the Moon's distance from the ecliptic from rmoon and fills the date
 * table. analyse steps through three days in 5-minute slices, labelling each by esm's angle. Both
 * read the shared timezone box and use jdy's Julian days.
 */
using System.Numerics;
using Plugin.MauiMTAdmob;

namespace SunCalc;

public partial class Eclipses : ContentPage
{
    /// <summary>
    /// Builds the page in three steps: the XAML controls first, then the ad calls, then the WebView
    /// source, so wv already exists when it is assigned. After that the C# side does no more work;
    /// every later step runs as script inside the WebView, including the first eclipse search that
    /// window.onload starts.
    /// </summary>
    public Eclipses()
    {
        // Creates the controls declared in the page's XAML, including the wv field assigned below,
        // so this call has to come before that assignment.
        InitializeComponent();
        // Passes the ad unit id string to the plugin's shared instance; the load is requested
        // before the show call on the next line.
        CrossMauiMTAdmob.Current.LoadInterstitial("YOUR_INTERSTITIAL_AD_UNIT_ID");
        // Asks the plugin to display the interstitial each time this page is constructed, before
        // the WebView content is set.
        CrossMauiMTAdmob.Current.ShowInterstitial();

       // The markup is a verbatim string, so quotes inside it are single quotes; a lone double
       // quote would end the C# literal. getEclipse clears the rows below myTable's header and
       // starts at 1 January of the year box. It advances a Date and a Julian day together by 6
       // hours until 365 days have passed. A step is kept when the absolute value of distance ×
       // sin(latitude) from rmoon is under 1 and the lit fraction is above 99.7 (Lunar) or below
       // 0.3 (Solar). Rows go in at index 1, so later dates sit on top, and the last match fills
       // the date picker.
       wv.Source = new HtmlWebViewSource
        {
            Html = @"<!DOCTYPE html>
<html>
<head>
<meta charset='utf-8' />
<meta name='viewport' content='width=device-width, initial-scale=1.0'>
<title>Eclipse Web App</title>
<style>
table, th, td {
border: 1px solid black;
border-collapse: collapse;
width: auto;
padding:10px;
}
th{
background-color:gold;
color:blue;
}
button{
background-color:sienna;
color:mintcream;
}
</style>
</head>
<body>
<h2 style='background : blue ; color:white; text-align:center'>Possible Eclipses</h2>
SelectYear : <input type='number' id='y' value='2021' onchange='getEclipse()' /><br />
<br />
<!-- <button onclick='getEclipse();'>Calculate</button> <br /><br />-->
It is possible to have eclipses at the following dates. Dates are repeated because the search is run every 6 hours: <br /><br />
<table id='myTable'>

<tbody>
<tr>
<th>Date </th>
<th>Eclipse Type</th>
</tr>
</tbody>
</table>
<hr />
It is possible to see lunar eclipses from everywhere when the moon is above horizon, provided no clouds. From some places the whole eclipse is visible, while in other areas  Moon rises or sets off during the eclipse.<br />
But this is not the case with solar eclipses.Being occurring at your local time does not mean it is necessarily  visible in your location even if the sun is above horizon. It only indicates its timing.Solar eclipse starts at one place and ends at another.
<hr />
Select a date from above :
<input type='date' id='tmdt' /><br /><br />
Enter TimeZone: <input type='text' id='tz' value='0' onchange='analyse()' /><br /><br />
<!--
Day:<input type='text' id='d' value='26' />
Month:<input type='text' id='m' value='5' /><br />
-->
Select Eclipse Type:
<select id='ecl'>
<option>Lunar</option>
<option>Solar</option>
</select><br /><br />
<button onclick='analyse();'>Click For Time Analysis</button><br /><hr />
<table id='tb'>
<tbody>
<tr>
<th>Time</th>
<th>Date</th>
<th>Type </th>
</tr>
</tbody>
</table><br />
The eclipse period is divided into portions of 5 minutes duration and entered from bottom to top <br><br>
<button onclick='getTz(); analyse();'>Get your timezone</button><br /><hr />

The values here are gross and not fine-tuned and they are meant as a guidance for you to watch the eclipse via a live webcam.<br />
For more precise values you may wish to visit NASA Eclipse Website at https://eclipse.gsfc.nasa.gov/eclipse.html
<footer>
<p style='background:black; color:white;text-align:center' id='foot'>Copy Rights</p>
</footer>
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
function esm(jd) {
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

// var illumfrac = 100 * (1 + Math.cos((Math.PI / 180) * i)) / 2;

return 180 - i;

}

</script>
<script>
function Smoon(d, i) {
var Nm; var im; var wm; var am; var ecm; var Mm; var em; var Ms; var ws;
var xv; var yv; var vm; var rm; var x; var y; var z; var lon; var lat;
var ls; var lm; var dm; var F; var dlon; var dlat;
d = d + 1.5;
Nm = range360(125.1228 - 0.0529538083 * d) * Math.PI / 180;
im = 5.1454 * Math.PI / 180;
wm = range360(318.0634 + 0.1643573223 * d) * Math.PI / 180;
am = 60.2666;
ecm = 0.0549;
Mm = range360(115.3654 + 13.0649929509 * d) * Math.PI / 180;
em = Mm + ecm * Math.sin(Mm) * (1.0 + ecm * Math.cos(Mm));
xv = am * (Math.cos(em) - ecm);
yv = am * (Math.sqrt(1.0 - ecm * ecm) * Math.sin(em));
vm = Math.atan2(yv, xv);
rm = Math.sqrt(xv * xv + yv * yv);
x = rm * (Math.cos(Nm) * Math.cos(vm + wm) - Math.sin(Nm) * Math.sin(vm + wm) * Math.cos(im));
y = rm * (Math.sin(Nm) * Math.cos(vm + wm) + Math.cos(Nm) * Math.sin(vm + wm) * Math.cos(im));
z = rm * (Math.sin(vm + wm) * Math.sin(im));
lon = Math.atan2(y, x);
if (lon < 0) { lon = 2 * Math.PI + lon; }
lat = Math.atan(z / Math.sqrt(x * x + y * y));
ws = range360(282.9404 + 0.0000470935 * d) * Math.PI / 180;
Ms = range360(356.047 + 0.9856002585 * d) * Math.PI / 180;
ls = Ms + ws;
lm = Mm + wm + Nm;
dm = lm - ls;
F = lm - Nm;
var smn = 0;
switch (i) {
case 1:
rm = rm - 0.58 * Math.cos(Mm - 2 * dm);
rm = rm - 0.46 * Math.cos(2 * dm);
smn = rm;
break;
case 2:
dlat = -0.173 * Math.sin(F - 2 * dm);
dlat = dlat - 0.055 * Math.sin(Mm - F - 2 * dm);
dlat = dlat - 0.046 * Math.sin(Mm + F - 2 * dm);
dlat = dlat + 0.033 * Math.sin(F + 2 * dm);
dlat = dlat + 0.017 * Math.sin(2 * Mm + F);
smn = lat * (180 / Math.PI) + dlat;
break;
case 3:
dlon = -1.274 * Math.sin(Mm - 2 * dm);
dlon = dlon + 0.658 * Math.sin(2 * dm);
dlon = dlon - 0.186 * Math.sin(Ms);
dlon = dlon - 0.059 * Math.sin(2 * Mm - 2 * dm);
dlon = dlon - 0.057 * Math.sin(Mm - 2 * dm + Ms);
dlon = dlon + 0.053 * Math.sin(Mm + 2 * dm);
dlon = dlon + 0.046 * Math.sin(2 * dm - Ms);
dlon = dlon + 0.041 * Math.sin(Mm - Ms);
dlon = dlon - 0.035 * Math.sin(dm);
dlon = dlon - 0.031 * Math.sin(Mm + Ms);
dlon = dlon - 0.015 * Math.sin(2 * F - 2 * dm);
dlon = dlon + 0.011 * Math.sin(Mm - 4 * dm);
smn = lon * (180 / Math.PI) + dlon;
break;
}
return smn;
}

</script>

<script>
function Rect(r, theta, phi, index) {
var rcostheta;
var rec;
switch (index) {
case 1:
rec = rcostheta * Math.cos(phi * Math.PI / 180);
break;
case 2:
rec = rcostheta * Math.sin(phi * Math.PI / 180);
break;
case 3:
rec = r * Math.sin(theta * Math.PI / 180);
break;
}
return rec;
}
</script>

<script>
function range360(x) {
return x - 360 * (parseInt(x / 360));
}
</script>
<script>
function rmoon(d, index) {
return Rect(Smoon(d, 1), Smoon(d, 2), Smoon(d, 3), index);
}
</script>

<script>
function getEclipse() {
var tableHeaderRowCount = 1;
var table = document.getElementById('myTable');
var rowCount = table.rows.length;
for (var i = tableHeaderRowCount; i < rowCount; i++) {
table.deleteRow(tableHeaderRowCount);
}
var yr = document.getElementById('y').value / 1;
var ddt = new Date(yr, 0, 1);
//  document.getElementById('tz').value = new Date().getTimezoneOffset() / 60 * -1
var tz = document.getElementById('tz').value / 1;

var jd1 = jdy(ddt.getFullYear(), ddt.getMonth() + 1, ddt.getDate(), tz, 0);
var jd = jd1; // jdy(ddt.getFullYear(), ddt.getMonth() + 1, ddt.getDate(), tz, 0);

var jc;

var frac;
var ecclval;
var table = document.getElementById('myTable');
var row;
var cell1;
var cell2;
var edt;

do {
ddt = new Date(ddt.setHours(ddt.getHours() + 6));
jd += 6 / 24;
jc = (jd - 2451545) / 36525;
frac = moonfrac(jd);
ecclval = Math.abs(rmoon(jc * 36525, 3));

if (ecclval < 1) {
if (frac > 99.7) {
row = table.insertRow(1);
cell1 = row.insertCell(0);
cell2 = row.insertCell(1);
cell1.innerHTML = ddt.toLocaleDateString();
cell2.innerHTML = 'Lunar';
edt = new Date(ddt);
}
if (frac < 0.3) {
row = table.insertRow(1);
cell1 = row.insertCell(0);
cell2 = row.insertCell(1);
cell1.innerHTML = ddt.toLocaleDateString();
cell2.innerHTML = 'Solar';
edt = new Date(ddt);
}

}


}
while (jd < jd1 + 365);
//  reverseTable(table);
var ndt = new Date(edt);
document.getElementById('tmdt').valueAsDate = new Date(Date.UTC(ndt.getFullYear(), ndt.getMonth(), ndt.getDate())); //new Date(cell1.innerHTML);
}
</script>

<script>
window.onload = function () {
getEclipse();
document.getElementById('foot').innerHTML += '  2019-' + new Date().getFullYear();
}
</script>
<script>
function analyse() {
var tbh = 1;
var tb = document.getElementById('tb');
var rowCount = tb.rows.length;
for (var i = tbh; i < rowCount; i++) {
tb.deleteRow(tbh);
}
//
var dtinput = document.getElementById('tmdt').value;
var tbdt = new Date(dtinput + 'T00:00');
//
var y = tbdt.getFullYear();  //document.getElementById('y').value / 1;
var m = tbdt.getMonth() + 1; //document.getElementById('m').value / 1;
var d = tbdt.getDate(); // document.getElementById('d').value / 1;
var tz = document.getElementById('tz').value / 1;
var row;
var cell1;
var cell2;
var cell3;
var jd = jdy(y, m, d, tz, 0) - 0.1;
var sm = 0;
var ss = document.getElementById('ecl');
var dt = new Date(y, m - 1, d, 0, 0, 0);
for (var j = -1; j <= 1; j++) {
dt = new Date(y, m - 1, d + j, 0, 0, 0);

for (var t = 0; t < 24; t += 1 / 12) {
//jd = jdy(y, m, d, tz, t);
jd = jdy(dt.getFullYear(), dt.getMonth() + 1, dt.getDate(), tz, t);
sm = esm(jd);
if (ss.selectedIndex == 0) {
if (sm >= 178.5 && sm < 179) {
row = tb.insertRow(1);
cell1 = row.insertCell(0);
cell2 = row.insertCell(1);
cell3 = row.insertCell(2);
cell3.innerHTML = 'penumbral';
cell1.innerHTML = parseInt(t) + ' : ' + parseInt(t * 60 % 60);
cell2.innerHTML = dt.toLocaleDateString();
}
else if (sm > 179 && sm <= 179.5) {
row = tb.insertRow(1);
cell1 = row.insertCell(0);
cell2 = row.insertCell(1);
cell3 = row.insertCell(2);
cell3.innerHTML = 'partial';
cell1.innerHTML = parseInt(t) + ' : ' + parseInt(t * 60 % 60);
cell2.innerHTML = dt.toLocaleDateString();
}
else if (sm > 179.5) {
row = tb.insertRow(1);
cell1 = row.insertCell(0);
cell2 = row.insertCell(1);
cell3 = row.insertCell(2);
cell3.innerHTML = 'full';
cell1.innerHTML = parseInt(t) + ' : ' + parseInt(t * 60 % 60);
cell2.innerHTML = dt.toLocaleDateString();
}
}
else if (ss.selectedIndex == 1) {

if (sm <= 1 && sm >= 0.5) {
row = tb.insertRow(1);
cell1 = row.insertCell(0);
cell2 = row.insertCell(1);
cell3 = row.insertCell(2);
cell3.innerHTML = 'partial';
cell1.innerHTML = parseInt(t) + ' : ' + parseInt(t * 60 % 60);
cell2.innerHTML = dt.toLocaleDateString();
}
else if (sm < 0.5) {
row = tb.insertRow(1);
cell1 = row.insertCell(0);
cell2 = row.insertCell(1);
cell3 = row.insertCell(2);
cell3.innerHTML = 'full/annular';
cell1.innerHTML = parseInt(t) + ' : ' + parseInt(t * 60 % 60);
cell2.innerHTML = dt.toLocaleDateString();
}
}


}
}
// reverseTable(tb);
}
</script>
<script>
function moonfrac(jd) {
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
function sortTable() {
var table, rows, switching, i, x, y, shouldSwitch;
table = document.getElementById('myTable');
switching = true;
/* Make a loop that will continue until
no switching has been done: */
while (switching) {
// Start by saying: no switching is done:
switching = false;
rows = table.rows;
/* Loop through all table rows (except the
first, which contains table headers): */
for (i = 1; i < (rows.length - 1); i++) {
// Start by saying there should be no switching:
shouldSwitch = false;
/* Get the two elements you want to compare,
one from current row and one from the next: */
x = rows[i].getElementsByTagName('TD')[0];
y = rows[i + 1].getElementsByTagName('TD')[0];
// Check if the two rows should switch place:
if (x.innerHTML.toLowerCase() > y.innerHTML.toLowerCase()) {
// If so, mark as a switch and break the loop:
shouldSwitch = true;
break;
}
}
if (shouldSwitch) {
/* If a switch has been marked, make the switch
and mark that a switch has been done: */
rows[i].parentNode.insertBefore(rows[i + 1], rows[i]);
switching = true;
}
}
}
</script>
<script>
function reverseTable(table) {
//  var table = document.getElementById('tb')
var trContent = []
for (var i = 0, row; row = table.rows[i]; i++) {
trContent.push(row.innerHTML)
}
trContent.reverse()
for (var i = 0, row; row = table.rows[i]; i++) {
row.innerHTML = trContent[i]
}
}
</script>
<script>
function getTz() {
document.getElementById('tz').value = new Date().getTimezoneOffset() / -60
}
</script>
</body>
</html>
",};
    }
}

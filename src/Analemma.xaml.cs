/*
 * Shows a fixed HTML page in which an external analemma chart is embedded in an iframe, followed
 * by a short paragraph explaining what an analemma is.
 */
namespace SunCalc;

				public partial class Analemma : ContentPage
				{
					public Analemma()
					{
InitializeComponent();
// The markup is a constant verbatim string with single-quoted attributes, so no escaping or input
// is involved.
this.wv.Source = new HtmlWebViewSource { 
	Html = @"<html>
<body>
<p>
<iframe src='https://analemma-charts.example/Analemma-graph/' width='100%' height='700' style='border:2px solid blue;'>
</iframe>

<hr style='background : red' />

<h2>Analemma</h2>
<p>According to wikepedia, analemma is is a diagram showing the position of the Sun in the sky as seen from a fixed location on Earth at the same mean solar time, as that position varies over the course of a year. The diagram will resemble a figure eight. Globes of Earth often display an analemma as a two-dimensional figure of equation of time vs. declination of the Sun</p>

</body>
</html>
"};
					}
				}

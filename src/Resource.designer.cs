#pragma warning disable 1591

#nullable disable

namespace SunCalc
{
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute ("Xamarin.Android.Build.Tasks", "13.0.99.3")]
	public partial class Resource
	{
		static Resource()
		{
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
	}
}
#pragma warning restore 1591

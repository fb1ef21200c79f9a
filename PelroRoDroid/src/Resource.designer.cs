#pragma warning disable 1591

namespace PelroRo.Droid {
	
	
	/// <summary>
	///  This file is auto-generated from the android.jar file when the project is built. Please do not modify this file.
	///  The generated code is used to reference Android resource files.
	///  The build engine reads this file in to include Android files in your project.
	///  See https://docs.microsoft.com/xamarin/android/get-started/files/ for more information.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "13.2.2.120")]
	public partial class Resource {
		static Resource() {
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
	}
}
#pragma warning restore 1591

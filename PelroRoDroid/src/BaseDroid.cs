/*
 * Gives shared code, through DependencyService, the Android asset folder as the resource path.
 */
using Xamarin.Forms;

[assembly: Dependency(typeof(PelroRo.Droid.BaseDroid))]



namespace PelroRo.Droid {



  public class BaseDroid : IBase {

    public string GetResourcePath() => "file:///android_asset";

  } // BaseDroid

}

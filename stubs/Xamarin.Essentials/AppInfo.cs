// Stand-in for the platform half of Xamarin.Essentials (its netstandard assembly throws off a device):
// AppInfo answers with the name and version of the running program.
using System.Reflection;

namespace Xamarin.Essentials {

  public static class AppInfo {
    public static string PackageName => Assembly.GetEntryAssembly().GetName().Name;

    public static string VersionString => Assembly.GetEntryAssembly().GetName().Version.ToString();
  } // AppInfo

}

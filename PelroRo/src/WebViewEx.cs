/*
 * A web view that first shows a local splash page, then asks a server for the real start URL and
 * navigates there. The server address is encoded in a hex key. It also carries an app header and a
 * persisted device-token header, which callers can attach to requests.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;



namespace PelroRo {



  public class WebViewEx : WebView {

    public struct AppUrlStruct {
      public Uri Url;
      public string Splash;
      public string WebMethod;
    } // AppUrlStruct



    public struct RequestHeaderStruct {
      public string Key;
      public string Value;
    } // RequestHeaderStruct



    public AppUrlStruct AppUrl;

    public RequestHeaderStruct AppHeader;

    public RequestHeaderStruct DeviceTokenHeader;



    /// <summary>
    /// The device-token header is read from storage only once, here, so later changes must go
    /// through SetDeviceToken to reach it.
    /// </summary>
    public WebViewEx() : base() {
      AppUrl.Splash = "/Splash/Splash.html";
      AppUrl.WebMethod = "/Public/AppUrl.aspx";
      AppHeader.Key = AppInfo.PackageName;
      AppHeader.Value = AppInfo.VersionString;
      DeviceTokenHeader.Key = nameof(DeviceToken);
      DeviceTokenHeader.Value = DeviceToken.Value;
    } // WebViewEx



    public void SetDeviceToken(string DeviceTokenValue) {
      DeviceToken.Value = DeviceTokenValue;
      DeviceTokenHeader.Value = DeviceTokenValue;
    } // SetDeviceToken



    public Dictionary<string,string> GetAdditionalHeaders() {
      var Headers = new Dictionary<string,string>();
      Headers.Add(AppHeader.Key, AppHeader.Value);
      Headers.Add(DeviceTokenHeader.Key, DeviceTokenHeader.Value);
      return Headers;
    } // GetAdditionalHeaders



    public string ParseUrlKey(string UrlKey) {
      string IpAddress = string.Empty;
      string Hex = null;

      try {
        // Reads four two-character hex pairs as bytes joined by dots, so C0A80001 gives
        // 192.168.0.1. A key shorter than eight characters, or text that isn't hex, yields null.
        for (int I = 0 ; I < 8 ; I += 2) {
          Hex = UrlKey.Substring(I, 2);
          IpAddress += Convert.ToInt32(Hex, 16).ToString();
          if (I < 6) {
            IpAddress += ".";
          }
        }
      }
      catch {
        IpAddress = null;
      }

      return IpAddress;
    } // ParseUrlKey



    public void LoadUrl(string UrlKey) {
      string ResourcePath = DependencyService.Get<IBase>().GetResourcePath();
      AppUrl.Url = new Uri(ResourcePath + AppUrl.Splash);
      Source = AppUrl.Url;

      // After a 1.5-second delay, the splash stays as the target unless the server returns a
      // non-empty URL; a failed request or a bad URL only shows a toast.
      _ = Task.Run(async () => {
        await Task.Delay(1500);

        try {
          string WebMethodUrl = null;
          using (HttpClient HttpClient = new HttpClient()) {
            WebMethodUrl = HttpClient.GetStringAsync("http://" + ParseUrlKey(UrlKey) + AppUrl.WebMethod).Result;
          }
          if (!string.IsNullOrEmpty(WebMethodUrl)) {
            AppUrl.Url = new Uri(WebMethodUrl);
          }
        }
        catch {
          Device.BeginInvokeOnMainThread(() => Messages.ShowToast("Sede non raggiungibile"));
        }

        // Source is always reassigned on the main thread, either to the fetched URL or again to
        // the splash page.
        Device.BeginInvokeOnMainThread(() => {
          Source = AppUrl.Url;
        });
      });
    } // LoadUrl

  } // WebViewEx

}

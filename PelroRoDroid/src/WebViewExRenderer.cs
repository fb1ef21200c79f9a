using System.ComponentModel;
using Android.Content;
using PelroRo.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(PelroRo.WebViewEx), typeof(WebViewExRenderer))]



namespace PelroRo.Droid {



  public class WebViewExRenderer : WebViewRenderer {

    public WebViewExRenderer(Context Context) : base(Context) {
    } // WebViewExRenderer



    // Every page is loaded here, with the app's headers, instead of by the base renderer.
    protected override void OnElementPropertyChanged(object Sender, PropertyChangedEventArgs E) {
      if (E.PropertyName == WebView.SourceProperty.PropertyName && Element.Source is UrlWebViewSource Source) {
        Control.LoadUrl(Source.Url, ((WebViewEx)Element).GetAdditionalHeaders());
      }
      else {
        base.OnElementPropertyChanged(Sender, E);
      }
    } // OnElementPropertyChanged

  } // WebViewExRenderer

}

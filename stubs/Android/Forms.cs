// Stand-in for Xamarin.Forms' Android platform (Xamarin.Forms.Platform.Android): Forms.Init, the
// activity that loads the application, and the renderers that the head derives from.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Android.Widget;
using Newtonsoft.Json;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms {

  public static class Forms {
    /// <summary>
    /// Both arguments are ignored here. This only installs the services below and registers
    /// exported renderers.
    /// </summary>
    public static void Init(Context Activity, Bundle Bundle) {
      AndroidPlatformServices Services = new AndroidPlatformServices();
      Device.PlatformServices = Services;
      DependencyService.RegisterSingleton<IDeserializer>(Services);
      DependencyService.RegisterSingleton<ISystemResourcesProvider>(Services);
      Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
    }
  } // Forms

  [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
  public sealed class ExportRendererAttribute : HandlerAttribute {
    public ExportRendererAttribute(Type Handler, Type Target) : base(Handler, Target) { }
  } // ExportRendererAttribute

  // Main-thread calls, a timer, and the application's properties kept as JSON in PropertyStore.forms beside the program.
  internal class AndroidPlatformServices : IPlatformServices, IDeserializer, ISystemResourcesProvider {
    private static readonly Thread MainThread = Thread.CurrentThread;
    private static readonly string PropertyStore = Path.Combine(AppContext.BaseDirectory, "PropertyStore.forms");

    public bool IsInvokeRequired => Thread.CurrentThread != MainThread;

    public void BeginInvokeOnMainThread(Action Action) => AndroidDevice.Post(Action);

    public void StartTimer(TimeSpan Interval, Func<bool> Callback) {
      Task.Delay(Interval).ContinueWith(T => BeginInvokeOnMainThread(() => {
        if (Callback()) {
          StartTimer(Interval, Callback);
        }
      }));
    }

    public string RuntimePlatform => Device.Android;

    /// <summary>
    /// This is always Light here, whereas on Android it follows the system theme.
    /// </summary>
    public OSAppTheme RequestedTheme => OSAppTheme.Light;

    public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

    public Task<IDictionary<string, object>> DeserializePropertiesAsync() {
      return Task.FromResult<IDictionary<string, object>>(File.Exists(PropertyStore) ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(PropertyStore)) : null);
    }

    public Task SerializePropertiesAsync(IDictionary<string, object> Properties) {
      File.WriteAllText(PropertyStore, JsonConvert.SerializeObject(Properties));
      return Task.CompletedTask;
    }

    /// <summary>
    /// This returns an empty dictionary here, without the platform's built-in styles.
    /// </summary>
    public IResourceDictionary GetSystemResources() => new ResourceDictionary();

    // Not used by the app.
    public Ticker CreateTicker() => throw new NotSupportedException();
    /// <summary>
    /// These throw here, whereas the Android platform computes or performs the result.
    /// </summary>
    public string GetHash(string Input) => throw new NotSupportedException();
    public string GetMD5Hash(string Input) => throw new NotSupportedException();
    public double GetNamedSize(NamedSize Size, Type TargetElementType, bool UseOldSizes) => throw new NotSupportedException();
    public Color GetNamedColor(string Name) => throw new NotSupportedException();
    public Task<Stream> GetStreamAsync(Uri Uri, CancellationToken CancellationToken) => throw new NotSupportedException();
    public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
    public void OpenUriAction(Uri Uri) => throw new NotSupportedException();
    public void QuitApplication() => throw new NotSupportedException();
    public SizeRequest GetNativeSize(VisualElement View, double WidthConstraint, double HeightConstraint) => throw new NotSupportedException();
  } // AndroidPlatformServices

}

namespace Xamarin.Forms.Platform.Android {

  public class FormsApplicationActivity : global::Android.App.Activity {
    // Creates the renderer of each element of the page, enables the platform and shows the page;
    // the page's prompts are answered from the console.
    protected void LoadApplication(Application Application) {
      Page Page = Application.MainPage;

      MessagingCenter.Subscribe<Page, PromptArguments>(this, Page.PromptSignalName, (Sender, Arguments) => AndroidDevice.Prompt(Arguments));
      foreach (VisualElement Element in Page.Descendants().OfType<VisualElement>().Concat(new[] { Page })) {
        Type RendererType = Registrar.Registered.GetHandlerType(Element.GetType());
        Element.IsPlatformEnabled = true;
        if (RendererType != null) {
          IVisualElementRenderer Renderer = (IVisualElementRenderer)Activator.CreateInstance(RendererType, this);
          Renderer.SetElement(Element);
          AndroidDevice.Renderers.Add(Renderer);
        }
      }
      Page.SendAppearing();
    }
  } // FormsApplicationActivity

  public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element {
    public ElementChangedEventArgs(TElement NewElement) => this.NewElement = NewElement;
    public TElement NewElement { get; }
  } // ElementChangedEventArgs

  public interface IVisualElementRenderer {
    void SetElement(VisualElement Element);
  } // IVisualElementRenderer

  public class ViewRenderer<TView, TNativeView> : IVisualElementRenderer where TView : View {
    protected ViewRenderer(Context Context) => this.Context = Context;

    public Context Context { get; }

    public TView Element { get; private set; }

    public TNativeView Control { get; private set; }

    public void SetElement(VisualElement Element) {
      this.Element = (TView)Element;
      Element.PropertyChanged += (Sender, E) => OnElementPropertyChanged(Sender, E);
      OnElementChanged(new ElementChangedEventArgs<TView>(this.Element));
    }

    protected virtual void OnElementChanged(ElementChangedEventArgs<TView> E) { }

    protected virtual void OnElementPropertyChanged(object Sender, PropertyChangedEventArgs E) { }

    protected void SetNativeControl(TNativeView Control) => this.Control = Control;
  } // ViewRenderer

  // An EditText showing the selected item, printed when it changes.
  public class PickerRenderer : ViewRenderer<Picker, EditText> {
    public PickerRenderer(Context Context) : base(Context) { }

    protected override void OnElementChanged(ElementChangedEventArgs<Picker> E) => SetNativeControl(new EditText(Context));

    protected override void OnElementPropertyChanged(object Sender, PropertyChangedEventArgs E) {
      string Text = Element.SelectedItem as string;
      if (Text != Control.Text) {
        Control.Text = Text;
        Console.WriteLine("[picker] " + Text);
      }
    }
  } // PickerRenderer

  public class WebViewRenderer : ViewRenderer<WebView, global::Android.Webkit.WebView> {
    public WebViewRenderer(Context Context) : base(Context) { }

    protected override void OnElementChanged(ElementChangedEventArgs<WebView> E) => SetNativeControl(new global::Android.Webkit.WebView(Context));
  } // WebViewRenderer

}

/*
 * Stores typed settings as JSON strings in the application's property store; UrlKey, UrlKeys and
 * DeviceToken each wrap one entry, keyed by their own class name.
 */
using Newtonsoft.Json;
using Xamarin.Forms;



namespace PelroRo {



  public class AppSettings {

    /// <summary>
    /// Returns DefaultValue only when the key is absent; otherwise the stored entry is cast to
    /// string and deserialized into T.
    /// </summary>
    public static T Get<T>(string Key, T DefaultValue) {
      if (!Application.Current.Properties.TryGetValue(Key, out object Value)) {
        return DefaultValue;
      }
      return JsonConvert.DeserializeObject<T>((string)Value);
    }

    public static void Set<T>(string Key, T Value) {
      Application.Current.Properties[Key] = JsonConvert.SerializeObject(Value);
      // The save is started but not awaited, so Set can return before the properties reach
      // storage.
      Application.Current.SavePropertiesAsync();
    }

  } // AppSettings



  public class UrlKey {

    public static string Value {
      get => AppSettings.Get<string>(nameof(UrlKey), null);
      set => AppSettings.Set<string>(nameof(UrlKey), value);
    } // UrlKey

  } // UrlKey



  public class UrlKeys {

    public static System.Collections.Generic.Dictionary<string,string> Value {
      // Each read deserializes a new dictionary, so edits to the returned object are kept only
      // after assigning it back through the setter.
      get => AppSettings.Get<System.Collections.Generic.Dictionary<string,string>>(nameof(UrlKeys), new System.Collections.Generic.Dictionary<string,string>());
      set => AppSettings.Set<System.Collections.Generic.Dictionary<string,string>>(nameof(UrlKeys), value);
    } // UrlKeys

  } // UrlKeys



  public class DeviceToken {

    public static string Value {
      get => AppSettings.Get<string>(nameof(DeviceToken), string.Empty);
      set => AppSettings.Set<string>(nameof(DeviceToken), value);
    } // DeviceToken

  } // DeviceToken

}

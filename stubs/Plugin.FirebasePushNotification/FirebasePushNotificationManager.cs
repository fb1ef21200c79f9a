// Stand-in for Plugin.FirebasePushNotification (no registry here serves it): the push service's
// tokens and messages reach it through RegisterToken and RegisterData, which the device's console calls.
using System;
using System.Collections.Generic;

namespace Plugin.FirebasePushNotification {

  public class FirebasePushNotificationTokenEventArgs : EventArgs {
    public string Token { get; internal set; }
  } // FirebasePushNotificationTokenEventArgs

  public class FirebasePushNotificationDataEventArgs : EventArgs {
    public IDictionary<string, object> Data { get; internal set; }
  } // FirebasePushNotificationDataEventArgs

  public static class CrossFirebasePushNotification {
    public static FirebasePushNotificationManager Current { get; } = new FirebasePushNotificationManager();
  } // CrossFirebasePushNotification

  public class FirebasePushNotificationManager {
    public static string DefaultNotificationChannelId { get; set; } = "FirebasePushNotificationChannel";

    public event EventHandler<FirebasePushNotificationTokenEventArgs> OnTokenRefresh;

    public event EventHandler<FirebasePushNotificationDataEventArgs> OnNotificationReceived;

    // Nothing to set up: the device hands in tokens and messages.
    public static void Initialize(object Context, bool ResetToken) { }

    public void RegisterToken(string Token) => OnTokenRefresh?.Invoke(this, new FirebasePushNotificationTokenEventArgs { Token = Token });

    public void RegisterData(IDictionary<string, object> Data) => OnNotificationReceived?.Invoke(this, new FirebasePushNotificationDataEventArgs { Data = Data });
  } // FirebasePushNotificationManager

}

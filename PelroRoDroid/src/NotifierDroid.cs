/*
 * The Android implementation of INotifier. It posts a local notification with a title and text on
 * the push plugin's default channel, using a fixed info icon.
 */
using Android.App;
using Plugin.FirebasePushNotification;
using Xamarin.Forms;

[assembly: Dependency(typeof(PelroRo.Droid.NotifierDroid))]



namespace PelroRo.Droid {



  public class NotifierDroid : INotifier {

    /// <summary>
    /// This counter is static, so all instances share it. It is incremented before each post, so
    /// the first id is 1 and each later notification gets a new id instead of replacing an earlier
    /// one.
    /// </summary>
    private static int NotificationId = 0;



    public void Notify(string Title, string Message) {
      Notification Notification = new Notification.Builder(Android.App.Application.Context, FirebasePushNotificationManager.DefaultNotificationChannelId)
        .SetSmallIcon(Android.Resource.Drawable.IcDialogInfo)
        .SetContentTitle(Title)
        .SetContentText(Message)
        .Build();
      NotificationManager.FromContext(Android.App.Application.Context).Notify(++NotificationId, Notification);
    } // Notify

  } // NotifierDroid

}

/*
 * The launcher activity sets up Xamarin.Forms, then the push notification plugin, and then loads
 * the shared App.
 */
using Android.App;
using Android.OS;
using Plugin.FirebasePushNotification;

namespace PelroRo.Droid
{
    [Activity(MainLauncher = true)]
    public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsApplicationActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // This must run before App is built and loaded, because loading relies on the Forms
            // platform set up here.
            global::Xamarin.Forms.Forms.Init(this, savedInstanceState);
            FirebasePushNotificationManager.Initialize(this, false);
            LoadApplication(new App());
        }
    }
}

/*
 * Creates the main page and subscribes to push notification events. A refreshed device token is
 * passed on to the main page. On Android, each received notification's title and body are shown
 * through the platform notifier.
 */
using Xamarin.Forms;
using Plugin.FirebasePushNotification;

namespace PelroRo
{
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent();

            MainPage = new MainPage();

            CrossFirebasePushNotification.Current.OnTokenRefresh += Notification_OnTokenRefresh;

            // Only Android attaches the received-notification handler here; other platforms never
            // reach Notification_OnNotificationReceived through this subscription.
            if (Device.RuntimePlatform == Device.Android)
                CrossFirebasePushNotification.Current.OnNotificationReceived += Notification_OnNotificationReceived;
        }

        void Notification_OnTokenRefresh(object source, FirebasePushNotificationTokenEventArgs e)
        {
            (MainPage as MainPage).SetDeviceToken(e.Token);
        }

        void Notification_OnNotificationReceived(object source, FirebasePushNotificationDataEventArgs e)
        {
            DependencyService.Get<INotifier>().Notify(e.Data["title"].ToString(), e.Data["body"].ToString());
        }
    }
}

/*
 * The Android implementation of IMessages, reached through DependencyService. It shows toasts, and
 * one overload cuts the toast short after a given number of seconds.
 */
using System;
using Android.Widget;
using Xamarin.Forms;

[assembly: Dependency(typeof(PelroRo.Droid.MessagesDroid))]



namespace PelroRo.Droid {



  public class MessagesDroid : IMessages {

    public void ShowToast(string Message) {
      Toast.MakeText(Android.App.Application.Context, Message, ToastLength.Short).Show();
    } // ShowToast



    public void ShowToast(string Message, double Seconds) {
      Toast Toast = Toast.MakeText(Android.App.Application.Context, Message, ToastLength.Long);
      Toast.Show();
      // A Long toast is cancelled on a one-shot timer, which stops because the callback returns
      // false. A Seconds value of 1.5 hides it early, but a value beyond Long's own duration
      // changes nothing.
      Device.StartTimer(TimeSpan.FromSeconds(Seconds), () => {
        Toast.Cancel();
        return false;
      });
    } // ShowToast

  } // MessagesDroid

}

// The stand-in Android device: starts the launcher activity, then reads the console on a thread of
// its own and hands each line to the main thread (see the README for the console's lines).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.App;
using Android.Widget;
using Plugin.FirebasePushNotification;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

internal static class AndroidDevice {
  private static readonly BlockingCollection<Action> MainQueue = new BlockingCollection<Action>();

  // What the open prompt or dialog does with the next line (null at the end of input).
  internal static Action<string> Pending;

  internal static readonly List<IVisualElementRenderer> Renderers = new List<IVisualElementRenderer>();

  private static void Main() {
    Type Launcher = typeof(AndroidDevice).Assembly.GetTypes().First(Type => Type.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);

    ((Activity)Activator.CreateInstance(Launcher)).Create();
    new Thread(ReadConsole) { IsBackground = true }.Start();
    for (Action Action ; (Action = MainQueue.Take()) != null ; ) {
      Action();
    }
  }

  internal static void Post(Action Action) => MainQueue.Add(Action);

  private static void ReadConsole() {
    while (true) {
      string Line = Console.ReadLine();
      Post(() => Read(Line));
      if (Line == null) {
        Post(null);
        return;
      }
    }
  }

  private static void Read(string Line) {
    if (Pending != null || Line == null) {
      Pending?.Invoke(Line);
      return;
    }

    string[] Words = Line.Split(new[] { ' ' }, 2);
    EditText Picker = Renderers.OfType<PickerRenderer>().First().Control;
    switch (Words[0]) {
      case "tap": Picker.PerformClick(); break;
      case "hold": Picker.PerformLongClick(); break;
      case "token": CrossFirebasePushNotification.Current.RegisterToken(Words[1]); break;
      case "push":
        string[] Message = Words[1].Split('|');
        CrossFirebasePushNotification.Current.RegisterData(new Dictionary<string, object> { ["title"] = Message[0], ["body"] = Message[1] });
        break;
    }
  }

  // The text typed presses Accept; the Cancel text, or the end of input, presses Cancel.
  internal static void Prompt(PromptArguments Arguments) {
    Console.WriteLine($"[prompt] {Arguments.Title}: {Arguments.Message} [{Arguments.Accept}] [{Arguments.Cancel}]");
    Pending = Line => {
      Pending = null;
      Arguments.SetResult(Line == Arguments.Cancel ? null : Line);
    };
  }
} // AndroidDevice

// Stand-in for the Android classes that the head calls (Mono.Android), printing what a phone shows.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.Content;

namespace Android.App {

  public class ActivityAttribute : Attribute {
    public bool MainLauncher { get; set; }
  } // ActivityAttribute

  public class Activity : Context {
    protected virtual void OnCreate(OS.Bundle SavedInstanceState) { }

    internal void Create() {
      Application.Context = this;
      OnCreate(null);
    }
  } // Activity

  public class Application {
    public static Context Context { get; internal set; }
  } // Application

  public class AlertDialog {

    public class Builder {
      private string Title;
      private string[] Items;
      private int Checked = -1;
      private bool SingleChoice;
      private EventHandler<DialogClickEventArgs> ItemClick;
      private readonly Dictionary<string, Action> Buttons = new Dictionary<string, Action>();

      public Builder(Context Context) { }

      public Builder SetTitle(string Title) {
        this.Title = Title;
        return this;
      }

      public Builder SetItems(string[] Items, EventHandler<DialogClickEventArgs> Handler) {
        this.Items = Items;
        ItemClick = Handler;
        return this;
      }

      public Builder SetSingleChoiceItems(string[] Items, int CheckedItem, EventHandler<DialogClickEventArgs> Handler) {
        SingleChoice = true;
        Checked = CheckedItem;
        return SetItems(Items, Handler);
      }

      public Builder SetPositiveButton(string Text, EventHandler<DialogClickEventArgs> Handler) => SetButton(Text, Handler, -1);

      public Builder SetNegativeButton(string Text, EventHandler<DialogClickEventArgs> Handler) => SetButton(Text, Handler, -2);

      public Builder SetNeutralButton(string Text, EventHandler<DialogClickEventArgs> Handler) => SetButton(Text, Handler, -3);

      /// <summary>
      /// Buttons are keyed by their text here, so two buttons with the same text keep only the last
      /// one. Android instead keys them by kind: one positive, one negative and one neutral.
      /// </summary>
      private Builder SetButton(string Text, EventHandler<DialogClickEventArgs> Handler, int Which) {
        Buttons[Text] = () => Handler(null, new DialogClickEventArgs(Which));
        return this;
      }

      public AlertDialog Show() {
        Console.WriteLine("[dialog] " + Title);
        for (int I = 0 ; I < Items.Length ; I++) {
          Console.WriteLine($"  {I + 1} {Items[I]}{(I == Checked ? " *" : "")}");
        }
        Console.WriteLine("  " + string.Join(" ", Buttons.Keys.Select(Text => "[" + Text + "]")));
        AndroidDevice.Pending = Answer;
        return new AlertDialog();
      }

      // A number or an item's text picks that item (a single-choice list stays open), a button's
      // text presses it, the end of input dismisses the dialog; any other line is ignored.
      private void Answer(string Line) {
        int Which = int.TryParse(Line, out int Number) ? Number - 1 : Array.IndexOf(Items, Line);
        bool IsItem = Which >= 0 && Which < Items.Length;

        if (IsItem && SingleChoice) {
          Checked = Which;
          ItemClick(null, new DialogClickEventArgs(Which));
          return;
        }
        if (!IsItem && Line != null && !Buttons.ContainsKey(Line)) {
          return;
        }
        AndroidDevice.Pending = null;
        if (IsItem) {
          ItemClick(null, new DialogClickEventArgs(Which));
        }
        else if (Line != null) {
          Buttons[Line]();
        }
      }
    } // Builder

  } // AlertDialog

  public class Notification {
    internal string Title;
    internal string Text;

    public class Builder {
      private readonly Notification Notification = new Notification();

      public Builder(Context Context, string ChannelId) { }

      public Builder SetSmallIcon(int Icon) => this;

      public Builder SetContentTitle(string Title) {
        Notification.Title = Title;
        return this;
      }

      public Builder SetContentText(string Text) {
        Notification.Text = Text;
        return this;
      }

      public Notification Build() => Notification;
    } // Builder
  } // Notification

  public class NotificationManager {
    public static NotificationManager FromContext(Context Context) => new NotificationManager();

    /// <summary>
    /// The id is ignored here and every call prints. On Android, posting again with the same id
    /// replaces the notification already shown.
    /// </summary>
    public void Notify(int Id, Notification Notification) => Console.WriteLine($"[notification] {Notification.Title}: {Notification.Text}");
  } // NotificationManager

}

namespace Android.Content {

  public class Context { }

  public class DialogClickEventArgs : EventArgs {
    public DialogClickEventArgs(int Which) => this.Which = Which;
    public int Which { get; }
  } // DialogClickEventArgs

}

namespace Android.OS {

  public class Bundle { }

}

namespace Android.Runtime {

  public static class ResourceIdManager {
    public static void UpdateIdValues() { }
  } // ResourceIdManager

}

namespace Android {

  public static class Resource {
    public static class Drawable {
      public const int IcDialogInfo = 17301659;
    }
  } // Resource

}

namespace Android.Widget {

  public enum ToastLength { Short, Long }

  public class Toast {
    private string Text;

    /// <summary>
    /// The duration is ignored here, whereas Android shows Short and Long toasts for different
    /// lengths of time.
    /// </summary>
    public static Toast MakeText(Context Context, string Text, ToastLength Duration) => new Toast { Text = Text };

    public void Show() => Console.WriteLine("[toast] " + Text);

    /// <summary>
    /// This does nothing here, whereas Android hides the toast early.
    /// </summary>
    public void Cancel() { }
  } // Toast

  public class EditText {
    public EditText(Context Context) { }

    public string Text { get; set; }

    public event EventHandler Click;

    public event EventHandler LongClick;

    public void PerformClick() => Click?.Invoke(this, EventArgs.Empty);

    public void PerformLongClick() => LongClick?.Invoke(this, EventArgs.Empty);
  } // EditText

}

namespace Android.Webkit {

  public class WebView {
    public WebView(Context Context) { }

    // A file:///android_asset/ page must be in the Assets folder copied beside the program.
    public void LoadUrl(string Url, IDictionary<string, string> AdditionalHttpHeaders) {
      string Asset = Url.StartsWith("file:///android_asset/") ? Path.Combine(AppContext.BaseDirectory, "Assets", Url.Substring(22)) : null;

      if (Asset != null && !File.Exists(Asset)) {
        Console.WriteLine("[webview] error: no asset " + Url);
        return;
      }
      Console.WriteLine("[webview] " + Url);
      foreach (KeyValuePair<string, string> Header in AdditionalHttpHeaders) {
        Console.WriteLine($"  {Header.Key}: {Header.Value}");
      }
    }
  } // WebView

}

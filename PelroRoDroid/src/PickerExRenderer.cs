/*
 * The Android renderer for PickerEx. A tap opens a single-choice dialog of the picker's items with
 * the buttons the element enables, and a long press opens a two-item menu. Both dialogs report
 * back through the element's InvokeButtonPressed and InvokeContextMenuPressed. Only the positive
 * button writes the chosen item to SelectedIndex.
 */
using System.Linq;
using Android.App;
using Android.Content;
using PelroRo.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(PelroRo.PickerEx), typeof(PickerExRenderer))]



namespace PelroRo.Droid {



  public class PickerExRenderer : PickerRenderer {

    public PickerExRenderer(Context Context) : base(Context) {
    } // PickerExRenderer



    protected override void OnElementChanged(ElementChangedEventArgs<Picker> E) {
      base.OnElementChanged(E);

      // Handlers are attached only when both the native control and a new element exist. The
      // lambdas read Element when they fire, so they act on the element that is current then.
      if (Control != null && E.NewElement != null) {
        Control.Click += (S, A) => ShowItems();
        Control.LongClick += (S, A) => ShowMenu();
      }
    } // OnElementChanged



    private void ShowItems() {
      PickerEx Picker = (PickerEx)Element;
      // The item clicks update this local copy. It reaches SelectedIndex only through the positive
      // button, so Neutral, Negative or dismissing the dialog leaves the selection as it was.
      int Checked = Picker.SelectedIndex;
      AlertDialog.Builder Builder = new AlertDialog.Builder(Context);

      Builder.SetTitle(Picker.Title);
      Builder.SetSingleChoiceItems(Picker.Items.ToArray(), Checked, (S, A) => Checked = A.Which);
      if (Picker.ShowPositiveButton) {
        Builder.SetPositiveButton(Picker.PositiveButtonText, (S, A) => {
          Picker.SelectedIndex = Checked;
          Press(PickerEx.ButtonTypeEnum.Positive);
        });
      }
      if (Picker.ShowNeutralButton) {
        Builder.SetNeutralButton(Picker.NeutralButtonText, (S, A) => Press(PickerEx.ButtonTypeEnum.Neutral));
      }
      // The negative button is always added, while the other two depend on the element's flags.
      Builder.SetNegativeButton(Picker.NegativeButtonText, (S, A) => Press(PickerEx.ButtonTypeEnum.Negative));
      Builder.Show();
    } // ShowItems



    private void Press(PickerEx.ButtonTypeEnum ButtonType) {
      ((PickerEx)Element).InvokeButtonPressed(new PickerEx.ButtonPressedEventArgs { ButtonType = ButtonType });
    } // Press



    private void ShowMenu() {
      PickerEx Picker = (PickerEx)Element;

      // A.Which is 0 or 1 and is cast to MenuItemEnum, so the order of this array must match that
      // enum's values.
      new AlertDialog.Builder(Context)
        .SetItems(new[] { "Modifica", "Elimina" }, (S, A) => Picker.InvokeContextMenuPressed(new PickerEx.MenuPressedEventArgs {
          SelectedItem = (PickerEx.MenuItemEnum)A.Which,
          SelectedIndex = Picker.SelectedIndex
        }))
        .Show();
    } // ShowMenu

  } // PickerExRenderer

}

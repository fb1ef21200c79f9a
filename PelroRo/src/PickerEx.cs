/*
 * Extends the picker with configurable dialog buttons and a modify/delete context menu. Outside
 * code reports the chosen button or menu item through the two public Invoke methods, which raise
 * the matching events.
 */
using Xamarin.Forms;



namespace PelroRo {
  public class PickerEx : Picker {

    /// <summary>
    /// The neutral and positive buttons start hidden and must be switched on; there is no flag for
    /// the negative one.
    /// </summary>
    public PickerEx() {
      ShowNeutralButton = false;
      ShowPositiveButton = false;
    } // PickerEx



    public enum ButtonTypeEnum {
      Negative = -1,
      Neutral = 0,
      Positive = 1
    };



    public class ButtonPressedEventArgs {
      public ButtonTypeEnum ButtonType;
    } // ButtonPressedEventArgs


    public delegate void ButtonPressedEventHandler(object s, ButtonPressedEventArgs e);

    public event ButtonPressedEventHandler ButtonPressed;

    public void InvokeButtonPressed(ButtonPressedEventArgs e) => ButtonPressed?.Invoke(this, e);



    public enum MenuItemEnum {
      Modify,
      Delete
    };



    public class MenuPressedEventArgs {
      public MenuItemEnum SelectedItem;
      /// <summary>
      /// Stays -1 unless the code raising the event sets an index.
      /// </summary>
      public int SelectedIndex = -1;
    } // MenuPressedEventArgs



    public delegate void MenuPressedEventHandler(object s, MenuPressedEventArgs e);

    public event MenuPressedEventHandler MenuPressed;

    public void InvokeContextMenuPressed(MenuPressedEventArgs e) => MenuPressed?.Invoke(this, e);



    public bool ShowNeutralButton { get; set; }

    public bool ShowPositiveButton { get; set; }

    public string NeutralButtonText { get; set; }

    public string PositiveButtonText { get; set; }

    public string NegativeButtonText { get; set; }

  } // PickerEx

}

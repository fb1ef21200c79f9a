/*
 * Static shortcuts that look up the IMessages implementation in the DependencyService on every
 * call and pass the toast to it.
 */
using Xamarin.Forms;



namespace PelroRo {



  public class Messages {

    public static void ShowToast(string Message) => DependencyService.Get<IMessages>().ShowToast(Message);

    public static void ShowToast(string Message, double Seconds) => DependencyService.Get<IMessages>().ShowToast(Message, Seconds);

  }

}

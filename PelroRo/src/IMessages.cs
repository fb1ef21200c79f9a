/*
 * Platform contract for toast messages, optionally shown for a given number of seconds.
 */
namespace PelroRo {



  public interface IMessages {

    void ShowToast(string Message);
    void ShowToast(string Message, double Seconds);

  }

}

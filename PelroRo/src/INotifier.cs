/*
 * Contract for raising a notification with a title and a message.
 */
namespace PelroRo {



  public interface INotifier {

    void Notify(string Title, string Message);

  }

}

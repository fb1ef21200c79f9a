/*
 * Platform service giving the base path that WebViewEx puts in front of its splash page.
 */
namespace PelroRo {



  public interface IBase {

    string GetResourcePath();

  }

}

// Stand-in for the sites' web server (ASP.NET on each site's machine). It listens on port 80 of the
// loopback addresses given (by default 127.0.0.1 and 127.0.0.2, keys 7F000001 and 7F000002) and
// answers GET /Public/AppUrl.aspx with the URL of the site's web application at the address reached.
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

WebApplication App = WebApplication.Create();

foreach (string Address in args.Length > 0 ? args : new[] { "127.0.0.1", "127.0.0.2" }) {
  App.Urls.Add("http://" + Address + ":80");
}
App.MapGet("/Public/AppUrl.aspx", (HttpContext Context) => "http://" + Context.Connection.LocalIpAddress + "/Default.aspx");
App.Run();

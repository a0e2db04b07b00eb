// Stand-in for the cross-promotion server that LoadImage asks: the three answers in answers/, served on 127.0.0.1.
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

public static class PromoServer
{
	/// <summary>Starts serving on a free port of 127.0.0.1 and returns the address to give LoadImage.</summary>
	public static string Start()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		Task.Run(async () => {
			while (true) {
				HttpListenerContext context = await listener.GetContextAsync();
				// The last part of the path names the answer: getAdImg, getAdPs or getAdStatus.
				using (Stream answer = typeof(PromoServer).Assembly.GetManifestResourceStream(Path.GetFileName(context.Request.Url.AbsolutePath))) {
					context.Response.StatusCode = answer == null ? 404 : 200;
					answer?.CopyTo(context.Response.OutputStream);
				}
				context.Response.Close();
			}
		});
		return "http://127.0.0.1:" + port;
	}
}

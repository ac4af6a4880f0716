// Stand-in for the game's server: an HttpListener on 127.0.0.1 that answers GET and POST with the file in data/ named by the URL's last segment and prints POST fields.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

public sealed class GameServer : IDisposable {
	readonly HttpListener listener = new HttpListener ();
	readonly string data = Path.Combine (AppContext.BaseDirectory, "data");
	// The base URL, for the GAME_SERVER setting.
	public readonly string Url;

	public GameServer () {
		var probe = new TcpListener (IPAddress.Loopback, 0);
		probe.Start ();
		Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop ();
		listener.Prefixes.Add (Url + "/");
		listener.Start ();
		Task.Run (Serve);
	}

	async Task Serve () {
		while (listener.IsListening) {
			HttpListenerContext context;
			try {
				context = await listener.GetContextAsync ();
			} catch (Exception) {
				return;
			}
			Answer (context);
		}
	}

	void Answer (HttpListenerContext context) {
		var request = context.Request;
		string path = request.Url.AbsolutePath;
		string name = path.Contains ("/gps/") ? "gps.json" : path.Split ('/').Last ();
		if (request.HttpMethod == "POST") {
			string body = new StreamReader (request.InputStream).ReadToEnd ();
			Console.WriteLine ("POST " + path + ": " + string.Join (", ", body.Split ('&').Select (WebUtility.UrlDecode)));
		}
		string file = Path.Combine (data, name);
		var response = context.Response;
		if (name.Length > 0 && File.Exists (file)) {
			byte[] bytes = File.ReadAllBytes (file);
			response.ContentType = "text/plain; charset=utf-8";
			response.OutputStream.Write (bytes, 0, bytes.Length);
		} else {
			response.StatusCode = 404;
		}
		response.Close ();
	}

	public void Dispose () {
		listener.Close ();
	}
}

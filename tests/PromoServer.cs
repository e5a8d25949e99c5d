/*
 * Runs a local HTTP listener for one test that answers only paths registered through List and
 * returns 404 for the rest, and points the game at it by overwriting WWW_HOST. Game builds one
 * JSON entry, List stores the list document plus an image per entry, and Serve answers requests on
 * a background task until Dispose closes the listener.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

/// <summary>The promotion servers for one test: a listener on 127.0.0.1 that serves the given
/// files (anything else is 404), reached through WWW_HOST.</summary>
public sealed class PromoServer : IDisposable
{
	readonly HttpListener listener = new HttpListener();
	readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();

	public PromoServer()
	{
		// Binding port 0 lets the OS pick a free port; the probe is stopped so HttpListener can
		// take that port.
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		Environment.SetEnvironmentVariable("WWW_HOST", "127.0.0.1:" + port);
		Task.Run(Serve);
	}

	/// <summary>A game entry in the shape the scripts read.</summary>
	public static string Game(string id, string available = "yes", string isNew = "no", string message = "")
	{
		return "{\"id\": \"" + id + "\", \"available\": \"" + available + "\", \"new\": \"" + isNew + "\", \"message\": \"" + message + "\", \"title\": \"" + id + " title\", \"des\": \"" + id + " text\", "
			+ "\"link\": {\"android\": \"market://details?id=" + id + "\"}, \"image\": {\"android\": \"http://promo.example/promote/" + id + ".png\"}}";
	}

	/// <summary>Serves {"data": [entries]} at promote/name, and a blank PNG for each game named.</summary>
	public PromoServer List(string name, params string[] entries)
	{
		files["/promote/" + name] = Encoding.UTF8.GetBytes("{\"data\": [" + string.Join(", ", entries) + "]}");
		foreach (string entry in entries)
		{
			// For an entry from Game("a"), splitting on quotes gives {, id, a colon, then a, so
			// index 3 is the id.
			string id = entry.Split('"')[3];
			files["/promote/" + id + ".png"] = Png(200, 100);
		}
		files["/promote/close.png"] = Png(64, 64);
		return this;
	}

	static byte[] Png(int width, int height)
	{
		var png = new List<byte> { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10, 0, 0, 0, 13, (byte)'I', (byte)'H', (byte)'D', (byte)'R' };
		// Width and height follow the header as four big-endian bytes each, so 200 becomes 0, 0,
		// 0, 200.
		foreach (int size in new[] { width, height }) png.AddRange(new[] { (byte)(size >> 24), (byte)(size >> 16), (byte)(size >> 8), (byte)size });
		return png.ToArray();
	}

	async Task Serve()
	{
		while (listener.IsListening)
		{
			HttpListenerContext context;
			// Closing the listener makes the pending wait throw, which ends this loop.
			try { context = await listener.GetContextAsync(); }
			catch (Exception) { return; }
			if (files.TryGetValue(context.Request.Url.AbsolutePath, out byte[] body)) context.Response.OutputStream.Write(body);
			else context.Response.StatusCode = 404;
			context.Response.Close();
		}
	}

	public void Dispose() { listener.Close(); }
}

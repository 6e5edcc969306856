// Replacement for the spreadsheet host that the sheet import (DataDownloader) reads: it serves the
// CSV files of a folder at the sheet export paths, /spreadsheets/d/<SHEET_ID>/export?format=csv&gid=<GID>
// -> <folder>/<SHEET_ID>.csv, on this machine's loopback address only.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace SheetServer
{
	public sealed class SheetServer : IDisposable
	{
		readonly HttpListener listener = new HttpListener();
		readonly string folder;
		public string Address { get; }

		public SheetServer(string folder, int port)
		{
			this.folder = folder;
			Address = "http://127.0.0.1:" + port;
			listener.Prefixes.Add(Address + "/");
			listener.Start();
			new Thread(Serve) { IsBackground = true }.Start();
		}

		void Serve()
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try { context = listener.GetContext(); }
				catch (Exception) { return; }
				string[] parts = context.Request.Url.AbsolutePath.Trim('/').Split('/');
				string file = parts.Length == 4 && parts[0] == "spreadsheets" && parts[1] == "d" && parts[3] == "export"
					? Path.Combine(folder, Path.GetFileName(parts[2]) + ".csv") : null;
				var response = context.Response;
				if (file != null && File.Exists(file))
				{
					byte[] body = Encoding.UTF8.GetBytes(File.ReadAllText(file));
					response.ContentType = "text/csv; charset=utf-8";
					response.OutputStream.Write(body, 0, body.Length);
				}
				else
				{
					response.StatusCode = 404;
				}
				response.Close();
			}
		}

		public void Dispose() { listener.Close(); }

		/// <summary>dotnet run --project stubs/SheetServer -- FOLDER [PORT]: serves until Enter or Ctrl+C.</summary>
		static void Main(string[] args)
		{
			string dir = args.Length > 0 ? args[0] : ".";
			int port = args.Length > 1 ? int.Parse(args[1]) : 8085;
			using (var server = new SheetServer(dir, port))
			{
				Console.WriteLine("Serving " + Path.GetFullPath(dir) + " at " + server.Address + " (set SHEET_HOST=" + server.Address + ")");
				if (Console.IsInputRedirected) Thread.Sleep(Timeout.Infinite);
				Console.ReadLine();
			}
		}
	}
}

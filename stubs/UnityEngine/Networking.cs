// Stand-in for the engine's web requests (UnityEngine.Networking.UnityWebRequest): a GET handed on to
// .NET's HttpClient; the coroutine that yields the request resumes when the answer is in.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
	public class DownloadHandler
	{
		public string text { get; internal set; }
	}

	public class UnityWebRequestAsyncOperation : AsyncOperation { }

	public class UnityWebRequest : IDisposable
	{
		public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

		public string url { get; }
		public Result result { get; private set; }
		public string error { get; private set; }
		public long responseCode { get; private set; }
		public DownloadHandler downloadHandler { get; } = new DownloadHandler();

		UnityWebRequest(string url) { this.url = url; }
		public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri);

		public UnityWebRequestAsyncOperation SendWebRequest()
		{
			var op = new UnityWebRequestAsyncOperation();
			Task.Run(async () =>
			{
				try
				{
					using (var response = await client.GetAsync(url))
					{
						responseCode = (long)response.StatusCode;
						downloadHandler.text = await response.Content.ReadAsStringAsync();
						result = response.IsSuccessStatusCode ? Result.Success : Result.ProtocolError;
						// The error text holds only the status code here, unlike Unity, which also
						// appends the reason phrase, for example "HTTP/1.1 404 Not Found".
						if (!response.IsSuccessStatusCode) error = "HTTP/1.1 " + responseCode;
					}
				}
				catch (Exception e)
				{
					result = Result.ConnectionError;
					error = e.Message;
				}
				op.isDone = true;
			});
			return op;
		}

		public void Dispose() { }
	}
}

namespace UnityEditor
{
	/// <summary>Stand-in for the engine editor's asset saving: an asset under Assets/Resources is written
	/// as JSON where Resources.Load finds it.</summary>
	public static class AssetDatabase
	{
		public static void CreateAsset(UnityEngine.Object asset, string path)
		{
			const string prefix = "Assets/Resources/";
			if (!path.StartsWith(prefix)) throw new ArgumentException("Only assets under " + prefix + " are kept by the stand-in: " + path);
			string rel = path.Substring(prefix.Length);
			string file = System.IO.Path.Combine(UnityEngine.Resources.folder, System.IO.Path.ChangeExtension(rel, ".json"));
			System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(file));
			System.IO.File.WriteAllText(file, UnityEngine.JsonUtility.ToJson(asset, true));
			asset.name = System.IO.Path.GetFileNameWithoutExtension(rel);
		}
		/// <summary>
		/// Both methods do nothing here, unlike Unity, where they write pending asset changes and
		/// reimport; CreateAsset above already writes its file at once.
		/// </summary>
		public static void SaveAssets() { }
		public static void Refresh() { }
	}
}

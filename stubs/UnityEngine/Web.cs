// Stand-in for the Unity engine's web requests (WWW, UnityWebRequest): real HTTP through HttpClient, images decoded by StbImageSharp.
using System;
using System.Net.Http;
using System.Threading.Tasks;
using StbImageSharp;

namespace UnityEngine
{
	public class WWW : YieldInstruction, IDisposable
	{
		internal static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task<byte[]> download;

		public WWW(string url) { download = http.GetByteArrayAsync(url); }
		public bool isDone => download.IsCompleted;
		/// <summary>Null unless the download failed.</summary>
		public string error => download.IsFaulted ? download.Exception.GetBaseException().Message : download.IsCanceled ? "Request timeout" : null;
		// Nothing native to free in the stand-in.
		public void Dispose() { }
		internal override Func<bool> Until() => () => isDone;

		/// <summary>Decodes the downloaded image; the texture takes its size. A failed download leaves it as it was.</summary>
		public void LoadImageIntoTexture(Texture2D texture)
		{
			if (!download.IsCompletedSuccessfully) return;
			ImageResult image = ImageResult.FromMemory(download.Result);
			texture.width = image.Width;
			texture.height = image.Height;
		}
	}
}

namespace UnityEngine.Networking
{
	public class DownloadHandler
	{
		public string text { get; internal set; }
	}

	public class UnityWebRequestAsyncOperation : AsyncOperation
	{
		internal Task request;
		public override bool isDone => request.IsCompleted;
	}

	public class UnityWebRequest : IDisposable
	{
		string url;
		public bool isNetworkError { get; private set; }
		public bool isHttpError { get; private set; }
		public string error { get; private set; }
		public DownloadHandler downloadHandler { get; } = new DownloadHandler();

		public static UnityWebRequest Get(string uri) => new UnityWebRequest { url = uri };
		public UnityWebRequestAsyncOperation SendWebRequest() => new UnityWebRequestAsyncOperation { request = Send() };
		public void Dispose() { }

		async Task Send()
		{
			try {
				HttpResponseMessage response = await WWW.http.GetAsync(url);
				downloadHandler.text = await response.Content.ReadAsStringAsync();
				isHttpError = !response.IsSuccessStatusCode;
				if (isHttpError) error = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
			} catch (Exception e) {
				isNetworkError = true;
				error = e.Message;
			}
		}
	}
}

// Stand-in for Unity's WWW: fetches http:// over the network stack and file:// from disk. Frames run
// without sleeping here, so the fetch ends before the constructor returns.
using System;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public class WWW
	{
		static HttpClient C_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

		public string url { get; private set; }
		public bool isDone { get; private set; }
		public string error { get; private set; }
		public byte[] bytes { get; private set; }

		public string text
		{
			get { return Encoding.UTF8.GetString(bytes); }
		}

		public WWW(string url)
		{
			this.url = url;
			bytes = new byte[0];
			try
			{
				Uri uri = new Uri(url);
				if (uri.IsFile)
				{
					bytes = File.ReadAllBytes(uri.LocalPath);
				}
				else
				{
					using (HttpResponseMessage response = C_Client.GetAsync(uri).GetAwaiter().GetResult())
					{
						bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
						if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
			}
			catch (Exception e)
			{
				error = e.Message;
			}
			isDone = true;
		}
	}
}

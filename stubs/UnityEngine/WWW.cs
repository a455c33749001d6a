// Stand-in for Unity 4's UnityEngine (engine not available here): WWW and WWWForm doing real HTTP requests with System.Net.Http.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>
	/// WWWForm builds a request body, url-encoded text or, once binary data is added, a multipart
	/// body with a random boundary, and its headers and data feed the WWW constructor, which posts
	/// when data is given and gets otherwise. The request runs on a background task with a
	/// 30-second timeout, and error and bytes show their results only once isDone turns true.
	/// </summary>
	public class WWWForm
	{
		readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		readonly List<Tuple<string, byte[], string, string>> files = new List<Tuple<string, byte[], string, string>>();
		readonly string boundary = Guid.NewGuid().ToString("N");

		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
		public void AddBinaryData(string fieldName, byte[] contents, string fileName = null, string mimeType = null)
		{
			files.Add(Tuple.Create(fieldName, contents, fileName ?? fieldName + ".dat", mimeType ?? "application/octet-stream"));
		}

		// multipart/form-data once binary data is present, url-encoded otherwise.
		public Dictionary<string, string> headers
		{
			get
			{
				var h = new Dictionary<string, string>();
				h["Content-Type"] = files.Count > 0 ? "multipart/form-data; boundary=" + boundary : "application/x-www-form-urlencoded";
				return h;
			}
		}

		public byte[] data
		{
			get
			{
				if (files.Count == 0)
				{
					var parts = new List<string>();
					foreach (var f in fields) parts.Add(Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value));
					return Encoding.UTF8.GetBytes(string.Join("&", parts));
				}
				var body = new MemoryStream();
				Action<string> write = s => { byte[] b = Encoding.UTF8.GetBytes(s); body.Write(b, 0, b.Length); };
				foreach (var f in fields)
					write("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + f.Key + "\"\r\nContent-Type: text/plain; charset=\"utf-8\"\r\n\r\n" + f.Value + "\r\n");
				foreach (var f in files)
				{
					write("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + f.Item1 + "\"; filename=\"" + f.Item3 + "\"\r\nContent-Type: " + f.Item4 + "\r\n\r\n");
					body.Write(f.Item2, 0, f.Item2.Length);
					write("\r\n");
				}
				write("--" + boundary + "--\r\n");
				return body.ToArray();
			}
		}
	}

	// Starts at once and runs in the background; a coroutine yielding it resumes once isDone.
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		volatile bool done;
		byte[] body = new byte[0];
		string failure;

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			var request = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, url);
			if (postData != null) request.Content = new ByteArrayContent(postData);
			if (headers != null)
				foreach (var h in headers)
				{
					if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value) && request.Content != null)
						request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
				}
			Task.Run(() => Run(request));
		}

		async Task Run(HttpRequestMessage request)
		{
			try
			{
				using (HttpResponseMessage response = await client.SendAsync(request))
				{
					body = await response.Content.ReadAsByteArrayAsync();
					if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				failure = e.InnerException != null ? e.InnerException.Message : e.Message;
			}
			done = true;
		}

		public bool isDone { get { return done; } }
		public string error { get { return done ? failure : null; } }
		public byte[] bytes { get { return done ? body : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
	}
}

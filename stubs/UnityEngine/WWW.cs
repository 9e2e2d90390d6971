// Stand-in for the Unity engine: WWW and WWWForm, real HTTP through System.Net.Http. A coroutine that yields
// a WWW resumes once the request is done.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>
	/// An HTTP request started on construction and run on a task: GET, or POST when there is a body.
	/// error is null on success, else the HTTP status ("404 Not Found") or the connection error.
	/// </summary>
	public sealed class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseProxy = false });

		readonly CancellationTokenSource cancel = new CancellationTokenSource();
		volatile bool done;
		string m_error;
		byte[] m_bytes = new byte[0];

		public WWW(string url) : this(url, null, null) { }

		public WWW(string url, byte[] postData, Hashtable headers)
		{
			HttpRequestMessage request;
			try
			{
				request = new HttpRequestMessage(postData != null && postData.Length > 0 ? HttpMethod.Post : HttpMethod.Get, url);
			}
			catch (Exception e)
			{
				Finish(null, e.Message);
				return;
			}
			string contentType = "application/x-www-form-urlencoded";
			if (headers != null)
			{
				foreach (DictionaryEntry h in headers)
				{
					string key = Convert.ToString(h.Key);
					string value = Convert.ToString(h.Value);
					if (string.Equals(key, "Content-Type", StringComparison.OrdinalIgnoreCase)) contentType = value;
					else request.Headers.TryAddWithoutValidation(key, value);
				}
			}
			if (request.Method == HttpMethod.Post)
			{
				request.Content = new ByteArrayContent(postData);
				request.Content.Headers.TryAddWithoutValidation("Content-Type", contentType);
			}
			Task.Run(() => Send(request));
		}

		async Task Send(HttpRequestMessage request)
		{
			try
			{
				using (HttpResponseMessage response = await client.SendAsync(request, cancel.Token).ConfigureAwait(false))
				{
					byte[] body = await response.Content.ReadAsByteArrayAsync(cancel.Token).ConfigureAwait(false);
					string error = response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase;
					Finish(body, error);
				}
			}
			catch (Exception e)
			{
				Finish(null, e is OperationCanceledException && cancel.IsCancellationRequested ? "Aborted" : e.Message);
			}
			finally
			{
				request.Dispose();
			}
		}

		void Finish(byte[] body, string error)
		{
			m_bytes = body ?? new byte[0];
			m_error = error;
			done = true;
		}

		public bool isDone { get { return done; } }

		/// <summary>0 while the request runs, 1 once it is done.</summary>
		public float progress { get { return done ? 1f : 0f; } }

		public string error { get { return done ? m_error : null; } }

		public byte[] bytes { get { return done ? m_bytes : new byte[0]; } }

		/// <summary>The body as UTF-8 text.</summary>
		public string text { get { return done ? Encoding.UTF8.GetString(m_bytes) : ""; } }

		/// <summary>Stops a request still running.</summary>
		public void Dispose()
		{
			if (!done) cancel.Cancel();
		}
	}

	/// <summary>Fields for a POST, sent as an application/x-www-form-urlencoded body.</summary>
	public sealed class WWWForm
	{
		readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value)
		{
			fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
		}

		public void AddField(string fieldName, int i)
		{
			AddField(fieldName, i.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}

		public byte[] data
		{
			get
			{
				StringBuilder sb = new StringBuilder();
				foreach (KeyValuePair<string, string> f in fields)
				{
					if (sb.Length > 0) sb.Append('&');
					sb.Append(Uri.EscapeDataString(f.Key)).Append('=').Append(Uri.EscapeDataString(f.Value));
				}
				return Encoding.UTF8.GetBytes(sb.ToString());
			}
		}
	}
}

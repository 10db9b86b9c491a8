// Stand-in for the Unity engine's WWW and WWWForm: a real HTTP POST through HttpClient, honouring HTTP_PROXY read at each request.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWWForm
	{
		private readonly StringBuilder fields = new StringBuilder();

		public WWWForm()
		{
		}

		public void AddField(string fieldName, string value)
		{
			if (fields.Length > 0)
			{
				fields.Append('&');
			}
			fields.Append(Uri.EscapeDataString(fieldName)).Append('=').Append(Uri.EscapeDataString(value ?? string.Empty));
		}

		public byte[] data
		{
			get { return Encoding.UTF8.GetBytes(fields.ToString()); }
		}
	}

	public sealed class WWW
	{
		private readonly Task request;
		private string body;
		private string failure;

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			request = Task.Run(delegate { Post(url, postData, headers); });
		}

		private void Post(string url, byte[] postData, Dictionary<string, string> headers)
		{
			try
			{
				HttpClientHandler handler = new HttpClientHandler();
				string proxy = Environment.GetEnvironmentVariable("HTTP_PROXY");
				if (string.IsNullOrEmpty(proxy))
				{
					handler.UseProxy = false;
				}
				else
				{
					handler.Proxy = new WebProxy(proxy);
					handler.UseProxy = true;
				}
				using (HttpClient client = new HttpClient(handler))
				{
					client.Timeout = TimeSpan.FromSeconds(20);
					ByteArrayContent content = new ByteArrayContent(postData ?? new byte[0]);
					content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
					HttpRequestMessage message = new HttpRequestMessage(HttpMethod.Post, url);
					message.Content = content;
					if (headers != null)
					{
						foreach (KeyValuePair<string, string> header in headers)
						{
							if (string.Equals(header.Key, "Content-Type", StringComparison.OrdinalIgnoreCase))
							{
								content.Headers.Remove("Content-Type");
								content.Headers.TryAddWithoutValidation("Content-Type", header.Value);
							}
							else
							{
								message.Headers.TryAddWithoutValidation(header.Key, header.Value);
							}
						}
					}
					HttpResponseMessage response = client.SendAsync(message).GetAwaiter().GetResult();
					body = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
					if (!response.IsSuccessStatusCode)
					{
						failure = string.Format("{0} {1}", (int)response.StatusCode, response.ReasonPhrase);
					}
				}
			}
			catch (Exception e)
			{
				failure = e.GetBaseException().Message;
			}
		}

		public bool isDone
		{
			get { return request.IsCompleted; }
		}

		/// <summary>
		/// Blocks the calling thread until the POST has finished or failed. Unity's WWW has no such
		/// method; there a caller waits by yielding the WWW in a coroutine or polling isDone.
		/// </summary>
		internal void Wait()
		{
			request.Wait();
		}

		public string error
		{
			get { return isDone ? failure : null; }
		}

		public string text
		{
			get { return isDone ? (body ?? string.Empty) : string.Empty; }
		}
	}
}

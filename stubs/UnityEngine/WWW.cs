// Stands in for the Unity engine: WWW, a real HTTP GET (or POST when data is given) through System.Net.Http.
// The request runs in the background; a coroutine that yields the WWW resumes when isDone.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWW : IDisposable
	{
		static readonly System.Net.Http.HttpClient s_Http = new System.Net.Http.HttpClient { Timeout = TimeSpan.FromSeconds(30) };

		readonly Task m_Request;
		// The frame the request was made in: as in Unity, the answer is there at the earliest in the
		// next frame, never within the call that sent it.
		readonly int m_Frame = Time.frameCount;
		byte[] m_Bytes = new byte[0];
		string m_Error;
		Texture2D m_Texture;

		public WWW(string url) : this(url, null, null)
		{
		}

		public WWW(string url, byte[] postData) : this(url, postData, null)
		{
		}

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			EngineHost.OnRequestSent(url, postData);
			m_Request = Run(url, postData, headers);
		}

		async Task Run(string url, byte[] postData, Dictionary<string, string> headers)
		{
			try
			{
				HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
				if (postData != null)
				{
					request.Content = new ByteArrayContent(postData);
					request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
				}
				if (headers != null)
				{
					foreach (KeyValuePair<string, string> h in headers)
					{
						if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value) && request.Content != null)
						{
							request.Content.Headers.Remove(h.Key);
							request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
						}
					}
				}
				using (HttpResponseMessage response = await s_Http.SendAsync(request).ConfigureAwait(false))
				{
					byte[] body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					if (!response.IsSuccessStatusCode)
						m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
					m_Bytes = body;
				}
			}
			catch (Exception e)
			{
				m_Error = e.GetBaseException().Message;
			}
		}

		public bool isDone
		{
			get { return m_Request.IsCompleted && Time.frameCount > m_Frame; }
		}

		// null while running or when the request succeeded.
		public string error
		{
			get { return isDone ? m_Error : null; }
		}

		public byte[] bytes
		{
			get { return isDone ? m_Bytes : new byte[0]; }
		}

		public string text
		{
			get { return isDone ? Encoding.UTF8.GetString(m_Bytes) : ""; }
		}

		// Images are not decoded on this player: a blank texture stands for the downloaded picture.
		public Texture2D texture
		{
			get
			{
				if (m_Texture == null)
					m_Texture = new Texture2D();
				return m_Texture;
			}
		}

		public void Dispose()
		{
		}

		public static string EscapeURL(string s)
		{
			// Unity escapes like a form field: spaces become '+'.
			return Uri.EscapeDataString(s).Replace("%20", "+");
		}
	}
}

// Stand-in for the game engine's WWW (UnityEngine), written from this project's callers. There is
// no network here: a file:// URL reads the file, http(s) goes out only to this machine (127.0.0.1
// or localhost), and any other host is not contacted, the request ending with an error that says
// so. Every request is done by the time the constructor returns.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Web;

namespace UnityEngine
{
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };

		byte[] _bytes = new byte[0];
		Texture2D _texture;

		public string url { get; private set; }
		public bool isDone { get; private set; }

		/// <summary>Null when the request went well.</summary>
		public string error { get; private set; }

		public WWW(string url)
		{
			this.url = url;
			try
			{
				Uri uri = new Uri(url);
				if (uri.IsFile) _bytes = File.ReadAllBytes(uri.LocalPath);
				else if ((uri.Scheme == "http" || uri.Scheme == "https") && (uri.Host == "127.0.0.1" || uri.Host == "localhost"))
				{
					HttpResponseMessage response = client.GetAsync(uri).GetAwaiter().GetResult();
					_bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
					if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
				else error = "no network here: " + uri.Host + " is not contacted";
			}
			catch (Exception e)
			{
				error = e.Message;
			}
			isDone = true;
			if (Engine.onRequest != null) Engine.onRequest(this);
		}

		public byte[] bytes
		{
			get { return _bytes; }
		}

		/// <summary>The bytes as text (UTF-8 unless they start with another byte order mark).</summary>
		public string text
		{
			get { return new StreamReader(new MemoryStream(_bytes), Encoding.UTF8, true).ReadToEnd(); }
		}

		/// <summary>The old name of text.</summary>
		public string data
		{
			get { return text; }
		}

		/// <summary>
		/// A texture of the image's size, read from the PNG header (IHDR); the pixels are not
		/// decoded. Bytes that are no PNG give the engine's 8 x 8 error image size.
		/// </summary>
		public Texture2D texture
		{
			get
			{
				if (_texture == null)
				{
					bool png = _bytes.Length >= 24 && _bytes[0] == 0x89 && _bytes[1] == 'P' && _bytes[2] == 'N' && _bytes[3] == 'G';
					_texture = png ? new Texture2D(BigEndian(16), BigEndian(20)) : new Texture2D(8, 8);
				}
				return _texture;
			}
		}

		int BigEndian(int offset)
		{
			return _bytes[offset] << 24 | _bytes[offset + 1] << 16 | _bytes[offset + 2] << 8 | _bytes[offset + 3];
		}

		/// <summary>Form-style escaping: a space becomes '+', other reserved bytes %xx.</summary>
		public static string EscapeURL(string s)
		{
			return HttpUtility.UrlEncode(s, Encoding.UTF8);
		}
	}
}

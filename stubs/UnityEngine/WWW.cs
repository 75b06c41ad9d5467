// Stand-in for Unity's WWW class: a real HTTP request made with System.Net (so the standard
// http_proxy setting applies). The request is made in the constructor; a coroutine that yields it
// resumes on the next frame.
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Text;

namespace UnityEngine {

	public class WWW {
		public readonly string url;
		public bool isDone;
		public string error;
		public byte[] bytes = new byte[0];

		public WWW(string url) : this(url, null, null) {
		}

		public WWW(string url, byte[] postData, Hashtable headers) {
			this.url = url;
			try {
				HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
				request.Timeout = 15000;
				if (headers != null) {
					foreach (DictionaryEntry header in headers) {
						request.Headers[header.Key.ToString()] = header.Value.ToString();
					}
				}
				if (postData != null) {
					request.Method = "POST";
					request.ContentType = "application/x-www-form-urlencoded";
					using (Stream body = request.GetRequestStream()) {
						body.Write(postData, 0, postData.Length);
					}
				}
				using (HttpWebResponse response = (HttpWebResponse)request.GetResponse()) {
					bytes = Read(response.GetResponseStream());
				}
			} catch (WebException e) {
				HttpWebResponse response = e.Response as HttpWebResponse;
				error = response != null ? (int)response.StatusCode + " " + response.StatusDescription : e.Message;
			} catch (Exception e) {
				error = e.Message;
			}
			isDone = true;
		}

		private static byte[] Read(Stream stream) {
			using (MemoryStream copy = new MemoryStream()) {
				stream.CopyTo(copy);
				return copy.ToArray();
			}
		}

		public string text {
			get { return Encoding.UTF8.GetString(bytes); }
		}

		public Texture2D texture {
			get {
				Texture2D picture = new Texture2D(1, 1);
				picture.name = url;
				return picture;
			}
		}
	}
}

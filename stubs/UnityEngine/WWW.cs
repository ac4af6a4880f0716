// Stand-in for the engine's WWW and WWWForm: real HTTP; the GAME_SERVER setting replaces the scheme and host of every URL.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine {
	public class WWWForm {
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
	}

	public class WWW {
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task request;
		public string text { get; private set; }
		public string error { get; private set; }
		public string data { get { return text; } }
		public string url { get; private set; }

		public WWW(string url) : this(url, null) { }

		public WWW(string url, WWWForm form) {
			this.url = url;
			string server = Environment.GetEnvironmentVariable("GAME_SERVER");
			if (!string.IsNullOrEmpty(server)) url = server.TrimEnd('/') + new Uri(url).PathAndQuery;
			request = Fetch(url, form);
		}

		async Task Fetch(string url, WWWForm form) {
			try {
				var response = form == null ? await client.GetAsync(url).ConfigureAwait(false)
					: await client.PostAsync(url, new FormUrlEncodedContent(form.fields)).ConfigureAwait(false);
				text = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
				if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
			} catch (Exception e) {
				text = "";
				error = e.Message;
			}
		}

		// The host's frame waits for the network before resuming a coroutine that yielded this request.
		internal bool Wait() {
			request.Wait();
			return true;
		}
	}
}

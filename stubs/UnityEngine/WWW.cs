// Stand-in for Unity's WWW: a real HTTP GET, sent to EngineHost.WwwBase (never to the host the URL names).
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : YieldInstruction
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task<string> request;

		/// <summary>Starts the GET of the URL's path and query at EngineHost.WwwBase.</summary>
		public WWW(string url)
		{
			request = Get(EngineHost.WwwBase.TrimEnd('/') + new Uri(url).PathAndQuery);
		}

		static async Task<string> Get(string url)
		{
			using (HttpResponseMessage response = await client.GetAsync(url))
			{
				if (!response.IsSuccessStatusCode) throw new HttpRequestException((int)response.StatusCode + " " + response.ReasonPhrase);
				return await response.Content.ReadAsStringAsync();
			}
		}

		/// <summary>Blocks until the answer is in, so a coroutine waiting on it resumes on the next frame whatever the network's speed.</summary>
		internal void Finish() { ((IAsyncResult)request).AsyncWaitHandle.WaitOne(); }

		public bool isDone { get { return request.IsCompleted; } }
		public string error { get { return request.IsFaulted ? request.Exception.GetBaseException().Message : null; } }
		public string text { get { return request.IsCompletedSuccessfully ? request.Result : ""; } }
	}
}

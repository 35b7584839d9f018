// Stand-in plumbing for UnityWebRequest and WWW: real HTTP (HttpClient) and file:// reads, with the example
// hosts mapped by env UNITY_HOST_MAP; any target outside this machine's loopback is refused.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
	internal static class WebTransport
	{
		internal const string DefaultHostMap = "*.example=127.0.0.1:5080";

		internal class Response
		{
			public long code;
			public byte[] data = new byte[0];
			public string error;
			public bool networkError;
			public Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		}

		// No proxy and no automatic redirects, so a request can never leave the loopback target it was checked for.
		static readonly HttpClient s_Client = new HttpClient(new SocketsHttpHandler
		{
			UseProxy = false,
			AllowAutoRedirect = false,
		})
		{
			Timeout = Timeout.InfiniteTimeSpan,
		};

		/// <summary>
		/// The address a URL really goes to. A host matching an UNITY_HOST_MAP entry ("pattern=host[:port]",
		/// entries split by ',' or ';', "*.suffix" matches any sub-domain; default "*.example=127.0.0.1:5080")
		/// is replaced by the entry's address, over plain http. Null with error set when the target is not
		/// loopback or the URL is not http(s)/file.
		/// </summary>
		internal static Uri MapUri(string url, out string error)
		{
			error = null;
			Uri uri;
			if (string.IsNullOrEmpty(url) || !Uri.TryCreate(url, UriKind.Absolute, out uri))
			{
				error = "Cannot resolve destination host";
				return null;
			}
			if (uri.IsFile) return uri;
			if (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps)
			{
				error = "Unsupported protocol";
				return null;
			}

			string map = Environment.GetEnvironmentVariable("UNITY_HOST_MAP");
			if (string.IsNullOrWhiteSpace(map)) map = DefaultHostMap;
			foreach (string entry in map.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
			{
				int eq = entry.IndexOf('=');
				if (eq <= 0) continue;
				string pattern = entry.Substring(0, eq).Trim().ToLowerInvariant();
				string target = entry.Substring(eq + 1).Trim();
				if (!HostMatches(uri.Host.ToLowerInvariant(), pattern)) continue;

				UriBuilder b = new UriBuilder(uri) { Scheme = Uri.UriSchemeHttp };
				int colon = target.LastIndexOf(':');
				int port;
				if (colon > 0 && int.TryParse(target.Substring(colon + 1), out port))
				{
					b.Host = target.Substring(0, colon);
					b.Port = port;
				}
				else
				{
					b.Host = target;
					b.Port = 80;
				}
				uri = b.Uri;
				break;
			}

			if (!IsLoopback(uri.Host))
			{
				error = "Cannot connect to destination host (refused: only 127.0.0.1 may be reached; see UNITY_HOST_MAP)";
				return null;
			}
			return uri;
		}

		static bool HostMatches(string host, string pattern)
		{
			if (pattern.StartsWith("*."))
				return host.EndsWith(pattern.Substring(1), StringComparison.Ordinal);
			return host == pattern;
		}

		static bool IsLoopback(string host)
		{
			if (string.Equals(host, "localhost", StringComparison.OrdinalIgnoreCase)) return true;
			IPAddress ip;
			return IPAddress.TryParse(host.Trim('[', ']'), out ip) && IPAddress.IsLoopback(ip);
		}

		/// <summary>Runs one request on a worker thread; the task never faults (failures become Response.error).</summary>
		internal static Task<Response> Send(string url, string method, Dictionary<string, string> headers, byte[] body, string contentType, int timeoutSeconds)
		{
			string error;
			Uri uri = MapUri(url, out error);
			if (uri == null)
				return Task.FromResult(new Response { error = error, networkError = true });
			if (uri.IsFile)
				return Task.Run(() => ReadFile(uri));
			return Task.Run(() => SendHttp(uri, method, headers, body, contentType, timeoutSeconds));
		}

		static Response ReadFile(Uri uri)
		{
			string path = uri.LocalPath;
			try
			{
				return new Response { code = 0, data = File.ReadAllBytes(path) };
			}
			catch (Exception)
			{
				return new Response { error = "Cannot open file " + path, networkError = true };
			}
		}

		static async Task<Response> SendHttp(Uri uri, string method, Dictionary<string, string> headers, byte[] body, string contentType, int timeoutSeconds)
		{
			using (CancellationTokenSource cts = timeoutSeconds > 0 ? new CancellationTokenSource(TimeSpan.FromSeconds(timeoutSeconds)) : new CancellationTokenSource())
			using (HttpRequestMessage msg = new HttpRequestMessage(new System.Net.Http.HttpMethod(string.IsNullOrEmpty(method) ? "GET" : method), uri))
			{
				try
				{
					string ctype = contentType;
					if (headers != null)
					{
						foreach (KeyValuePair<string, string> h in headers)
						{
							if (string.Equals(h.Key, "Content-Type", StringComparison.OrdinalIgnoreCase))
								ctype = h.Value;
							else
								msg.Headers.TryAddWithoutValidation(h.Key, h.Value);
						}
					}
					if (body != null)
					{
						msg.Content = new ByteArrayContent(body);
						if (!string.IsNullOrEmpty(ctype))
							msg.Content.Headers.TryAddWithoutValidation("Content-Type", ctype);
					}

					using (HttpResponseMessage resp = await s_Client.SendAsync(msg, cts.Token).ConfigureAwait(false))
					{
						Response r = new Response();
						r.code = (long)resp.StatusCode;
						r.data = await resp.Content.ReadAsByteArrayAsync(cts.Token).ConfigureAwait(false);
						foreach (KeyValuePair<string, IEnumerable<string>> h in resp.Headers)
							r.headers[h.Key] = string.Join(", ", h.Value);
						foreach (KeyValuePair<string, IEnumerable<string>> h in resp.Content.Headers)
							r.headers[h.Key] = string.Join(", ", h.Value);
						if (r.code >= 400)
							r.error = "HTTP/1.1 " + r.code + " " + resp.ReasonPhrase;
						return r;
					}
				}
				catch (OperationCanceledException)
				{
					return new Response { error = "Request timeout", networkError = true };
				}
				catch (Exception)
				{
					return new Response { error = "Cannot connect to destination host", networkError = true };
				}
			}
		}
	}
}

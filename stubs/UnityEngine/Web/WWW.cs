// Stand-in for UnityEngine.WWW: real HTTP through HttpClient; the game's server hosts are sent to StandInSettings.ServerUrl, other outside hosts are not reached.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        // The hosts the game's code names for its own server.
        static readonly string[] s_serverHosts = { "version.example", "game-api.example" };
        /// <summary>
        /// Redirects are not followed here, unlike Unity's WWW, which follows them.
        /// </summary>
        static readonly HttpClient s_client = new HttpClient(new HttpClientHandler { UseCookies = false, AllowAutoRedirect = false });
        // How long one look at isDone may wait for the answer, so that a frame sees an answer that is on its way.
        const int AnswerWaitMs = 2000;

        readonly CancellationTokenSource m_cancel = new CancellationTokenSource();
        readonly Task m_task;
        readonly Dictionary<string, string> m_responseHeaders = new Dictionary<string, string>();
        string m_error;
        string m_text = "";

        public WWW(string url)
        {
            m_task = Send(new HttpRequestMessage(HttpMethod.Get, Route(url)));
        }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, Route(url));
            request.Content = new ByteArrayContent(postData ?? new byte[0]);
            request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
            if (headers != null)
            {
                foreach (var header in headers)
                {
                    if (string.IsNullOrEmpty(header.Value))
                        continue;
                    if (!request.Headers.TryAddWithoutValidation(header.Key, header.Value))
                    {
                        request.Content.Headers.Remove(header.Key);
                        request.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
                    }
                }
            }
            m_task = Send(request);
        }

        public bool isDone
        {
            get
            {
                // The getter can block the caller for up to AnswerWaitMs, where Unity's isDone
                // returns at once without waiting.
                try { m_task.Wait(AnswerWaitMs); } catch (AggregateException) { }
                return m_task.IsCompleted;
            }
        }

        public string error { get { return isDone ? m_error : null; } }

        public string text { get { return isDone ? m_text : ""; } }

        public Dictionary<string, string> responseHeaders
        {
            get { return isDone ? m_responseHeaders : new Dictionary<string, string>(); }
        }

        public static string EscapeURL(string s)
        {
            return WebUtility.UrlEncode(s ?? "");
        }

        public void Dispose()
        {
            m_cancel.Cancel();
        }

        // version.example / game-api.example go to the stand-in server; loopback and the server's own host as they are; nothing else.
        static Uri Route(string url)
        {
            Uri uri;
            // Non-HTTP schemes such as file are refused here, though Unity's WWW can read them.
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps))
                return null;
            Uri server = new Uri(StandInSettings.ServerUrl);
            if (s_serverHosts.Contains(uri.Host, StringComparer.OrdinalIgnoreCase))
                return new Uri(server, uri.PathAndQuery);
            if (uri.IsLoopback || string.Equals(uri.Host, server.Host, StringComparison.OrdinalIgnoreCase))
                return uri;
            // Any other host gets a null Uri, so Send sets an error without opening a connection,
            // where Unity would contact that host.
            return null;
        }

        async Task Send(HttpRequestMessage request)
        {
            if (request.RequestUri == null)
            {
                m_error = "Cannot resolve destination host";
                return;
            }

            try
            {
                using (HttpResponseMessage response = await s_client.SendAsync(request, m_cancel.Token).ConfigureAwait(false))
                {
                    foreach (var header in response.Headers.Concat(response.Content.Headers))
                        m_responseHeaders[header.Key.ToUpperInvariant()] = string.Join(", ", header.Value);
                    m_responseHeaders["STATUS"] = "HTTP/" + response.Version.Major + "." + response.Version.Minor + " " +
                                                  (int)response.StatusCode + " " + response.ReasonPhrase;
                    m_text = Encoding.UTF8.GetString(await response.Content.ReadAsByteArrayAsync(m_cancel.Token).ConfigureAwait(false));
                    if ((int)response.StatusCode >= 400)
                        m_error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                m_error = e.Message;
            }
            finally
            {
                request.Dispose();
            }
        }
    }
}

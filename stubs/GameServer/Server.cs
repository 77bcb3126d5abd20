// Stand-in for the game's HTTP server: answers the paths HttpManager requests; purchase verification refuses unless a test accepted it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace GameServer
{
    public static class Server
    {
        static readonly object s_lock = new object();
        static HttpListener s_listener;
        static Thread s_thread;
        static int s_acceptedForTest;

        // The version version_info answers; 0 = the client's own version (no update).
        public static int Version { get; set; }
        // forced in version_info: 1 = the update can't be closed.
        public static int Forced { get; set; }
        // payment_log in version_info: 1 = the client sends its payment log.
        public static int PaymentLog { get; } = 1;

        public static void Start(int port)
        {
            lock (s_lock)
            {
                if (s_listener != null)
                    throw new InvalidOperationException("server already started");

                HttpListener listener = new HttpListener();
                listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
                listener.Start();
                s_listener = listener;
                s_thread = new Thread(() => Serve(listener)) { IsBackground = true, Name = "GameServer" };
                s_thread.Start();
            }
            Console.WriteLine("GameServer: listening on http://127.0.0.1:" + port + "/");
        }

        public static void Stop()
        {
            HttpListener listener;
            lock (s_lock)
            {
                listener = s_listener;
                s_listener = null;
                s_acceptedForTest = 0;
            }
            if (listener != null)
                listener.Close();
        }

        // Test-only: the next cash_item_verify is accepted. Nothing in the server's start or settings calls it.
        public static void AcceptNextPurchaseForTest()
        {
            Interlocked.Increment(ref s_acceptedForTest);
        }

        static void Serve(HttpListener listener)
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }

                try { Answer(context); }
                catch (Exception e) { Console.WriteLine("GameServer: " + e.Message); }
                finally { context.Response.Close(); }
            }
        }

        static void Answer(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            Dictionary<string, string> form = ReadForm(request);
            string path = request.Url.AbsolutePath.TrimEnd('/');

            if (request.Cookies["sid"] == null)
                context.Response.AppendHeader("Set-Cookie", "sid=" + Guid.NewGuid().ToString("N") + "; Path=/");

            switch (path)
            {
                case "/version_info":
                    int clientVersion;
                    int.TryParse(Field(form, "version"), NumberStyles.Integer, CultureInfo.InvariantCulture, out clientVersion);
                    int version = Version != 0 ? Version : Math.Max(clientVersion, 1);
                    string gameUrl = request.Url.GetLeftPart(UriPartial.Authority);
                    Send(context, 200, "{\"version\":" + version + ",\"game_url\":\"" + gameUrl + "\",\"payment_log\":" + PaymentLog + ",\"forced\":" + Forced + "}");
                    break;
                case "/cash_server_check":
                    Send(context, 200, "ok");
                    break;
                case "/cash_item_verify":
                    Verify(context, form);
                    break;
                case "/health":
                case "/payment_state_log":
                case "/payment_log":
                    Console.WriteLine("GameServer " + path.Substring(1) + ": user " + Field(form, "user_id") + " " + Field(form, "payment_log"));
                    Send(context, 200, "ok");
                    break;
                default:
                    Send(context, 404, "not found");
                    break;
            }
        }

        // Billing answers unpaid, so a receipt is only good when a test said so.
        static void Verify(HttpListenerContext context, Dictionary<string, string> form)
        {
            string product = Field(form, "product_id");
            bool complete = product.Length > 0 && Field(form, "verrify_data").Length > 0;
            bool accepted = complete && TakeAcceptance();
            Console.WriteLine("GameServer cash_item_verify: " + product + (accepted ? " accepted" : " refused"));
            if (!complete)
                Send(context, 400, "missing receipt");
            else if (accepted)
                Send(context, 200, "ok");
            else
                Send(context, 402, "receipt not paid");
        }

        static bool TakeAcceptance()
        {
            while (true)
            {
                int left = Volatile.Read(ref s_acceptedForTest);
                if (left <= 0)
                    return false;
                if (Interlocked.CompareExchange(ref s_acceptedForTest, left - 1, left) == left)
                    return true;
            }
        }

        static void Send(HttpListenerContext context, int status, string body)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            context.Response.StatusCode = status;
            context.Response.ContentType = body.StartsWith("{") ? "application/json" : "text/plain";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        }

        static string Field(Dictionary<string, string> form, string name)
        {
            string value;
            return form.TryGetValue(name, out value) ? value : "";
        }

        static Dictionary<string, string> ReadForm(HttpListenerRequest request)
        {
            var form = new Dictionary<string, string>();
            string body = "";
            if (request.HasEntityBody)
            {
                using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
                    body = reader.ReadToEnd();
            }
            foreach (string pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                int equals = pair.IndexOf('=');
                string key = WebUtility.UrlDecode(equals < 0 ? pair : pair.Substring(0, equals));
                form[key] = equals < 0 ? "" : WebUtility.UrlDecode(pair.Substring(equals + 1));
            }
            return form;
        }
    }
}

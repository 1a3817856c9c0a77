// Stand-in for the customer's HTTPS label service (an OAuth token URL and the supply-chain label
// API that the HW_* web methods of src/web/service/WebServiceEx.WarehouseLabels.cs call), which can't be had
// here. A plain HTTP server on 127.0.0.1 (the Url of App.config; web.config's LabelServiceUrl
// points the service at it), run with mono:
//   POST /oauth/token?client_id=..&client_secret=..          a bearer token for the client of
//                                                            App.config only, else 401
//   POST /api/service/asn/createOrUpdateInnerLabel/1.0.0     new inner labels, 24-character codes
//   POST /api/service/asn/createLabel/1.0.0                  a new pack label, 18-character code
//   POST /api/service/asn/bindInnerLabel/1.0.0               binds known inner labels to a pack
//                                                            label; an unknown one is refused (400)
// The three label calls need the header "X-HW-TOKEN: Bearer <token>" (else 401). Codes are made
// from what was sent (item code, date code, lot) and a running number; everything is kept in
// memory for as long as the process runs; requests are answered one at a time.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LabelService
{
    public static class Program
    {
        private static readonly Dictionary<string, DateTime> Tokens = new Dictionary<string, DateTime>();
        private static readonly HashSet<string> InnerLabels = new HashSet<string>();
        private static readonly Dictionary<string, string> Bindings = new Dictionary<string, string>();
        private static int serial;

        public static void Main()
        {
            // A TcpListener rather than HttpListener: the service's token call is a POST without a
            // body or Content-Length, which Mono's HttpListener refuses (411).
            Uri url = new Uri(ConfigurationManager.AppSettings["Url"]);
            TcpListener listener = new TcpListener(IPAddress.Parse(url.Host), url.Port);
            listener.Start();
            Console.WriteLine("Label service stand-in at " + url);
            while (true)
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    client.ReceiveTimeout = 10000;
                    try
                    {
                        Serve(client.GetStream());
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.Message);
                    }
                }
            }
        }

        /// <summary>Reads one HTTP/1.1 request (its body by Content-Length) and answers it in JSON.</summary>
        private static void Serve(NetworkStream stream)
        {
            StringBuilder head = new StringBuilder();
            while (!head.ToString().EndsWith("\r\n\r\n"))
            {
                int b = stream.ReadByte();
                if (b < 0) return;
                head.Append((char)b);
            }
            string[] lines = head.ToString().Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            string[] requestLine = lines[0].Split(' ');
            Dictionary<string, string> headers = lines.Skip(1).Where(l => l.Contains(":"))
                .ToDictionary(l => l.Substring(0, l.IndexOf(':')).Trim(), l => l.Substring(l.IndexOf(':') + 1).Trim(), StringComparer.OrdinalIgnoreCase);
            string value;
            if (headers.TryGetValue("Expect", out value) && value.Equals("100-continue", StringComparison.OrdinalIgnoreCase))
            {
                Write(stream, "HTTP/1.1 100 Continue\r\n\r\n");
            }
            byte[] body = new byte[headers.TryGetValue("Content-Length", out value) ? int.Parse(value) : 0];
            for (int read = 0; read < body.Length; )
            {
                int n = stream.Read(body, read, body.Length - read);
                if (n <= 0) throw new IOException("request body cut short");
                read += n;
            }
            int status;
            object answer;
            try
            {
                answer = Handle(requestLine[0], new Uri(new Uri("http://127.0.0.1"), requestLine[1]), headers, Encoding.UTF8.GetString(body), out status);
            }
            catch (Exception ex)
            {
                status = 400;
                answer = Error(status, ex.Message);
            }
            byte[] data = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(answer));
            Write(stream, "HTTP/1.1 " + status + " " + Reason(status) + "\r\nContent-Type: application/json; charset=utf-8\r\n"
                + "Content-Length: " + data.Length + "\r\nConnection: close\r\n\r\n");
            stream.Write(data, 0, data.Length);
        }

        private static string Reason(int status)
        {
            return status == 200 ? "OK" : status == 401 ? "Unauthorized" : status == 404 ? "Not Found" : status == 405 ? "Method Not Allowed" : "Bad Request";
        }

        private static void Write(NetworkStream stream, string text)
        {
            byte[] data = Encoding.ASCII.GetBytes(text);
            stream.Write(data, 0, data.Length);
        }

        private static object Handle(string method, Uri url, Dictionary<string, string> headers, string body, out int status)
        {
            string path = url.AbsolutePath.TrimEnd('/');
            status = 200;
            if (method != "POST")
            {
                status = 405;
                return Error(status, "POST only");
            }
            if (path == "/oauth/token")
            {
                Dictionary<string, string> query = url.Query.TrimStart('?').Split('&').Where(p => p.Contains("="))
                    .ToDictionary(p => Uri.UnescapeDataString(p.Substring(0, p.IndexOf('='))), p => Uri.UnescapeDataString(p.Substring(p.IndexOf('=') + 1)));
                string id, secret;
                if (!query.TryGetValue("client_id", out id) || id != ConfigurationManager.AppSettings["ClientId"]
                    || !query.TryGetValue("client_secret", out secret) || secret != ConfigurationManager.AppSettings["ClientSecret"])
                {
                    status = 401;
                    return Error(status, "invalid_client");
                }
                int seconds = int.Parse(ConfigurationManager.AppSettings["TokenSeconds"]);
                string token = Guid.NewGuid().ToString("N");
                Tokens[token] = DateTime.Now.AddSeconds(seconds);
                return new { tokenType = "Bearer", expire = seconds, access_token = token };
            }
            string bearer;
            if (!headers.TryGetValue("X-HW-TOKEN", out bearer) || !HasToken(bearer))
            {
                status = 401;
                return Error(status, "missing or expired token");
            }
            JObject json = JObject.Parse(body);
            switch (path)
            {
                case "/api/service/asn/createOrUpdateInnerLabel/1.0.0":
                    return Success(CreateInnerLabels(json));
                case "/api/service/asn/createLabel/1.0.0":
                    return Success(CreateLabel(json));
                case "/api/service/asn/bindInnerLabel/1.0.0":
                    return Success(Bind(json));
            }
            status = 404;
            return Error(status, "no such API: " + path);
        }

        private static bool HasToken(string header)
        {
            if (!header.StartsWith("Bearer ")) return false;
            DateTime until;
            return Tokens.TryGetValue(header.Substring(7), out until) && until > DateTime.Now;
        }

        /// <summary>Each entry of innerLabelList makes createQty labels: item code (10), date code (4), lot (4), number (6).</summary>
        private static object CreateInnerLabels(JObject body)
        {
            List<object> created = new List<object>();
            foreach (JToken item in Required(body, "innerLabelList"))
            {
                string itemCode = Text(item, "itemCode");
                JToken dc = item["dcList"] != null && item["dcList"].HasValues ? item["dcList"][0] : new JObject();
                int count = Math.Max(1, (int?)item["createQty"] ?? 1);
                for (int i = 0; i < count; i++)
                {
                    string code = Fit(itemCode, 10) + Fit((string)dc["dateCode"], 4) + Fit((string)dc["lot"], 4) + (++serial).ToString("D6");
                    InnerLabels.Add(code);
                    created.Add(new { innerBarCode = code, itemCode = itemCode, quantity = (string)item["quantity"] });
                }
            }
            return created;
        }

        /// <summary>A pack label: item code (8), week (the first date code, 4), number (6).</summary>
        private static object CreateLabel(JObject body)
        {
            string itemCode = Text(body, "itemCode");
            JToken dc = body["dcList"] != null && body["dcList"].HasValues ? body["dcList"][0] : new JObject();
            string code = Fit(itemCode, 8) + Fit((string)dc["dateCode"], 4) + (++serial).ToString("D6");
            return new { barcode = code, itemCode = itemCode, packingQty = (string)body["packingQty"] };
        }

        private static object Bind(JObject body)
        {
            JToken list = Required(body, "bindInnerLabelList");
            string unknown = string.Join(", ", list.Select(b => (string)b["innerBarCode"]).Where(c => c == null || !InnerLabels.Contains(c)));
            if (unknown.Length > 0 || !list.HasValues) throw new Exception("unknown inner label: " + unknown);
            foreach (JToken b in list)
            {
                Text(b, "barcode");
            }
            foreach (JToken b in list)
            {
                Bindings[(string)b["innerBarCode"]] = (string)b["barcode"];
            }
            return list.Select(b => new { innerBarCode = (string)b["innerBarCode"], barcode = (string)b["barcode"],
                innerCount = Bindings.Values.Count(p => p == (string)b["barcode"]) }).ToList();
        }

        private static JToken Required(JObject body, string name)
        {
            JToken list = body[name];
            if (list == null || list.Type != JTokenType.Array) throw new Exception(name + " is required");
            return list;
        }

        private static string Text(JToken item, string name)
        {
            string value = (string)item[name];
            if (string.IsNullOrWhiteSpace(value)) throw new Exception(name + " is required");
            return value;
        }

        /// <summary>The ASCII letters and digits of text, upper case, cut or padded with 0 to length characters.</summary>
        private static string Fit(string text, int length)
        {
            string s = new string((text ?? "").Where(c => c < 128 && char.IsLetterOrDigit(c)).ToArray()).ToUpperInvariant();
            return s.PadRight(length, '0').Substring(0, length);
        }

        private static object Success(object data)
        {
            return new { success = true, code = "200", msg = "Success", data = data };
        }

        private static object Error(int status, string message)
        {
            return new { success = false, code = status.ToString(), msg = message };
        }
    }
}

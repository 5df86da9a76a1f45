// Stand-in for the bank's collection API server (not here): its OAuth token endpoint and its
// cheque collection endpoint, on this machine. Each collection request is kept in OutputFolder:
// NNNN.json, and each cheque's images as NNNN-SERIAL.front.jpeg / NNNN-SERIAL.rear.jpeg.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BankApi
{
    public static class Program
    {
        private static readonly HashSet<string> tokens = new HashSet<string>();
        private static int received;

        public static void Main()
        {
            var listener = new HttpListener();
            listener.Prefixes.Add(Setting("ListenUrl"));
            listener.Start();
            Directory.CreateDirectory(Setting("OutputFolder"));
            Console.WriteLine("Bank API stand-in listening on " + Setting("ListenUrl"));
            while (true)
            {
                var context = listener.GetContext();
                string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                int status;
                string answer;
                switch (context.Request.Url.AbsolutePath.TrimEnd('/'))
                {
                    case "/token": status = Token(body, out answer); break;
                    case "/collection": status = Collection(context.Request, body, out answer); break;
                    default: status = 404; answer = "{}"; break;
                }
                Console.WriteLine(context.Request.Url.AbsolutePath + " " + status);
                byte[] output = Encoding.UTF8.GetBytes(answer);
                context.Response.StatusCode = status;
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(output, 0, output.Length);
                context.Response.Close();
            }
        }

        private static string Setting(string name)
        {
            return ConfigurationManager.AppSettings[name];
        }

        private static int Token(string body, out string answer)
        {
            var form = HttpUtility.ParseQueryString(body);
            if (form["client_id"] != Setting("ClientId") || form["client_secret"] != Setting("ClientSecret") || form["grant_type"] != Setting("GrantType"))
            {
                answer = "{\"error\":\"invalid_client\"}";
                return 401;
            }
            byte[] random = new byte[24];
            using (var rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(random);
            }
            string token = Convert.ToBase64String(random);
            lock (tokens)
            {
                tokens.Add(token);
            }
            answer = JsonConvert.SerializeObject(new { access_token = token, token_type = "Bearer", expires_in = 3600 });
            return 200;
        }

        private static int Collection(HttpListenerRequest request, string body, out string answer)
        {
            string bearer = (request.Headers["Authorization"] ?? "").Replace("Bearer ", "");
            bool known;
            lock (tokens)
            {
                known = tokens.Contains(bearer);
            }
            if (!known || request.Headers["clientid"] != Setting("ClientId"))
            {
                answer = "{\"error\":\"unauthorized\"}";
                return 401;
            }
            JObject root;
            try
            {
                root = JObject.Parse(body);
            }
            catch (JsonReaderException)
            {
                answer = "{\"error\":\"bad request\"}";
                return 400;
            }
            var requestMessage = root["requestMessage"];
            var cheques = requestMessage?["message"]?["chequeScannedImageList"] as JArray;
            if (cheques == null)
            {
                answer = "{\"error\":\"bad request\"}";
                return 400;
            }
            string name = Path.Combine(Setting("OutputFolder"), (++received).ToString("0000"));
            File.WriteAllText(name + ".json", body);
            foreach (var cheque in cheques)
            {
                string serial = (string)cheque["serialNo"];
                if (cheque["frontImage"].Type == JTokenType.String)
                    File.WriteAllBytes(name + "-" + serial + ".front.jpeg", Convert.FromBase64String((string)cheque["frontImage"]));
                if (cheque["backImage"].Type == JTokenType.String)
                    File.WriteAllBytes(name + "-" + serial + ".rear.jpeg", Convert.FromBase64String((string)cheque["backImage"]));
            }
            answer = JsonConvert.SerializeObject(new
            {
                responseMessage = new { message = "Received " + cheques.Count + " cheque(s) for request " + (string)requestMessage["requestId"] }
            });
            return 200;
        }
    }
}

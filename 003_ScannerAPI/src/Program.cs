/*
 * Serves scan requests over HTTP, one at a time. Main sets the OAuth client from configuration,
 * creates the scanner set, then blocks on the listener forever, passing each context to Serve.
 * Serve copies the recognised JSON fields into the static InputParameter and hands the whole body
 * to the ClsScanners method chosen by ScannerInfo. It answers in plain text: 200 on success, 400
 * for an unknown scanner, or 500 with the exception message.
 */
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;

namespace AlmeRia
{
    public static class Program
    {
        // The per-request InputParameter fields a request carries by name
        private static readonly string[] RequestFields = { "bankCode", "uniqueReferenceNo", "screenType", "scanType", "selectedImageType", "rescanned", "IsEndorsementRequired", "EndorsementPrefix", "EndorsementPostfix", "EndorsementCounter", "EndorsementCounterConstant", "EndorsementString", "authToken" };

        private static ClsScanners scanners;

        [STAThread]
        public static void Main()
        {
            InputParameter.authRequest = new AuthTokenRequest
            {
                ExternalGetTokenURL = ConfigurationManager.AppSettings["TokenUrl"],
                client_id = ConfigurationManager.AppSettings["ClientId"],
                client_secret = ConfigurationManager.AppSettings["ClientSecret"],
                grant_type = ConfigurationManager.AppSettings["GrantType"],
                scope = ConfigurationManager.AppSettings["Scope"]
            };
            scanners = new ClsScanners();

            HttpListener listener = new HttpListener();
            // The prefix must end in '/', or Add throws and the program stops before listening.
            listener.Prefixes.Add(ConfigurationManager.AppSettings["ListenUrl"]);
            listener.Start();
            ClsLogging.writefile("Listening on " + ConfigurationManager.AppSettings["ListenUrl"], ClsLogging.LogType.WebServer_Process);
            Console.WriteLine("AlmeRia listening on " + ConfigurationManager.AppSettings["ListenUrl"]);

            // Requests queue in the listener while one is served, so a long scan delays every
            // later request.
            while (true)
            {
                Serve(listener.GetContext());
            }
        }

        private static void Serve(HttpListenerContext context)
        {
            int status = 200;
            string answer = "Scan done";
            try
            {
                string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                ClsLogging.writefile("Request received: " + body.Length + " bytes", ClsLogging.LogType.WebServer_Process);
                // An empty or malformed body throws here and is answered with 500.
                JObject request = JObject.Parse(body);
                foreach (string name in RequestFields)
                {
                    if (request[name] != null)
                    {
                        // Each RequestFields name must be a public static property of
                        // InputParameter; any other name gives null here, and every request
                        // carrying that field fails with 500.
                        var field = typeof(InputParameter).GetProperty(name);
                        // ToObject converts to the property's type: "EndorsementCounter": 7, for
                        // example, becomes the int 7. A value that cannot convert throws, and the
                        // fields set before it stay changed.
                        field.SetValue(null, request[name].ToObject(field.PropertyType));
                    }
                }

                // A missing ScannerInfo casts to null and falls to the default branch, answering
                // 400 "Unknown scanner: "; the InputParameter fields have been set even so.
                switch ((string)request["ScannerInfo"])
                {
                    case "DigiCheckAdaptive":
                        scanners.ScannerDigiCheckAdaptive(body);
                        break;
                    case "CanonCR120":
                        scanners.ScannerCanonCR120(body);
                        break;
                    case "Eldalix":
                        scanners.ScannerEldalix(body);
                        break;
                    default:
                        status = 400;
                        answer = "Unknown scanner: " + (string)request["ScannerInfo"];
                        break;
                }
            }
            catch (Exception ex)
            {
                status = 500;
                answer = ex.Message;
                ClsLogging.writefile("Exception : " + ex.Message, ClsLogging.LogType.WebServer_Exception);
                ClsLogging.writefile("Stack Trace : " + ex.StackTrace, ClsLogging.LogType.WebServer_Exception);
            }

            ClsLogging.writefile("Answer " + status + ": " + answer, ClsLogging.LogType.WebServer_Process);
            byte[] output = Encoding.UTF8.GetBytes(answer);
            try
            {
                context.Response.StatusCode = status;
                context.Response.OutputStream.Write(output, 0, output.Length);
                context.Response.Close();
            }
            catch (Exception ex)
            {
                // the client has gone (disconnected or timed out): the answer is logged above, the next request is served
                ClsLogging.writefile("Answer not delivered: " + ex.Message, ClsLogging.LogType.WebServer_Exception);
            }
        }
    }
}

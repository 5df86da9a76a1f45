/*
 * Sends one JSON payload to a configured web API, first getting an OAuth bearer token with client
 * credentials and then posting the payload with that token. ApiCall does both steps in order
 * because the second request reads the access token that the first step stores in the shared
 * static InputParameter.authResponse. Settings come from InputParameter.authRequest (token
 * endpoint and client fields) and from the ApiUrl app setting (payload endpoint). The caller gets
 * back either the response body or one of two fixed error strings.
 */
using System;
using System.IO;
using System.Net;
using RestSharp;
using Newtonsoft.Json;
using System.Configuration;

namespace AlmeRia
{
    public class ClsApi
    {
        #region "Declaration Part"

        /// <summary>
        /// Holds the outcome of the latest payload request: the response body on success, or a
        /// fixed error text after a WebException. An early return on auth failure leaves it
        /// unchanged.
        /// </summary>
        string Result = string.Empty;
        /// <summary>
        /// Read once from the ApiUrl key in the application config when the instance is created; it
        /// is the target of the payload POST.
        /// </summary>
        private string URL = System.Configuration.ConfigurationManager.AppSettings["ApiUrl"];

        #endregion "Declaration Part End"

        /// <summary>
        /// Returns the payload response body, "Error occured during AuthToken Request" when the
        /// token call fails, or "Error occured during Api Request" when the payload call throws a
        /// WebException. Token is only checked for emptiness in the log; the bearer header uses the
        /// freshly fetched token instead.
        /// </summary>
        public string ApiCall(string Json, string Token)
        {
            ClsLogging.writefile("Testing--ApiCall request Json" + Json, ClsLogging.LogType.API_Process);
            ClsLogging.writefile("Testing--ApiCall request Token" + (string.IsNullOrEmpty(Token) ? "" : " [hidden]"), ClsLogging.LogType.API_Process);

            // These ServicePointManager settings are process-wide, so every later HTTP connection
            // in the process also uses TLS 1.2 only.
            System.Net.ServicePointManager.Expect100Continue = true;
            System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            var client = new RestClient(InputParameter.authRequest.ExternalGetTokenURL);
            // A value of -1 leaves the token request with no client-side time limit.
            client.Timeout = -1;
            var request = new RestRequest(Method.POST);
            request.AddHeader("Content-Type", "application/x-www-form-urlencoded");

            #region AuthTokenAPICall
            request.AddHeader("Content-Type", "application/x-www-form-urlencoded");

            // Client-credentials form fields, all copied from the shared auth settings.
            request.AddParameter("client_id", InputParameter.authRequest.client_id);
            request.AddParameter("client_secret", InputParameter.authRequest.client_secret);
            request.AddParameter("grant_type", InputParameter.authRequest.grant_type);
            request.AddParameter("scope", InputParameter.authRequest.scope);

            // RestSharp's Execute reports HTTP and transport failures through the response object
            // rather than throwing, so success is checked below.
            var authResponse = client.Execute(request);

            if (authResponse.IsSuccessful)
            {
                ClsLogging.writefile("authResponse.IsSuccessful - " + authResponse.IsSuccessful.ToString(), ClsLogging.LogType.API_Process);
                ClsLogging.writefile("authResponse.ResponseStatus - " + authResponse.ResponseStatus.ToString(), ClsLogging.LogType.API_Process);
                ClsLogging.writefile("authResponse.Content length - " + (authResponse.Content == null ? 0 : authResponse.Content.Length).ToString(), ClsLogging.LogType.API_Process);
            }

            else if (!authResponse.IsSuccessful)
            {
                ClsLogging.writefile("authResponse.ErrorMessage - " + authResponse.ErrorMessage, ClsLogging.LogType.API_Process);
                // ErrorException and its inner exception may be null, for example when the server
                // answered with an error status, so null-conditional access keeps the logging from
                // throwing.
                ClsLogging.writefile("authResponse.ErrorException.InnerException.Message - " + authResponse.ErrorException?.InnerException?.Message, ClsLogging.LogType.API_Process);
                ClsLogging.writefile("authResponse.ErrorException.StackTrace - " + authResponse.ErrorException?.StackTrace, ClsLogging.LogType.API_Process);
                return "Error occured during AuthToken Request";
            }


            // The token is stored in shared static state and read back when the Authorization
            // header is built. A body that is not valid JSON throws here, outside any try, so the
            // exception reaches the caller.
            InputParameter.authResponse = JsonConvert.DeserializeObject<AuthTokenResponse>(authResponse.Content);
            #endregion AuthTokenAPICall

            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(URL);
            req.Method = "POST";
            req.ContentType = "application/json";

            using (Stream stream = req.GetRequestStream())
            {
                // The length passed is the UTF-8 byte count, not the character count; for example
                // "é" is one character but two bytes.
                stream.Write(System.Text.Encoding.UTF8.GetBytes(Json), 0, System.Text.Encoding.UTF8.GetByteCount(Json));
            }

            // Bearer value from the token obtained above; the client id is sent again as its own
            // header.
            req.Headers.Add("Authorization", "Bearer " + InputParameter.authResponse.access_token);
            req.Headers.Add("clientid", InputParameter.authRequest.client_id);
            req.Headers.Add("X-API-VERSION", "1");

            try
            {
                ClsLogging.writefile("ApiCall Method Started", ClsLogging.LogType.API_Process);
                // HttpWebRequest throws WebException for non-success HTTP statuses as well as for
                // transport errors, so both paths end in the catch below.
                HttpWebResponse res = (HttpWebResponse)req.GetResponse();
                ClsLogging.writefile("API Request Sent Sucessfully ", ClsLogging.LogType.API_Process);

                System.IO.StreamReader Sr = new System.IO.StreamReader(res.GetResponseStream());
                string ResponseStr = Sr.ReadToEnd();
                Sr.Close();
                Result = ResponseStr;
            }
            catch (WebException ex)
            {
                // The caller sees only this fixed text; the server's error body is written to the
                // log and not returned.
                Result = "Error occured during Api Request";
                ClsLogging.writefile("API Call Method Failed", ClsLogging.LogType.API_Exception);
                ClsLogging.writefile("Exception : " + ex.Message, ClsLogging.LogType.API_Exception);
                ClsLogging.writefile("Stack Trace : " + ex.StackTrace, ClsLogging.LogType.API_Exception);
                // Only ProtocolError carries a server response; for other statuses, such as
                // timeouts or name resolution failures, ex.Response has no body to read.
                if (ex.Status == WebExceptionStatus.ProtocolError)
                {
                    HttpWebResponse errorResponse = (HttpWebResponse)ex.Response;
                    System.IO.StreamReader Sr = new System.IO.StreamReader(errorResponse.GetResponseStream());
                    string errorText = Sr.ReadToEnd();
                    Sr.Close();
                    ClsLogging.writefile("Http Error Response : " + errorText, ClsLogging.LogType.API_Exception);
                }
            }
            ClsLogging.writefile("Testing--ApiCall Response" + Result, ClsLogging.LogType.API_Process);
            return Result;
        }
    }
}

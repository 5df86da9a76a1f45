/*
 * Static properties hold the state of the request being served, shared by all code in the process.
 * Program fills the fields named in its RequestFields from each request's JSON. A field that a
 * request omits keeps the value an earlier request left, and scanStart and authResponse are not
 * among the fields filled. Main sets authRequest once from configuration.
 */
namespace AlmeRia
{
    // The parameters of the request being served, and the bank API's OAuth client
    public static class InputParameter
    {
        public static bool scanStart { get; set; }
        public static bool IsEndorsementRequired { get; set; }
        public static string bankCode { get; set; }
        public static string EndorsementPrefix { get; set; }
        public static string EndorsementPostfix { get; set; }
        public static int EndorsementCounter { get; set; }
        public static int EndorsementCounterConstant { get; set; }
        public static string EndorsementString { get; set; }
        public static string screenType { get; set; }
        public static string scanType { get; set; }
        public static string selectedImageType { get; set; }
        public static bool rescanned { get; set; }
        public static string uniqueReferenceNo { get; set; }
        public static string authToken { get; set; }
        public static AuthTokenRequest authRequest { get; set; }
        public static AuthTokenResponse authResponse { get; set; }
    }

    public class AuthTokenRequest
    {
        public string ExternalGetTokenURL { get; set; }
        public string client_id { get; set; }
        public string client_secret { get; set; }
        public string grant_type { get; set; }
        public string scope { get; set; }
    }

    /// <summary>
    /// Property names follow the OAuth 2.0 token response, so JSON maps onto them unchanged;
    /// expires_in is in seconds.
    /// </summary>
    public class AuthTokenResponse
    {
        public string access_token { get; set; }
        public string token_type { get; set; }
        public int expires_in { get; set; }
    }
}

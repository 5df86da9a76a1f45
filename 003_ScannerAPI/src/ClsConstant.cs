/*
 * Success and failure status codes with descriptions, copied into API request messages after
 * scanning.
 */
namespace AlmeRia
{
    public static class ClsConstant
    {
        public static string SuccStatusCode = "00";
        public static string SuccStatusDesc = "Scanning Done Sucessfully";

        public static string FailedStatusCode = "99";
        public static string FailedStatusDesc = "Scanning Failed";
    }
}

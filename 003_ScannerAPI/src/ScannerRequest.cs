/*
 * Data holders for scan requests and their results. ScannerRequest, ScanChequeStatus and
 * InstrumentDetails are per instance. InstrumentDetailsCanon and ActivityTracker are static, so
 * each holds one value per field for the whole process and every write replaces the last. The
 * short fields of ScannerRequest hold at most 32767.
 */
using System;
using System.Drawing;

namespace AlmeRia
{
    public class ScannerRequest
    {
        public short ProductID { get; set; }
        public short ReferenceNumber { get; set; }
        public short UserID { get; set; }
        public short DepositID { get; set; }
        public short NoOfInstruments { get; set; }
        public string ScannerInfo { get; set; }
        public string DepositRemarks { get; set; }
    }

    public class ScanChequeStatus
    {
        public string ChqResult { get; set; }
    }

    public class InstrumentDetails
    {
        public Image FrontImage { get; set; }
        public Image BackImage { get; set; }
    }

    public static class InstrumentDetailsCanon
    {
        public static string MICR { get; set; }
        public static byte[] FrontImage { get; set; }
        public static byte[] BackImage { get; set; }
        public static bool isChequeAvailable { get; set; }
    }

    public static class ActivityTracker
    {
        public static string CurrentActivity { get; set; }
        public static DateTime ScanDoneTimeStamp { get; set; }
        public static string MicrNO { get; set; }
    }
}

/*
 * Defines the shapes for scanner results: ScannerResponse carries deposit header fields, a status
 * and a list of instruments, while Root wraps a request and a response whose message holds scanned
 * cheque images. Two static classes keep image data in properties shared by the whole process, so
 * every caller reads and replaces the same values. None of the types does any work; they only
 * carry values.
 */
using System.Collections.Generic;

namespace AlmeRia
{
    public class ScannerResponse
    {
        public short ProductID { get; set; }
        public short ReferenceNumber { get; set; }
        public short UserID { get; set; }
        public short DepositID { get; set; }
        public short NoOfInstruments { get; set; }
        public string ScannerInfo { get; set; }
        public string DepositRemarks { get; set; }
        public string Filler1 { get; set; }
        public string Filler2 { get; set; }
        public string Filler3 { get; set; }
        public string Filler4 { get; set; }
        public string Filler5 { get; set; }
        public short StatusCode { get; set; }
        public string StatusDescription { get; set; }
        /// <summary>
        /// Set separately from NoOfInstruments and from lstInstruments, and nothing here keeps
        /// these counts in step.
        /// </summary>
        public int ScannedChequeCount { get; set; }

        public List<InstrumentDetails> lstInstruments { get; set; }

    }
        /// <summary>
        /// Static, so the process holds just one MICR and one image pair, and each new assignment
        /// replaces the old one for every caller.
        /// </summary>
        public static class InstrumentDetailsDigiCheckAdaptive
        {
            public static string MICR { get; set; }
            public static byte[] FrontImage { get; set; }
            public static byte[] BackImage { get; set; }


        }
    public static class DigiCheckAdaptiveDetails
    {
        /// <summary>
        /// Null until a list is assigned, so adding to it before that throws a
        /// NullReferenceException.
        /// </summary>
        public static List<chequeScannedImageList> lstDigiCheckAdaptiveDetails { get; set; }
    }

    public class InstrumentDetailsEldalix
    {
        public string micr { get; set; }
        public byte[] frontImage { get; set; }
        public byte[] backImage { get; set; }
    }
    public static class EldalixDetails
    {
        public static List<InstrumentDetailsEldalix> lstEldalixDetails { get; set; }
    }

    /// <summary>
    /// Like InstrumentDetailsEldalix but with an extra serialNo, so the two types cannot be swapped
    /// between the static lists.
    /// </summary>
    public class chequeScannedImageList
        {
            public string micr { get; set; }
            public byte[] frontImage { get; set; }
            public byte[] backImage { get; set; }
            public int serialNo { get; set; }
        }

        public class message
        {
            public string screenType { get; set; }
            public bool isRescanned { get; set; }
            /// <summary>
            /// isRescanned and rescanned are separate flags, and nothing here keeps them equal.
            /// </summary>
            public bool rescanned { get; set; }
            public string scanType { get; set; }
            public string selectedImageType { get; set; }
            public List<chequeScannedImageList> chequeScannedImageList { get; set; }
            public string uniqueReferenceNo { get; set; }
            /// <summary>
            /// A string here, unlike the short StatusCode on ScannerResponse, so copying between
            /// the two needs a conversion.
            /// </summary>
            public string statusCode { get; set; }
            public string statusDescription { get; set; }
            public string endorsmentText { get; set; }
        }

        public class requestMessage
        {
            public string channelCode { get; set; }
            public string customerCode { get; set; }
            public string eventType { get; set; }
            public string lang { get; set; }
            public string requestDateTime { get; set; }
            public string requestId { get; set; }
            public string serviceCode { get; set; }
            public string serviceName { get; set; }
            public message message { get; set; }
        }

        public class responseMessage
        {
            public message message { get; set; }
        }

        public class Root
        {
            public requestMessage requestMessage { get; set; }
            public responseMessage responseMessage { get; set; }
        }
    }

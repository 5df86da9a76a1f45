/*
 * Turns a JSON scanner request into a scan session on one of three scanner kinds and sends the
 * scanned cheques to a collection API. ScannerDigiCheckAdaptive drives AdaptiveForm and polls the
 * static isScanningCompleted flag. ScannerCanonCR120 loops over ClsScannerCanon scans with fixed
 * waits, and ScannerEldalix runs EldalixForm as a blocking message loop. Each method sends one
 * request per cheque, built from a single shared message, requestMessage and Root, with the
 * success status on the last cheque. When nothing was scanned it sends one request with the failed
 * status and an empty image list. ClsCommon turns image bytes back into an Image.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Reflection;
using System.Drawing.Imaging;
using Newtonsoft.Json;

namespace AlmeRia
{
    public class ClsScanners
    {
        InstrumentDetails objInstrumentDetails = new InstrumentDetails();
        /// <summary>
        /// Replaced at the start of every ScannerDigiCheckAdaptive call, so each session attaches
        /// events to a new form.
        /// </summary>
        AdaptiveForm objAdaptiveForm = new AdaptiveForm();
        ClsCommon objClsCommon = new ClsCommon();
        /// <summary>
        /// Static, so the processor fetched in ScannerDigiCheckAdaptive is shared by all instances.
        /// </summary>
        public static libdocprocsharp.DocumentProcessorBase docproc;
        public static bool isReady;
        /// <summary>
        /// Static flag that ends the wait loop in ScannerDigiCheckAdaptive early once it reads
        /// true; that method only reads it and never sets it.
        /// </summary>
        public static bool isScanningCompleted;

        #region DigiCheck Adaptive Methods
        /// <summary>
        /// Deserializes the request, empties the Sample folder, connects through AdaptiveForm and
        /// waits up to 150 seconds, then posts the cheques in
        /// DigiCheckAdaptiveDetails.lstDigiCheckAdaptiveDetails. The list is cleared first, so a
        /// session that stores nothing ends in the null branch with the failed status.
        /// </summary>
        public void ScannerDigiCheckAdaptive(string objScannerReq)
        {
            // DigiCheck Adaptive
            DigiCheckAdaptiveDetails.lstDigiCheckAdaptiveDetails = null;
            objAdaptiveForm = new AdaptiveForm();

            // Deserialization runs before the try, so malformed JSON throws out of this method
            // instead of being logged.
            ScannerRequest ObjScannr = Newtonsoft.Json.JsonConvert.DeserializeObject<ScannerRequest>(objScannerReq);

            string currentDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
            // Same file URI prefix removal as in the logger, pointing at the Sample folder beside
            // the assembly.
            currentDir = currentDir.Substring(6) + "\\Sample\\";

            DirectoryInfo di = new DirectoryInfo(currentDir);

            if (!Directory.Exists(currentDir))
            {
                Directory.CreateDirectory(currentDir);
            }

            // Deletes every file, though not any subfolder, left in Sample by an earlier scan; a
            // file that cannot be deleted throws out of the method, because this is still before
            // the try.
            foreach (FileInfo file in di.GetFiles())
            {
                file.Delete();
            }

            ScanChequeStatus objScanChequeStatus = new ScanChequeStatus();
            ScannerResponse ObjScanResp = new ScannerResponse();

            // Get the current docproc
            docproc = libdocprocsharp.DocumentProcessorBase.CurrentDocumentProcessor;

            Root RequestRoot = new Root();
            requestMessage reqmsg = new requestMessage();
            message msg = new message();
            ClsLogging.writefile("ScannerDigiCheckAdaptive method started", ClsLogging.LogType.DigiCheckAdaptive_Process);

            try
            {
                try
                {
                    // A failure here is logged and the session goes on to attach events and
                    // connect.
                    objAdaptiveForm.ExtractResources();
                }
                catch (Exception ex)
                {
                    ClsLogging.writefile("ConnectStart: " + ex.Message, ClsLogging.LogType.DigiCheckAdaptive_Exception);
                }

                ObjScanResp.ProductID = ObjScannr.ProductID;
                ObjScanResp.ReferenceNumber = ObjScannr.ReferenceNumber;
                ObjScanResp.UserID = ObjScannr.UserID;
                ObjScanResp.DepositID = ObjScannr.DepositID;
                ObjScanResp.NoOfInstruments = ObjScannr.NoOfInstruments;
                ObjScanResp.ScannerInfo = ObjScannr.ScannerInfo;
                ObjScanResp.DepositRemarks = ObjScannr.DepositRemarks;

                docproc = libdocprocsharp.DocumentProcessorBase.CurrentDocumentProcessor;
                objInstrumentDetails = new InstrumentDetails();

                // attach the doc people that we want the events from.
                objAdaptiveForm.AttachEvent(docproc);
                // Events are attached first, and a fixed four-second pause comes before
                // ConnectStart, whose status output is not inspected afterwards.
                System.Threading.Thread.Sleep(4000);
                objAdaptiveForm.ConnectStart(docproc, out objScanChequeStatus);

                // Polls at most 30 times with a 5-second sleep before each check, so the wait
                // lasts 5 to 150 seconds and ends at the first check that finds the flag true.
                // After the loop, whatever the list holds is sent, even if the flag never turned
                // true.
                for (int i = 0; i < 30; i++)
                {
                    // sleep till the Wait Image or ImageProcessingCompleted or the ScanningCompleted event is fired.. 
                    System.Threading.Thread.Sleep(5000);
                    ClsLogging.writefile("isScanningCompleted status in for loop after Thread.Sleep:" + isScanningCompleted.ToString(), ClsLogging.LogType.DigiCheckAdaptive_Process);
                    if (isScanningCompleted)
                    {
                        ClsLogging.writefile("isScanningCompleted status is true", ClsLogging.LogType.DigiCheckAdaptive_Process);
                        break;
                    }
                    else
                        ClsLogging.writefile("isScanningCompleted status is false", ClsLogging.LogType.DigiCheckAdaptive_Process);
                }

                // Three outcomes: a null list and an empty list each send one failed-status
                // request with no images, and a non-empty list sends one request per cheque.
                if (DigiCheckAdaptiveDetails.lstDigiCheckAdaptiveDetails != null)
                {
                    if (DigiCheckAdaptiveDetails.lstDigiCheckAdaptiveDetails.Count > 0)
                    {
                        ClsLogging.writefile("Total chq scanned are " + Convert.ToString(DigiCheckAdaptiveDetails.lstDigiCheckAdaptiveDetails.Count), ClsLogging.LogType.DigiCheckAdaptive_Process);
                        // API Call
                        ClsLogging.writefile("Api call start", ClsLogging.LogType.DigiCheckAdaptive_Process);

                        // ImageCount and curCount pick out the last cheque: with 3 cheques,
                        // curCount runs 1, 2, 3 and only the third request gets the success
                        // status.
                        int ImageCount = DigiCheckAdaptiveDetails.lstDigiCheckAdaptiveDetails.Count;
                        int curCount = 1;
                        // ToList iterates a copy, so changes to the shared static list during the
                        // requests do not break the enumeration.
                        foreach (var image in DigiCheckAdaptiveDetails.lstDigiCheckAdaptiveDetails.ToList())
                        {
                            // With endorsement on, the text is prefix-counter-postfix with the
                            // counter padded to six digits: prefix A, counter 42 and postfix B
                            // give A-000042-B. The counter rises after each request, so each
                            // cheque gets the next number.
                            string Endorsment = InputParameter.IsEndorsementRequired ? InputParameter.EndorsementPrefix + "-" + InputParameter.EndorsementCounterConstant.ToString("000000") + "-" + InputParameter.EndorsementPostfix : string.Empty;

                            // Each request carries only the current cheque in its image list.
                            List<chequeScannedImageList> CSILLst = new List<chequeScannedImageList>();
                            CSILLst.Add(image);

                            msg.screenType = InputParameter.screenType;
                            msg.scanType = InputParameter.scanType;
                            msg.selectedImageType = InputParameter.selectedImageType;
                            msg.isRescanned = Convert.ToBoolean(InputParameter.rescanned);
                            msg.rescanned = Convert.ToBoolean(InputParameter.rescanned);
                            msg.uniqueReferenceNo = InputParameter.uniqueReferenceNo;
                            msg.endorsmentText = Endorsment;

                            // msg is shared across iterations and its status fields are set only
                            // here, so requests before the last carry whatever status the new
                            // message started with.
                            if (curCount == ImageCount)
                            {
                                msg.statusCode = ClsConstant.SuccStatusCode;
                                msg.statusDescription = ClsConstant.SuccStatusDesc;
                            }

                            msg.chequeScannedImageList = CSILLst;

                            //API parameters
                            reqmsg.channelCode = "SeltaDor";
                            // The header is refilled on every iteration; requestId repeats
                            // uniqueReferenceNo for every cheque, and requestDateTime is a 24-hour
                            // ddMMyyyyHHmmss stamp.
                            reqmsg.customerCode = InputParameter.bankCode;
                            reqmsg.eventType = "COLLECTION";
                            reqmsg.lang = "EN";
                            reqmsg.requestDateTime = DateTime.Now.ToString("ddMMyyyyHHmmss");
                            reqmsg.requestId = InputParameter.uniqueReferenceNo;
                            reqmsg.serviceCode = "RCD001";
                            reqmsg.serviceName = "CHEQUECOLLECTION";

                            // msg, reqmsg and RequestRoot are the same objects on every iteration;
                            // reuse works only because each request is serialized on the next
                            // line, before the next iteration changes them.
                            reqmsg.message = msg;
                            RequestRoot.requestMessage = reqmsg;

                            ClsApi objWebApi = new ClsApi();
                            // An exception from the API call reaches the catch outside the loop,
                            // so the remaining cheques are not sent and their endorsement numbers
                            // are not used.
                            string ApiResponse = objWebApi.ApiCall(Newtonsoft.Json.JsonConvert.SerializeObject(RequestRoot), InputParameter.authToken);
                            ClsLogging.writefile("Response from api is " + ApiResponse, ClsLogging.LogType.DigiCheckAdaptive_Process);
                            curCount++;

                            // The counter lives in the static InputParameter, so numbering
                            // continues across sessions.
                            InputParameter.EndorsementCounterConstant++;
                        }
                    }
                    else
                    {
                        ClsLogging.writefile("Cheque List count is 0", ClsLogging.LogType.DigiCheckAdaptive_Process);
                        // Sends an empty image list with the failed status; no endorsement text is
                        // set on this path.
                        List<chequeScannedImageList> CSILLst = new List<chequeScannedImageList>();

                        msg.screenType = InputParameter.screenType;
                        msg.scanType = InputParameter.scanType;
                        msg.selectedImageType = InputParameter.selectedImageType;
                        msg.isRescanned = Convert.ToBoolean(InputParameter.rescanned);
                        msg.rescanned = Convert.ToBoolean(InputParameter.rescanned);
                        msg.uniqueReferenceNo = InputParameter.uniqueReferenceNo;
                        msg.statusCode = ClsConstant.FailedStatusCode;
                        msg.statusDescription = ClsConstant.FailedStatusDesc;
                        msg.chequeScannedImageList = CSILLst;

                        //API parameters
                        reqmsg.channelCode = "SeltaDor";
                        reqmsg.customerCode = InputParameter.bankCode;
                        reqmsg.eventType = "COLLECTION";
                        reqmsg.lang = "EN";
                        reqmsg.requestDateTime = DateTime.Now.ToString("ddMMyyyyHHmmss");
                        reqmsg.requestId = InputParameter.uniqueReferenceNo;
                        reqmsg.serviceCode = "RCD001";
                        reqmsg.serviceName = "CHEQUECOLLECTION";

                        reqmsg.message = msg;
                        RequestRoot.requestMessage = reqmsg;

                        ClsApi objWebApi = new ClsApi();
                        string ApiResponse = objWebApi.ApiCall(Newtonsoft.Json.JsonConvert.SerializeObject(RequestRoot), InputParameter.authToken);
                        ClsLogging.writefile("Response from api is " + ApiResponse, ClsLogging.LogType.DigiCheckAdaptive_Process);
                    }
                }
                else
                {
                    // Reached when no result list was assigned by the end of the wait; it sends
                    // the same failed-status request as the empty case.
                    ClsLogging.writefile("Cheque List not contain any data", ClsLogging.LogType.DigiCheckAdaptive_Process);
                    List<chequeScannedImageList> CSILLst = new List<chequeScannedImageList>();

                    msg.screenType = InputParameter.screenType;
                    msg.scanType = InputParameter.scanType;
                    msg.selectedImageType = InputParameter.selectedImageType;
                    msg.isRescanned = Convert.ToBoolean(InputParameter.rescanned);
                    msg.rescanned = Convert.ToBoolean(InputParameter.rescanned);
                    msg.uniqueReferenceNo = InputParameter.uniqueReferenceNo;
                    msg.statusCode = ClsConstant.FailedStatusCode;
                    msg.statusDescription = ClsConstant.FailedStatusDesc;
                    msg.chequeScannedImageList = CSILLst;

                    //API parameters
                    reqmsg.channelCode = "SeltaDor";
                    reqmsg.customerCode = InputParameter.bankCode;
                    reqmsg.eventType = "COLLECTION";
                    reqmsg.lang = "EN";
                    reqmsg.requestDateTime = DateTime.Now.ToString("ddMMyyyyHHmmss");
                    reqmsg.requestId = InputParameter.uniqueReferenceNo;
                    reqmsg.serviceCode = "RCD001";
                    reqmsg.serviceName = "CHEQUECOLLECTION";

                    reqmsg.message = msg;
                    RequestRoot.requestMessage = reqmsg;

                    ClsApi objWebApi = new ClsApi();
                    string ApiResponse = objWebApi.ApiCall(Newtonsoft.Json.JsonConvert.SerializeObject(RequestRoot), InputParameter.authToken);
                    ClsLogging.writefile("Response from api is " + ApiResponse, ClsLogging.LogType.DigiCheckAdaptive_Process);
                }

                ClsLogging.writefile("Api call end", ClsLogging.LogType.DigiCheckAdaptive_Process);
                ClsLogging.writefile("ScannerDigiCheckAdaptive method end", ClsLogging.LogType.DigiCheckAdaptive_Process);
            }
            catch (Exception ex)
            {
                // Only the message and stack trace are logged; the method returns normally, so the
                // caller gets no error.
                ClsLogging.writefile("Exception : " + ex.Message, ClsLogging.LogType.DigiCheckAdaptive_Exception);
                ClsLogging.writefile("Stack Trace : " + ex.StackTrace, ClsLogging.LogType.DigiCheckAdaptive_Exception);
            }
        }
        #endregion DigiCheck Adaptive Methods

        #region Canon CR120

        /// <summary>
        /// Scans up to NoOfInstruments cheques one at a time through a new ClsScannerCanon,
        /// stopping early when no cheque is available, then posts them one per request. No
        /// endorsement text is set on this path and the endorsement counter is left unchanged.
        /// </summary>
        public void ScannerCanonCR120(string objScannerReq)
        {
            // Canon CR120
            ScannerRequest ObjScannr = Newtonsoft.Json.JsonConvert.DeserializeObject<ScannerRequest>(objScannerReq);
            ScanChequeStatus objScanChequeStatus = new ScanChequeStatus();
            ScannerResponse ObjScanResp = new ScannerResponse();

            // Qty bounds the scan loop and is compared with the scanned count at the end; zero or
            // a negative value scans nothing and leads to the failed-status request.
            int Qty = ObjScannr.NoOfInstruments;
            object lockObj = new object();

            ClsScannerCanon ObjscannerCanon = new ClsScannerCanon();
            Root RequestRoot = new Root();
            requestMessage reqmsg = new requestMessage();
            message msg = new message();
            ClsLogging.writefile("ScannerCanonCR120 method started", ClsLogging.LogType.Canon_Process);
            try
            {
                ClsLogging.writefile("DepositID: " + ObjScannr.DepositID.ToString(), ClsLogging.LogType.Canon_Process);
                ClsLogging.writefile("NoOfInstruments: " + ObjScannr.NoOfInstruments.ToString(), ClsLogging.LogType.Canon_Process);
                lock (lockObj)
                {
                    // Resets the shared InstrumentDetailsCanon values and probes the device before
                    // any scan.
                    ObjscannerCanon.DriversStatus();
                }

                ObjScanResp.ProductID = ObjScannr.ProductID;
                ObjScanResp.ReferenceNumber = ObjScannr.ReferenceNumber;
                ObjScanResp.UserID = ObjScannr.UserID;
                ObjScanResp.DepositID = ObjScannr.DepositID;
                ObjScanResp.NoOfInstruments = ObjScannr.NoOfInstruments;
                ObjScanResp.ScannerInfo = ObjScannr.ScannerInfo;
                ObjScanResp.DepositRemarks = ObjScannr.DepositRemarks;

                List<chequeScannedImageList> InScannedImgLst = new List<chequeScannedImageList>();
                try
                {
                    // Each pass starts one asynchronous scan and then waits a fixed 10 seconds for
                    // OnItem and OnScanDone to fill the shared values before reading them.
                    for (int i = 1; i <= Qty; i++)
                    {
                        chequeScannedImageList objchequeScannedImageList = new chequeScannedImageList();

                        lock (lockObj)
                        {
                            ObjscannerCanon.ScanPage(out objScanChequeStatus);

                            System.Threading.Thread.Sleep(10000);
                        }
                        // The shared fields are read after the wait; OnItem overwrites them for
                        // each item.
                        objchequeScannedImageList.micr = InstrumentDetailsCanon.MICR;
                        objchequeScannedImageList.frontImage = InstrumentDetailsCanon.FrontImage;
                        objchequeScannedImageList.backImage = InstrumentDetailsCanon.BackImage;

                        // isChequeAvailable is cleared when ScanPage finds a scan still running or
                        // OnScanDone gets status 6, and either case ends the loop. Otherwise the
                        // cheque counts only when ChqResult starts with 1. A failed start gives 0,
                        // so that pass adds nothing but the loop continues.
                        if (InstrumentDetailsCanon.isChequeAvailable)
                        {
                            string[] split = objScanChequeStatus.ChqResult.Split('|');
                            if (split[0] == "1")
                            {
                                ObjScanResp.ScannedChequeCount = ObjScanResp.ScannedChequeCount + 1;
                                InScannedImgLst.Add(objchequeScannedImageList);
                            }
                        }
                        else
                        {
                            ClsLogging.writefile("No Cheque Available", ClsLogging.LogType.Canon_Process);
                            break;
                        }
                    }

                    if (InScannedImgLst.Count > 0)
                    {
                        // API Call
                        ClsLogging.writefile("Api call start", ClsLogging.LogType.Canon_Process);

                        int ImageCount = InScannedImgLst.Count;
                        int curCount = 1;

                        // One cheque per request, with the success status only when curCount
                        // reaches the list count.
                        foreach (var image in InScannedImgLst.ToList())
                        {
                            List<chequeScannedImageList> CSILLst = new List<chequeScannedImageList>();
                            CSILLst.Add(image);

                            msg.screenType = InputParameter.screenType;
                            msg.scanType = InputParameter.scanType;
                            msg.selectedImageType = InputParameter.selectedImageType;
                            msg.isRescanned = Convert.ToBoolean(InputParameter.rescanned);
                            msg.rescanned = Convert.ToBoolean(InputParameter.rescanned);
                            msg.uniqueReferenceNo = InputParameter.uniqueReferenceNo;

                            if (curCount == ImageCount)
                            {
                                msg.statusCode = ClsConstant.SuccStatusCode;
                                msg.statusDescription = ClsConstant.SuccStatusDesc;
                            }

                            msg.chequeScannedImageList = CSILLst;

                            //API parameters
                            reqmsg.channelCode = "SeltaDor";
                            reqmsg.customerCode = InputParameter.bankCode;
                            reqmsg.eventType = "COLLECTION";
                            reqmsg.lang = "EN";
                            reqmsg.requestDateTime = DateTime.Now.ToString("ddMMyyyyHHmmss");
                            reqmsg.requestId = InputParameter.uniqueReferenceNo;
                            reqmsg.serviceCode = "RCD001";
                            reqmsg.serviceName = "CHEQUECOLLECTION";

                            reqmsg.message = msg;
                            RequestRoot.requestMessage = reqmsg;

                            ClsApi objWebApi = new ClsApi();
                            string ApiResponse = objWebApi.ApiCall(Newtonsoft.Json.JsonConvert.SerializeObject(RequestRoot), InputParameter.authToken);
                            ClsLogging.writefile("Response from api is " + ApiResponse, ClsLogging.LogType.Canon_Process);
                            curCount++;
                        }
                    }
                    else
                    {
                        ClsLogging.writefile("Cheque List count is 0", ClsLogging.LogType.Canon_Process);
                        List<chequeScannedImageList> CSILLst = new List<chequeScannedImageList>();

                        msg.screenType = InputParameter.screenType;
                        msg.scanType = InputParameter.scanType;
                        msg.selectedImageType = InputParameter.selectedImageType;
                        msg.isRescanned = Convert.ToBoolean(InputParameter.rescanned);
                        msg.rescanned = Convert.ToBoolean(InputParameter.rescanned);
                        msg.uniqueReferenceNo = InputParameter.uniqueReferenceNo;
                        msg.statusCode = ClsConstant.FailedStatusCode;
                        msg.statusDescription = ClsConstant.FailedStatusDesc;
                        msg.chequeScannedImageList = CSILLst;

                        //API parameters
                        reqmsg.channelCode = "SeltaDor";
                        reqmsg.customerCode = InputParameter.bankCode;
                        reqmsg.eventType = "COLLECTION";
                        reqmsg.lang = "EN";
                        reqmsg.requestDateTime = DateTime.Now.ToString("ddMMyyyyHHmmss");
                        reqmsg.requestId = InputParameter.uniqueReferenceNo;
                        reqmsg.serviceCode = "RCD001";
                        reqmsg.serviceName = "CHEQUECOLLECTION";

                        reqmsg.message = msg;
                        RequestRoot.requestMessage = reqmsg;

                        ClsApi objWebApi = new ClsApi();
                        string ApiResponse = objWebApi.ApiCall(Newtonsoft.Json.JsonConvert.SerializeObject(RequestRoot), InputParameter.authToken);
                        ClsLogging.writefile("Response from api is " + ApiResponse, ClsLogging.LogType.Canon_Process);
                    }
                }
                catch (Exception ex)
                {
                    // An error in scanning or posting is logged here, and execution continues to
                    // the closing log line and the status check below.
                    ClsLogging.writefile("Exception : " + ex.Message, ClsLogging.LogType.Canon_Exception);
                    ClsLogging.writefile("Stack Trace : " + ex.StackTrace, ClsLogging.LogType.Canon_Exception);
                }

                ClsLogging.writefile("ScannerCanonCR120 method end", ClsLogging.LogType.Canon_Process);
            }
            catch (Exception ex)
            {
                ClsLogging.writefile("Exception : " + ex.Message, ClsLogging.LogType.Canon_Exception);
                ClsLogging.writefile("Stack Trace : " + ex.StackTrace, ClsLogging.LogType.Canon_Exception);
            }

            // Both outcomes set StatusCode 1 and differ only in the description; for example, Qty
            // 3 with 2 scanned gives the partially completed text.
            if (ObjScanResp.ScannedChequeCount == Qty)
            {
                ObjScanResp.StatusCode = 1;
                ObjScanResp.StatusDescription = "Cheque Scan Completed...";
            }
            else
            {
                ObjScanResp.StatusCode = 1;
                ObjScanResp.StatusDescription = "Cheque Scan Partially Completed...";
            }
        }

        #endregion Canon CR120

        #region Eldalix

        /// <summary>
        /// Runs EldalixForm, reads the cheques it left in EldalixDetails.lstEldalixDetails and
        /// posts them one per request. Each cheque gets a serialNo, and the endorsement counter is
        /// used as in ScannerDigiCheckAdaptive.
        /// </summary>
        public void ScannerEldalix(string objScannerReq)
        {
            // Eldalix VisionX
            EldalixDetails.lstEldalixDetails = null;
            // The static list is set to null just before, so a form that stores nothing yields no
            // cheques instead of a previous session's.
            Root RequestRoot = new Root();
            requestMessage reqmsg = new requestMessage();
            message msg = new message();
            ClsLogging.writefile("ScannerEldalix method started", ClsLogging.LogType.Eldalix_Process);

            try
            {
                // the form connects, scans and closes itself when the scanner disconnects
                System.Windows.Forms.Application.Run(new EldalixForm());

                // Application.Run returns only after the form closes, so the list is read once the
                // session has ended.
                List<chequeScannedImageList> InScannedImgLst = new List<chequeScannedImageList>();
                // A null list is treated as empty through the ?? fallback.
                foreach (InstrumentDetailsEldalix cheque in EldalixDetails.lstEldalixDetails ?? new List<InstrumentDetailsEldalix>())
                {
                    // serialNo is the count before adding plus one, so cheques are numbered 1, 2,
                    // 3 in list order.
                    InScannedImgLst.Add(new chequeScannedImageList { micr = cheque.micr, frontImage = cheque.frontImage, backImage = cheque.backImage, serialNo = InScannedImgLst.Count + 1 });
                }
                ClsLogging.writefile("Total chq scanned are " + Convert.ToString(InScannedImgLst.Count), ClsLogging.LogType.Eldalix_Process);

                // API Call: one request per cheque, the last with the success status; no cheque, the failed status
                ClsLogging.writefile("Api call start", ClsLogging.LogType.Eldalix_Process);
                int curCount = 1;
                // DefaultIfEmpty yields a single null when there are no cheques, so the loop body
                // runs at least once and the null becomes the one failed-status request.
                foreach (var image in InScannedImgLst.DefaultIfEmpty())
                {
                    msg.screenType = InputParameter.screenType;
                    msg.scanType = InputParameter.scanType;
                    msg.selectedImageType = InputParameter.selectedImageType;
                    msg.isRescanned = Convert.ToBoolean(InputParameter.rescanned);
                    msg.rescanned = Convert.ToBoolean(InputParameter.rescanned);
                    msg.uniqueReferenceNo = InputParameter.uniqueReferenceNo;
                    // A new image list per request keeps earlier cheques out of later requests.
                    msg.chequeScannedImageList = new List<chequeScannedImageList>();

                    // On the null path endorsmentText is not set, so the request carries whatever
                    // the new message holds.
                    if (image == null)
                    {
                        msg.statusCode = ClsConstant.FailedStatusCode;
                        msg.statusDescription = ClsConstant.FailedStatusDesc;
                    }
                    else
                    {
                        msg.endorsmentText = InputParameter.IsEndorsementRequired ? InputParameter.EndorsementPrefix + "-" + InputParameter.EndorsementCounterConstant.ToString("000000") + "-" + InputParameter.EndorsementPostfix : string.Empty;
                        msg.chequeScannedImageList.Add(image);
                        // curCount starts at 1 and advances only after real cheques; with 2
                        // cheques the second request has curCount 2, equal to the count, and gets
                        // the success status.
                        if (curCount == InScannedImgLst.Count)
                        {
                            msg.statusCode = ClsConstant.SuccStatusCode;
                            msg.statusDescription = ClsConstant.SuccStatusDesc;
                        }
                    }

                    //API parameters
                    reqmsg.channelCode = "SeltaDor";
                    reqmsg.customerCode = InputParameter.bankCode;
                    reqmsg.eventType = "COLLECTION";
                    reqmsg.lang = "EN";
                    reqmsg.requestDateTime = DateTime.Now.ToString("ddMMyyyyHHmmss");
                    reqmsg.requestId = InputParameter.uniqueReferenceNo;
                    reqmsg.serviceCode = "RCD001";
                    reqmsg.serviceName = "CHEQUECOLLECTION";

                    reqmsg.message = msg;
                    RequestRoot.requestMessage = reqmsg;

                    ClsApi objWebApi = new ClsApi();
                    string ApiResponse = objWebApi.ApiCall(Newtonsoft.Json.JsonConvert.SerializeObject(RequestRoot), InputParameter.authToken);
                    ClsLogging.writefile("Response from api is " + ApiResponse, ClsLogging.LogType.Eldalix_Process);
                    // Neither counter advances for the null placeholder.
                    if (image != null)
                    {
                        curCount++;
                        InputParameter.EndorsementCounterConstant++;
                    }
                }

                ClsLogging.writefile("Api call end", ClsLogging.LogType.Eldalix_Process);
                ClsLogging.writefile("ScannerEldalix method end", ClsLogging.LogType.Eldalix_Process);
            }
            catch (Exception ex)
            {
                // Any exception, from the form or from an API call, ends the method here after
                // logging, and cheques not yet posted are not sent.
                ClsLogging.writefile("Exception : " + ex.Message, ClsLogging.LogType.Eldalix_Exception);
                ClsLogging.writefile("Stack Trace : " + ex.StackTrace, ClsLogging.LogType.Eldalix_Exception);
            }
        }

        #endregion Eldalix
    }

    public class ClsCommon
    {
        /// <summary>
        /// Null input throws from the MemoryStream constructor, and bytes that are not a valid
        /// image make Image.FromStream throw ArgumentException.
        /// </summary>
        public Image byteArrayToImage(byte[] bytesArr)
        {
            // the image reads its stream for as long as it lives: the stream is not disposed here
            MemoryStream memstr = new MemoryStream(bytesArr);
            Image img = Image.FromStream(memstr);
            return img;
        }
    }
}

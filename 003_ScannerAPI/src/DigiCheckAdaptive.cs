/*
 * Runs a cheque scan batch on a libdocprocsharp document processor by subscribing to its device
 * events and collecting one image record per document. ExtractResources writes the ini files that
 * the PoweredUp handler passes to the device, so it has to run before power-up. AttachEvent wires
 * the handlers and powers the device up; ReadyToProcess sets ClsScanners.isReady, and ConnectStart
 * checks that flag before starting the auto-feed flow. Per document, DocReadComplete records the
 * codeline, DocImageComplete fills a bitmap array keyed by document id, and DocComplete turns the
 * front and rear bitmaps into JPEG bytes. When the device goes idle it powers down, and
 * PoweredDown pairs codelines with images by position, publishes the list and sets
 * ClsScanners.isScanningCompleted.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Reflection;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using libdocprocsharp;
using System.Text;
using System.Drawing;

namespace AlmeRia
{
    public class ClsDigiCheckAdaptive
    {
        private delegate void LogDelegate(string format, params object[] args);

        public int defaultImageIndex = 0;
        public PictureBox[] defaultImages;
        /// <summary>
        /// Decoded bitmaps per document id. DocImageComplete creates and fills an entry, and
        /// DocComplete reads it, disposes the bitmaps and removes it, so an entry lives only from
        /// image arrival until the document completes.
        /// </summary>
        public Dictionary<uint, Bitmap[]> images = new Dictionary<uint, Bitmap[]>();

        /// <summary>
        /// A relative file name built from the tick count at construction, so it lands in the
        /// current working directory. Image decoding exceptions are appended here.
        /// </summary>
        public string crashFile = Environment.TickCount.ToString() + ".txt";
        public string logFile = "Runtime\\traces" + "\\" + Environment.TickCount.ToString() + ".txt";

        /// <summary>
        /// Full paths of the ini files that ExtractResources writes; the PoweredUp handler hands
        /// them to the device before GoReadyToProcess.
        /// </summary>
        public string endorseini;
        public string imageini;
        public string readerini;

        public bool alternatePockets = false;

        public Thread logThread;
        public Queue<string> logQueue;
        public Queue<IAsyncResult> invokeQueue;
        public AutoResetEvent logEvent;
        public StringBuilder logMessages;
        /// <summary>
        /// DocComplete uses this as its out target for the images lookup; the DocImageComplete
        /// handler declares its own local with the same name instead.
        /// </summary>
        public Bitmap[] bitmaps;
        public System.IO.StreamWriter logWriter = null;
        public object lockLog = new object();
        public object lockInvoke = new object();
        public bool formShown = false;
        /// <summary>
        /// Directory for the temporary JPEG files, recomputed on every completed document.
        /// </summary>
        private string strFilePath = string.Empty;
        /// <summary>
        /// Record for the document being completed; DocComplete replaces it with a fresh instance
        /// before filling it, so each added list entry is a separate object.
        /// </summary>
        private chequeScannedImageList objChequeScannedImage = new chequeScannedImageList();
        /// <summary>
        /// Completed records in scan order. PoweredDown publishes this list and then replaces it,
        /// so later scans do not change a list already handed out.
        /// </summary>
        private List<chequeScannedImageList> lstchequeScannedImageList = new List<chequeScannedImageList>();
        /// <summary>
        /// One codeline per read document, in read order; it is matched to
        /// lstchequeScannedImageList by index at power-down.
        /// </summary>
        private List<string> lstMicr = new List<string>();
        /// <summary>
        /// One-based serial number given to the next completed document; AttachEvent and
        /// ConnectStart reset it to 1.
        /// </summary>
        private int CurrentChequeCount = 1;
        private string pagetype = string.Empty;

        /// <summary>
        /// Overwrites endorse.ini, image.ini and reader.ini next to the executing assembly with
        /// embedded resource text and keeps their paths in the matching fields.
        /// </summary>
        public void ExtractResources()
        {
            var sAssemblyLocation = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            var sPath = endorseini = Path.Combine(sAssemblyLocation, "endorse.ini"); File.WriteAllText(sPath, Properties.Resource.endorse);
            sPath = imageini = Path.Combine(sAssemblyLocation, "image.ini"); File.WriteAllText(sPath, Properties.Resource.image);
            sPath = readerini = Path.Combine(sAssemblyLocation, "reader.ini"); File.WriteAllText(sPath, Properties.Resource.reader);
        }

        /// <summary>
        /// Sets the rear endorsement on the current document according to InputParameter.bankCode.
        /// Every branch uses the same font, options and position and a fixed two-line statement;
        /// only code "033" also prints a counter line, e.g. prefix "AB" with counter 42 gives
        /// "AB-000042". The counter goes up on every call while endorsement is required, whatever
        /// the bank code.
        /// </summary>
        private void EndorseThisDoc(DocumentProcessorBase docproc)
        {
            if (InputParameter.IsEndorsementRequired == true)
            {
                if (InputParameter.bankCode == "033")
                {
                    docproc.pEndRearFontNumber = 6;
                    docproc.pEndRearOptions = 1;
                    docproc.pEndRearPosition = 5;
                    docproc.pEndRearLine1 = InputParameter.EndorsementPrefix + "-" + InputParameter.EndorsementCounter.ToString("000000");
                    docproc.pEndRearLine2 = "TRUE COPY OF CHEQUE DEPOSITED WITH NORTHBANK,";
                    docproc.pEndRearLine3 = "THAT UNDERTAKES TO PRESENT IT UPON REQUEST";
                }
                else if (InputParameter.bankCode == "023")
                {
                    docproc.pEndRearFontNumber = 6;
                    docproc.pEndRearOptions = 1;
                    docproc.pEndRearPosition = 5;
                    docproc.pEndRearLine1 = "";
                    docproc.pEndRearLine2 = "TRUE COPY OF CHEQUE DEPOSITED WITH EASTBANK,";
                    docproc.pEndRearLine3 = "THAT UNDERTAKES TO PRESENT IT UPON REQUEST";
                }
                else
                {
                    docproc.pEndRearFontNumber = 6;
                    docproc.pEndRearOptions = 1;
                    docproc.pEndRearPosition = 5;
                    docproc.pEndRearLine1 = "";
                    docproc.pEndRearLine2 = "TRUE COPY OF CHEQUE DEPOSITED WITH SeltaDor,";
                    docproc.pEndRearLine3 = "THAT UNDERTAKES TO PRESENT IT UPON REQUEST";
                }

                ClsLogging.writefile("Current Endorsement line is " + Convert.ToString(docproc.pEndRearLine1), ClsLogging.LogType.DigiCheckAdaptive_Process);
                InputParameter.EndorsementCounter++;
            }
        }

        /// <summary>
        /// Resets batch state and subscribes every device handler, then powers up if the scanner is
        /// not yet ready. Each call adds another copy of each handler, so it belongs once per
        /// processor instance. The unsafe modifier is needed for the byte pointer casts in
        /// DocImageComplete.
        /// </summary>
        public unsafe void AttachEvent(DocumentProcessorBase docproc)
        {
            lstMicr = new List<string>();
            objChequeScannedImage = new chequeScannedImageList();
            lstchequeScannedImageList = new List<chequeScannedImageList>();
            ClsLogging.writefile("Total chq scanned are in AttachEvent" + Convert.ToString(lstchequeScannedImageList.Count), ClsLogging.LogType.DigiCheckAdaptive_Process);
            ClsLogging.writefile("Total Micr list count are in AttachEvent" + Convert.ToString(lstMicr.Count), ClsLogging.LogType.DigiCheckAdaptive_Process);
            CurrentChequeCount = 1;
            try
            {
                logQueue = new Queue<string>();
                invokeQueue = new Queue<IAsyncResult>();
                // Created in the unsignalled state.
                logEvent = new AutoResetEvent(false);
                logMessages = new StringBuilder();

                docproc.Connected += (d) =>
                {
                    Log("Track connected: {0}", docproc.Handle);
                    ClsLogging.writefile("Track connected: {0}" + docproc.Handle, ClsLogging.LogType.DigiCheckAdaptive_Process);
                };
                docproc.PoweringUp += (d) =>
                {
                    Log("Device powering up: {0}", docproc.Handle.DeviceName);
                    ClsLogging.writefile("Device powering up: {0}" + docproc.Handle.DeviceName, ClsLogging.LogType.DigiCheckAdaptive_Process);
                };
                // The ini paths must be set before GoReadyToProcess. A failing return code is only
                // logged, and isReady stays false, so a later ConnectStart reports that power-up
                // did not happen.
                docproc.PoweredUp += (d) =>
                {
                    Log("Device powered up: {0}", docproc.Handle.DeviceName);
                    ClsLogging.writefile("Device powered up: {0}" + docproc.Handle.DeviceName, ClsLogging.LogType.DigiCheckAdaptive_Process);

                    docproc.iEndFontSetup = endorseini;
                    docproc.iImgCarSetupFilePath = imageini;
                    docproc.iRdrFontLoadPath = readerini;
                    var rc = docproc.GoReadyToProcess();
                    if (rc != DpError.Success)
                    {
                        ClsLogging.writefile("Error when trying to GoReadyToProcess: {0}" + rc.ToString(), ClsLogging.LogType.DigiCheckAdaptive_Process);
                        Log("Error when trying to GoReadyToProcess: {0}", rc);
                    }
                };
                docproc.Readying += (d) =>
                {
                    Log("Device readying: {0}", docproc.Handle.DeviceName);
                    ClsLogging.writefile("Device readying: {0}" + docproc.Handle.DeviceName, ClsLogging.LogType.DigiCheckAdaptive_Process);
                };
                docproc.ReadyToProcess += (d) =>
                {
                    Log("Device ready: {0}", docproc.Handle.DeviceName);
                    ClsLogging.writefile("Device ready: {0}" + docproc.Handle.DeviceName, ClsLogging.LogType.DigiCheckAdaptive_Process);

                    Log("Starting flow for device {0}.", docproc.Handle.DeviceName);
                    ClsLogging.writefile("Starting flow for device {0}." + docproc.Handle.DeviceName, ClsLogging.LogType.DigiCheckAdaptive_Process);

                    docproc.pEndRearLine1 = "";
                    ClsScanners.isReady = true;
                };
                // Going idle always powers the device down, which ends the batch through
                // PoweredDown. The next AttachEvent then powers up again because PoweredDown
                // clears isReady.
                docproc.Idle += (d) =>
                {
                    ClsLogging.writefile("Device in idle: {0}." + docproc.Handle.DeviceName, ClsLogging.LogType.DigiCheckAdaptive_Process);
                    Log("Device in idle: {0}", docproc.Handle.DeviceName);
                    docproc.PowerDown();
                };
                // Codelines are copied onto records only when both lists have the same length; for
                // example 3 records and 2 codelines leave every micr unset. After publishing, it
                // clears isReady, sets isScanningCompleted and starts empty lists for the next
                // batch.
                docproc.PoweredDown += (d) =>
                {
                    ClsLogging.writefile("Device powered down: {0}" + docproc.Handle.DeviceName, ClsLogging.LogType.DigiCheckAdaptive_Process);
                    Log("Device powered down: {0}", docproc.Handle.DeviceName);
                    if (lstchequeScannedImageList.Count > 0)
                    {
                        ClsLogging.writefile("Total chq scanned are " + Convert.ToString(lstchequeScannedImageList.Count), ClsLogging.LogType.DigiCheckAdaptive_Process);
                        ClsLogging.writefile("Total Micr list count are " + Convert.ToString(lstMicr.Count), ClsLogging.LogType.DigiCheckAdaptive_Process);
                        for (int i = 0; i < lstchequeScannedImageList.Count; i++)
                        {
                            if (lstMicr.Count == lstchequeScannedImageList.Count)
                            {
                                ClsLogging.writefile("Micr no is: " + Convert.ToString(lstMicr[i]) + " Cheque No: " + Convert.ToString(i), ClsLogging.LogType.DigiCheckAdaptive_Process);
                                lstchequeScannedImageList[i].micr = lstMicr[i];
                            }
                        }
                    }
                    DigiCheckAdaptiveDetails.lstDigiCheckAdaptiveDetails = lstchequeScannedImageList;
                    ClsScanners.isReady = false;
                    ClsScanners.isScanningCompleted = true;
                    ClsLogging.writefile("isScanningCompleted status set as true in PoweredDown", ClsLogging.LogType.DigiCheckAdaptive_Process);
                    objChequeScannedImage = new chequeScannedImageList();
                    lstchequeScannedImageList = new List<chequeScannedImageList>();
                    lstMicr = new List<string>();
                };
                docproc.Warning += (d) =>
                {
                    ClsLogging.writefile("Device {0} warning: {1}" + docproc.Handle.DeviceName + docproc.wAlert.ToString(), ClsLogging.LogType.DigiCheckAdaptive_Process);
                    Log("Device {0} warning: {1}", docproc.Handle.DeviceName, docproc.wAlert);
                };
                // A device exception stops the flow, FlowStopped then calls GoIdle, and Idle
                // powers down, so an exception still ends in PoweredDown and publishes whatever
                // was collected.
                docproc.ExceptionInProgress += (d) =>
                {
                    ClsLogging.writefile("Device exception in progress {0}" + docproc.Handle.DeviceName, ClsLogging.LogType.DigiCheckAdaptive_Process);
                    Log("Device exception in progress: {0}", docproc.Handle.DeviceName);
                    docproc.FlowStop();
                };
                docproc.ExceptionComplete += (d) =>
                {
                    ClsLogging.writefile("Device exception complete: {0}" + docproc.Handle.DeviceName, ClsLogging.LogType.DigiCheckAdaptive_Process);
                    Log("Device exception complete: {0}", docproc.Handle.DeviceName);

                };
                docproc.FlowStopped += (d) =>
                {
                    ClsLogging.writefile("Flow stopped for device {0}" + docproc.Handle.DeviceName, ClsLogging.LogType.DigiCheckAdaptive_Process);
                    Log("Flow stopped for device {0}.", docproc.Handle.DeviceName);
                    docproc.GoIdle();

                };
                docproc.Disconnected += (d) =>
                {
                    ClsLogging.writefile("Device {0} disconnected" + docproc.Handle.DeviceName, ClsLogging.LogType.DigiCheckAdaptive_Process);
                    Log("Device {0} disconnected.", docproc.Handle.DeviceName);
                };
                // Builds a record only when DocImageComplete stored bitmaps under this document's
                // cAppDocDIN, the id that DocReadComplete assigned through pAppDocDIN. A document
                // without stored images adds no record and does not advance the serial number.
                docproc.DocComplete += (d) =>
                {
                    objChequeScannedImage = new chequeScannedImageList();

                    ClsLogging.writefile("DocComplete {0}." + docproc.Handle.DeviceName, ClsLogging.LogType.DigiCheckAdaptive_Process);
                    Log("DocComplete {0}.", docproc.Handle.DeviceName);
                    if (images.TryGetValue(docproc.cAppDocDIN, out bitmaps))
                    {
                        var start = DateTime.Now;
                        ClsLogging.writefile("Image Start : ", ClsLogging.LogType.DigiCheckAdaptive_Process);
                        strFilePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
                        strFilePath = strFilePath.Substring(6) + "\\Sample\\";

                        if (!Directory.Exists(strFilePath))
                        {
                            Directory.CreateDirectory(strFilePath);
                        }
                        // The temporary file names are fixed, so the previous document's files are
                        // deleted first and only one document's images are on disk at a time.
                        if (System.IO.File.Exists(strFilePath + "DigiTempBack1.jpeg"))
                        {
                            System.IO.File.Delete(strFilePath + "DigiTempBack1.jpeg");
                        }
                        if (System.IO.File.Exists(strFilePath + "DigiTempFront1.jpeg"))
                        {
                            System.IO.File.Delete(strFilePath + "DigiTempFront1.jpeg");
                        }

                        try
                        {
                            // Slot 0 holds the first front image. It is copied into a new Bitmap,
                            // saved as JPEG and reloaded, so that ImageToByte produces
                            // JPEG-encoded bytes.
                            using (var tempBitmap = new Bitmap(bitmaps[0]))
                                tempBitmap.Save(strFilePath + "DigiTempFront1.jpeg", System.Drawing.Imaging.ImageFormat.Jpeg);

                            Image returnImage = Image.FromFile(strFilePath + "DigiTempFront1.jpeg");
                            objChequeScannedImage.frontImage = ImageToByte(returnImage);
                            // Image.FromFile keeps the file locked until disposal; disposing lets
                            // the next document delete and rewrite the file.
                            returnImage.Dispose();
                        }
                        catch (Exception ex)
                        {
                            ClsLogging.writefile("Exception in front Image data-DoComplete", ClsLogging.LogType.DigiCheckAdaptive_Process);
                            ClsLogging.writefile("Exception" + ex.Message, ClsLogging.LogType.DigiCheckAdaptive_Exception);
                            ClsLogging.writefile("StackTrace " + ex.StackTrace, ClsLogging.LogType.DigiCheckAdaptive_Exception);
                        }
                        // Slot 2 holds the first rear image. If either side fails, the record is
                        // still added with that image left unset.
                        try
                        {
                            using (var tempBitmap = new Bitmap(bitmaps[2]))
                                tempBitmap.Save(strFilePath + "DigiTempBack1.jpeg", System.Drawing.Imaging.ImageFormat.Jpeg);

                            Image returnImage = Image.FromFile(strFilePath + "DigiTempBack1.jpeg");
                            objChequeScannedImage.backImage = ImageToByte(returnImage);
                            returnImage.Dispose();
                        }
                        catch (Exception ex)
                        {
                            ClsLogging.writefile("Exception in back Image data", ClsLogging.LogType.DigiCheckAdaptive_Process);
                            ClsLogging.writefile("Exception" + ex.Message, ClsLogging.LogType.DigiCheckAdaptive_Exception);
                            ClsLogging.writefile("StackTrace " + ex.StackTrace, ClsLogging.LogType.DigiCheckAdaptive_Exception);
                        }
                        ClsLogging.writefile("CurrentChequeCount is " + Convert.ToString(CurrentChequeCount), ClsLogging.LogType.DigiCheckAdaptive_Process);
                        objChequeScannedImage.serialNo = CurrentChequeCount;
                        lstchequeScannedImageList.Add(objChequeScannedImage);
                        CurrentChequeCount++;
                        ClsLogging.writefile("Image End : ", ClsLogging.LogType.DigiCheckAdaptive_Process);
                        // Disposes every slot, including the ones that were never shown; the
                        // null-conditional call skips empty slots.
                        foreach (Bitmap bitmap in bitmaps)
                        {
                            bitmap?.Dispose();
                        }
                        images.Remove(docproc.cAppDocDIN);
                        Debug.WriteLine("Display images: " + (DateTime.Now - start).TotalMilliseconds.ToString());
                    }
                };
                // Gets or creates a five-slot array for imgDocId. Slots: 0 first front, 1 second
                // front, 2 first rear, 3 second rear, 4 snippet. Each nonzero-size device buffer
                // is copied from unmanaged memory into a managed byte array and handed to
                // TiffHelper.TryFromData. A zero size leaves its slot null, and a failure appends
                // to crashFile and leaves the slot unchanged.
                docproc.DocImageComplete += (d) =>
                {
                    Bitmap[] bitmaps;
                    if (!images.TryGetValue(docproc.imgDocId, out bitmaps))
                    {
                        bitmaps = new Bitmap[5];
                        images[docproc.imgDocId] = bitmaps;
                    }
                    var start = DateTime.Now;
                    if (docproc.img1FrontSize != 0)
                    {
                        try
                        {
                            // The size is cast to int for ReadBytes. The "as Bitmap" cast yields
                            // null when the returned object is not a Bitmap.
                            bitmaps[0] = TiffHelper.TryFromData(new BinaryReader(new UnmanagedMemoryStream((byte*)docproc.img1FrontPtr, docproc.img1FrontSize)).ReadBytes((int)docproc.img1FrontSize)) as Bitmap;
                        }
                        catch (Exception ex)
                        {
                            File.AppendAllText(crashFile, ex.ToString());
                        }
                    }
                    if (docproc.img2FrontSize != 0)
                    {
                        try
                        {
                            bitmaps[1] = TiffHelper.TryFromData(new BinaryReader(new UnmanagedMemoryStream((byte*)docproc.img2FrontPtr, docproc.img2FrontSize)).ReadBytes((int)docproc.img2FrontSize)) as Bitmap;
                        }
                        catch (Exception ex)
                        {
                            File.AppendAllText(crashFile, ex.ToString());
                        }
                    }
                    if (docproc.img1RearSize != 0)
                    {
                        try
                        {
                            bitmaps[2] = TiffHelper.TryFromData(new BinaryReader(new UnmanagedMemoryStream((byte*)docproc.img1RearPtr, docproc.img1RearSize)).ReadBytes((int)docproc.img1RearSize)) as Bitmap;
                        }
                        catch (Exception ex)
                        {
                            File.AppendAllText(crashFile, ex.ToString());
                        }
                    }
                    if (docproc.img2RearSize != 0)
                    {
                        try
                        {
                            bitmaps[3] = TiffHelper.TryFromData(new BinaryReader(new UnmanagedMemoryStream((byte*)docproc.img2RearPtr, docproc.img2RearSize)).ReadBytes((int)docproc.img2RearSize)) as Bitmap;
                        }
                        catch (Exception ex)
                        {
                            File.AppendAllText(crashFile, ex.ToString());
                        }
                    }
                    if (docproc.imgSnippetSize != 0)
                    {
                        try
                        {
                            bitmaps[4] = TiffHelper.TryFromData(new BinaryReader(new UnmanagedMemoryStream((byte*)docproc.imgSnippetPtr, docproc.imgSnippetSize)).ReadBytes((int)docproc.imgSnippetSize)) as Bitmap;
                        }
                        catch (Exception ex)
                        {
                            File.AppendAllText(crashFile, ex.ToString());
                        }
                    }
                    Debug.WriteLine("Images: " + (DateTime.Now - start).TotalMilliseconds.ToString());
                };
                docproc.DocImageSnippetComplete += (d) =>
                {
                };
                // Takes the first non-null codeline of the three readers. A non-empty codeline is
                // added only if it is not already listed, while null or empty ones are always
                // added; for example reading "X" twice adds it once, the counts then differ, and
                // no micr is assigned at power-down. The document is then endorsed if required and
                // accepted into pocket 1.
                docproc.DocReadComplete += (d) =>
                {
                    Log("DocReadComplete: {0}", docproc.Handle.DeviceName);
                    ClsLogging.writefile("DocReadComplete: {0}" + docproc.Handle.DeviceName, ClsLogging.LogType.DigiCheckAdaptive_Process);

                    var codeline = docproc.rRdr1CodeLine ?? docproc.rRdr2CodeLine ?? docproc.rRdr3CodeLine;
                    ClsLogging.writefile("Micr No is : {0}" + codeline, ClsLogging.LogType.DigiCheckAdaptive_Process);
                    ClsLogging.writefile("MicrList COunt is" + Convert.ToString(lstMicr.Count), ClsLogging.LogType.DigiCheckAdaptive_Process);
                    if (!lstMicr.Contains(codeline) || string.IsNullOrEmpty(codeline))
                    {
                        lstMicr.Add(codeline);
                        ClsLogging.writefile("Micr no added in list. MicrList COunt is" + Convert.ToString(lstMicr.Count), ClsLogging.LogType.DigiCheckAdaptive_Process);
                    }
                    else
                    {
                        ClsLogging.writefile("Micr no is alredyy exist in list", ClsLogging.LogType.DigiCheckAdaptive_Process);
                    }

                    Log("Codeline: {0}", docproc.rRdr1CodeLine ?? docproc.rRdr2CodeLine ?? docproc.rRdr3CodeLine);

                    if (InputParameter.IsEndorsementRequired == true)
                    {
                        EndorseThisDoc(docproc);
                    }
                    docproc.pImgCarDocType = 0;
                    docproc.pImgOptions = 79;
                    docproc.pStkPocket = 1;
                    // Sets the application DIN to the reader's document id; DocComplete later
                    // looks up the images under this DIN.
                    docproc.pAppDocDIN = docproc.rRdrDocId;
                    docproc.pSorterId = 0;
                    docproc.pStmpOptions = 0;
                    docproc.DocAccept();
                    docproc.DocProcess();
                };

                // Requests power-up only when not ready. The calling thread then blocks for three
                // seconds.
                if (!ClsScanners.isReady)
                {
                    Log("First time PowerUp requested.");
                    ClsLogging.writefile("First time PowerUp requested", ClsLogging.LogType.DigiCheckAdaptive_Process);
                    docproc.PowerUp();
                    Thread.Sleep(3000);
                }
            }
            catch (Exception ex)
            {
                ClsScanners.isScanningCompleted = true;
                ClsLogging.writefile("isScanningCompleted status set as true in AttachEvent exception ", ClsLogging.LogType.DigiCheckAdaptive_Exception);
                ClsLogging.writefile("Exception" + ex.Message, ClsLogging.LogType.DigiCheckAdaptive_Exception);
                ClsLogging.writefile("StackTrace " + ex.StackTrace, ClsLogging.LogType.DigiCheckAdaptive_Exception);
            }
        }

        /// <summary>
        /// Resets batch state the same way AttachEvent does and returns a "code|message" status:
        /// "1|Success" when the flow starts, or "0|" plus a reason when the device is not ready or
        /// an exception occurs. It clears isScanningCompleted on entry and sets it back to true on
        /// either failure path, so only a started flow leaves it false until PoweredDown.
        /// </summary>
        public void ConnectStart(DocumentProcessorBase docproc, out ScanChequeStatus objScanChequeStatus)
        {
            ClsLogging.writefile("lstMicr count before starting is " + Convert.ToString(lstMicr.Count), ClsLogging.LogType.DigiCheckAdaptive_Process);
            lstMicr = new List<string>();
            objChequeScannedImage = new chequeScannedImageList();
            lstchequeScannedImageList = new List<chequeScannedImageList>();
            CurrentChequeCount = 1;
            ClsLogging.writefile("lstMicr count after starting is " + Convert.ToString(lstMicr.Count), ClsLogging.LogType.DigiCheckAdaptive_Process);
            ClsLogging.writefile("isScanningCompleted status in ConnectStart:" + Convert.ToString(ClsScanners.isScanningCompleted), ClsLogging.LogType.DigiCheckAdaptive_Process);
            objScanChequeStatus = new ScanChequeStatus();
            ClsScanners.isScanningCompleted = false;

            try
            {
                objScanChequeStatus.ChqResult = string.Empty;
                objScanChequeStatus.ChqResult = "1|Success";
                // Clears the static instrument fields so that values from a previous scan are not
                // reported again.
                InstrumentDetailsDigiCheckAdaptive.MICR = null;
                InstrumentDetailsDigiCheckAdaptive.FrontImage = null;
                InstrumentDetailsDigiCheckAdaptive.BackImage = null;

                ClsLogging.writefile("Device State: {0}" + docproc.Handle.DeviceState.ToString() + docproc.ledState.ToString(), ClsLogging.LogType.DigiCheckAdaptive_Process);

                if (!ClsScanners.isReady)
                {
                    Log("PowerUp requested.");
                    objScanChequeStatus.ChqResult = "0|PowerUp not happened properly in scanner.";
                    ClsLogging.writefile("PowerUp not happened properly in scanner.", ClsLogging.LogType.DigiCheckAdaptive_Process);
                    ClsScanners.isScanningCompleted = true;
                    ClsLogging.writefile("isScanningCompleted status set as true in ConnectStart powerUp condition ", ClsLogging.LogType.DigiCheckAdaptive_Process);
                    ClsLogging.writefile("Device State: {0}" + docproc.Handle.DeviceState.ToString(), ClsLogging.LogType.DigiCheckAdaptive_Process);
                }
                else
                {
                    docproc.FlowStart(FlowMode.AutoFeed);
                    ClsLogging.writefile("Device State: {0}" + docproc.Handle.DeviceState.ToString(), ClsLogging.LogType.DigiCheckAdaptive_Process);
                }
            }
            catch (Exception ex)
            {
                objScanChequeStatus.ChqResult = "0|" + ex.Message;
                ClsScanners.isScanningCompleted = true;
                ClsLogging.writefile("isScanningCompleted status set as true in ConnectStart exception ", ClsLogging.LogType.DigiCheckAdaptive_Exception);
                ClsLogging.writefile("Exception" + ex.Message, ClsLogging.LogType.DigiCheckAdaptive_Exception);
                ClsLogging.writefile("StackTrace " + ex.StackTrace, ClsLogging.LogType.DigiCheckAdaptive_Exception);
            }
        }

        private void Log(string format, params object[] args)
        {
        }

        /// <summary>
        /// Passes the message, the stack trace and a newline as the three format arguments.
        /// </summary>
        private void Log(Exception ex)
        {
            Log("Unhandled Exception: {0} at {1}.{2}", ex.Message, ex.StackTrace, Environment.NewLine);
        }

        /// <summary>
        /// ImageConverter returns the image encoded in its own stored format, so an image loaded
        /// from a JPEG file yields JPEG bytes.
        /// </summary>
        public static byte[] ImageToByte(Image img)
        {
            ImageConverter converter = new ImageConverter();
            return (byte[])converter.ConvertTo(img, typeof(byte[]));
        }
    }
}

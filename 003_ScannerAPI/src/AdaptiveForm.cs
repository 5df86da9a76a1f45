/*
 * Drives a cheque scanner through a DocumentProcessorBase: it writes the endorsement, image and
 * reader setup files, attaches the device event handlers once, powers the device up, and starts a
 * sidelining flow on request. For each document, DocImageComplete decodes raw image buffers into a
 * five-slot Bitmap array keyed by document id, DocReadComplete records the codeline and accepts
 * the document, and DocComplete turns the first front and rear images into JPEG bytes stored as
 * one list entry per cheque. When the device idles and powers down, codelines are paired with
 * cheque entries by index and the list is published to DigiCheckAdaptiveDetails. ExtractResources
 * must run before the PoweredUp handler fires, because that handler reads the ini paths it sets,
 * and ConnectStart needs ClsScanners.isReady, which is set by the ReadyToProcess handler. Static
 * flags on ClsScanners and InputParameter carry readiness, first-start and completion state
 * between these steps and the callers.
 */
using libdocprocsharp;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using AlmeRia;
using AlmeRia.Properties;

namespace AlmeRia
{
    /// <summary>
    /// Form subclass whose designer setup is minimal; its real work is the scan session state held
    /// in the fields below, which the handlers attached in AttachEvent change.
    /// </summary>
    public class AdaptiveForm : Form
    {
        public PictureBox[] defaultImages;
        /// <summary>
        /// Captured once at construction from the static scanStart flag. If another instance has
        /// already set scanStart, this instance never attaches handlers. After the first attach it
        /// is set to false, so handlers are attached at most once per instance.
        /// </summary>
        bool bInitEvents = !InputParameter.scanStart;
        public int defaultImageIndex = 0;
        /// <summary>
        /// Assigned only inside the branches of ExtractResources that rewrite endorse.ini, so it
        /// stays null when no rewrite happens; the PoweredUp handler passes it to the device as is.
        /// </summary>
        public string endorseini;
        public string imageini;
        public string readerini;
        /// <summary>
        /// Keyed by document id. DocImageComplete fills it under imgDocId, and DocComplete reads
        /// and removes it under cAppDocDIN, so a document's images are used only when those two ids
        /// match. Slots are 0 first front, 1 second front, 2 first rear, 3 second rear, 4 snippet.
        /// </summary>
        public Dictionary<uint, Bitmap[]> images = new Dictionary<uint, Bitmap[]>();
        /// <summary>
        /// Relative file name built from the tick count, so it resolves against the current working
        /// directory; DocImageComplete appends image decode exceptions to it.
        /// </summary>
        public string crashFile = Environment.TickCount + ".txt";
        public string logFile = "Runtime\\traces\\" + Environment.TickCount + ".txt";
        public bool alternatePockets = false;
        public StreamWriter logWriter = null;
        public Thread logThread;
        public Queue<string> logQueue;
        public Queue<IAsyncResult> invokeQueue;
        public object lockLog = new object();
        public object lockInvoke = new object();
        public AutoResetEvent logEvent;
        public StringBuilder logMessages;
        public bool formShown = false;

        /// <summary>
        /// Out target of the dictionary lookup in DocComplete; it refers to the current document's
        /// array only while that handler runs, and the array's bitmaps are disposed before it
        /// returns.
        /// </summary>
        public Bitmap[] bitmaps;
        private string strFilePath = string.Empty;
        /// <summary>
        /// Entry being built for the current document. DocComplete replaces it with a fresh object
        /// before filling it, so each item added to the list is a distinct instance.
        /// </summary>
        private chequeScannedImageList objChequeScannedImage = new chequeScannedImageList();
        /// <summary>
        /// One entry per document that reached DocComplete with images, in completion order; its
        /// index lines up with lstMicr only when both lists grew in step.
        /// </summary>
        private List<chequeScannedImageList> lstchequeScannedImageList = new List<chequeScannedImageList>();
        /// <summary>
        /// Codelines in read order. Duplicate non-empty codelines are skipped, which can leave this
        /// list shorter than the cheque list, and then PoweredDown assigns no codeline at all.
        /// </summary>
        private List<string> lstMicr = new List<string>();
        /// <summary>
        /// One-based serial for the next cheque entry; it is reset to 1 in AttachEvent,
        /// ConnectStart and PoweredDown so each session starts numbering again.
        /// </summary>
        private int CurrentChequeCount = 1;
        private string pagetype = string.Empty;
        private System.ComponentModel.IContainer components = null;


        public AdaptiveForm()
        {
            // Designer failures are logged and swallowed, so the form is still constructed with
            // whatever setup succeeded.
            try
            {
                InitializeComponent();
            }
            catch (Exception ex)
            {
                ClsLogging.writefile("Exception" + ex.Message, ClsLogging.LogType.DigiCheckAdaptive_Exception);
                ClsLogging.writefile("StackTrace " + ex.StackTrace, ClsLogging.LogType.DigiCheckAdaptive_Exception);
            }
        }

        /// <summary>
        /// Reads endorse.ini from the assembly folder and rewrites its two preset endorsement lines
        /// to =1 or =0 according to IsEndorsementRequired. It then always overwrites image.ini and
        /// reader.ini from embedded resources. There is no catch here, so a missing endorse.ini
        /// throws to the caller.
        /// </summary>
        public void ExtractResources()
        {
            string appPath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);

            string rearline1 = string.Empty;
            string rearline2 = string.Empty;
            string rearline3 = string.Empty;
            string presetendorsement = string.Empty;
            string pagepresetendorsement = string.Empty;

            // ReadLines enumerates lazily and closes the file when the loop ends. Each match keeps
            // the whole line including its key, for example PRESETENDORSEMENT=0. If a key appears
            // twice, the later line wins. PAGEPRESETENDORSEMENT= does not start with
            // PRESETENDORSEMENT=, so the two checks never capture the same line.
            var allLines = File.ReadLines(Path.Combine(appPath, "endorse.ini"));
            foreach (var line in allLines)
            {
                if (line.StartsWith("ENDREARLINE1="))
                {
                    rearline1 = line;
                }
                if (line.StartsWith("ENDREARLINE2="))
                {
                    rearline2 = line;
                }
                if (line.StartsWith("ENDREARLINE3="))
                {
                    rearline3 = line;
                }
                if (line.StartsWith("PRESETENDORSEMENT="))
                {
                    presetendorsement = line;
                }
                if (line.StartsWith("PAGEPRESETENDORSEMENT="))
                {
                    pagepresetendorsement = line;
                }
            }

            //Endorsement
            string rearLine1 = string.Empty;
            string rearLine2 = string.Empty;
            string rearLine3 = string.Empty;
            string presetEndorsement = string.Empty;
            string pagePresetEndorsement = string.Empty;
            // If a key is absent, its captured line stays empty. Every rewrite branch then reaches
            // String.Replace with an empty search string, which throws ArgumentException.
            ClsLogging.writefile("Preset Endorsement line is " + presetendorsement, ClsLogging.LogType.DigiCheckAdaptive_Process);
            ClsLogging.writefile("Page Preset Endorsement line is " + pagepresetendorsement, ClsLogging.LogType.DigiCheckAdaptive_Process);
            // String.Replace works on substrings of the whole file, so the search text
            // PRESETENDORSEMENT=0 also matches inside PAGEPRESETENDORSEMENT=0. With both lines at
            // =0 and endorsement required, the first Replace turns both lines to =1 and the second
            // finds nothing left. The result is the same as two separate line replacements.
            if (InputParameter.IsEndorsementRequired)
            {
                presetEndorsement = "PRESETENDORSEMENT=1";
                pagePresetEndorsement = "PAGEPRESETENDORSEMENT=1";
                // Before any session has started, the file is rewritten unconditionally. Later it
                // is rewritten only when a trimmed line differs from the wanted value. Because the
                // untrimmed line is the search text, any surrounding whitespace on it is replaced
                // away as well.
                if (InputParameter.scanStart == false)
                {
                    ClsLogging.writefile("Endorsement line is replaced based on the initialized.", ClsLogging.LogType.DigiCheckAdaptive_Process);
                    File.WriteAllText(endorseini = Path.Combine(appPath, "endorse.ini"), File.ReadAllText(Path.Combine(appPath, "endorse.ini")).Replace(presetendorsement, presetEndorsement).Replace(pagepresetendorsement, pagePresetEndorsement));
                }
                else if (presetendorsement.Trim() != presetEndorsement || pagepresetendorsement.Trim() != pagePresetEndorsement)
                {
                    File.WriteAllText(endorseini = Path.Combine(appPath, "endorse.ini"), File.ReadAllText(Path.Combine(appPath, "endorse.ini")).Replace(presetendorsement, presetEndorsement).Replace(pagepresetendorsement, pagePresetEndorsement));
                }
            }
            else
            {
                presetEndorsement = "PRESETENDORSEMENT=0";
                pagePresetEndorsement = "PAGEPRESETENDORSEMENT=0";
                if (InputParameter.scanStart == false)
                {
                    ClsLogging.writefile("Endorsement line is replaced based on the initialized.", ClsLogging.LogType.DigiCheckAdaptive_Process);
                    File.WriteAllText(endorseini = Path.Combine(appPath, "endorse.ini"), File.ReadAllText(Path.Combine(appPath, "endorse.ini")).Replace(presetendorsement, presetEndorsement).Replace(pagepresetendorsement, pagePresetEndorsement));
                }
                else if (presetendorsement.Trim() != presetEndorsement || pagepresetendorsement.Trim() != pagePresetEndorsement)
                {
                    File.WriteAllText(endorseini = Path.Combine(appPath, "endorse.ini"), File.ReadAllText(Path.Combine(appPath, "endorse.ini")).Replace(presetendorsement, presetEndorsement).Replace(pagepresetendorsement, pagePresetEndorsement));
                }
            }
            // The paths are kept in fields because the PoweredUp handler hands them to the device
            // before GoReadyToProcess.
            File.WriteAllText(imageini = Path.Combine(appPath, "image.ini"), Properties.Resource.image);
            File.WriteAllText(readerini = Path.Combine(appPath, "reader.ini"), Properties.Resource.reader);
        }

        /// <summary>
        /// Resets the per-session lists, creates fresh log queues, attaches the device handlers on
        /// the first eligible call only, then requests power-up if the device is not ready. It is
        /// unsafe because DocImageComplete reads image buffers through raw pointers.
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
                logEvent = new AutoResetEvent(false);
                logMessages = new StringBuilder();

                // Setting the static scanStart here changes later ExtractResources calls to
                // rewrite only on difference, and makes any instance created afterwards skip
                // attaching handlers.
                if (bInitEvents && (InputParameter.scanStart == false))
                {
                    InputParameter.scanStart = true;
                    // Power sequence driven by these handlers: PowerUp, then PoweringUp, PoweredUp
                    // (applies the ini paths and calls GoReadyToProcess), Readying, and
                    // ReadyToProcess (sets isReady).
                    docproc.Connected += delegate (IntPtr d) {
                        this.Log("Track connected: {0}", docproc.Handle);
                        ClsLogging.writefile("Track connected: {0}" + docproc.Handle, ClsLogging.LogType.DigiCheckAdaptive_Process);
                    };

                    docproc.PoweringUp += delegate (IntPtr d) {
                        this.Log("Device powering up: {0}", docproc.Handle.DeviceName);
                        ClsLogging.writefile("Device powering up: {0}" + docproc.Handle.DeviceName, ClsLogging.LogType.DigiCheckAdaptive_Process);
                    };

                    // The three setup paths must be assigned before GoReadyToProcess. A failure
                    // result is only logged, so isReady stays false and the next ConnectStart
                    // reports that power-up did not happen.
                    docproc.PoweredUp += delegate (IntPtr d) {
                        this.Log("Device powered up: {0}", docproc.Handle.DeviceName);
                        ClsLogging.writefile("Device powered up: {0}" + docproc.Handle.DeviceName, ClsLogging.LogType.DigiCheckAdaptive_Process);
                        docproc.iEndFontSetup = endorseini;
                        docproc.iImgCarSetupFilePath = imageini;
                        docproc.iRdrFontLoadPath = readerini;
                        var result = docproc.GoReadyToProcess();
                        if (result != DpError.Success)
                        {
                            ClsLogging.writefile("Error when trying to GoReadyToProcess: {0}" + result, ClsLogging.LogType.DigiCheckAdaptive_Process);
                            this.Log("Error when trying to GoReadyToProcess: {0}", result);
                        }
                    };

                    docproc.Readying += delegate (IntPtr d) {
                        this.Log("Device readying: {0}", docproc.Handle.DeviceName);
                        ClsLogging.writefile("Device readying: {0}" + docproc.Handle.DeviceName, ClsLogging.LogType.DigiCheckAdaptive_Process);
                    };

                    // ClsScanners.isReady is the flag that both ConnectStart and the power-up
                    // check in AttachEvent test.
                    docproc.ReadyToProcess += delegate (IntPtr d) {
                        this.Log("Device ready: {0}", docproc.Handle.DeviceName);
                        ClsLogging.writefile("Device ready: {0}" + docproc.Handle.DeviceName, ClsLogging.LogType.DigiCheckAdaptive_Process);
                        this.Log("Starting flow for device {0}.", docproc.Handle.DeviceName);
                        ClsLogging.writefile("Starting flow for device {0}." + docproc.Handle.DeviceName, ClsLogging.LogType.DigiCheckAdaptive_Process);

                        docproc.pEndRearLine1 = "";
                        ClsScanners.isReady = true;
                    };

                    // Every return to idle powers the device down. The PoweredDown handler then
                    // clears isReady, so the next scan needs AttachEvent to request PowerUp again.
                    docproc.Idle += delegate (IntPtr d) {
                        this.Log("Device in idle: {0}", docproc.Handle.DeviceName);
                        ClsLogging.writefile("Device in idle: {0}." + docproc.Handle.DeviceName, ClsLogging.LogType.DigiCheckAdaptive_Process);
                        docproc.PowerDown();
                    };

                    // Finishes a session. Codelines are copied onto cheque entries by index only
                    // when the counts are equal. For example, three cheques with three codelines
                    // each get theirs, while three cheques with two codelines get none. The list
                    // reference is published and the field is then replaced, so the next session
                    // does not modify the published list.
                    docproc.PoweredDown += new PoweredDownDelegate((IntPtr d) =>
                    {
                        ClsLogging.writefile("Device powered down: {0}" + docproc.Handle.DeviceName, ClsLogging.LogType.DigiCheckAdaptive_Process);
                        this.Log("Device powered down: {0}", docproc.Handle.DeviceName);
                        if (lstchequeScannedImageList.Count > 0)
                        {
                            ClsLogging.writefile("Total chq scanned are " + Convert.ToString(lstchequeScannedImageList.Count), ClsLogging.LogType.DigiCheckAdaptive_Process);
                            ClsLogging.writefile("Total Micr list count are " + Convert.ToString(lstMicr.Count), ClsLogging.LogType.DigiCheckAdaptive_Process);
                            for (int x = 0; x < lstchequeScannedImageList.Count; x++)
                            {
                                if (lstMicr.Count == lstchequeScannedImageList.Count)
                                {
                                    ClsLogging.writefile("Micr no is: " + Convert.ToString(lstMicr[x]) + " Cheque No: " + Convert.ToString(x), ClsLogging.LogType.DigiCheckAdaptive_Process);
                                    lstchequeScannedImageList[x].micr = lstMicr[x];
                                }
                            }
                        }
                        DigiCheckAdaptiveDetails.lstDigiCheckAdaptiveDetails = lstchequeScannedImageList;
                        ClsScanners.isReady = false;
                        // Completion is signalled only through this static flag; after power-down
                        // the session fields are reset for the next flow.
                        ClsScanners.isScanningCompleted = true;
                        ClsLogging.writefile("isScanningCompleted status set as true in PoweredDown", ClsLogging.LogType.DigiCheckAdaptive_Process);
                        objChequeScannedImage = new chequeScannedImageList();
                        lstchequeScannedImageList = new List<chequeScannedImageList>();
                        lstMicr = new List<string>();
                        CurrentChequeCount = 1;
                    });

                    docproc.Warning += delegate (IntPtr d) {
                        ClsLogging.writefile("Device {0} warning: {1}" + docproc.Handle.DeviceName + docproc.wAlert.ToString(), ClsLogging.LogType.DigiCheckAdaptive_Process);
                        this.Log("Device {0} warning: {1}", docproc.Handle.DeviceName, docproc.wAlert);
                    };

                    // Shutdown chain on a device exception: FlowStop, then FlowStopped calls
                    // GoIdle, Idle calls PowerDown, and PoweredDown publishes whatever was scanned
                    // so far.
                    docproc.ExceptionInProgress += delegate (IntPtr d) {
                        ClsLogging.writefile("Device exception in progress {0}" + docproc.Handle.DeviceName, ClsLogging.LogType.DigiCheckAdaptive_Process);
                        this.Log("Device exception in progress: {0}", docproc.Handle.DeviceName);
                        docproc.FlowStop();
                    };

                    docproc.ExceptionComplete += delegate (IntPtr d) {

                        ClsLogging.writefile("Device exception complete: {0}" + docproc.Handle.DeviceName, ClsLogging.LogType.DigiCheckAdaptive_Process);
                        this.Log("Device exception complete: {0}", docproc.Handle.DeviceName);
                    };

                    docproc.FlowStopped += delegate (IntPtr d) {
                        ClsLogging.writefile("Flow stopped for device {0}" + docproc.Handle.DeviceName, ClsLogging.LogType.DigiCheckAdaptive_Process);
                        this.Log("Flow stopped for device {0}.", docproc.Handle.DeviceName);
                        docproc.GoIdle();
                    };

                    docproc.Disconnected += delegate (IntPtr d) {
                        ClsLogging.writefile("Device {0} disconnected" + docproc.Handle.DeviceName, ClsLogging.LogType.DigiCheckAdaptive_Process);
                        this.Log("Device {0} disconnected.", docproc.Handle.DeviceName);
                    };

                    // Converts the images decoded for this document into byte arrays. Only slot 0
                    // (first front) and slot 2 (first rear) are kept; all five slots are disposed
                    // afterwards. Nothing is added to the list when no image array exists for
                    // cAppDocDIN.
                    docproc.DocComplete += delegate (IntPtr d) {
                        objChequeScannedImage = new chequeScannedImageList();
                        ClsLogging.writefile("DocComplete {0}." + docproc.Handle.DeviceName, ClsLogging.LogType.DigiCheckAdaptive_Process);
                        this.Log("DocComplete {0}.", docproc.Handle.DeviceName);
                        if (images.TryGetValue(docproc.cAppDocDIN, out bitmaps))
                        {
                            DateTime startdt = DateTime.Now;

                            ClsLogging.writefile("Image Start : ", ClsLogging.LogType.DigiCheckAdaptive_Process);

                            // CodeBase is a file URI, and GetDirectoryName yields a string such as
                            // file:\C:\App. Substring(6) strips the six characters file:\ to give
                            // C:\App, and the folder becomes C:\App\Sample\.
                            strFilePath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase);
                            strFilePath = strFilePath.Substring(6) + "\\Sample\\";
                            if (!Directory.Exists(strFilePath))
                            {
                                Directory.CreateDirectory(strFilePath);
                            }
                            // The same two file names are reused for every document, so only the
                            // most recent cheque's images remain on disk.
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
                                // The bitmap is copied and saved as JPEG, then reloaded from the
                                // file so that ImageToByte encodes JPEG data. If slot 0 is null,
                                // the constructor throws, the catch logs it, and the entry keeps
                                // no front image.
                                using (Bitmap imgfront = new Bitmap(bitmaps[0]))
                                {
                                    imgfront.Save(strFilePath + "DigiTempFront1.jpeg", ImageFormat.Jpeg);
                                }
                                // Image.FromFile keeps the file open until Dispose; disposing
                                // after conversion lets the next document delete and rewrite the
                                // file.
                                Image fronttemp = Image.FromFile(strFilePath + "DigiTempFront1.jpeg");

                                objChequeScannedImage.frontImage = ImageToByte(fronttemp);
                                fronttemp.Dispose();
                            }
                            catch (Exception ex)
                            {
                                ClsLogging.writefile("Exception in front Image data-DoComplete", ClsLogging.LogType.DigiCheckAdaptive_Process);
                                ClsLogging.writefile("Exception" + ex.Message, ClsLogging.LogType.DigiCheckAdaptive_Exception);
                                ClsLogging.writefile("StackTrace " + ex.StackTrace, ClsLogging.LogType.DigiCheckAdaptive_Exception);
                            }
                            try
                            {
                                using (Bitmap imgback = new Bitmap(bitmaps[2]))
                                {
                                    imgback.Save(strFilePath + "DigiTempBack1.jpeg", ImageFormat.Jpeg);
                                }
                                Image backtemp = Image.FromFile(strFilePath + "DigiTempBack1.jpeg");

                                objChequeScannedImage.backImage = ImageToByte(backtemp);
                                backtemp.Dispose();
                            }
                            catch (Exception ex)
                            {
                                ClsLogging.writefile("Exception in back Image data", ClsLogging.LogType.DigiCheckAdaptive_Process);
                                ClsLogging.writefile("Exception" + ex.Message, ClsLogging.LogType.DigiCheckAdaptive_Exception);
                                ClsLogging.writefile("StackTrace " + ex.StackTrace, ClsLogging.LogType.DigiCheckAdaptive_Exception);
                            }
                            ClsLogging.writefile("CurrentChequeCount is " + Convert.ToString(CurrentChequeCount), ClsLogging.LogType.DigiCheckAdaptive_Process);
                            // The entry is added even when one or both image conversions failed,
                            // so serial numbers follow completed documents, not successful images.
                            objChequeScannedImage.serialNo = CurrentChequeCount;
                            lstchequeScannedImageList.Add(objChequeScannedImage);
                            CurrentChequeCount += 1;
                            ClsLogging.writefile("Image End : ", ClsLogging.LogType.DigiCheckAdaptive_Process);
                            // Unfilled slots are null, hence the null-conditional Dispose.
                            // Removing the key keeps the dictionary from growing across documents.
                            foreach (Bitmap bitmap in bitmaps)
                            {
                                bitmap?.Dispose();
                            }
                            images.Remove(docproc.cAppDocDIN);

                            System.Diagnostics.Debug.WriteLine("Display images: " + (DateTime.Now - startdt).TotalMilliseconds.ToString());
                        }
                    };

                    // Creates or reuses the five-slot array for imgDocId. Each image buffer with a
                    // non-zero size is copied from unmanaged memory into a managed byte array and
                    // decoded by TiffHelper.TryFromData. The as cast leaves a slot null when the
                    // result is not a Bitmap.
                    docproc.DocImageComplete += delegate (IntPtr d) {
                        Bitmap[] docBitmaps;

                        if (!images.TryGetValue(docproc.imgDocId, out docBitmaps))
                        {
                            docBitmaps = new Bitmap[5];
                            images[docproc.imgDocId] = docBitmaps;
                        }

                        DateTime startdt = DateTime.Now;

                        if (docproc.img1FrontSize != 0u)
                        {
                            try
                            {
                                // ReadBytes copies the buffer, so the decoded image does not
                                // depend on the unmanaged memory after the handler returns. A
                                // decode exception is appended to crashFile and the slot stays
                                // null.
                                docBitmaps[0] = TiffHelper.TryFromData(new BinaryReader(new UnmanagedMemoryStream((byte*)docproc.img1FrontPtr.ToPointer(), (long)docproc.img1FrontSize)).ReadBytes((int)docproc.img1FrontSize)) as Bitmap;
                            }
                            catch (Exception ex)
                            {
                                File.AppendAllText(crashFile, ex.ToString());
                            }
                        }

                        if (docproc.img2FrontSize != 0u)
                        {
                            try
                            {
                                docBitmaps[1] = TiffHelper.TryFromData(new BinaryReader(new UnmanagedMemoryStream((byte*)docproc.img2FrontPtr.ToPointer(), (long)docproc.img2FrontSize)).ReadBytes((int)docproc.img2FrontSize)) as Bitmap;
                            }
                            catch (Exception ex)
                            {
                                File.AppendAllText(crashFile, ex.ToString());
                            }
                        }

                        if (docproc.img1RearSize != 0u)
                        {
                            try
                            {
                                docBitmaps[2] = TiffHelper.TryFromData(new BinaryReader(new UnmanagedMemoryStream((byte*)docproc.img1RearPtr.ToPointer(), (long)docproc.img1RearSize)).ReadBytes((int)docproc.img1RearSize)) as Bitmap;
                            }
                            catch (Exception ex)
                            {
                                File.AppendAllText(crashFile, ex.ToString());
                            }
                        }

                        if (docproc.img2RearSize != 0u)
                        {
                            try
                            {
                                docBitmaps[3] = TiffHelper.TryFromData(new BinaryReader(new UnmanagedMemoryStream((byte*)docproc.img2RearPtr.ToPointer(), (long)docproc.img2RearSize)).ReadBytes((int)docproc.img2RearSize)) as Bitmap;
                            }
                            catch (Exception ex)
                            {
                                File.AppendAllText(crashFile, ex.ToString());
                            }
                        }

                        if (docproc.imgSnippetSize != 0u)
                        {
                            try
                            {
                                docBitmaps[4] = TiffHelper.TryFromData(new BinaryReader(new UnmanagedMemoryStream((byte*)docproc.imgSnippetPtr.ToPointer(), (long)docproc.imgSnippetSize)).ReadBytes((int)docproc.imgSnippetSize)) as Bitmap;
                            }
                            catch (Exception ex)
                            {
                                File.AppendAllText(crashFile, ex.ToString());
                            }
                        }

                        System.Diagnostics.Debug.WriteLine("Images: " + (DateTime.Now - startdt).TotalMilliseconds.ToString());
                    };

                    docproc.DocImageSnippetComplete += delegate (IntPtr d) {
                    };

                    // Takes the codeline from the first reader that returned a non-null value. It
                    // is added when new or when null or empty, so documents without a codeline
                    // still occupy a slot. A repeated non-empty codeline is skipped: two reads of
                    // the same value give one list item for two cheques, and PoweredDown then
                    // assigns none.
                    docproc.DocReadComplete += delegate (IntPtr d) {
                        this.Log("DocReadComplete: {0}", docproc.Handle.DeviceName);
                        ClsLogging.writefile("DocReadComplete: {0}" + docproc.Handle.DeviceName, ClsLogging.LogType.DigiCheckAdaptive_Process);
                        string micrNo = docproc.rRdr1CodeLine ?? docproc.rRdr2CodeLine ?? docproc.rRdr3CodeLine;
                        ClsLogging.writefile("Micr No is : {0}" + micrNo, ClsLogging.LogType.DigiCheckAdaptive_Process);
                        ClsLogging.writefile("MicrList COunt is" + Convert.ToString(lstMicr.Count), ClsLogging.LogType.DigiCheckAdaptive_Process);
                        if ((!lstMicr.Contains(micrNo)) || string.IsNullOrEmpty(micrNo))
                        {
                            lstMicr.Add(micrNo);
                            ClsLogging.writefile("Micr no added in list. MicrList COunt is" + Convert.ToString(lstMicr.Count), ClsLogging.LogType.DigiCheckAdaptive_Process);
                        }
                        else
                        {
                            ClsLogging.writefile("Micr no is alredyy exist in list", ClsLogging.LogType.DigiCheckAdaptive_Process);
                        }
                        this.Log("Codeline: {0}", micrNo = docproc.rRdr1CodeLine ?? docproc.rRdr2CodeLine ?? docproc.rRdr3CodeLine);
                        // Per-document processing parameters are set before DocAccept and
                        // DocProcess. Copying rRdrDocId into pAppDocDIN is what DocComplete later
                        // reads back as cAppDocDIN to find this document's images. Documents go to
                        // pocket 1.
                        docproc.pEndRearFontNumber = 0u;
                        docproc.pEndRearLogoNumber = 0u;
                        docproc.pEndRearOptions = 0u;
                        docproc.pEndRearPosition = 0u;
                        docproc.pImgCarDocType = 0u;
                        docproc.pImgOptions = 79u;
                        docproc.pStkPocket = 1u;
                        docproc.pAppDocDIN = docproc.rRdrDocId;
                        docproc.pSorterId = 0u;
                        docproc.pStmpOptions = 0u;
                        docproc.DocAccept();
                        docproc.DocProcess();
                    };

                    bInitEvents = false;
                }

                // Power-up runs asynchronously through the handlers above. The three-second sleep
                // blocks the calling thread to give that sequence time, but it does not wait for
                // isReady itself.
                if (!ClsScanners.isReady)
                {
                    this.Log("First time PowerUp requested.");
                    ClsLogging.writefile("First time PowerUp requested", ClsLogging.LogType.DigiCheckAdaptive_Process);
                    docproc.PowerUp();
                    System.Threading.Thread.Sleep(3000);
                }
            }
            catch (Exception ex)
            {
                // Marking the session complete on failure means anything checking
                // isScanningCompleted does not wait for a PoweredDown that may never come.
                ClsScanners.isScanningCompleted = true;
                ClsLogging.writefile("isScanningCompleted status set as true in AttachEvent exception ", ClsLogging.LogType.DigiCheckAdaptive_Exception);
                ClsLogging.writefile("Exception" + ex.Message, ClsLogging.LogType.DigiCheckAdaptive_Exception);
                ClsLogging.writefile("StackTrace " + ex.StackTrace, ClsLogging.LogType.DigiCheckAdaptive_Exception);
            }
        }

        /// <summary>
        /// Resets the session lists and the static instrument details, clears isScanningCompleted,
        /// and starts a sidelining flow only when the device is ready. The result uses a
        /// code|message format. 1|Success means only that the flow was started; scanned data
        /// arrives later through PoweredDown. A 0 code means failure, and completion is set at
        /// once.
        /// </summary>
        public void ConnectStart(DocumentProcessorBase docproc, out ScanChequeStatus objScanChequeStatus)
        {
            ClsLogging.writefile("lstMicr count before starting is " + Convert.ToString(lstMicr.Count), ClsLogging.LogType.DigiCheckAdaptive_Process);
            lstMicr = new List<string>();
            objChequeScannedImage = new chequeScannedImageList();
            lstchequeScannedImageList = new List<chequeScannedImageList>();
            CurrentChequeCount = 1;
            ClsLogging.writefile("lstMicr count after starting is " + Convert.ToString(lstMicr.Count), ClsLogging.LogType.DigiCheckAdaptive_Process);
            ClsLogging.writefile("isScanningCompleted status in ConnectStart:" + ClsScanners.isScanningCompleted.ToString(), ClsLogging.LogType.DigiCheckAdaptive_Process);
            objScanChequeStatus = new ScanChequeStatus();
            ClsScanners.isScanningCompleted = false;
            try
            {
                objScanChequeStatus.ChqResult = string.Empty;
                objScanChequeStatus.ChqResult = "1|Success";
                InstrumentDetailsDigiCheckAdaptive.MICR = null;
                InstrumentDetailsDigiCheckAdaptive.FrontImage = null;
                InstrumentDetailsDigiCheckAdaptive.BackImage = null;
                ClsLogging.writefile("Device State: {0}" + docproc.Handle.DeviceState.ToString() + docproc.ledState.ToString(), ClsLogging.LogType.DigiCheckAdaptive_Process);
                if (ClsScanners.isReady)
                {
                    docproc.FlowStart(FlowMode.fmSidelining);
                    ClsLogging.writefile("Device State: {0}" + docproc.Handle.DeviceState.ToString(), ClsLogging.LogType.DigiCheckAdaptive_Process);
                }
                else
                {
                    this.Log("PowerUp requested.");
                    objScanChequeStatus.ChqResult = "0|PowerUp not happened properly in scanner.";
                    ClsLogging.writefile("PowerUp not happened properly in scanner.", ClsLogging.LogType.DigiCheckAdaptive_Process);
                    ClsScanners.isScanningCompleted = true;
                    ClsLogging.writefile("isScanningCompleted status set as true in ConnectStart powerUp condition ", ClsLogging.LogType.DigiCheckAdaptive_Process);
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

        delegate void LogDelegate(string format, params object[] args);

        /// <summary>
        /// The body is empty, so every this.Log call in the handlers has no effect; only
        /// ClsLogging.writefile records anything.
        /// </summary>
        void Log(string format, params object[] args)
        {
        }

        void Log(Exception ex)
        {
            this.Log("Unhandled Exception: {0} at {1}.{2}", ex.Message, ex.StackTrace, Environment.NewLine);
        }
        /// <summary>
        /// ImageConverter writes the image in its own stored format. For the images reloaded from
        /// JPEG files in DocComplete, the returned bytes are therefore JPEG data.
        /// </summary>
        public static byte[] ImageToByte(Image img)
        {
            ImageConverter converter = new ImageConverter();
            return (byte[])converter.ConvertTo(img, typeof(byte[]));
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the designer container created in InitializeComponent before the base form
            // disposes its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Text = "AdaptiveForm";
        }
    }
}

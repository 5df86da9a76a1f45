/*
 * Runs one cheque-scanning session through the VisionAPI scanner control. The constructor clears a
 * local Sample folder, connects to a connected device, waits up to about 15 seconds for the
 * "ChangeParameters" state, then configures the device and starts feeding. The control's events
 * then fire for each document: the new-document event records the item and prints the endorsement,
 * the MICR event collects codelines, the images event saves front and rear JPEGs and adds an
 * InstrumentDetailsEldalix entry, and the completed event marks "ScanDone" with a timestamp. The
 * Load handler, and the timer if InitTimer is called, poll the shared
 * ActivityTracker.CurrentActivity string to decide when to pair codelines with image entries,
 * publish them to EldalixDetails.lstEldalixDetails and shut the device down. Most exceptions are
 * caught and written to the log through ClsLogging.
 */
using Eldalix.VisionAPI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using System.Security.Policy;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;

namespace AlmeRia
{
    /// <summary>
    /// The only control this form holds is the scanner control created in InitializeComponent. The
    /// work happens in the constructor, the Load handler and the control's event handlers, which
    /// share the per-document lists and counters declared below.
    /// </summary>
    public class EldalixForm : Form
    {
        /// <summary>
        /// Holds MICR codelines in the order their events arrive. ConnectScanner replaces it with
        /// an empty list. Its entries are copied into lstInstrumentDetailsEldalix by index, and
        /// only when both lists have the same count.
        /// </summary>
        List<string> lstMicr = new List<string>();
        /// <summary>
        /// Because this is static, every instance of the form shares one handle. ConnectScanner
        /// first sets it from the device list, then overwrites it with the value VxApiStartup
        /// returns, and every later device call passes it.
        /// </summary>
        public static int deviceid;
        string outputFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase).Substring(6) + "\\Sample\\";   
        /// <summary>
        /// Used in saved image file names. It starts at 1 and rises once per completed document, so
        /// the first cheque is saved as "1Front.jpeg" and "1Back.jpeg" and the second as
        /// "2Front.jpeg".
        /// </summary>
        int CurrentChequeCount = 1;
        /// <summary>
        /// Defaults to false. While it is false, the snippets handler skips OCR entirely.
        /// </summary>
        public bool ocravailable;
        public DeviceInformation currentdeviceinformation;        
        /// <summary>
        /// ConnectScanner fills this and deviceSerialNumber from the last connected device in the
        /// list, then passes both to VxApiVApiSelectDevice. If no device is connected they stay at
        /// 0 and the empty string.
        /// </summary>
        public int devicetype = 0;
        public string deviceSerialNumber = string.Empty;
        public string deviceandimagelocation = "";
        /// <summary>
        /// One ProcessedItems per document, found later by DocID in the MICR, snippets and
        /// completed handlers. The device-connected event replaces it with a new empty list.
        /// </summary>
        public List<ProcessedItems> itemList = new List<ProcessedItems>();
        public bool simulateMemoryLeak = false;
        private IContainer components = null;
        private VisionAPIDotNetControl visionAPIDotNetControl1;
        private DeviceParameters deviceParameters1;
        private ImageProperties imageProperties1;
        private ImageProperties imageProperties2;
        private ImageProperties imageProperties3;
        private ImageProperties imageProperties4;
        private SnippetProperties snippetProperties1;
        private Snippet snippet1;
        /// <summary>
        /// A single tree node reused for every document. Its Text and Name are overwritten with
        /// each document number, while the child nodes added in the completed handler keep
        /// accumulating under it.
        /// </summary>
        private TreeNode newItem = new TreeNode();
        /// <summary>
        /// Holds decoded Image objects for the current document. The images handler replaces it at
        /// the start of each document before filling FrontImage and BackImage.
        /// </summary>
        private InstrumentDetails objInstrumentDetails = new InstrumentDetails();
        /// <summary>
        /// Byte-array entry for the current document. The images handler creates a new one per
        /// document and adds it to lstInstrumentDetailsEldalix once the JPEGs are saved.
        /// </summary>
        private InstrumentDetailsEldalix objInstrumentDetailsEldalix = new InstrumentDetailsEldalix();
        /// <summary>
        /// Collected image entries in document order. Published by reference to
        /// EldalixDetails.lstEldalixDetails when scanning is judged complete.
        /// </summary>
        private List<InstrumentDetailsEldalix> lstInstrumentDetailsEldalix = new List<InstrumentDetailsEldalix>();

        /// <summary>
        /// Created and started by InitTimer; it stays null until that method runs.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        public DeviceType currentdevicetype;
       /// <summary>
       /// No values are given, so the members number 0 to 8 in declaration order; for example,
       /// Reserved1 is 6 and Vsd is 8.
       /// </summary>
       public enum DeviceFeatureDeviceType
        { 
          MyVisionX,
          VisionX,
          VisionS,
          IDeal,
          wIDeal,
          VXA4,
          Reserved1,
          VisionNeXt,
          Vsd
        }

        /// <summary>
        /// The device-connected event compares this with DeviceType.MyVisionX to choose how the
        /// printer type is detected.
        /// </summary>
        public DeviceType CurrentDeviceType { get => currentdevicetype; set => currentdevicetype = value; }
        /// <summary>
        /// Explicit values: Single 0, Agp4 4, Agp14 14 and InkjetNotAvailableOrSupported 100. The
        /// current type starts as Agp4 until the device-connected event sets it from the device's
        /// reported features.
        /// </summary>
        public enum VnType { Single = 0, Agp4 = 4 , Agp14 = 14, InkjetNotAvailableOrSupported = 100 }
        public VnType currentPrinterType = VnType.Agp4;
        public VnType CurrentPrinterType { get => currentPrinterType; set => currentPrinterType = value; }
        /// <summary>
        /// The text, image, offset, position, font and print-area fields from here on are exposed
        /// through the properties further down. The endorsement printing in this form does not read
        /// them; it passes its own font and position directly.
        /// </summary>
        public string toptext = "" ;

        public string middletext = "" ;

        public string bottomtext = "" ;

        public string footertext = "" ;

        public string topimage = "";

        public string middleimage = "";

        public string bottomimage = "";

        public string footerimage = "";

        public int toptextoffset = -100;

        public int middletextoffset = -100;

        public int bottomtextoffset = 10;

        public int footertextoffset = 55;

        public int topimageoffset = 100;

        public int middleimageoffset = 40;

        public int bottomimageoffset =40;

        public int footerimageoffset = 0;

        public bool printenabled = false;

        public bool printarea2enabled = false;

        public bool printarea3enabled = false;

        public bool printarea4enabled = false;

        public int printposition = 10;

        public int printarea2position = 10;

        public int printarea3position = 10;

        public int printarea4position = 10;

        /// <summary>
        /// Print areas 2 to 4 default to BeforeMICR, while InitializeComponent sets the device's
        /// EnablePrint to AfterMICR.
        /// </summary>
        public  PrintType printarea2printtype = PrintType.BeforeMICR ;

        public PrintType printarea3printtype = PrintType.BeforeMICR;

        public PrintType printarea4printtype = PrintType.BeforeMICR;

        public AgpPrintQuality agpprintquality = AgpPrintQuality.Draft;

        /// <summary>
        /// Each field holds its own Font instance, created when the form is constructed.
        /// </summary>
        public Font printfont = new Font("Arial", 10,FontStyle.Regular);

        public Font printarea2font = new Font("Arial", 10, FontStyle.Regular);

        public Font printarea3font = new Font("Arial", 10, FontStyle.Regular);

        public Font printarea4font = new Font("Arial", 10, FontStyle.Regular);

        public string printstring = "Default string.";

        public string printarea2string = "Default string.";

        public string printarea3string = "Default string.";

        public string printarea4string = "Default string.";
        
        public string printimage = "";

        public string printarea2image = "" ;

        public string printarea3image = "" ;

        public string printarea4image = "";

        public int printimageposition = 10;

        public int printarea2imageposition = 10;

        public int printarea3imageposition = 10;

        public int printarea4imageposition = 10;

        /// <summary>
        /// Plain get and set wrappers over the lowercase fields above. Setting through a property
        /// or through the field has the same effect.
        /// </summary>
        public string TopText { get => toptext; set => toptext = value; }
        public string MiddleText { get => middletext; set => middletext = value; }
        public string BottomText { get => bottomtext; set => bottomtext = value; }
        public string FooterText { get => footertext; set => footertext = value; }
        public string TopImage { get => topimage; set => topimage = value; }
        public string MiddleImage { get => middleimage; set => middleimage = value; }
        public string BottomImage { get => bottomimage; set => bottomimage = value; }
        public string FooterImage { get => footerimage; set => footerimage = value; }
        public int TopTextOffset { get => toptextoffset; set => toptextoffset = value; }
        public int MiddleTextOffset { get => middletextoffset; set => middletextoffset = value; }
        public int BottomTextOffset { get => bottomtextoffset; set => bottomtextoffset = value; }
        public int FooterTextOffset { get => footertextoffset; set => footertextoffset = value; }
        public int TopImageOffset { get => topimageoffset; set => topimageoffset = value; }
        public int MiddleImageOffset { get => middleimageoffset; set => middleimageoffset = value; }
        public int BottomImageOffset { get => bottomimageoffset; set => bottomimageoffset = value; }
        public int FooterImageOffset { get => footerimageoffset; set => footerimageoffset = value; }
        public bool PrintEnabled { get => printenabled; set => printenabled = value; }
        public bool PrintArea2Enabled { get => printarea2enabled; set => printarea2enabled = value; }
        public bool PrintArea3Enabled { get => printarea3enabled; set => printarea3enabled = value; }
        public bool PrintArea4Enabled { get => printarea4enabled; set => printarea4enabled = value; }
        public int PrintPosition { get => printposition; set => printposition = value; }
        public int PrintArea2Position { get => printarea2position; set => printarea2position = value; }
        public int PrintArea3Position { get => printarea3position; set => printarea3position = value; }
        public int PrintArea4Position { get => printarea4position; set => printarea4position = value; }
        public PrintType PrintArea2PrintType { get => printarea2printtype; set => printarea2printtype = value; }
        public PrintType PrintArea3PrintType { get => printarea3printtype; set => printarea3printtype = value; }
        public PrintType PrintArea4PrintType { get => printarea4printtype; set => printarea4printtype = value; }
        public AgpPrintQuality AgpPrintQuality { get => agpprintquality; set => agpprintquality = value; }
        public Font PrintFont { get => printfont; set => printfont = value; }
        public Font PrintArea2Font { get => printarea2font; set => printarea2font = value; }
        public Font PrintArea3Font { get => printarea3font; set => printarea3font = value; }
        public Font PrintArea4Font { get => printarea4font; set => printarea4font = value; }
        public string PrintString { get => printstring; set => printstring = value; }
        public string PrintArea2String { get => printarea2string; set => printarea2string = value; }
        public string PrintArea3String { get => printarea3string; set => printarea3string = value; }
        public string PrintArea4String { get => printarea4string; set => printarea4string = value; }
        public string PrintImage { get => printimage; set => printimage = value; }
        public string PrintArea2Image { get => printarea2image; set => printarea2image = value; }
        public string PrintArea3Image { get => printarea3image; set => printarea3image = value; }
        public string PrintArea4Image { get => printarea4image; set => printarea4image = value; }
        public int PrintImagePosition { get => printimageposition; set => printimageposition = value; }
        public int PrintArea2ImagePosition { get => printarea2imageposition; set => printarea2imageposition = value; }
        public int PrintArea3ImagePosition { get => printarea3imageposition; set => printarea3imageposition = value; }
        public int PrintArea4ImagePosition { get => printarea4imageposition; set => printarea4imageposition = value; }

        /// <summary>
        /// The order matters. The output folder is emptied first, InitializeComponent creates the
        /// scanner control that every later call needs, ConnectScanner starts the device, the loop
        /// waits for it to be ready, and ScanCheque starts feeding.
        /// </summary>
        public EldalixForm()
        {
            try
            {
                // The DirectoryInfo can be built before the folder exists, because GetFiles is
                // only called after the folder has been created.
                DirectoryInfo di = new DirectoryInfo(outputFolder);
                if (!Directory.Exists(outputFolder))
                {
                    Directory.CreateDirectory(outputFolder);
                }
                
                // Every file already in Sample is deleted on each start. This is why numbering can
                // restart at "1Front.jpeg" without clashing with an earlier session's images.
                foreach (FileInfo file in di.GetFiles())
                {
                    file.Delete();
                }
                // Must run before ConnectScanner. Until this line, visionAPIDotNetControl1 is
                // null, and the catch block tests for exactly that.
                InitializeComponent();
                ClsLogging.writefile("ConnectScanner Method call Start", ClsLogging.LogType.Eldalix_Process);
                ConnectScanner();
                ClsLogging.writefile("ConnectScanner Method call End", ClsLogging.LogType.Eldalix_Process);
                ClsLogging.writefile("VxApiGetDeviceStateString call Start", ClsLogging.LogType.Eldalix_Process);
                string str = visionAPIDotNetControl1.VxApiGetDeviceStateString(deviceid);                
                ClsLogging.writefile("VxApiGetDeviceStateString is :- "+str, ClsLogging.LogType.Eldalix_Process);
                ClsLogging.writefile("VxApiGetDeviceStateString call End", ClsLogging.LogType.Eldalix_Process);
                // Polls the device state up to 15 times, one second apart, on the constructing
                // thread. It stops early as soon as the state reads "ChangeParameters". If that
                // state never appears, ScanCheque is still called after roughly 15 seconds.
                for (int i = 0; i < 15; i++)
                {
                    ClsLogging.writefile("While loop start", ClsLogging.LogType.Eldalix_Process);
                    str = visionAPIDotNetControl1.VxApiGetDeviceStateString(deviceid);   
                    ClsLogging.writefile("str value inside loop is :- "+str, ClsLogging.LogType.Eldalix_Process);
                    if (str == "ChangeParameters")
                    {
                        break;
                    }
                    Thread.Sleep(1000);
                }
                ClsLogging.writefile("ScanCheque Method call Start", ClsLogging.LogType.Eldalix_Process);
                ScanCheque();
                ClsLogging.writefile("ScanCheque Method call end ", ClsLogging.LogType.Eldalix_Process);
            }
            catch(Exception ex)
            {
                ClsLogging.writefile("Exception in EldalixForm() constructor: " + ex.Message, ClsLogging.LogType.Eldalix_Exception);
                ClsLogging.writefile("Stack Trace : " + ex.StackTrace, ClsLogging.LogType.Eldalix_Exception);
                // If the failure happened before the scanner control existed, the exception is
                // rethrown to whoever creates the form. Otherwise the device is shut down and the
                // constructor returns normally with the session already ended.
                if (visionAPIDotNetControl1 == null)
                {
                    throw;
                }
                visionAPIDotNetControl1.VxApiShutDown(deviceid);
            }
            
        }
        /// <summary>
        /// Polls ActivityTracker.CurrentActivity about once a second and ends the session in one of
        /// three ways: no cheque was fed, the device stayed stuck in ChangeParameters, or scanning
        /// finished. The awaits keep the UI thread free, so the scanner's events can change the
        /// status between checks.
        /// </summary>
        private async void EldalixForm_Load(object s, EventArgs e)
        {
            ClsLogging.writefile("EldalixForm_Load start", ClsLogging.LogType.Eldalix_Process);
            // There are 80 iterations, each ending with a one-second delay, plus a 10-second or
            // 5-second wait whenever Feeding or ChangeParameters is seen. So the loop runs for at
            // least about 80 seconds unless a branch breaks out earlier.
            for (int i = 1; i <= 80; i++)
            {
                ClsLogging.writefile("--For loop start- "+Convert.ToString(i), ClsLogging.LogType.Eldalix_Process);
                if (ActivityTracker.CurrentActivity == "ScanDone" || ActivityTracker.CurrentActivity == "Feeding" || ActivityTracker.CurrentActivity == "ChangeParameters")
                {
                    

                    // If the status is still Feeding 10 seconds later, no cheque was taken in, so
                    // the device is shut down and polling stops. If the status changed during the
                    // wait, the checks below see the new value in this same iteration.
                    if (ActivityTracker.CurrentActivity == "Feeding")
                    {

                        ClsLogging.writefile("--Current status is feeding in scanner", ClsLogging.LogType.Eldalix_Process);
                        await Task.Delay(10000);

                        ClsLogging.writefile("--Current status after 10 sec delay in scanner is" + Convert.ToString(ActivityTracker.CurrentActivity), ClsLogging.LogType.Eldalix_Process);
                        if (ActivityTracker.CurrentActivity == "Feeding")
                        {
                            ClsLogging.writefile("--Waiting for cheque in scanner", ClsLogging.LogType.Eldalix_Process);
                            ClsLogging.writefile("================================================", ClsLogging.LogType.Eldalix_Process);
                            visionAPIDotNetControl1.VxApiShutDown(deviceid);
                            break;
                        }
                        else
                        {
                            ClsLogging.writefile("Feeding status changed in scanner, New status is" + Convert.ToString(ActivityTracker.CurrentActivity), ClsLogging.LogType.Eldalix_Process);
                        }
                    }
                    // Reached after the Feeding check as well. For example, Feeding changing to
                    // ChangeParameters during the 10-second wait is handled here in the same pass,
                    // with its own 5-second recheck.
                    if (ActivityTracker.CurrentActivity == "ChangeParameters")
                    {
                        ClsLogging.writefile("--Current status is ChangeParameters in scanner", ClsLogging.LogType.Eldalix_Process);
                        await Task.Delay(5000);
                        ClsLogging.writefile("--Current status after 5 sec delay in scanner is" + Convert.ToString(ActivityTracker.CurrentActivity), ClsLogging.LogType.Eldalix_Process);
                        if (ActivityTracker.CurrentActivity == "ChangeParameters")
                        {

                            ClsLogging.writefile("--Status of scanner not updating, please refresh scanner or insert cheque properly", ClsLogging.LogType.Eldalix_Process);
                            ClsLogging.writefile("================================================", ClsLogging.LogType.Eldalix_Process);
                            visionAPIDotNetControl1.VxApiShutDown(deviceid);
                            break;
                        }
                        else
                        {
                            ClsLogging.writefile("--ChangeParameters status changed in scanner, New status is" + Convert.ToString(ActivityTracker.CurrentActivity), ClsLogging.LogType.Eldalix_Process);
                         }
                    }

                    // A ScanDone status can also come from the Feeding wait above, where the
                    // status changed while the 10 seconds passed.
                    if (ActivityTracker.CurrentActivity == "ScanDone")
                    {
                        var CurrentTimeStamp = DateTime.Now;
                        // diff runs from the timestamp the completed-document handler sets.
                        // Example: a document completes at 10:00:00 and this check runs at
                        // 10:00:06, so Seconds is 6, which is greater than 4, and the session is
                        // published. TimeSpan.Seconds is only the seconds component, so 65 seconds
                        // elapsed reads as 5.
                        var diff = (CurrentTimeStamp) - ActivityTracker.ScanDoneTimeStamp;
                        if ((ActivityTracker.CurrentActivity == "ScanDone") && diff.Seconds>4)
                        {
                            ClsLogging.writefile("--Current status is ScanDone in scanner", ClsLogging.LogType.Eldalix_Process);
                            ClsLogging.writefile("--lstInstrumentDetailsEldalix count is " + Convert.ToString(lstInstrumentDetailsEldalix.Count), ClsLogging.LogType.Eldalix_Process);
                            ClsLogging.writefile("--lstMicr count is " + Convert.ToString(lstMicr.Count), ClsLogging.LogType.Eldalix_Process);
                            if (lstInstrumentDetailsEldalix.Count > 0)
                            {
                                // Pairing is by position: the j-th MICR codeline goes to the j-th
                                // image entry. Because the count check sits inside the loop, no
                                // entry gets a codeline when the counts differ, for example when a
                                // MICR event was skipped or an image save failed.
                                for (int j = 0; j < lstInstrumentDetailsEldalix.Count; j++)
                                {
                                    if (lstMicr.Count == lstInstrumentDetailsEldalix.Count)
                                    {
                                        ClsLogging.writefile("--Micr no is " + Convert.ToString(lstMicr[j]) + "Cheque NO" + Convert.ToString(j), ClsLogging.LogType.Eldalix_Process);
                                        lstInstrumentDetailsEldalix[j].micr = lstMicr[j];
                                    }
                                }
                            }
                            // Publishes the list object itself, not a copy, and then shuts the
                            // device down. Later changes to lstInstrumentDetailsEldalix would show
                            // through EldalixDetails.
                            EldalixDetails.lstEldalixDetails = lstInstrumentDetailsEldalix;
                            ClsLogging.writefile("--All cheque scanning done", ClsLogging.LogType.Eldalix_Process);
                            ClsLogging.writefile("================================================", ClsLogging.LogType.Eldalix_Process);
                            visionAPIDotNetControl1.VxApiShutDown(deviceid);
                            break;
                        }
                        // Reached when ScanDone is 4 seconds old or less. Polling continues, so a
                        // following document can still change the status before the next check.
                        ClsLogging.writefile("Timestamp diff is:- " + Convert.ToString(diff.Seconds), ClsLogging.LogType.Eldalix_Process);

                        ClsLogging.writefile("--ScanDone status changed in scanner, New status is" + Convert.ToString(ActivityTracker.CurrentActivity), ClsLogging.LogType.Eldalix_Process);

                    }
                    // Logged in every iteration where the status is one of the three watched
                    // values, including iterations that keep polling.
                    ClsLogging.writefile("Cheque Scanning completed in eldalix form", ClsLogging.LogType.Eldalix_Process);
                }
                await Task.Delay(1000);
                // On the 80th pass the device is shut down whatever the status is, so the session
                // always ends when the loop runs out.
                if (i== 80)
                {
                    visionAPIDotNetControl1.VxApiShutDown(deviceid);
                    break;
                }
            }
        }
        /// <summary>
        /// Sets up an alternative polling path. Every 20 seconds, timer1_Tick runs on the UI thread
        /// and applies the same end-of-session decisions as the Load handler.
        /// </summary>
        public void InitTimer()
        {
            ClsLogging.writefile("InitTimer call start", ClsLogging.LogType.Eldalix_Process);
            timer1 = new System.Windows.Forms.Timer();
            timer1.Tick += new System.EventHandler(timer1_Tick);
            timer1.Interval = 20000; // in miliseconds
            timer1.Start();
        }
        /// <summary>
        /// Unlike the Load handler, Feeding shuts the device down at once, and ScanDone publishes
        /// after a one-second recheck with no timestamp test. Exceptions are logged and the timer
        /// keeps running.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            try
            {
                ClsLogging.writefile("Current Activity in timer1_Tick is:- " + Convert.ToString(ActivityTracker.CurrentActivity), ClsLogging.LogType.Eldalix_Process);
                if (ActivityTracker.CurrentActivity == "ScanDone" || ActivityTracker.CurrentActivity == "Feeding" || ActivityTracker.CurrentActivity == "ChangeParameters")
                {
                    
                   
                    if (ActivityTracker.CurrentActivity == "Feeding")
                    {
                            ClsLogging.writefile("Waiting for cheque in scanner", ClsLogging.LogType.Eldalix_Process);
                            ClsLogging.writefile("================================================", ClsLogging.LogType.Eldalix_Process);
                            visionAPIDotNetControl1.VxApiShutDown(deviceid);
                    }
                    if (ActivityTracker.CurrentActivity == "ChangeParameters")
                    {
                        // Thread.Sleep blocks the UI thread for a second. Application.DoEvents
                        // then processes queued messages, so pending device events can change the
                        // status before it is read again.
                        System.Threading.Thread.Sleep(1000);
                        Application.DoEvents();
                        if (ActivityTracker.CurrentActivity == "ChangeParameters")
                        {
                            ClsLogging.writefile("Status of scanner not updating, please refresh scanner or insert cheque properly", ClsLogging.LogType.Eldalix_Process);
                            ClsLogging.writefile("================================================", ClsLogging.LogType.Eldalix_Process);
                            visionAPIDotNetControl1.VxApiShutDown(deviceid);
                        }
                    }
                    if (ActivityTracker.CurrentActivity == "ScanDone")
                    {
                            // The same sleep-and-process step as above. If a new document started
                            // during it, the status is no longer ScanDone and the else branch only
                            // logs.
                            System.Threading.Thread.Sleep(1000);
                            Application.DoEvents();
                            if (ActivityTracker.CurrentActivity == "ScanDone")
                            {
                                ClsLogging.writefile("lstInstrumentDetailsEldalix count is " + Convert.ToString(lstInstrumentDetailsEldalix.Count), ClsLogging.LogType.Eldalix_Process);
                                ClsLogging.writefile("lstMicr count is " + Convert.ToString(lstMicr.Count), ClsLogging.LogType.Eldalix_Process);
                                if (lstInstrumentDetailsEldalix.Count > 0)
                                {
                                    for (int j = 0; j < lstInstrumentDetailsEldalix.Count; j++)
                                    {
                                        if (lstMicr.Count == lstInstrumentDetailsEldalix.Count)
                                        {
                                        ClsLogging.writefile("Micr no is " + Convert.ToString(lstMicr[j]) + "Cheque NO" + Convert.ToString(j), ClsLogging.LogType.Eldalix_Process);
                                            lstInstrumentDetailsEldalix[j].micr = lstMicr[j];
                                        }
                                    }
                                }
                                EldalixDetails.lstEldalixDetails = lstInstrumentDetailsEldalix;
                                ClsLogging.writefile("All cheque scanning done", ClsLogging.LogType.Eldalix_Process);
                                ClsLogging.writefile("================================================", ClsLogging.LogType.Eldalix_Process);
                                visionAPIDotNetControl1.VxApiShutDown(deviceid);
                            }
                            else
                            {
                                ClsLogging.writefile("Timer start another cheque scan", ClsLogging.LogType.Eldalix_Process);
                            }
                        ClsLogging.writefile("Cheque Scanning completed in eldalix form", ClsLogging.LogType.Eldalix_Process);
                    }
                }
            }
            catch(Exception ex)
            {
                ClsLogging.writefile("Exception in timer1_Tick: " + ex.Message, ClsLogging.LogType.Eldalix_Exception);
                ClsLogging.writefile("Stack Trace : " + ex.StackTrace, ClsLogging.LogType.Eldalix_Exception);
            }
        }
        /// <summary>
        /// Finds a connected device, selects it by serial number and type, then starts it. The
        /// handle that VxApiStartup returns replaces the id taken from the list and is used for
        /// every later call.
        /// </summary>
        public void ConnectScanner()
        {
            try
            {
                // Starting a connection empties the MICR list, so codelines from a previous
                // session cannot be paired with new images.
                lstMicr =new List<string>();
                ClsLogging.writefile("Total Micr list count are in AttachEvent" + Convert.ToString(lstMicr.Count), ClsLogging.LogType.Eldalix_Process);
                ClsLogging.writefile("ConnectScanner Method Start", ClsLogging.LogType.Eldalix_Process);
                NativeDeviceList list = new NativeDeviceList();
                list = visionAPIDotNetControl1.VxApiVApiGetDeviceList();
                
                // Every connected entry overwrites the three fields. With several devices
                // connected, the last one in the array is the one selected.
                for (int devices = 0; devices < list.devices.Length; devices++) // Loop through the Array
                {
                    if (list.devices[devices].Connected)
                    {
                        deviceid = list.devices[devices].DeviceID;
                        devicetype = list.devices[devices].DeviceType;
                        deviceSerialNumber = list.devices[devices].DeviceSerialNumber;
                    }
                }
                int visionApiSelectDeviceReturn = visionAPIDotNetControl1.VxApiVApiSelectDevice(this.deviceSerialNumber, this.devicetype);
                deviceid = visionAPIDotNetControl1.VxApiStartup();
                ClsLogging.writefile("ConnectScanner Method End", ClsLogging.LogType.Eldalix_Process);
            }
            catch(Exception e)
            {
                // Errors are only logged here. The constructor goes on to poll the state and call
                // ScanCheque with whatever deviceid holds.
                ClsLogging.writefile("Exception in ConnectScanner() : " + e.Message, ClsLogging.LogType.Eldalix_Exception);
                ClsLogging.writefile("Stack Trace : " + e.StackTrace, ClsLogging.LogType.Eldalix_Exception);
            }
        }
        /// <summary>
        /// Moves the device from ChangeParameters to online feeding. Only a return of 1 from each
        /// of the first two calls continues. Any other value ends the method after the final log
        /// line, with the status not set to Feeding.
        /// </summary>
        public void ScanCheque()
        {
            ClsLogging.writefile("ScanCheque Method Start", ClsLogging.LogType.Eldalix_Process);
            int num = visionAPIDotNetControl1.VxApiChangeParameters(deviceid);
            string str1 = this.visionAPIDotNetControl1.VxApiGetDeviceStateString(deviceid);

            ClsLogging.writefile("Scanner status 2: " + this.visionAPIDotNetControl1.VxApiGetDeviceStateString(deviceid), ClsLogging.LogType.Eldalix_Process);
            Application.DoEvents();
            ClsLogging.writefile("Scanner status 2: " + this.visionAPIDotNetControl1.VxApiGetDeviceStateString(deviceid), ClsLogging.LogType.Eldalix_Process);
            if (num == 1)
            {
                // Applies the MICR, print, image and snippet settings built in
                // InitializeComponent. The IQA settings below are applied only after this
                // succeeds.
                num = this.visionAPIDotNetControl1.VxApiSetDeviceParameters(deviceid, deviceParameters1);
                if (num == 1)
                {
                    // Sets IQA tests on the Group4 front image. The partial-black-frame test is
                    // set to 1, and the skew-angle test is set to 1 with threshold 80 and second
                    // threshold 50. The images handler reads the skew result back for each
                    // document.
                    num = this.visionAPIDotNetControl1.VxApiSetIqaParameter(deviceid, IqaImage.FrontImage2, IqaTest.CheckIfPartialBlackFrame, IqaParameter.IqaParam_NA, 1);
                    num = this.visionAPIDotNetControl1.VxApiSetIqaParameter(deviceid, IqaImage.FrontImage2, IqaTest.SkewAngle, IqaParameter.IqaParam_NA, 1);
                    num = this.visionAPIDotNetControl1.VxApiSetIqaParameter(deviceid, IqaImage.FrontImage2, IqaTest.SkewAngle, IqaParameter.IqaParam_Threshold, 80);
                    num = this.visionAPIDotNetControl1.VxApiSetIqaParameter(deviceid, IqaImage.FrontImage2, IqaTest.SkewAngle, IqaParameter.IqaParam_Threshold2, 50);
                    this.visionAPIDotNetControl1.VxApiOnline(deviceid);

                    ClsLogging.writefile("Scanner status-chk : " + visionAPIDotNetControl1.VxApiGetDeviceStateString(deviceid), ClsLogging.LogType.Eldalix_Process);
                    // "Online" is not one of the statuses the Load handler or timer act on, so
                    // polling just waits until Feeding is set below.
                    ActivityTracker.CurrentActivity = "Online";
                    ClsLogging.writefile("CurrentActivity set as Online", ClsLogging.LogType.Eldalix_Process);
                    Application.DoEvents();
                    // Bank code "033" gets a numbered first line: the prefix, a dash and the
                    // counter padded to six digits. For example, prefix "P" and counter 7 give
                    // "P-000007", followed by two fixed lines. Other codes get fixed text with no
                    // counter.
                    if (InputParameter.bankCode == "033")
                        InputParameter.EndorsementString = InputParameter.EndorsementPrefix + "-" + InputParameter.EndorsementCounter.ToString("000000") + "\nTRUE COPY OF CHEQUE DEPOSITED WITH NORTHFIELD BANK,\nTHAT UNDERTAKES TO PRESENT IT UPON REQUEST";
                    else if (InputParameter.bankCode == "023")
                        InputParameter.EndorsementString = "TRUE COPY OF CHEQUE DEPOSITED WITH EASTGATE BANK,\nTHAT UNDERTAKES TO PRESENT IT UPON REQUEST";
                    else
                        InputParameter.EndorsementString = "TRUE COPY OF CHEQUE DEPOSITED WITH SeltaDor,\nTHAT UNDERTAKES TO PRESENT IT UPON REQUEST";
                    ClsLogging.writefile("Current Endorsement line is " + InputParameter.EndorsementString, ClsLogging.LogType.Eldalix_Process);
                    // The endorsement goes to the printer only when required, in Arial 16 at
                    // position 10 with no image file. The new-document handler sends a fresh line
                    // for each cheque.
                    if (InputParameter.IsEndorsementRequired)
                    {
                        visionAPIDotNetControl1.VxApiSendPrinterData(deviceid, 0, new Font("Arial", 16f), InputParameter.EndorsementString, 10, "", 0, PrintSource.VISIONX_PRINTSOURCE_CODELINE);
                    }
                    // Feeding starts here. The status becomes Feeding only after the two-second
                    // sleep, and the Load handler treats that value as waiting for a cheque.
                    int num3 = visionAPIDotNetControl1.VxApiStartFeeding(deviceid);

                    Thread.Sleep(2000);
                    ClsLogging.writefile("Scanner status-chk : " + visionAPIDotNetControl1.VxApiGetDeviceStateString(deviceid), ClsLogging.LogType.Eldalix_Process);
                    ActivityTracker.CurrentActivity = "Feeding";
                    ClsLogging.writefile("CurrentActivity set as Feeding", ClsLogging.LogType.Eldalix_Process);
                }
            }
            ClsLogging.writefile("ScanCheque Method End", ClsLogging.LogType.Eldalix_Process);
        }

        /// <summary>
        /// Detects the printer fitted to the device and stores it in currentPrinterType. It also
        /// starts a new empty itemList for the documents that follow.
        /// </summary>
        public void visionAPIDotNetControl1_DeviceConnectedEvent(object sender, VisionXAPIDeviceEventArgs e)
        {
            ClsLogging.writefile("DeviceConnectedEvent start", ClsLogging.LogType.Eldalix_Process);
            itemList = new List<ProcessedItems>();
            ClsLogging.writefile("MaxDPM: " + Convert.ToString(visionAPIDotNetControl1.VxApiGetMaxDPM(deviceid)),ClsLogging.LogType.Eldalix_Process);
            if (CurrentDeviceType == DeviceType.MyVisionX)
            {
                // These feature queries pass device 1 rather than deviceid. int.Parse and
                // bool.Parse throw on text that is not a number or "true"/"false", and nothing
                // here catches that.
                string data = visionAPIDotNetControl1.VxApiGetDeviceFeature(1, DeviceFeature.PrinterType);
                string inkjet = visionAPIDotNetControl1.VxApiGetDeviceFeature(1, DeviceFeature.SmartJet);
                // For MyVisionX, PrinterType "2" with SmartJet "True" gives Agp14, "2" alone gives
                // Agp4, and anything else gives Single. Other device types never get Agp14.
                if ((int.Parse(data) == 2) && bool.Parse(inkjet))
                {
                    currentPrinterType = VnType.Agp14;
                }
                else if (int.Parse(data) == 2)
                {
                    currentPrinterType = VnType.Agp4;
                }
                else
                {
                    currentPrinterType = VnType.Single;
                }
            }
            else
            {
                string data = visionAPIDotNetControl1.VxApiGetDeviceFeature(1, DeviceFeature.PrinterType);
                if ((int.Parse(data) == 2))
                {
                    currentPrinterType = VnType.Agp4;
                }
                else
                {
                    currentPrinterType = VnType.Single;
                }
            }
            ClsLogging.writefile("DeviceConnectedEvent end", ClsLogging.LogType.Eldalix_Process);
        }

        /// <summary>
        /// Closing the form on disconnect also ends the Load handler's polling, since the form goes
        /// away.
        /// </summary>
        public void visionAPIDotNetControl1_DeviceDisconnectedEvent(object sender, VisionXAPIDeviceEventArgs e)
        {
            ClsLogging.writefile("Device disconnected event", ClsLogging.LogType.Eldalix_Process);
            Close();
        }
        /// <summary>
        /// Runs once per document as it enters the scanner. It records the document number for the
        /// later events and sends that document's endorsement line.
        /// </summary>
        public void visionAPIDotNetControl1_DeviceNewDocumentEvent(object sender, VisionXAPIEventArgs e)
        {
            ActivityTracker.CurrentActivity = "NewScan";
            ClsLogging.writefile("DeviceNewDocumentEvent start", ClsLogging.LogType.Eldalix_Process);
            ProcessedItems item = new ProcessedItems();
            item.DocID = e.DocNumber;
            itemList.Add(item);
            // The counter is raised before the line is built. With the counter at 41, ScanCheque
            // prints "-000041"; the first document event raises it to 42 and sends "-000042".
            InputParameter.EndorsementCounter++;
            if (InputParameter.bankCode == "033")
                InputParameter.EndorsementString = InputParameter.EndorsementPrefix + "-" + InputParameter.EndorsementCounter.ToString("000000") + "\nTRUE COPY OF CHEQUE DEPOSITED WITH NORTHFIELD BANK,\nTHAT UNDERTAKES TO PRESENT IT UPON REQUEST";
            else if (InputParameter.bankCode == "023")
                InputParameter.EndorsementString = "TRUE COPY OF CHEQUE DEPOSITED WITH EASTGATE BANK,\nTHAT UNDERTAKES TO PRESENT IT UPON REQUEST";
            else
                InputParameter.EndorsementString = "TRUE COPY OF CHEQUE DEPOSITED WITH SeltaDor,\nTHAT UNDERTAKES TO PRESENT IT UPON REQUEST";
            ClsLogging.writefile("Current Endorsement line is "+InputParameter.EndorsementString, ClsLogging.LogType.Eldalix_Process);
            if (InputParameter.IsEndorsementRequired)
            {
                visionAPIDotNetControl1.VxApiSendPrinterData(deviceid, 0, new Font("Arial", 16f), InputParameter.EndorsementString, 10, "", 0, PrintSource.VISIONX_PRINTSOURCE_CODELINE);
            }
            ClsLogging.writefile("DeviceNewDocumentEvent end", ClsLogging.LogType.Eldalix_Process);
        }
        public void visionAPIDotNetControl1_DeviceStandbyEvent(object sender, VisionXAPIStandbyEventArgs e)
        {
            ClsLogging.writefile("DeviceStandbyEvent event", ClsLogging.LogType.Eldalix_Process);
        }
        /// <summary>
        /// Reads the MICR codeline for one document and adds it to lstMicr. It sets the status to
        /// "MicrScan" along the way.
        /// </summary>
        public void visionAPIDotNetControl1_DeviceMicrAvailableEvent(object sender, VisionXAPIEventArgs e)
        {
            ClsLogging.writefile("DeviceMicrAvailableEvent start", ClsLogging.LogType.Eldalix_Process);
            ClsLogging.writefile("Scanner status-chk : " + visionAPIDotNetControl1.VxApiGetDeviceStateString(deviceid),ClsLogging.LogType.Eldalix_Process);
            ActivityTracker.CurrentActivity = "MicrScan";
            // A zero document length skips the codeline entirely. lstMicr then holds fewer entries
            // than the image list, and the later pairing by index is skipped for all documents.
            int docLen = visionAPIDotNetControl1.VxApiGetDocumentLength(deviceid, e.DocNumber);
            if (docLen != 0)
            {
                string strMicr =visionAPIDotNetControl1.VxApiGetMicrCodeline(deviceid);
                int x = 0;
                int y = 0;
                int rot = 0;
                // A second read that also returns the codeline's x, y and rotation through the ref
                // arguments. This result is the one stored.
                string sv = visionAPIDotNetControl1.VxApiGetMicrCodeline(deviceid, ref x, ref y, ref rot);

                // This local shadows the itemList field for the rest of the method.
                ProcessedItems itemList = this.itemList.Find(pi => pi.DocID == e.DocNumber);

                ClsLogging.writefile("MICR :" + sv, ClsLogging.LogType.Eldalix_Process);
                ClsLogging.writefile("MICR  for chq no  :"+Convert.ToString(CurrentChequeCount), ClsLogging.LogType.Eldalix_Process);
                // Convert.ToString and Replace return non-null strings here, so the test is false
                // and MicrNO receives sv unchanged, with any "<" characters kept.
                ActivityTracker.MicrNO = Convert.ToString(sv.Replace("<", "")) == null ? string.Empty : sv;
                
                // A codeline already in the list is skipped, while an empty or null one is added
                // every time. Example: two cheques with the same codeline give one entry, the
                // counts then differ, and no entry receives a codeline.
                if(!lstMicr.Contains(ActivityTracker.MicrNO) || string.IsNullOrEmpty(ActivityTracker.MicrNO))
                {
                    lstMicr.Add(ActivityTracker.MicrNO);
                    ClsLogging.writefile("Micr no added in list. MicrList COunt is" + Convert.ToString(lstMicr.Count), ClsLogging.LogType.Eldalix_Process);
                }
                else
                {
                    ClsLogging.writefile("Micr no is alredyy exist in list", ClsLogging.LogType.Eldalix_Process);
                }
            }
            ClsLogging.writefile("DeviceMicrAvailableEvent end", ClsLogging.LogType.Eldalix_Process);
        }

        /// <summary>
        /// Turns the scanned images of one document into an InstrumentDetailsEldalix entry. It
        /// decodes the front and rear images, saves them as JPEG files named by CurrentChequeCount,
        /// and reloads them as bytes.
        /// </summary>
        public void visionAPIDotNetControl1_DeviceImagesReadyEvent(object sender, VisionXAPIImageReadyEventArgs e)
        {
            ActivityTracker.CurrentActivity = "DeviceImagesReady";
            ClsLogging.writefile("DeviceImagesReadyEvent start", ClsLogging.LogType.Eldalix_Process);
            // New objects for each document, so entries already added to the list are not changed
            // by later documents.
            objInstrumentDetails = new InstrumentDetails();
            objInstrumentDetailsEldalix = new InstrumentDetailsEldalix();
            // Each image is handled only when its configured format's numeric value is non-zero.
            // InitializeComponent sets Front1 and Rear1 to JPEG and Front2 and Rear2 to Group4.
            if ((int)deviceParameters1.ImagePropertiesFront1.Format != 0)
            {
                Byte[] FrontImage1byteArray = new Byte[e.Images.FrontImage1.Length];
                Array.Copy(e.Images.FrontImage1, FrontImage1byteArray, FrontImage1byteArray.Length);

                using (MemoryStream stream = new MemoryStream())
                {
                    stream.Write(FrontImage1byteArray, 0, FrontImage1byteArray.Length);
                    using (Image image = Image.FromStream(stream))
                    {
                        // The decoded image is cloned because the original is disposed with its
                        // stream when these using blocks end.
                        objInstrumentDetails.FrontImage = (Image)image.Clone();
                        objInstrumentDetailsEldalix.frontImage = ConvertImageToByteArray(image);
                    }
                   
                }
            }
            if ((int)deviceParameters1.ImagePropertiesFront2.Format != 0)
            {
                // The Group4 front image is copied and written into a stream that is disposed when
                // this block ends.
                Byte[] FrontImage2byteArray = new Byte[e.Images.FrontImage2.Length];
                Array.Copy(e.Images.FrontImage2, FrontImage2byteArray, FrontImage2byteArray.Length);

                using (MemoryStream stream = new MemoryStream())
                {
                    stream.Write(FrontImage2byteArray, 0, FrontImage2byteArray.Length);
                }
            }

            if ((int)deviceParameters1.ImagePropertiesRear1.Format != 0)
            {
                Byte[] RearImage1byteArray = new Byte[e.Images.RearImage1.Length];
                Array.Copy(e.Images.RearImage1, RearImage1byteArray, RearImage1byteArray.Length);

                using (MemoryStream stream = new MemoryStream())
                {
                    stream.Write(RearImage1byteArray, 0, RearImage1byteArray.Length);
                    using (Image image = Image.FromStream(stream))
                    {
                        objInstrumentDetails.BackImage = (Image)image.Clone();
                        objInstrumentDetailsEldalix.backImage = ConvertImageToByteArray(image);
                    }
                }
            }

            if ((int)deviceParameters1.ImagePropertiesRear2.Format != 0)
            {
                Byte[] RearImage2byteArray = new Byte[e.Images.RearImage2.Length];
                Array.Copy(e.Images.RearImage2, RearImage2byteArray, RearImage2byteArray.Length);

                using (MemoryStream stream = new MemoryStream())
                {
                    stream.Write(RearImage2byteArray, 0, RearImage2byteArray.Length);                  
                }
            }
            // Reads the skew result and the all-documents angle deviation for this document's
            // Group4 front image, using the IQA settings applied in ScanCheque.
            IqaResult theResult = visionAPIDotNetControl1.VxApiGetIqaResults(deviceid, e.Images.DocNumber, IqaImage.FrontImage2, IqaTest.SkewAngle);
            int value = visionAPIDotNetControl1.VxApiGetIqaValues(deviceid, e.Images.DocNumber, IqaImage.FrontImage2, IqaValueType.StdDevAngleAllDocs);
            // need to dispose of the images after being used.
            try
            {
                // Frontmg is the same object as the stored FrontImage, not a copy, so disposing it
                // below also disposes FrontImage. BackImg is a clone, which is why the stored
                // BackImage is disposed separately.
                Bitmap Frontmg = (Bitmap)objInstrumentDetails.FrontImage;
                Bitmap BackImg = (Bitmap)objInstrumentDetails.BackImage.Clone();
                string frontImageName = CurrentChequeCount.ToString()+ "Front.jpeg";
                string backImageName = CurrentChequeCount.ToString()+ "Back.jpeg";
               
                if (BackImg != null)
                {
                    // The image is saved first and then reloaded from the file, so the byte array
                    // replaces the earlier one with the JPEG as written. A Bitmap opened from a
                    // file holds that file until it is disposed.
                    BackImg.Save(outputFolder + backImageName, System.Drawing.Imaging.ImageFormat.Jpeg);
                    Bitmap at = new Bitmap(outputFolder + backImageName);
                    objInstrumentDetailsEldalix.backImage = ConvertImageToByteArray(at);
                    at.Dispose();
                    BackImg.Dispose();
                    objInstrumentDetails.BackImage.Dispose();
                }
                else
                {
                    ClsLogging.writefile("Back Image is null", ClsLogging.LogType.Eldalix_Process);
                }

                if (Frontmg != null )
                {
                    Frontmg.Save(outputFolder + frontImageName, System.Drawing.Imaging.ImageFormat.Jpeg);
                   
                    Bitmap at = new Bitmap(outputFolder + frontImageName);
                    objInstrumentDetailsEldalix.frontImage = ConvertImageToByteArray(at);
                    at.Dispose();
                    Frontmg.Dispose();
                }
                else
                {
                    ClsLogging.writefile("Front Image is null", ClsLogging.LogType.Eldalix_Process);
                }
                // The entry is added only if every step above succeeded. When an exception is
                // caught, this document has no image entry, and the MICR pairing count no longer
                // matches.
                lstInstrumentDetailsEldalix.Add(objInstrumentDetailsEldalix);
                ClsLogging.writefile("Image Saved to:" + outputFolder, ClsLogging.LogType.Eldalix_Process);                
            }
            catch (Exception ex)
            {
                ClsLogging.writefile("Exception while saving Image : " + ex.Message, ClsLogging.LogType.Eldalix_Exception);
                ClsLogging.writefile("Stack Trace : " + ex.StackTrace, ClsLogging.LogType.Eldalix_Exception);
            }

            ClsLogging.writefile("DeviceImagesReadyEvent end", ClsLogging.LogType.Eldalix_Process);
            ClsLogging.writefile("Cheque No : "+ Convert.ToString(CurrentChequeCount)+" Scanned sucessfully",ClsLogging.LogType.Eldalix_Process);
        }

        /// <summary>
        /// Sends every document to pocket 1, whatever its MICR or image results.
        /// </summary>
        public void visionAPIDotNetControl1_DeviceSetItemOutputEvent(object sender, VisionXAPIEventArgs e)
        {
            try
            {
                ActivityTracker.CurrentActivity = "SetItemOutput";
                ClsLogging.writefile("DeviceSetItemOutputEvent start", ClsLogging.LogType.Eldalix_Process);
                visionAPIDotNetControl1.VxApiSetPocket(deviceid, e.DocNumber, 1);
                ClsLogging.writefile("Scanner status-chk : " + visionAPIDotNetControl1.VxApiGetDeviceStateString(deviceid), ClsLogging.LogType.Eldalix_Process);
                ClsLogging.writefile("DeviceSetItemOutputEvent end", ClsLogging.LogType.Eldalix_Process);
            }
            catch (Exception ex)
            {
                ClsLogging.writefile("Exception : " + ex.Message, ClsLogging.LogType.Eldalix_Exception);
                ClsLogging.writefile("Stack Trace : " + ex.StackTrace, ClsLogging.LogType.Eldalix_Exception);
            }
        }
        public void visionAPIDotNetControl1_DeviceDocumentInsidePocketEvent(object sender, VisionXAPIEventArgs e)
        {
            ActivityTracker.CurrentActivity = "DocumentInsidePocket";
            ClsLogging.writefile("Inside DeviceDocumentInsidePocketEvent", ClsLogging.LogType.Eldalix_Process);
            ClsLogging.writefile("Scanner status-chk : " + visionAPIDotNetControl1.VxApiGetDeviceStateString(deviceid), ClsLogging.LogType.Eldalix_Process);
        }
        /// <summary>
        /// Logs the current device state and the error code; no recovery is attempted.
        /// </summary>
        public void visionAPIDotNetControl1_DeviceSorterExceptionEvent(object sender, VisionXAPISorterExceptionEventArgs e)
        {
            ClsLogging.writefile("DeviceSorterExceptionEvent end", ClsLogging.LogType.Eldalix_Process);
            ClsLogging.writefile("Exception in DeviceSorterExceptionEvent is :- "+Convert.ToString(visionAPIDotNetControl1.VxApiGetDeviceStateString(deviceid)),ClsLogging.LogType.Eldalix_Process);
            ClsLogging.writefile("Exception Code in DeviceSorterExceptionEvent is :- " + Convert.ToString(e.ErrorCode),ClsLogging.LogType.Eldalix_Process);
        }

        /// <summary>
        /// Runs OCR on snippet 0 when ocravailable is set and stores the text on the matching
        /// ProcessedItems. InitializeComponent leaves every snippet Disabled, so the inner OCR call
        /// is skipped under that configuration.
        /// </summary>
        public void visionAPIDotNetControl1_DeviceSnippetsReadyEvent(object sender, VisionXAPISnippetsReadyEventArgs e)
        {
            ClsLogging.writefile("DeviceSnippetsReadyEvent start", ClsLogging.LogType.Eldalix_Process);
            if (ocravailable)
            {
                string str = "";

                if (deviceParameters1.SnippetProperties0.Enable == SnippetEnable.Enabled)
                {
                    // Takes the address of the first byte of the snippet buffer and passes it as
                    // an int to the OCR call, with device 1, the footer font and best-possible
                    // reject threshold.
                    IntPtr Outaddress = System.Runtime.InteropServices.Marshal.UnsafeAddrOfPinnedArrayElement<Byte>(e.Images.Snippet0, 0);
                    str = visionAPIDotNetControl1.VxApiGetOCRCodeline(1, Outaddress.ToInt32(), OcrEnumEngine1Font.Footer, OcrRejectThreshold.BestPossible);
                }

                ProcessedItems itemList = this.itemList.Find(pi => pi.DocID == e.Images.DocNumber);

                // The matching item gets str even when snippet 0 is disabled, and str is then the
                // empty string.
                if (itemList != null)
                    itemList.OcrCodeline = str;
            }

            Byte[] snippet0byteArray = new Byte[e.Images.Snippet0.Length];
            Array.Copy(e.Images.Snippet0, snippet0byteArray, snippet0byteArray.Length);

            ClsLogging.writefile("DeviceSnippetsReadyEvent end", ClsLogging.LogType.Eldalix_Process);
        }

        /// <summary>
        /// Adds tree nodes describing the finished document, restarts feeding for the next cheque,
        /// advances the cheque counter, and marks the status ScanDone with a timestamp.
        /// </summary>
        public void visionAPIDotNetControl1_DeviceDocumentCompletedEvent(object sender, VisionXAPIEventArgs e)
        {
            ClsLogging.writefile("DeviceDocumentCompletedEvent start", ClsLogging.LogType.Eldalix_Process);
            newItem.Text = "Document: " + e.DocNumber;
            newItem.Name = "Document: " + e.DocNumber;
            ProcessedItems itemList = this.itemList.Find(pi => pi.DocID == e.DocNumber);

            if (itemList != null)
            {
                TreeNode micrItem = new TreeNode();
                micrItem.Text = "MICR";
                newItem.Nodes.Add(micrItem);
                // EnableMicr is set to true in InitializeComponent, so under that configuration a
                // MICR child node is always added.
                if (deviceParameters1.EnableMicr)
                {
                    TreeNode micrData = new TreeNode();
                    micrData.Text = itemList.MicrCodeline;
                    ClsLogging.writefile("MicrCodeline in doc end event" + Convert.ToString(micrData.Text),ClsLogging.LogType.Eldalix_Process);
                    micrItem.Nodes.Add(micrData);
                }

                TreeNode imageItem = new TreeNode();
                imageItem.Text = "Images";
                newItem.Nodes.Add(imageItem);
                TreeNode snippetItem = new TreeNode();
                snippetItem.Text = "Snippets";
                newItem.Nodes.Add(snippetItem);

                // This test is against Disabled, while the snippets handler tests for Enabled.
                // With the configured Disabled snippets, no snippet node is added.
                if (deviceParameters1.SnippetProperties0.Enable != SnippetEnable.Disabled)
                {
                    TreeNode snippet0 = new TreeNode("Snippet 0");
                    snippetItem.Nodes.Add(snippet0);

                    //.................... To add FontOCR  Response............................

                    TreeNode snippet0Data = new TreeNode();

                    if (itemList.OcrCodeline != "")
                    {
                        TreeNode OCR_CODELINE_FOOTER = new TreeNode();
                        OCR_CODELINE_FOOTER.Text = itemList.OcrCodeline;
                        snippet0.Nodes.Add(OCR_CODELINE_FOOTER);
                    }                   
                }
            }

            // Feeding is restarted on device 1 after each document, which keeps the scanner taking
            // cheques until the Load handler or timer shuts it down.
            visionAPIDotNetControl1.VxApiStartFeeding(1);
            ClsLogging.writefile("Scanner status : " + visionAPIDotNetControl1.VxApiGetDeviceStateString(deviceid), ClsLogging.LogType.Eldalix_Process);            
            ClsLogging.writefile("DeviceDocumentCompletedEvent end", ClsLogging.LogType.Eldalix_Process);
            CurrentChequeCount++;
            // The status is set before the timestamp. The Load handler checks the status first and
            // then uses this timestamp for its more-than-4-seconds test.
            ActivityTracker.CurrentActivity = "ScanDone";
            ClsLogging.writefile("CurrentActivity set as ScanDone", ClsLogging.LogType.Eldalix_Process);
            ClsLogging.writefile("===============================================================", ClsLogging.LogType.Eldalix_Process);
            ActivityTracker.ScanDoneTimeStamp = DateTime.Now;

        }
        /// <summary>
        /// The magnetic card result is fetched only when the read succeeded.
        /// </summary>
        public void visionAPIDotNetControl1_DeviceMagCardEvent(object sender, VisionXAPIMagReadEventArgs e)
        {
            ClsLogging.writefile("DeviceMagCardEvent start", ClsLogging.LogType.Eldalix_Process);
            if (e.ReadResult == MagCardResult.Read)
            {
                string str = visionAPIDotNetControl1.VxApiGetMagCardResult(1);
             }
            ClsLogging.writefile("DeviceMagCardEvent end", ClsLogging.LogType.Eldalix_Process);
        }

        public void visionAPIDotNetControl1_DeviceSetDownstreamOptionsEvent(object sender, VisionXAPIEventArgs e)
        {
            ClsLogging.writefile("Inside DeviceSetDownstreamOptionsEvent", ClsLogging.LogType.Eldalix_Process);
        }

        /// <summary>
        /// Copies the JPEG front image offered for a decision into a stream that is disposed when
        /// its block ends.
        /// </summary>
        public void visionAPIDotNetControl1_DeviceCompressedImagesForDecisionEvent(object sender, VisionXAPIImageReadyEventArgs e)
        {
            ClsLogging.writefile("DeviceCompressedImagesForDecisionEvent start", ClsLogging.LogType.Eldalix_Process);
            if ((int)deviceParameters1.ImagePropertiesFront1.Format != 0)
            {
                Byte[] FrontImage1byteArray = new Byte[e.Images.FrontImage1.Length];
                Array.Copy(e.Images.FrontImage1, FrontImage1byteArray, FrontImage1byteArray.Length);

                using (MemoryStream stream = new MemoryStream())
                {
                    stream.Write(FrontImage1byteArray, 0, FrontImage1byteArray.Length);
                }
            }
            ClsLogging.writefile("DeviceCompressedImagesForDecisionEvent end", ClsLogging.LogType.Eldalix_Process);
        }

        /// <summary>
        /// Uses ImageConverter to turn an Image into a byte array. The images handler calls it on
        /// JPEG bitmaps reloaded from disk.
        /// </summary>
        public static byte[] ConvertImageToByteArray(Image img)
        {
            ImageConverter converter = new ImageConverter();
            var imageAsByteArray = (byte[])converter.ConvertTo(img, typeof(byte[]));
            return imageAsByteArray;
        }

        /// <summary>
        /// components is never assigned in this class, so the base Form disposal is what actually
        /// runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the scanner control and wires its 14 device events to the handlers above. It
        /// sets MICR reading in E13B with printing after MICR: Front1 and Rear1 are JPEG at 300 dpi
        /// with threshold 5, and Front2 and Rear2 are Group4 at 300 dpi with threshold 75. All
        /// eight snippet slots share one Disabled SnippetProperties object, so changing it changes
        /// every slot. It also hooks the Load handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.visionAPIDotNetControl1 = new VisionAPIDotNetControl();
            this.deviceParameters1 = new DeviceParameters();
            this.imageProperties1 = new ImageProperties();
            this.imageProperties2 = new ImageProperties();
            this.imageProperties3 = new ImageProperties();
            this.imageProperties4 = new ImageProperties();
            this.snippetProperties1 = new SnippetProperties();
            this.snippet1 = new Snippet();
            this.SuspendLayout();
            // 
            // visionAPIDotNetControl1
            // 
            this.visionAPIDotNetControl1.Location = new System.Drawing.Point(67, 55);
            this.visionAPIDotNetControl1.Name = "visionAPIDotNetControl1";
            this.visionAPIDotNetControl1.Size = new System.Drawing.Size(150, 150);
            this.visionAPIDotNetControl1.TabIndex = 4;
            this.visionAPIDotNetControl1.DeviceConnectedEvent += new VisionAPIDotNetControl.DeviceConnectedEventHandler(this.visionAPIDotNetControl1_DeviceConnectedEvent);
            this.visionAPIDotNetControl1.DeviceDisconnectedEvent += new VisionAPIDotNetControl.DeviceDisconnectedEventHandler(this.visionAPIDotNetControl1_DeviceDisconnectedEvent);
            this.visionAPIDotNetControl1.DeviceNewDocumentEvent += new VisionAPIDotNetControl.DeviceNewDocumentEventHandler(this.visionAPIDotNetControl1_DeviceNewDocumentEvent);
            this.visionAPIDotNetControl1.DeviceMicrAvailableEvent += new VisionAPIDotNetControl.DeviceMicrAvailableEventHandler(this.visionAPIDotNetControl1_DeviceMicrAvailableEvent);
            this.visionAPIDotNetControl1.DeviceSetItemOutputEvent += new VisionAPIDotNetControl.DeviceSetItemOutputEventHandler(this.visionAPIDotNetControl1_DeviceSetItemOutputEvent);
            this.visionAPIDotNetControl1.DeviceDocumentInsidePocketEvent += new VisionAPIDotNetControl.DeviceDocumentInsidePocketEventHandler(this.visionAPIDotNetControl1_DeviceDocumentInsidePocketEvent);
            this.visionAPIDotNetControl1.DeviceSorterExceptionEvent += new VisionAPIDotNetControl.DeviceSorterExceptionEventHandler(this.visionAPIDotNetControl1_DeviceSorterExceptionEvent);
            this.visionAPIDotNetControl1.DeviceImagesReadyEvent += new VisionAPIDotNetControl.DeviceImagesReadyEventHandler(this.visionAPIDotNetControl1_DeviceImagesReadyEvent);
            this.visionAPIDotNetControl1.DeviceSnippetsReadyEvent += new VisionAPIDotNetControl.DeviceSnippetsReadyEventHandler(this.visionAPIDotNetControl1_DeviceSnippetsReadyEvent);
            this.visionAPIDotNetControl1.DeviceDocumentCompletedEvent += new VisionAPIDotNetControl.DeviceDocumentCompletedEventHandler(this.visionAPIDotNetControl1_DeviceDocumentCompletedEvent);
            this.visionAPIDotNetControl1.DeviceMagCardEvent += new VisionAPIDotNetControl.DeviceMagCardEventHandler(this.visionAPIDotNetControl1_DeviceMagCardEvent);
            this.visionAPIDotNetControl1.DeviceSetDownstreamOptionsEvent += new VisionAPIDotNetControl.DeviceSetDownstreamOptionsEventHandler(this.visionAPIDotNetControl1_DeviceSetDownstreamOptionsEvent);
            this.visionAPIDotNetControl1.DeviceCompressedImagesForDecisionEvent += new VisionAPIDotNetControl.DeviceCompressedImagesForDecisionEventHandler(this.visionAPIDotNetControl1_DeviceCompressedImagesForDecisionEvent);
            this.visionAPIDotNetControl1.DeviceStandbyEvent += new VisionAPIDotNetControl.DeviceStandbyEventHandler(this.visionAPIDotNetControl1_DeviceStandbyEvent);
            // 
            // deviceParameters1
            // 
            this.deviceParameters1.EnableMicr = true;
            this.deviceParameters1.EnablePrint = PrintType.AfterMICR;
            this.deviceParameters1.FeedMode = FeedingMode.TwoPats;
            this.deviceParameters1.ImagePropertiesFront1 = this.imageProperties1;
            this.deviceParameters1.ImagePropertiesFront2 = this.imageProperties2;
            this.deviceParameters1.ImagePropertiesRear1 = this.imageProperties3;
            this.deviceParameters1.ImagePropertiesRear2 = this.imageProperties4;
            this.deviceParameters1.MicrFont = MicrFont.E13B;
            this.deviceParameters1.MicrSpaces = MicrSpace.Single;
            this.deviceParameters1.NReserved = 0;
            this.deviceParameters1.OneDocMode = false;
            this.deviceParameters1.RejectSymbol = '!';
            this.deviceParameters1.Reserved = false;
            this.deviceParameters1.SaveMicrSamples = false;
            this.deviceParameters1.SnippetProperties0 = this.snippetProperties1;
            this.deviceParameters1.SnippetProperties1 = this.snippetProperties1;
            this.deviceParameters1.SnippetProperties2 = this.snippetProperties1;
            this.deviceParameters1.SnippetProperties3 = this.snippetProperties1;
            this.deviceParameters1.SnippetProperties4 = this.snippetProperties1;
            this.deviceParameters1.SnippetProperties5 = this.snippetProperties1;
            this.deviceParameters1.SnippetProperties6 = this.snippetProperties1;
            this.deviceParameters1.SnippetProperties7 = this.snippetProperties1;
            // 
            // imageProperties1
            // 
            this.imageProperties1.Format = Eldalix.VisionAPI.ImageFormat.FormatJpeg;
            this.imageProperties1.Resolution = ImageResolution.Resolution300;
            this.imageProperties1.Threshold = 5;
            // 
            // imageProperties2
            // 
            this.imageProperties2.Format = Eldalix.VisionAPI.ImageFormat.FormatGroup4;
            this.imageProperties2.Resolution = ImageResolution.Resolution300;
            this.imageProperties2.Threshold = 75;
            // 
            // imageProperties3
            // 
            this.imageProperties3.Format = Eldalix.VisionAPI.ImageFormat.FormatJpeg;
            this.imageProperties3.Resolution = ImageResolution.Resolution300;
            this.imageProperties3.Threshold = 5;
            // 
            // imageProperties4
            // 
            this.imageProperties4.Format = Eldalix.VisionAPI.ImageFormat.FormatGroup4;
            this.imageProperties4.Resolution = ImageResolution.Resolution300;
            this.imageProperties4.Threshold = 75;
            // 
            // snippetProperties1
            // 
            this.snippetProperties1.Enable = SnippetEnable.Disabled;
            this.snippetProperties1.Front = true;
            this.snippetProperties1.SnippetPropertySettings = this.snippet1;
            // 
            // snippet1
            // 
            this.snippet1.Millimeters = true;
            // 
            // EldalixForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Name = "EldalixForm";
            this.Text = "EldalixForm";
            this.Load += new System.EventHandler(this.EldalixForm_Load);
            this.ResumeLayout(false);
        }
    }
}

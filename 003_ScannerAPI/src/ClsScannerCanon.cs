/*
 * Runs one cheque scan session on a scanner driven through the ScanCRNet library. DriversStatus
 * resets the shared InstrumentDetailsCanon values, hooks the ScanPage events and probes the
 * device. The probe also rewrites the endorsement line of CrScan.ini and sets driver parameters,
 * including the DecidePocket callback. Each ScanPage call starts an asynchronous scan. OnItem then
 * stores the front and back images and the MICR in InstrumentDetailsCanon, and OnScanDone clears
 * the busy flag and may mark that no cheque is available. CheckStatus turns any nonzero driver
 * status into a logged exception.
 */
using ScanCRNet;
using ScanCRNet.Base;
using ScanCRNet.Utility;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using AlmeRia.Properties;

namespace AlmeRia
{
    public class ClsScannerCanon
    {
        /// <summary>
        /// Event source for a scan: DoScanAsync starts it, and OnItem and OnScanDone receive its
        /// item and completion events.
        /// </summary>
        private ScanPage sp = new ScanPage();
        /// <summary>
        /// Kept in a static field so the delegate passed to the driver as parameter 269 stays
        /// referenced after Probe returns.
        /// </summary>
        private static LPFNSCANCALLBACK fnDecidePocket;
        private ProbeStatus bProbed = new ProbeStatus();
        /// <summary>
        /// True from a successful scan start in ScanPage until OnScanDone runs; while it is set,
        /// ScanPage will not start another scan.
        /// </summary>
        private bool bScanning;
        /// <summary>
        /// The Sample folder beside the assembly's code base, with the file URI prefix cut off by
        /// Substring(6); OnItem writes its temporary JPEG files here.
        /// </summary>
        string strFilePath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase).Substring(6) + "\\Sample\\";
        /// <summary>
        /// Set to the CrScan.ini path as a side effect of the WriteAllText call in Probe.
        /// </summary>
        string CONFIG_FILE = string.Empty;

        // Scanner Canon CR120

        public void DriversStatus()
        {
            // Clears the shared results of any earlier scan and marks a cheque as available.
            // Handlers are added with +=, so each further call on the same instance subscribes
            // them again; ScannerCanonCR120 builds a new instance and calls this once.
            InstrumentDetailsCanon.FrontImage = null;
            InstrumentDetailsCanon.BackImage = null;
            InstrumentDetailsCanon.MICR = null;
            InstrumentDetailsCanon.isChequeAvailable = true;

            bScanning = false;
            fnDecidePocket = new LPFNSCANCALLBACK(DecidePocket);
            sp.OnPageComp += new OnPageEventHandler(this.OnPage);
            sp.OnePageComp += new OnePageCompletedEventHandler(OnItem);
            sp.ScanComp += new ScanCompletedEventHandler(OnScanDone);
            Probe();
        }

        private void Probe()
        {
            // ProbeStatus defines operator true, so this tests whether the last SetProbed call
            // stored true; a successful earlier probe makes repeat calls skip the ini rewrite and
            // parameter settings.
            if (bProbed)
                return;

            try
            {
                string AssemblyPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                string IniFile = Path.Combine(AssemblyPath, "CrScan.ini");

                //write ini file:
                try
                {
                    string strExistingTextToReplace = string.Empty;
                    // The last line starting with strImprintCR= becomes the search text. If there
                    // is none, the text stays empty and string.Replace throws ArgumentException
                    // for an empty old value; the inner catch logs it, and the probe and all
                    // parameter settings are skipped.
                    IEnumerable<string> lines = File.ReadLines(Path.Combine(AssemblyPath, "CrScan.ini"));
                    foreach (var line in lines) // Enumerates the whole file synchronously
                    {
                        if (line.StartsWith("strImprintCR="))
                        {
                            strExistingTextToReplace = line;
                        }
                    }
                    // For example, an EndorsementString of ABC turns the line into
                    // strImprintCR=ABC; Replace changes every occurrence of the old line's text in
                    // the file.
                    string strNewTextToReplace = "strImprintCR=" + InputParameter.EndorsementString;
                    File.WriteAllText(CONFIG_FILE = Path.Combine(AssemblyPath, "CrScan.ini"), File.ReadAllText(IniFile).Replace(strExistingTextToReplace, strNewTextToReplace));

                    // A nonzero probe status makes CheckStatus throw into the inner catch before
                    // SetProbed(true), so the instance stays unprobed and later CheckStatus
                    // messages use the numeric form.
                    CheckStatus(Csd.ProbeEx());

                    // Marked probed before the parameters are set, so an exception from one of
                    // them still leaves the instance probed.
                    bProbed.SetProbed(true);

                    // Parameter 3 is set to 1, the value IsDuplex reads as true. Parameter 269
                    // receives the DecidePocket callback and parameter 186 the rewritten ini path.
                    Csd.ParSet(3, 1);
                    Csd.ParSet(131, true);
                    Csd.ParSet(236, false);
                    Csd.ParSet(12, true);
                    Csd.ParSet(22, 16);
                    Csd.ParSet(270, 2);
                    Csd.ParSet(269, fnDecidePocket);

                    Csd.ParSet(186, IniFile);

                    Csd.ParSet(60, true);
                    Csd.ParSet(325, 2);
                    Csd.ParSet(73, 1);
                }
                catch (Exception ex)
                {
                    // Logged under an exception type, so it is written even when Islogging is off.
                    ClsLogging.writefile("Error occured while Endorsement: " + ex.Message, ClsLogging.LogType.Canon_Exception);
                }

            }
            catch (Exception)
            {
                // Only exceptions from the path setup above reach here; the inner catch handles
                // everything after it.
                bProbed.SetProbed(false);
            }

        }

        /// <summary>
        /// Driver callback registered as parameter 269. It acts only for reason 4 with status 0. It
        /// then reads parameter 133 into a 70-character buffer and sets parameter 268 to 3 when the
        /// text contains @, to 2 when it is empty, and to 1 otherwise.
        /// </summary>
        public void DecidePocket(int dwReason, int lParam, int nStatus)
        {
            if (dwReason == 4)
            {
                StringBuilder s = new StringBuilder(70);
                int n = Csd.ParGet(133, s);
                if (nStatus == 0)
                {
                    string str = s.ToString();
                    if (str.Contains("@"))
                    {
                        Csd.ParSet(268, 3);
                    }
                    else if (str.Length == 0)
                    {
                        Csd.ParSet(268, 2);
                    }
                    else
                    {
                        Csd.ParSet(268, 1);
                    }
                }
            }
        }

        void OnPage(object sender, OnPageEventArgs e)
        {
            if (e != null)
            {
                ScannedItemPair pair = e.Pair;
            }
        }
        void OnItem(object sender, OnePageCompletedEventArgs e)
        {
            if (e != null)
            {
                ScannedItemPair pair = e.Pair;

                ScanCRNet.Utility.ScannedItem itemFront = pair.ItemFront;
                ScanCRNet.Utility.ScannedItem itemBack = pair.ItemBack;
                // Both results are cast to Bitmap, so an ImgResult of another type makes the cast
                // throw.
                Bitmap imgFront = (Bitmap)itemFront.ImgResult;
                Bitmap imgBack = (Bitmap)itemBack.ImgResult;

                if (!Directory.Exists(strFilePath))
                {
                    Directory.CreateDirectory(strFilePath);
                }
                // Earlier files are deleted before saving, so every item reuses the same two fixed
                // file names.
                if (File.Exists(strFilePath + "CanonTempBack.jpeg"))
                {
                    File.Delete(strFilePath + "CanonTempBack.jpeg");
                }
                if (File.Exists(strFilePath + "CanonTempFront.jpeg"))
                {
                    File.Delete(strFilePath + "CanonTempFront.jpeg");
                }

                imgFront.Save(strFilePath + "CanonTempFront.jpeg", System.Drawing.Imaging.ImageFormat.Jpeg);
                // Image.FromFile keeps the file locked until the image is disposed; the Dispose
                // calls below release both files so the next OnItem can delete them.
                Image imgone = Image.FromFile(strFilePath + "CanonTempFront.jpeg");

                imgBack.Save(strFilePath + "CanonTempBack.jpeg", System.Drawing.Imaging.ImageFormat.Jpeg);
                Image imgtwo = Image.FromFile(strFilePath + "CanonTempBack.jpeg");

                // Loaded from the saved JPEG files, these images have JPEG as their stored format,
                // which ImageConverter uses when writing the bytes.
                InstrumentDetailsCanon.FrontImage = ImageToByte(imgone);
                InstrumentDetailsCanon.BackImage = ImageToByte(imgtwo);
                imgone.Dispose();
                imgtwo.Dispose();
                // The MICR and images stay in the static InstrumentDetailsCanon fields, where
                // ScannerCanonCR120 reads them after its wait.
                InstrumentDetailsCanon.MICR = pair.MicrString;

                ClsLogging.writefile("MICR : " + pair.MicrString, ClsLogging.LogType.Canon_Process);
            }
        }

        public static byte[] ImageToByte(System.Drawing.Image img)
        {
            System.Drawing.ImageConverter converter = new System.Drawing.ImageConverter();
            return (byte[])converter.ConvertTo(img, typeof(byte[]));
        }

        void OnScanDone(object sender, ScanCompletedEventArgs e)
        {
            string strError = string.Empty;
            // A completion without error only clears bScanning. With an error, status 6 is the one
            // value that clears isChequeAvailable, which ends the scanning loop in
            // ScannerCanonCR120.
            if (e.Error != null)
            {
                strError = e.Error.Message;
                if (e.iStatus == 6)
                {
                    InstrumentDetailsCanon.isChequeAvailable = false;
                }

                // Logged under a process type, so it is written only when Islogging is Y.
                ClsLogging.writefile("CheckStatus : " + e.iStatus.ToString() + "|" + strError, ClsLogging.LogType.Canon_Process);
            }

            bScanning = false;
        }

        public void ScanPage(out ScanChequeStatus objScanChequeStatus)
        {
            // ChqResult has a code|text form whose first part ScannerCanonCR120 compares with 1;
            // it starts as 1|Success and changes only on the two paths below.
            objScanChequeStatus = new ScanChequeStatus();
            objScanChequeStatus.ChqResult = string.Empty;

            objScanChequeStatus.ChqResult = "1|Success";

            // A scan still marked as running means OnScanDone has not run for the previous one.
            // This is reported as no cheque, and isChequeAvailable is cleared so the caller's loop
            // stops.
            if (bScanning)
            {
                objScanChequeStatus.ChqResult = string.Empty;
                objScanChequeStatus.ChqResult = "0|No Cheque Available.";

                InstrumentDetailsCanon.isChequeAvailable = false;

                ClsLogging.writefile("No Cheque Available.", ClsLogging.LogType.Canon_Process);
            }
            else
            {
                try
                {
                    // Parameter 172 is set to 1 before each scan; a nonzero return throws from
                    // CheckStatus into the catch below, with bScanning still false.
                    CheckStatus(Csd.ParSet(172, 1));

                    bScanning = true;

                    Guid token = Guid.NewGuid();
                    // DoScanAsync returns before the scan finishes, so the success reported here
                    // covers only the start; images and MICR arrive later through OnItem.
                    sp.DoScanAsync(token);
                }
                catch (Exception ex)
                {
                    objScanChequeStatus.ChqResult = string.Empty;
                    objScanChequeStatus.ChqResult = "0|" + ex.Message;
                    ClsLogging.writefile("CheckStatus : " + ex.Message, ClsLogging.LogType.Canon_Exception);
                }
            }

        }

        /// <summary>
        /// Status 0 returns at once. Any other value is logged and thrown as an Exception. The
        /// message comes from ScanUtility once probed and is a plain ErrorCode text before that.
        /// </summary>
        void CheckStatus(int nStatus)
        {
            if (nStatus == 0)
                return;

            string strError = string.Empty;
            if (bProbed)
            {
                strError = ScanUtility.GetErrorMsg(nStatus);
            }
            else
            {
                strError = "ErrorCode : " + nStatus.ToString();
            }

            ClsLogging.writefile("CheckStatus : " + nStatus.ToString() + "|" + strError, ClsLogging.LogType.Canon_Process);

            throw new Exception(strError);
        }

        bool IsDuplex()
        {
            int nVal = 0;
            // Reads parameter 3, which Probe sets to 1; a nonzero read status throws before the
            // comparison.
            CheckStatus(Csd.ParGet(3, ref nVal));

            if (nVal == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Holds the probe state so it can stand as a condition: operators true and false make if
        /// (bProbed) work, and operator ! supports negation.
        /// </summary>
        class ProbeStatus
        {
            private bool bProbed = false;
            List<Control> listRegistered = new List<Control>();

            public static bool operator true(ProbeStatus sts)
            {
                return sts.bProbed;
            }
            public static bool operator false(ProbeStatus sts)
            {
                return !sts.bProbed;
            }
            public static bool operator !(ProbeStatus sts)
            {
                return !sts.bProbed;
            }

            /// <summary>
            /// Stores the state, enables or disables every registered control to match, and returns
            /// the stored value.
            /// </summary>
            public bool SetProbed(bool b)
            {
                bProbed = b;

                foreach (Control ctrl in listRegistered)
                {
                    ctrl.Enabled = b;
                }

                return bProbed;
            }

            public void RegistControl(Control ctrl)
            {
                listRegistered.Add(ctrl);
            }
        }
    }
}

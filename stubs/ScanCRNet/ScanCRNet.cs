// Stand-in for ScanCRNet, the .NET SDK of the Canon CR120 cheque scanner (a device that is not here).
// Only the members ClsScannerCanon uses. Csd keeps what ParSet is given and answers ParGet from it;
// ScanPage.DoScanAsync takes the next document of the hopper (SCANNER_HOPPER: NAME.front.EXT,
// NAME.rear.EXT, NAME.micr.txt, in name order) and moves it into the pocket chosen (pocketN).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using ScanCRNet.Base;
using ScanCRNet.Utility;

namespace ScanCRNet.Base
{
    public delegate void LPFNSCANCALLBACK(int dwReason, int lParam, int nStatus);

    public static class Csd
    {
        public const int ParCodeline = 133;
        public const int ParPocket = 268;
        public const int ParPocketCallback = 269;
        public const int ErrNotProbed = 5;

        private static readonly Dictionary<int, object> parameters = new Dictionary<int, object>();

        public static string Hopper
        {
            get { return Environment.GetEnvironmentVariable("SCANNER_HOPPER") ?? "."; }
        }

        public static int ProbeEx()
        {
            return Directory.Exists(Hopper) ? 0 : ErrNotProbed;
        }

        public static int ParSet(int id, object value)
        {
            lock (parameters)
            {
                parameters[id] = value;
            }
            return 0;
        }

        public static object ParGet(int id)
        {
            lock (parameters)
            {
                object value;
                return parameters.TryGetValue(id, out value) ? value : null;
            }
        }

        public static int ParGet(int id, StringBuilder value)
        {
            value.Clear().Append(Convert.ToString(ParGet(id)));
            return 0;
        }

        public static int ParGet(int id, ref int value)
        {
            value = Convert.ToInt32(ParGet(id) ?? 0);
            return 0;
        }
    }
}

namespace ScanCRNet.Utility
{
    public class ScannedItem
    {
        public object ImgResult { get; set; }
    }

    public static class ScanUtility
    {
        public static string GetErrorMsg(int status)
        {
            switch (status)
            {
                case Csd.ErrNotProbed: return "Scanner not found";
                case ScanPage.NoPaper: return "No paper";
                default: return "Scanner error " + status;
            }
        }
    }
}

namespace ScanCRNet
{
    public class ScannedItemPair
    {
        public ScannedItem ItemFront { get; set; }
        public ScannedItem ItemBack { get; set; }
        public string MicrString { get; set; }
    }

    public class OnPageEventArgs : EventArgs
    {
        public ScannedItemPair Pair { get; set; }
    }

    public class OnePageCompletedEventArgs : EventArgs
    {
        public ScannedItemPair Pair { get; set; }
    }

    public class ScanCompletedEventArgs : EventArgs
    {
        public Exception Error { get; set; }
        public int iStatus { get; set; }
    }

    public delegate void OnPageEventHandler(object sender, OnPageEventArgs e);
    public delegate void OnePageCompletedEventHandler(object sender, OnePageCompletedEventArgs e);
    public delegate void ScanCompletedEventHandler(object sender, ScanCompletedEventArgs e);

    public class ScanPage
    {
        public const int NoPaper = 6;

        public event OnPageEventHandler OnPageComp;
        public event OnePageCompletedEventHandler OnePageComp;
        public event ScanCompletedEventHandler ScanComp;

        public void DoScanAsync(object token)
        {
            new Thread(Scan) { IsBackground = true }.Start();
        }

        private void Scan()
        {
            string micr = Directory.GetFiles(Csd.Hopper, "*.micr.txt").OrderBy(f => f, StringComparer.Ordinal).FirstOrDefault();
            if (micr == null)
            {
                ScanComp?.Invoke(this, new ScanCompletedEventArgs { Error = new Exception(ScanUtility.GetErrorMsg(NoPaper)), iStatus = NoPaper });
                return;
            }
            string name = Path.GetFileName(micr).Substring(0, Path.GetFileName(micr).Length - ".micr.txt".Length);
            string[] files = Directory.GetFiles(Csd.Hopper, name + ".*");
            var pair = new ScannedItemPair
            {
                ItemFront = new ScannedItem { ImgResult = new Bitmap(files.First(f => f.Contains(name + ".front."))) },
                ItemBack = new ScannedItem { ImgResult = new Bitmap(files.First(f => f.Contains(name + ".rear."))) },
                MicrString = File.ReadAllText(micr).Trim()
            };
            Csd.ParSet(Csd.ParCodeline, pair.MicrString);
            (Csd.ParGet(Csd.ParPocketCallback) as LPFNSCANCALLBACK)?.Invoke(4, 0, 0);
            OnPageComp?.Invoke(this, new OnPageEventArgs { Pair = pair });
            OnePageComp?.Invoke(this, new OnePageCompletedEventArgs { Pair = pair });

            string pocket = Path.Combine(Csd.Hopper, "pocket" + Convert.ToString(Csd.ParGet(Csd.ParPocket) ?? 1));
            Directory.CreateDirectory(pocket);
            ((Image)pair.ItemFront.ImgResult).Dispose();
            ((Image)pair.ItemBack.ImgResult).Dispose();
            foreach (string file in files)
            {
                File.Move(file, Path.Combine(pocket, Path.GetFileName(file)));
            }
            ScanComp?.Invoke(this, new ScanCompletedEventArgs());
        }
    }
}

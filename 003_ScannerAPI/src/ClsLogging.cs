/*
 * Appends timestamped lines to text logs kept per day and per category in a Log folder beside the
 * assembly. writefile finds the folder from the assembly's code base. Unless the Islogging app
 * setting is "Y", it drops any message whose LogType is not an exception type. It then creates a
 * folder for the day, opens a file named after the LogType value and writes one line at its end.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;

namespace AlmeRia
{
    public class ClsLogging
    {
        /// <summary>
        /// Each value names both its log file (the value plus .txt) and, by whether its name
        /// contains Exception, whether it is written when Islogging is off.
        /// </summary>
        public enum LogType
        {
            WebServer_Exception,
            WebServer_Process,
            Eldalix_Exception,
            Eldalix_Process,
            Canon_Exception,
            Canon_Process,
            DigiCheckAdaptive_Exception,
            DigiCheckAdaptive_Process,
            API_Process,
            API_Exception
        }
        public static void writefile(string msg, LogType ProcessType)
        {
            string logpath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase);
            // CodeBase is a file URI; after GetDirectoryName it begins with the six characters
            // file:\, which Substring(6) removes to leave a plain directory path.
            logpath = logpath.Substring(6) + "\\Log\\";
            string IsLoggingReq = ConfigurationManager.AppSettings["Islogging"].ToString();
            // With Islogging other than Y, only LogType values whose name contains Exception get
            // through; for example Canon_Process returns here while Canon_Exception is written.
            if (IsLoggingReq != "Y")
            {
                if (!ProcessType.ToString().Contains("Exception"))
                {
                    return;
                }
            }

            string logFolderPath = logpath;
            // Folder creation and the file write all sit inside a try whose catch discards the
            // exception, so a failed log write is silently lost.
            try
            {
                if (!Directory.Exists(logFolderPath))
                {
                    Directory.CreateDirectory(logFolderPath);
                }
                // The day, month and four-digit year are cut out of the formatted date and joined
                // without separators, giving an eight-digit, day-first folder name.
                string dates = DateTime.Now.ToString("dd/MM/yyyy");
                string dd = dates.Substring(0, 2);
                string mm = dates.Substring(3, 2);
                string yyyy = dates.Substring(6, 4);
                string fol = dd + mm + yyyy;
                string newfoldername = logFolderPath + fol + "\\";
                if (!Directory.Exists(newfoldername))
                {
                    Directory.CreateDirectory(newfoldername);
                }
                // OpenOrCreate keeps existing content, and the seek to the end turns the write
                // into an append instead of an overwrite from the start.
                FileStream fs = new FileStream(newfoldername + ProcessType.ToString() + ".txt", FileMode.OpenOrCreate, FileAccess.Write);
                StreamWriter m_streamWriter = new StreamWriter(fs);
                m_streamWriter.BaseStream.Seek(0, SeekOrigin.End);
                // hh with tt gives a 12-hour clock with an AM/PM marker, and fff adds
                // milliseconds.
                m_streamWriter.WriteLine("[" + DateTime.Now.ToString("dd/MM/yyyy hh:mm:ss:fff tt") + "]  \t" + msg);
                m_streamWriter.Flush();
                m_streamWriter.Close();
                fs.Dispose();
            }
            catch (Exception)
            {
            }
        }
    }
}

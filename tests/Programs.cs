/*
 * Starts the bank API program and the scanner program under mono with the hopper's folder in their
 * environment, and lets tests post a scan request and read back what the bank side stored. Output
 * folders are derived from the test assembly's location: the name of its parent directory is taken
 * as the build configuration, and the root is four levels up. Construction clears earlier received
 * requests, then starts the bank before the program; Dispose kills both and pauses briefly.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace Tests
{
    // The bank API stand-in and the program, started as the README starts them
    public class Programs : IDisposable
    {
        /// <summary>
        /// For a base directory such as .../bin/Debug/net48/, Parent is Debug.
        /// </summary>
        private static readonly string Configuration = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory).Parent.Name;
        private static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", ".."));
        public static readonly string ProgramFolder = Output("003_ScannerAPI");
        public static readonly string BankFolder = Output(Path.Combine("stubs", "BankApi"));
        public static readonly string Received = Path.Combine(BankFolder, "received");

        private readonly Process bank;
        private readonly Process program;

        public Programs(Hopper hopper)
        {
            // Clearing the received folder first means Requests returns only this test's posts.
            if (Directory.Exists(Received))
                Directory.Delete(Received, true);
            bank = Start(BankFolder, "BankApi.exe", hopper);
            program = Start(ProgramFolder, "AlmeRia.exe", hopper);
        }

        private static string Output(string project)
        {
            return Path.Combine(Root, project, "bin", Configuration, "net48");
        }

        private static Process Start(string folder, string exe, Hopper hopper)
        {
            var info = new ProcessStartInfo("mono", exe) { WorkingDirectory = folder, UseShellExecute = false, RedirectStandardOutput = true };
            info.EnvironmentVariables["SCANNER_HOPPER"] = hopper.Folder;
            var process = Process.Start(info);
            // Blocks until the child writes its first line of output; a child that never writes
            // leaves the test waiting here.
            process.StandardOutput.ReadLine();
            return process;
        }

        // Posts a request to the program's start; returns the status code
        public static int Post(string json, int timeout = 200000)
        {
            var request = (HttpWebRequest)WebRequest.Create("http://localhost:8085/");
            request.Method = "POST";
            request.Timeout = timeout;
            byte[] body = Encoding.UTF8.GetBytes(json);
            using (var stream = request.GetRequestStream())
                stream.Write(body, 0, body.Length);
            // Error statuses arrive as a WebException carrying a response and are turned into
            // their code; timeouts and refused connections have no response and propagate to the
            // caller, which the one-second timeout test relies on.
            try
            {
                using (var response = (HttpWebResponse)request.GetResponse())
                    return (int)response.StatusCode;
            }
            catch (WebException ex) when (ex.Response != null)
            {
                return (int)((HttpWebResponse)ex.Response).StatusCode;
            }
        }

        // The collection requests the bank stand-in received, in order: requestMessage of each
        public static JToken[] Requests()
        {
            // Files are ordered by full path; Directory.GetFiles throws if the received folder
            // does not exist.
            return Directory.GetFiles(Received, "*.json").OrderBy(f => f)
                .Select(f => JObject.Parse(File.ReadAllText(f))["requestMessage"]).ToArray();
        }

        public void Dispose()
        {
            // The program is killed before the bank, and each is waited on before the half-second
            // pause.
            foreach (var process in new[] { program, bank })
            {
                process.Kill();
                process.WaitForExit();
            }
            Thread.Sleep(500);
        }
    }
}

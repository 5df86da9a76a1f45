/*
 * Runs end-to-end tests that post scan requests for each supported ScannerInfo to the running
 * program, then check what the bank API received and which pocket each document went to. Json
 * fills the shared request fields with a reference and appends extra fields, and AssertCheque
 * decodes each posted cheque's base64 images to check their width, which identifies the hopper
 * document. Each test builds its own Hopper and Programs, so documents, received requests and
 * processes start fresh.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests
{
    public class ScannerJobTests
    {
        /// <summary>
        /// The only placeholder is {0}, filled with the reference; the outer braces are added by
        /// Json, so string.Format sees no other braces.
        /// </summary>
        private const string Request = "\"bankCode\":\"033\",\"uniqueReferenceNo\":\"REF-{0}\",\"screenType\":\"DEPOSIT\",\"scanType\":\"CHEQUE\",\"selectedImageType\":\"JPEG\",\"rescanned\":false";

        private static string Json(string scanner, string reference, string more = "")
        {
            // Json("Eldalix", "E2") gives
            // {"ScannerInfo":"Eldalix",...,"uniqueReferenceNo":"REF-E2",...}; more must begin with
            // a comma.
            return "{\"ScannerInfo\":\"" + scanner + "\"," + string.Format(Request, reference) + more + "}";
        }

        // Each cheque the bank received: its codeline, serial number and the size of its two images
        private static void AssertCheque(JToken request, string micr, int serialNo, int width)
        {
            // Single requires exactly one cheque per bank request.
            var cheque = request["message"]["chequeScannedImageList"].Single();
            Assert.Equal(micr, (string)cheque["micr"]);
            Assert.Equal(serialNo, (int)cheque["serialNo"]);
            foreach (string side in new[] { "frontImage", "backImage" })
            {
                // The width identifies the document: 120 for doc0, 130 for doc1, 140 for doc2.
                using (var image = Image.FromStream(new MemoryStream(Convert.FromBase64String((string)cheque[side]))))
                    Assert.Equal(width, image.Width);
            }
        }

        [Fact]
        public void DigiCheckPostsEachChequeAndNumbersEachRequestFromOne()
        {
            // endorse.ini is overwritten for this test and restored in the finally block.
            string endorse = Path.Combine(Programs.ProgramFolder, "endorse.ini"), shipped = File.ReadAllText(endorse);
            File.WriteAllText(endorse, "[Endorsement]\nENDREARLINE1=BRANCH 033\nPRESETENDORSEMENT=1\nPAGEPRESETENDORSEMENT=1\n");
            using (var hopper = new Hopper("C111<A222<", "C333<A444<"))
            using (new Programs(hopper))
            try
            {
                // With counter constant 7, the second cheque's text is AB-000008-CD: prefix, the
                // constant plus one zero-padded to six digits, then postfix.
                Assert.Equal(200, Programs.Post(Json("DigiCheckAdaptive", "D1", ",\"IsEndorsementRequired\":true,\"EndorsementPrefix\":\"AB\",\"EndorsementPostfix\":\"CD\",\"EndorsementCounterConstant\":7")));
                var requests = Programs.Requests();
                // One bank request per cheque; only the last carries statusCode 00, and the first
                // has none.
                Assert.Equal(2, requests.Length);
                AssertCheque(requests[0], "C111<A222<", 1, 120);
                AssertCheque(requests[1], "C333<A444<", 2, 130);
                Assert.All(requests, r => Assert.Equal("033", (string)r["customerCode"]));
                Assert.All(requests, r => Assert.Equal("REF-D1", (string)r["requestId"]));
                Assert.Null((string)requests[0]["message"]["statusCode"]);
                Assert.Equal("00", (string)requests[1]["message"]["statusCode"]);
                Assert.Equal("AB-000008-CD", (string)requests[1]["message"]["endorsmentText"]);
                // Three files per document (codeline, front, rear), so 6 means both documents went
                // to pocket1.
                Assert.Equal(6, Directory.GetFiles(Path.Combine(hopper.Folder, "pocket1")).Length);

                // A third document for a second job: its serial number starts again at 1, and
                // endorse.ini must still hold exactly what the test wrote.
                hopper.Add("C555<A666<");
                Assert.Equal(200, Programs.Post(Json("DigiCheckAdaptive", "D2")));
                AssertCheque(Programs.Requests()[2], "C555<A666<", 1, 140);
                Assert.Equal(new[] { "[Endorsement]", "ENDREARLINE1=BRANCH 033", "PRESETENDORSEMENT=1", "PAGEPRESETENDORSEMENT=1" }, File.ReadAllLines(endorse));
            }
            finally
            {
                File.WriteAllText(endorse, shipped);
            }
        }

        [Fact]
        public void DigiCheckWithAnEmptyHopperPostsTheFailedStatus()
        {
            using (var hopper = new Hopper())
            using (new Programs(hopper))
            {
                Assert.Equal(200, Programs.Post(Json("DigiCheckAdaptive", "D3")));
                // An empty hopper still yields 200 and a single bank request with no cheques and
                // status 99.
                var message = Programs.Requests().Single()["message"];
                Assert.Empty(message["chequeScannedImageList"]);
                Assert.Equal("99", (string)message["statusCode"]);

                // a client that gives up before the answer leaves the program serving the next request
                Assert.Throws<System.Net.WebException>(() => Programs.Post(Json("DigiCheckAdaptive", "D4"), 1000));
                // Getting 400 here, rather than a hang, shows the abandoned request did not block
                // the program.
                Assert.Equal(400, Programs.Post(Json("Flatbed", "X2")));
            }
        }

        [Fact]
        public void CanonPostsEachChequeAndPocketsByCodeline()
        {
            // The second document has an empty codeline, which must still be posted, as an empty
            // micr.
            using (var hopper = new Hopper("C777<A888<", ""))
            using (new Programs(hopper))
            {
                // NoOfInstruments equals the hopper count; for this scanner every serial number is
                // 0.
                Assert.Equal(200, Programs.Post(Json("CanonCR120", "C1", ",\"NoOfInstruments\":2,\"EndorsementString\":\"PAID 0042\"")));
                var requests = Programs.Requests();
                Assert.Equal(2, requests.Length);
                AssertCheque(requests[0], "C777<A888<", 0, 120);
                AssertCheque(requests[1], "", 0, 130);
                Assert.Equal("00", (string)requests[1]["message"]["statusCode"]);
                // Three files each: the document with a codeline went to pocket1, the one without
                // went to pocket2.
                Assert.Equal(3, Directory.GetFiles(Path.Combine(hopper.Folder, "pocket1")).Length);
                Assert.Equal(3, Directory.GetFiles(Path.Combine(hopper.Folder, "pocket2")).Length);
                // The endorsement string must reach the program's CrScan.ini as strImprintCR.
                Assert.Contains("strImprintCR=PAID 0042", File.ReadAllLines(Path.Combine(Programs.ProgramFolder, "CrScan.ini")));
            }
        }

        [Fact]
        public void CanonStopsWhenTheHopperRunsOutBeforeNoOfInstruments()
        {
            using (var hopper = new Hopper("C777<A888<", "C999<A000<"))
            using (new Programs(hopper))
            {
                // Asks for 3 documents with only 2 in the hopper; the job still answers 200, and
                // the second cheque carries 00.
                Assert.Equal(200, Programs.Post(Json("CanonCR120", "C2", ",\"NoOfInstruments\":3")));
                var requests = Programs.Requests();
                Assert.Equal(2, requests.Length);
                Assert.Equal("00", (string)requests[1]["message"]["statusCode"]);
                // No files remain at the top level, so both documents were pocketed.
                Assert.Empty(Directory.GetFiles(hopper.Folder));
            }
        }

        [Fact]
        public void EldalixPostsEachChequeAndPrintsItsEndorsement()
        {
            using (var hopper = new Hopper("C121<A343<", "C565<A787<"))
            using (new Programs(hopper))
            {
                // EndorsementCounter 41 gives EP-000042 for doc0 and EP-000043 for doc1, so the
                // counter is incremented before each print.
                Assert.Equal(200, Programs.Post(Json("Eldalix", "E1", ",\"IsEndorsementRequired\":true,\"EndorsementPrefix\":\"EP\",\"EndorsementCounter\":41")));
                var requests = Programs.Requests();
                Assert.Equal(2, requests.Length);
                AssertCheque(requests[0], "C121<A343<", 1, 120);
                AssertCheque(requests[1], "C565<A787<", 2, 130);
                Assert.Equal("00", (string)requests[1]["message"]["statusCode"]);
                // The printed text sits next to the pocketed document as docN.print.txt and begins
                // with the endorsement line.
                Assert.StartsWith("EP-000042\n", File.ReadAllText(Path.Combine(hopper.Folder, "pocket1", "doc0.print.txt")));
                Assert.StartsWith("EP-000043\n", File.ReadAllText(Path.Combine(hopper.Folder, "pocket1", "doc1.print.txt")));
            }
        }

        [Fact]
        public void EldalixWithAnEmptyHopperGivesUpAndPostsTheFailedStatus()
        {
            using (var hopper = new Hopper())
            using (new Programs(hopper))
            {
                // The post still returns 200, and the bank gets status 99 with no cheques.
                Assert.Equal(200, Programs.Post(Json("Eldalix", "E2")));
                var message = Programs.Requests().Single()["message"];
                Assert.Empty(message["chequeScannedImageList"]);
                Assert.Equal("99", (string)message["statusCode"]);
            }
        }

        [Fact]
        public void AnUnknownScannerIsRefused()
        {
            using (var hopper = new Hopper())
            using (new Programs(hopper))
            {
                // An unknown ScannerInfo gives 400; a body that is not JSON gives 500.
                Assert.Equal(400, Programs.Post(Json("Flatbed", "X1")));
                Assert.Equal(500, Programs.Post("not json"));
                // The received folder may not exist when nothing was posted, so Exists is checked
                // before Requests, which would throw.
                Assert.False(Directory.Exists(Programs.Received) && Programs.Requests().Any());
            }
        }
    }
}

/*
 * Drives the DocumentProcessorBase device through an automatic feed of two generated documents and
 * checks what its events deliver, then round-trips the double-document setting. The scan test
 * chains its handlers so each event triggers the next step: power-up leads to going ready, ready
 * starts an auto-feed flow, each read accepts the document into pocket 2, each image event copies
 * both sides into managed memory, and flow-stopped releases the waiting test thread. Handlers are
 * removed in a finally block because the processor comes from a static property, so handlers left
 * attached could fire in later tests that use it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using libdocprocsharp;
using Xunit;

namespace Tests
{
    public class DocProcTests
    {
        [Fact]
        public void ScanDeliversCodelinesAndImagesAndPocketsTheDocuments()
        {
            // Created first, so SCANNER_HOPPER already points at its folder when the processor is
            // fetched and powered up; disposing it deletes the folder with everything pocketed
            // inside.
            using (var hopper = new Hopper("C1234<A5678<", "C9999<A0001<"))
            {
                var docproc = DocumentProcessorBase.CurrentDocumentProcessor;
                var codelines = new List<string>();
                var fronts = new List<byte[]>();
                var rears = new List<byte[]>();
                // Set by FlowStopped; the test thread waits on it for at most 10 seconds.
                var stopped = new ManualResetEvent(false);
                PoweredUpDelegate poweredUp = d => docproc.GoReadyToProcess();
                ReadyToProcessDelegate ready = d => docproc.FlowStart(FlowMode.AutoFeed);
                DocReadCompleteDelegate read = d =>
                {
                    codelines.Add(docproc.rRdr1CodeLine);
                    // Pocket and the echoed document id are filled in before DocAccept and
                    // DocProcess act on the document just read; the assertions later look for its
                    // images under pocket2.
                    docproc.pStkPocket = 2;
                    docproc.pAppDocDIN = docproc.rRdrDocId;
                    docproc.DocAccept();
                    docproc.DocProcess();
                };
                DocImageCompleteDelegate images = d =>
                {
                    // The image pointers are not kept; their bytes are copied into managed arrays
                    // inside the handler.
                    fronts.Add(Copy(docproc.img1FrontPtr, docproc.img1FrontSize));
                    rears.Add(Copy(docproc.img1RearPtr, docproc.img1RearSize));
                };
                FlowStoppedDelegate flowStopped = d => stopped.Set();
                docproc.PoweredUp += poweredUp;
                docproc.ReadyToProcess += ready;
                docproc.DocReadComplete += read;
                docproc.DocImageComplete += images;
                docproc.FlowStopped += flowStopped;
                try
                {
                    Assert.Equal("SmartSource", docproc.Handle.DeviceName);
                    docproc.PowerUp();
                    // PowerUp starts the chain; if FlowStopped does not arrive within 10 seconds
                    // the test fails here.
                    Assert.True(stopped.WaitOne(10000));
                }
                finally
                {
                    docproc.PoweredUp -= poweredUp;
                    docproc.ReadyToProcess -= ready;
                    docproc.DocReadComplete -= read;
                    docproc.DocImageComplete -= images;
                    docproc.FlowStopped -= flowStopped;
                }

                // Codelines must arrive in hopper order, and image i must equal byte for byte the
                // file that landed in pocket2 for document i.
                Assert.Equal(new[] { "C1234<A5678<", "C9999<A0001<" }, codelines);
                for (int i = 0; i < 2; i++)
                {
                    Assert.Equal(hopper.Bytes("pocket2", i, "front"), fronts[i]);
                    Assert.Equal(hopper.Bytes("pocket2", i, "rear"), rears[i]);
                }
                // GetFiles looks only at the top level, so this checks that every document file
                // was moved into a subfolder.
                Assert.Empty(Directory.GetFiles(hopper.Folder));
            }
        }

        [Fact]
        public void DoubleDocAdcsReachTheDeviceByteForByte()
        {
            // The values straddle 0x7F and 0x80 and include 0xFF, so bytes with the high bit set
            // must come back unchanged.
            var adcs = new byte[] { 0x12, 0x7F, 0x80, 0xC8, 0xFF };
            DocumentProcessorBase.CurrentDocumentProcessor.rDoubleDocAdcs = adcs;
            Assert.Equal(adcs, DocumentProcessorBase.CurrentDocumentProcessor.rDoubleDocAdcs);
        }

        private static byte[] Copy(IntPtr data, uint size)
        {
            var bytes = new byte[size];
            // The uint size is cast to int for Marshal.Copy.
            Marshal.Copy(data, bytes, 0, (int)size);
            return bytes;
        }
    }
}

/*
 * Tests the VisionAPIDotNetControl wrapper: entry-point name resolution for the process's bitness,
 * settings read back after being set, and a full two-document feed into pocket 2. The feed hosts
 * the control on a form running its own message loop on a separate thread; startup, parameter
 * setup, going online and feeding all happen in form.Load. The image handler closes the form after
 * the second document, which ends Application.Run and lets the thread finish.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Eldalix.VisionAPI;
using Xunit;

namespace Tests
{
    public class VisionApiTests
    {
        [Fact]
        public void EntryPointsTakeTheDecorationOfThisProcess()
        {
            string x86 = "?GetSorterParameter@@YGHKGPAU_AParameter@@@Z";
            // In a 32-bit process the decorated name must come back unchanged; in a 64-bit process
            // the resolver must return the other decoration shown.
            Assert.Equal(System.Environment.Is64BitProcess ? "?GetSorterParameter@@YAHKGPEAU_AParameter@@@Z" : x86, NativeFunctionStrings.ResolveEntryPointForArchitecture(x86));
        }

        [Fact]
        public void SettingsReadBackAsTheyWereSet()
        {
            var control = new VisionAPIDotNetControl();
            var parameters = new DeviceParameters { ImagePropertiesFront1 = new ImageProperties(), ImagePropertiesFront2 = new ImageProperties(), ImagePropertiesRear1 = new ImageProperties(), ImagePropertiesRear2 = new ImageProperties() };
            parameters.SnippetProperties0 = new SnippetProperties { Enable = SnippetEnable.EnabledForDecision, Front = true };
            // Each setter here is expected to return 1, and each getter to give back what was set.
            Assert.Equal(1, control.VxApiSetDeviceParameters(1, parameters));
            var read = control.VxApiGetDeviceParameters(1).SnippetProperties0;
            Assert.Equal(SnippetEnable.EnabledForDecision, read.Enable);
            Assert.True(read.Front);

            var area = VirtualEndorsementArea.Area1;
            Assert.Equal(1, control.VxApiSetVirtualEndorsementAreaColor(1, area, Color.FromArgb(10, 20, 30)));
            Assert.Equal(Color.FromArgb(10, 20, 30), control.VxApiGetVirtualEndorsementAreaColor(1, area));
            // The colour property reads back as an integer with red in the low byte: blue 30 is
            // 0x1E, green 20 is 0x14, red 10 is 0x0A, giving 0x1E140A.
            Assert.Equal(0x1E140A, (int)control.VxApiGetVirtualEndorsementAreaProperty(1, area, VirtualEndorsementProperty.Color));
            Assert.Equal(1, control.VxApiSetVirtualEndorsementAreaRectangle(1, area, new Rectangle(5, 6, 70, 80)));
            Assert.Equal(new Rectangle(5, 6, 70, 80), control.VxApiGetVirtualEndorsementAreaRectangle(1, area));
            // Only the font setter's return value is checked; the font is disposed after the call.
            using (var font = new Font(FontFamily.GenericSerif, 14f))
                Assert.Equal(1, control.VxApiSetVirtualEndorsementAreaFont(1, area, font));
        }

        [Fact]
        public void FeedingDeliversCodelinesAndImagesAndPocketsTheDocuments()
        {
            using (var hopper = new Hopper("C1111<A22<", "C3333<A44<"))
            {
                var codelines = new List<string>();
                var fronts = new List<byte[]>();
                var rears = new List<byte[]>();
                // Written on the scanner thread and read after Join, which makes those writes
                // visible to the test thread.
                long before = 0, after = 0;
                var scanner = new Thread(() =>
                {
                    var form = new Form();
                    var control = new VisionAPIDotNetControl();
                    form.Controls.Add(control);
                    control.DeviceMicrAvailableEvent += (s, e) => codelines.Add(control.VxApiGetMicrCodeline(1));
                    // Every item is routed to pocket 2 using the document number from the event.
                    control.DeviceSetItemOutputEvent += (s, e) => control.VxApiSetPocket(1, e.DocNumber, 2);
                    control.DeviceImagesReadyEvent += (s, e) =>
                    {
                        fronts.Add(e.Images.FrontImage1);
                        rears.Add(e.Images.RearImage1);
                        // After the second image pair the historical document counter is read, and
                        // Close is queued with BeginInvoke instead of being called inside the
                        // handler.
                        if (fronts.Count == 2)
                        {
                            after = control.VxApiGetHistoricalCounter(1, CounterType.Docs);
                            form.BeginInvoke(new MethodInvoker(form.Close));
                        }
                    };
                    form.Load += (s, e) =>
                    {
                        int id = control.VxApiStartup();
                        // ChangeParameters is called before SetDeviceParameters, and both must
                        // return 1.
                        Assert.Equal(1, control.VxApiChangeParameters(id));
                        // Only the first front and rear images are set to PNG, matching the
                        // hopper's PNG files they are compared with byte for byte.
                        Assert.Equal(1, control.VxApiSetDeviceParameters(id, new DeviceParameters
                        {
                            ImagePropertiesFront1 = new ImageProperties { Format = ImageFormat.FormatPng },
                            ImagePropertiesFront2 = new ImageProperties(),
                            ImagePropertiesRear1 = new ImageProperties { Format = ImageFormat.FormatPng },
                            ImagePropertiesRear2 = new ImageProperties()
                        }));
                        // Read before going online; after two documents the counter must be
                        // exactly 2 higher.
                        before = control.VxApiGetHistoricalCounter(id, CounterType.Docs);
                        control.VxApiOnline(id);
                        control.VxApiStartFeeding(id);
                    };
                    Application.Run(form);
                }) { IsBackground = true };
                scanner.Start();
                // Allows 30 seconds for the whole feed; false means the form never closed.
                Assert.True(scanner.Join(30000));

                Assert.Equal(new[] { "C1111<A22<", "C3333<A44<" }, codelines);
                Assert.Equal(2, after - before);
                for (int i = 0; i < 2; i++)
                {
                    Assert.Equal(hopper.Bytes("pocket2", i, "front"), fronts[i]);
                    Assert.Equal(hopper.Bytes("pocket2", i, "rear"), rears[i]);
                }
                Assert.Empty(Directory.GetFiles(hopper.Folder));
            }
        }
    }
}

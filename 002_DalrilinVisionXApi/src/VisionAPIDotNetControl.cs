/*
 * Wraps a native sorter library in a Windows Forms control. VxApiStartup gives the native StartUp
 * call this control's window handle and WmSorterApi, and the library then reports device activity
 * as window messages. WndProc catches those messages and passes them to OnMsgSorterApi, which
 * builds event arguments for each message code. For image and snippet codes it first copies the
 * native buffers into managed arrays and frees them. It then raises a public event either on the
 * message thread or on a new thread through RaiseApiEventThread. The VxApi methods convert managed
 * enums, bools, strings and structures to their native forms, call nativeMethods and convert the
 * results back, and Dispose shuts down the startup handle and releases the library.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;


namespace Eldalix.VisionAPI
{
	/// <summary>
	/// The designer takes this control's toolbox icon from the bitmap resource associated with the
	/// DeviceParameters type, not from a resource named after the control itself.
	/// </summary>
	[ToolboxBitmap(typeof(DeviceParameters))]
	public class VisionAPIDotNetControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Window message number that VxApiStartup registers with the native StartUp call and that
		/// WndProc matches. Both sides must use the same value, or no device notification ever
		/// reaches OnMsgSorterApi.
		/// </summary>
		private const int WmSorterApi = 0x8000 + 10;

		/// <summary>
		/// Holds the value returned by the native StartUp in VxApiStartup. Dispose passes it to
		/// ShutDown, so it is still 0 there when VxApiStartup was never called.
		/// </summary>
		public int activehandle;
		/// <summary>
		/// The one wrapper around the native entry points. The constructor creates it, and every
		/// VxApi method, OnMsgSorterApi (to free image and snippet buffers) and Dispose share it.
		/// </summary>
		internal NativeMethods nativeMethods;

		private ArrayList deviceids;
		/// <summary>
		/// Decides how the images-ready notification is raised. When true, OnMsgSorterApi calls
		/// DeviceImagesReadyEvent synchronously on the message thread; when false, it uses a new
		/// thread. VxApiSetIqaParameter sets or clears the flag for Enable and Disable tests, and
		/// each connected notification (code 0) resets it to false.
		/// </summary>
		private bool usingiqa = false;

		/// <summary>
		/// The return code the native calls give on success. The wrappers compare against it before
		/// reading any output buffer or structure back, and VxApiFreeSnippetBuffer returns it
		/// directly.
		/// </summary>
		private int functionsuccess = 1;

		#region "event declarations"
		/// <summary>
		/// Each event below has the same shape: a public event, its nested delegate type and a
		/// protected raiser. OnMsgSorterApi and RaiseApiEventThread invoke the event fields
		/// themselves instead of going through these raisers.
		/// </summary>
		[Description("Raised when the device has been successfully connected.")]
		[Category("VisionAPI Events")]
		public event DeviceConnectedEventHandler DeviceConnectedEvent;
		public delegate void DeviceConnectedEventHandler(object sender, VisionXAPIDeviceEventArgs e);
		/// <summary>
		/// Invokes every handler with this control as sender, so the sender argument is not passed
		/// on. It then pumps pending window messages with DoEvents before returning. At least one
		/// handler must be attached, because the delegate is invoked directly and an event field
		/// with no subscribers is null.
		/// </summary>
		protected void OnDeviceConnectedEvent(object sender, VisionXAPIDeviceEventArgs e)
		{
			this.DeviceConnectedEvent(this, e);
			System.Windows.Forms.Application.DoEvents();
		}

		[Description("Raised when the device has been abnormally disconnected.")]
		[Category("VisionAPI Events")]
		public event DeviceDisconnectedEventHandler DeviceDisconnectedEvent;
		public delegate void DeviceDisconnectedEventHandler(object sender, VisionXAPIDeviceEventArgs e);
		/// <summary>
		/// Same pattern as OnDeviceConnectedEvent. DoEvents can dispatch further WmSorterApi
		/// messages, so OnMsgSorterApi may run again for later notifications before this raiser
		/// returns.
		/// </summary>
		protected void OnDeviceDisconnectedEvent(object sender, VisionXAPIDeviceEventArgs e)
		{
			this.DeviceDisconnectedEvent(this, e);
			System.Windows.Forms.Application.DoEvents();
		}

		[Description("Raised when the device has started a new document cycle.")]
		[Category("VisionAPI Events")]
		public event DeviceNewDocumentEventHandler DeviceNewDocumentEvent;
		public delegate void DeviceNewDocumentEventHandler(object sender, VisionXAPIEventArgs e);
		/// <summary>
		/// Its event matches message code 2 in OnMsgSorterApi, where DocNumber carries the raw
		/// message data, that is, the number of the document that just started.
		/// </summary>
		protected void OnDeviceNewDocumentEvent(object sender, VisionXAPIEventArgs e)
		{
			this.DeviceNewDocumentEvent(this, e);
			System.Windows.Forms.Application.DoEvents();
		}

		[Description("Raised when the device has MICR codeline available.")]
		[Category("VisionAPI Events")]
		public event DeviceMicrAvailableEventHandler DeviceMicrAvailableEvent;
		public delegate void DeviceMicrAvailableEventHandler(object sender, VisionXAPIEventArgs e);
		/// <summary>
		/// Its event matches message code 3, which OnMsgSorterApi raises synchronously with the
		/// document number. VxApiGetMicrCodeline can then fetch the codeline text.
		/// </summary>
		protected void OnDeviceMicrAvailableEvent(object sender, VisionXAPIEventArgs e)
		{
			this.DeviceMicrAvailableEvent(this, e);
			System.Windows.Forms.Application.DoEvents();
		}

		[Description("Raised when the device is ready for the destination pocket to be set.")]
		[Category("VisionAPI Events")]
		public event DeviceSetItemOutputEventHandler DeviceSetItemOutputEvent;
		public delegate void DeviceSetItemOutputEventHandler(object sender, VisionXAPIEventArgs e);
		/// <summary>
		/// Its event matches message code 4. OnMsgSorterApi raises it on the message thread, so the
		/// handler's pocket choice is made before WndProc finishes with that message.
		/// </summary>
		protected void OnDeviceSetItemOutputEvent(object sender, VisionXAPIEventArgs e)
		{
			this.DeviceSetItemOutputEvent(this, e);
			System.Windows.Forms.Application.DoEvents();
		}

		[Description("Raised when the device is ready for the destination pocket to be set.")]
		[Category("VisionAPI Events")]
		public event DeviceDocumentInsidePocketEventHandler DeviceDocumentInsidePocketEvent;
		public delegate void DeviceDocumentInsidePocketEventHandler(object sender, VisionXAPIEventArgs e);
		/// <summary>
		/// Its event matches message code 5, which OnMsgSorterApi always hands to a new worker
		/// thread. Handlers therefore run outside the UI thread.
		/// </summary>
		protected void OnDeviceDocumentInsidePocketEvent(object sender, VisionXAPIEventArgs e)
		{
			this.DeviceDocumentInsidePocketEvent(this, e);
			System.Windows.Forms.Application.DoEvents();
		}

		[Description("Raised when sorter exception has occured in the device.")]
		[Category("VisionAPI Events")]
		public event DeviceSorterExceptionEventHandler DeviceSorterExceptionEvent;
		public delegate void DeviceSorterExceptionEventHandler(object sender, VisionXAPISorterExceptionEventArgs e);
		/// <summary>
		/// Its event matches message code 6. The ErrorCode it carries comes from the message data
		/// with its top bit cleared.
		/// </summary>
		protected void OnDeviceSorterExceptionEvent(object sender, VisionXAPISorterExceptionEventArgs e)
		{
			this.DeviceSorterExceptionEvent(this, e);
			System.Windows.Forms.Application.DoEvents();
		}

		[Description("Raised when the images are ready in memory.")]
		[Category("VisionAPI Events")]
		public event DeviceImagesReadyEventHandler DeviceImagesReadyEvent;
		public delegate void DeviceImagesReadyEventHandler(object sender, VisionXAPIImageReadyEventArgs e);
		/// <summary>
		/// Its event matches message code 7. Its args hold managed copies of up to four images, and
		/// whether it runs on a worker thread depends on usingiqa.
		/// </summary>
		protected void OnDeviceImagesReadyEvent(object sender, VisionXAPIImageReadyEventArgs e)
		{
			this.DeviceImagesReadyEvent(this, e);
			System.Windows.Forms.Application.DoEvents();
		}

		[Description("Raised when the snippets are ready in memory.")]
		[Category("VisionAPI Events")]
		public event DeviceSnippetsReadyEventHandler DeviceSnippetsReadyEvent;
		public delegate void DeviceSnippetsReadyEventHandler(object sender, VisionXAPISnippetsReadyEventArgs e);
		/// <summary>
		/// Its event matches message code 8. Its args hold managed copies of the ten snippet
		/// buffers plus the front or rear flag.
		/// </summary>
		protected void OnDeviceSnippetsReadyEvent(object sender, VisionXAPISnippetsReadyEventArgs e)
		{
			this.DeviceSnippetsReadyEvent(this, e);
			System.Windows.Forms.Application.DoEvents();
		}

		[Description("Raised when the document life cycle has completed.")]
		[Category("VisionAPI Events")]
		public event DeviceDocumentCompletedEventHandler DeviceDocumentCompletedEvent;
		public delegate void DeviceDocumentCompletedEventHandler(object sender, VisionXAPIEventArgs e);
		/// <summary>
		/// Its event matches message code 9, the last per-document code. It is raised on its own
		/// worker thread.
		/// </summary>
		protected void OnDeviceDocumentCompletedEvent(object sender, VisionXAPIEventArgs e)
		{
			this.DeviceDocumentCompletedEvent(this, e);
			System.Windows.Forms.Application.DoEvents();
		}

		[Description("Raised when the device has entered or returned from a standby state.")]
		[Category("VisionAPI Events")]
		public event DeviceStandbyEventHandler DeviceStandbyEvent;
		public delegate void DeviceStandbyEventHandler(object sender, VisionXAPIStandbyEventArgs e);
		/// <summary>
		/// Its event matches message code 10. IsInStandby is true for any non-zero message data.
		/// </summary>
		protected void OnDeviceStandbyEvent(object sender, VisionXAPIStandbyEventArgs e)
		{
			this.DeviceStandbyEvent(this, e);
			System.Windows.Forms.Application.DoEvents();
		}

		[Description("Raised when mag card data is available.")]
		[Category("VisionAPI Events")]
		public event DeviceMagCardEventHandler DeviceMagCardEvent;
		public delegate void DeviceMagCardEventHandler(object sender, VisionXAPIMagReadEventArgs e);
		/// <summary>
		/// Its event matches message code 11. ReadResult is the raw data cast to MagCardResult.
		/// </summary>
		protected void OnDeviceMagCardEvent(object sender, VisionXAPIMagReadEventArgs e)
		{
			this.DeviceMagCardEvent(this, e);
			System.Windows.Forms.Application.DoEvents();
		}

		[Description("Raised when the device is ready for any downstream options to be set.")]
		[Category("VisionAPI Events")]
		public event DeviceSetDownstreamOptionsEventHandler DeviceSetDownstreamOptionsEvent;
		public delegate void DeviceSetDownstreamOptionsEventHandler(object sender, VisionXAPIEventArgs e);
		/// <summary>
		/// Its event matches message code 12, which OnMsgSorterApi raises synchronously on the
		/// message thread.
		/// </summary>
		protected void OnDeviceSetDownstreamOptionsEvent(object sender, VisionXAPIEventArgs e)
		{
			this.DeviceSetDownstreamOptionsEvent(this, e);
			System.Windows.Forms.Application.DoEvents();
		}

		[Description("Raised when the compressed images for decisioning are ready in memory.")]
		[Category("VisionAPI Events")]
		public event DeviceCompressedImagesForDecisionEventHandler DeviceCompressedImagesForDecisionEvent;
		public delegate void DeviceCompressedImagesForDecisionEventHandler(object sender, VisionXAPIImageReadyEventArgs e);
		/// <summary>
		/// Its event matches message code 13. It carries four images in the same form as
		/// DeviceImagesReadyEvent but is always raised on a worker thread.
		/// </summary>
		protected void OnCompressedImagesForDecisionEvent(object sender, VisionXAPIImageReadyEventArgs e)
		{
			this.DeviceCompressedImagesForDecisionEvent(this, e);
			System.Windows.Forms.Application.DoEvents();
		}
		#endregion
		
		/// <summary>
		/// Designer container created by InitializeComponent. Dispose treats a non-null value as
		/// the signal to shut down the device handle and free the native library.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Order matters here. InitializeComponent must run so that components is non-null and
		/// Dispose can release the library later. nativeMethods must exist before any VxApi method
		/// or device message can use it. The trace lines only record progress.
		/// </summary>
		public VisionAPIDotNetControl()
		{
			System.Diagnostics.Trace.WriteLine(BuildLogLineEntry(0, System.Reflection.MethodInfo.GetCurrentMethod().Name) + "Checking assembly rights.");

			System.Diagnostics.Trace.WriteLine(BuildLogLineEntry(0, System.Reflection.MethodInfo.GetCurrentMethod().Name) + "Assembly validated.  Continuing to load.");
			InitializeComponent();

			System.Diagnostics.Trace.WriteLine(BuildLogLineEntry(0, System.Reflection.MethodInfo.GetCurrentMethod().Name) + "Initialzing native calls.");
			nativeMethods = new NativeMethods();

			// This is a static switch, so it turns off the WinForms cross-thread check for the
			// whole application. Handlers that RaiseApiEventThread runs on worker threads can then
			// touch controls without the InvalidOperationException the check would otherwise
			// throw.
			Control.CheckForIllegalCrossThreadCalls = false;
		}

		/// <summary>
		/// Reads the signer certificate from the file this control's assembly was loaded from and
		/// compares it with the certificate passed in, logging details of both first. Any exception
		/// is caught and reported as a failed validation, so the method returns false instead of
		/// throwing. One example is CreateFromSignedFile rejecting an unsigned file; another is a
		/// failure while reading a certificate's private key for the log.
		/// </summary>
		private bool AssemblyCertificateIsValid(X509Certificate2 callingcert)
		{
			try
			{
				X509Certificate x509 = X509Certificate.CreateFromSignedFile(System.Reflection.Assembly.GetAssembly(this.GetType()).Location);
				X509Certificate2 x509a = new X509Certificate2(x509);
				System.Diagnostics.Trace.WriteLine(BuildLogLineEntry(0, System.Reflection.MethodInfo.GetCurrentMethod().Name) + "Process: " + callingcert.PrivateKey.ToString());
				System.Diagnostics.Trace.WriteLine(BuildLogLineEntry(0, System.Reflection.MethodInfo.GetCurrentMethod().Name) + "Process Signature: " + callingcert.FriendlyName);
				System.Diagnostics.Trace.WriteLine(BuildLogLineEntry(0, System.Reflection.MethodInfo.GetCurrentMethod().Name) + "Library: " + x509a.PrivateKey.ToString());
				System.Diagnostics.Trace.WriteLine(BuildLogLineEntry(0, System.Reflection.MethodInfo.GetCurrentMethod().Name) + "Library: " + x509a.FriendlyName.ToString());
				if (callingcert == x509a)
				{
					System.Diagnostics.Trace.WriteLine(BuildLogLineEntry(0, System.Reflection.MethodInfo.GetCurrentMethod().Name) + "Validated process assembly.");
					return true;
				}
				else
				{
					System.Diagnostics.Trace.WriteLine(BuildLogLineEntry(0, System.Reflection.MethodInfo.GetCurrentMethod().Name) + "Process assembly failed validation.");
					return false;
				}
			}
			catch (Exception eError)
			{
				System.Diagnostics.Trace.WriteLine(BuildLogLineEntry(0, System.Reflection.MethodInfo.GetCurrentMethod().Name) + "Process assembly failed validation.  Exception: " + eError.Message);
				return false;
			}
		}

		/// <summary>
		/// Intercepts the device notification message and forwards WParam as the message code and
		/// LParam as its data, with an empty serial-number argument. base.WndProc still runs for
		/// every message, including this one, so the control's normal message handling is
		/// unchanged.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			switch (m.Msg)
			{
				case WmSorterApi /*WM_SORTERAPI*/:
					// ToInt32 narrows both values to 32-bit integers. For codes 7, 8 and 13,
					// LParam is the address of a native structure, which OnMsgSorterApi turns back
					// into an IntPtr.
					this.OnMsgSorterApi("", m.WParam.ToInt32(), m.LParam.ToInt32());
					break;
			}

			base.WndProc(ref m);
		}
		
		/// <summary>
		/// Entry point for the worker threads that OnMsgSorterApi starts. The argument is a
		/// two-element ArrayList: the message code boxed as an int at index 0 and the matching
		/// event-args object at index 1. The code chooses both the event and the type the args are
		/// cast to, so pairing a code with the wrong args type raises InvalidCastException on the
		/// worker thread.
		/// </summary>
		private void RaiseApiEventThread(object eventargs)
		{
			ArrayList varraylist = (ArrayList)eventargs;
			int ieventcode = (int)(varraylist[0]);

			// The codes here match the message codes in OnMsgSorterApi one for one. Each
			// notification gets its own new thread, so handlers can overlap and can finish in a
			// different order than the messages arrived. For example, the code-9 handler for a
			// document may run while its code-5 handler is still executing. Codes outside 0 to 13
			// raise nothing.
			switch (ieventcode)
			{
				case 0:
					VisionXAPIDeviceEventArgs eventargs0 = (VisionXAPIDeviceEventArgs)(varraylist[1]);
					this.DeviceConnectedEvent(this, eventargs0);
					break;
				case 1:
					VisionXAPIDeviceEventArgs eventargs1 = (VisionXAPIDeviceEventArgs)(varraylist[1]);
					this.DeviceDisconnectedEvent(this, eventargs1);
					break;
				case 2:
					VisionXAPIEventArgs eventargs2 = (VisionXAPIEventArgs)(varraylist[1]);
					this.DeviceNewDocumentEvent(this, eventargs2);
					break;
				case 3:
					VisionXAPIEventArgs eventargs3 = (VisionXAPIEventArgs)(varraylist[1]);
					this.DeviceMicrAvailableEvent(this, eventargs3);
					break;
				case 4:
					VisionXAPIEventArgs eventargs4 = (VisionXAPIEventArgs)(varraylist[1]);
					this.DeviceSetItemOutputEvent(this, eventargs4);
					break;
				case 5:
					VisionXAPIEventArgs eventargs5 = (VisionXAPIEventArgs)(varraylist[1]);
					this.DeviceDocumentInsidePocketEvent(this, eventargs5);
					break;
				case 6:
					VisionXAPISorterExceptionEventArgs eventargs6 = (VisionXAPISorterExceptionEventArgs)(varraylist[1]);
					this.DeviceSorterExceptionEvent(this, eventargs6);
					break;
				case 7:
					VisionXAPIImageReadyEventArgs eventargs7 = (VisionXAPIImageReadyEventArgs)(varraylist[1]);
					this.DeviceImagesReadyEvent(this, eventargs7);
					break;
				case 8:
					VisionXAPISnippetsReadyEventArgs eventargs8 = (VisionXAPISnippetsReadyEventArgs)(varraylist[1]);
					this.DeviceSnippetsReadyEvent(this, eventargs8);
					break;
				case 9:
					VisionXAPIEventArgs eventargs9 = (VisionXAPIEventArgs)(varraylist[1]);
					this.DeviceDocumentCompletedEvent(this, eventargs9);
					break;
				case 10:
					VisionXAPIStandbyEventArgs eventargs10 = (VisionXAPIStandbyEventArgs)(varraylist[1]);
					this.DeviceStandbyEvent(this, eventargs10);
					break;
				case 11:
					VisionXAPIMagReadEventArgs eventargs11 = (VisionXAPIMagReadEventArgs)(varraylist[1]);
					this.DeviceMagCardEvent(this, eventargs11);
					break;
				case 12:
					VisionXAPIEventArgs eventargs12 = (VisionXAPIEventArgs)(varraylist[1]);
					this.DeviceSetDownstreamOptionsEvent(this, eventargs12);
					break;
				case 13:
					VisionXAPIImageReadyEventArgs eventargs13 = (VisionXAPIImageReadyEventArgs)(varraylist[1]);
					this.DeviceCompressedImagesForDecisionEvent(this, eventargs13);
					break;
			}
		}
		
		/// <summary>
		/// Turns one device notification into a public event. msgcode selects the event. data is
		/// either a plain value (a document number, error code, standby flag or mag-card result)
		/// or, for codes 7, 8 and 13, the address of a native images structure. A code whose event
		/// has no subscriber does nothing, and unknown codes are ignored. Codes 0 to 4 and 12 run
		/// handlers synchronously, codes 5, 6, 8 to 11 and 13 run them on a new thread, and code 7
		/// depends on usingiqa.
		/// </summary>
		internal void OnMsgSorterApi(string sernum, int msgcode, int data)
		{
			switch (msgcode)
			{
				case 0:
					// A fresh connection resets usingiqa before the subscriber check. Images-ready
					// notifications therefore go back to the threaded path until
					// VxApiSetIqaParameter enables an IQA test again.
					usingiqa = false;
					if (this.DeviceConnectedEvent != null)
					{
						VisionXAPIDeviceEventArgs eventargs0 = new VisionXAPIDeviceEventArgs();
						// EventParam1 carries the message code itself (0 here) and EventParam2 the
						// raw data unchanged. The disconnect case below fills them the same way
						// with code 1.
						eventargs0.EventParam1 = msgcode;
						eventargs0.EventParam2 = data;
						this.DeviceConnectedEvent(this, eventargs0);
					}
					break;
				case 1:
					if (this.DeviceDisconnectedEvent != null)
					{
						VisionXAPIDeviceEventArgs eventargs0 = new VisionXAPIDeviceEventArgs();
						eventargs0.EventParam1 = msgcode;
						eventargs0.EventParam2 = data;
						ArrayList arrayvalues = new ArrayList();
						arrayvalues.Add(1);
						arrayvalues.Add(eventargs0);
						// The disconnect handler runs synchronously on the message thread. A slow
						// handler delays WndProc and every notification queued behind it.
						this.DeviceDisconnectedEvent(this, eventargs0);
					}
					break;
				case 2:
					if (this.DeviceNewDocumentEvent != null)
					{
						VisionXAPIEventArgs eventargs0 = new VisionXAPIEventArgs();
						// DocNumber is the raw data value. The same number arrives again with
						// codes 3, 4, 5, 9 and 12, so handlers can match the events that belong to
						// one document.
						eventargs0.DocNumber = data;
						this.DeviceNewDocumentEvent(this, eventargs0);
					}
					break;
				case 3:
					if (this.DeviceMicrAvailableEvent != null)
					{
						VisionXAPIEventArgs eventargs0 = new VisionXAPIEventArgs();
						eventargs0.DocNumber = data;
						// Raised synchronously, so a handler that reads the codeline with
						// VxApiGetMicrCodeline does so before this message is finished.
						this.DeviceMicrAvailableEvent(this, eventargs0);
					}
					break;
				case 4:
					if (this.DeviceSetItemOutputEvent != null)
					{
						VisionXAPIEventArgs eventargs0 = new VisionXAPIEventArgs();
						eventargs0.DocNumber = data;
						// Raised synchronously, so a handler that calls VxApiSetPocket with this
						// DocNumber finishes before WndProc returns for this message.
						this.DeviceSetItemOutputEvent(this, eventargs0);
					}
					break;
				case 5:
					if (this.DeviceDocumentInsidePocketEvent != null)
					{
						VisionXAPIEventArgs eventargs0 = new VisionXAPIEventArgs();
						eventargs0.DocNumber = data;
						ArrayList arrayvalues = new ArrayList();
						arrayvalues.Add(5);
						arrayvalues.Add(eventargs0);
						// A new thread is started for each notification. Threads created this way
						// are foreground threads, so a handler that is still running keeps the
						// process alive after the form closes. The ArrayList pairs code 5 with its
						// args for RaiseApiEventThread to unpack.
						Thread eventthread = new Thread(new ParameterizedThreadStart(RaiseApiEventThread));
						eventthread.Start(arrayvalues);
					}
					break;
				case 6:
					if (this.DeviceSorterExceptionEvent != null)
					{
						// Masking with 0x7FFFFFFF clears only the sign bit before the cast to
						// DeviceErrorCode. For example, data of 0x80000012 becomes 0x12, and 0x12
						// stays 0x12.
						Int32 sorterexceptionid = (int)(data & 0x7FFFFFFF);

						VisionXAPISorterExceptionEventArgs eventargs0 = new VisionXAPISorterExceptionEventArgs();
						eventargs0.ErrorCode = (DeviceErrorCode)sorterexceptionid;
						ArrayList arrayvalues = new ArrayList();
						arrayvalues.Add(6);
						arrayvalues.Add(eventargs0);
						Thread eventthread = new Thread(new ParameterizedThreadStart(RaiseApiEventThread));
						eventthread.Start(arrayvalues);
					}
					break;
				case 7:
					if (this.DeviceImagesReadyEvent != null)
					{
						System.Diagnostics.Trace.WriteLine(BuildLogLineEntry(0, System.Reflection.MethodInfo.GetCurrentMethod().Name) + "Instantiating event args.");
						// Here data is the address of a NativeImagesStruct. Its Images field
						// points to a NativeCompressedImages holding four entries, each a buffer
						// address and a byte length. Entries 0 and 1 become the two front images
						// and entries 2 and 3 the two rear images.
						VisionXAPIImageReadyEventArgs eventargs0 = new VisionXAPIImageReadyEventArgs();
						ImagesStruct theimages = new ImagesStruct();
						NativeImagesStruct nativeimagesStruct = new NativeImagesStruct();
						NativeCompressedImages nativecompressedimagesStruct = new NativeCompressedImages();

						// The structures created above are only placeholders. These reads replace
						// them with managed copies of the native memory, so the address in data
						// must still be valid at this point.
						nativeimagesStruct = (NativeImagesStruct)Marshal.PtrToStructure(new IntPtr(data), typeof(NativeImagesStruct));
						System.Diagnostics.Trace.WriteLine(BuildLogLineEntry(0, System.Reflection.MethodInfo.GetCurrentMethod().Name) + "Instantiating returned images struct.");
						nativecompressedimagesStruct = (NativeCompressedImages)Marshal.PtrToStructure((IntPtr)nativeimagesStruct.Images, typeof(NativeCompressedImages));
						System.Diagnostics.Trace.WriteLine(BuildLogLineEntry(0, System.Reflection.MethodInfo.GetCurrentMethod().Name) + "Setting doc number.");
						// DocNumber comes from the native structure here, not from data, because
						// data is an address for this code.
						theimages.SetDocNumber(nativeimagesStruct.DocNumber);

						byte[] frontimage1;
						byte[] frontimage2;
						byte[] rearimage1;
						byte[] rearimage2;

		 				// An entry with a zero address gives an empty array, not null, so handlers
		 				// can check Length without a null test. A non-zero address copies
		 				// BufferLen bytes; if BufferLen is 0 the array is also empty, because
		 				// Marshal.Copy then copies nothing.
		 				if (nativecompressedimagesStruct.images[0].pBuffer != 0)
						{
							System.Diagnostics.Trace.WriteLine(BuildLogLineEntry(0, System.Reflection.MethodInfo.GetCurrentMethod().Name) + "Image 0 buffer not 0.");
							System.Diagnostics.Trace.WriteLine(BuildLogLineEntry(0, System.Reflection.MethodInfo.GetCurrentMethod().Name) + "Address: " + nativecompressedimagesStruct.images[0].pBuffer.ToString() + ", Length: " + nativecompressedimagesStruct.images[0].BufferLen.ToString());
							frontimage1 = new byte[nativecompressedimagesStruct.images[0].BufferLen];
							IntPtr p1 = new IntPtr(nativecompressedimagesStruct.images[0].pBuffer);
							System.Diagnostics.Trace.WriteLine(BuildLogLineEntry(0, System.Reflection.MethodInfo.GetCurrentMethod().Name) + "Copying data into IntPtr.");
							// Marshal.Copy creates a managed copy, which stays usable after
							// FreeImagesBuffer below has been given the native address.
							Marshal.Copy(p1, frontimage1, 0, nativecompressedimagesStruct.images[0].BufferLen);
						}
						else
						{
							frontimage1 = new byte[0];
						}
						// Same copy rule for entry 1, the second front image.
						if (nativecompressedimagesStruct.images[1].pBuffer != 0)
						{
							System.Diagnostics.Trace.WriteLine(BuildLogLineEntry(0, System.Reflection.MethodInfo.GetCurrentMethod().Name) + "Image 1 buffer not 0.");
							frontimage2 = new byte[nativecompressedimagesStruct.images[1].BufferLen];
							IntPtr p1 = new IntPtr(nativecompressedimagesStruct.images[1].pBuffer);
							System.Diagnostics.Trace.WriteLine(BuildLogLineEntry(0, System.Reflection.MethodInfo.GetCurrentMethod().Name) + "Copying data into IntPtr.");
							Marshal.Copy(p1, frontimage2, 0, nativecompressedimagesStruct.images[1].BufferLen);
						}
						else
						{
							frontimage2 = new byte[0];
						}
						// Entry 2 becomes the first rear image, using the same zero-address rule.
						if (nativecompressedimagesStruct.images[2].pBuffer != 0)
						{
							System.Diagnostics.Trace.WriteLine(BuildLogLineEntry(0, System.Reflection.MethodInfo.GetCurrentMethod().Name) + "Image 2 buffer not 0.");
							rearimage1 = new byte[nativecompressedimagesStruct.images[2].BufferLen];
							IntPtr p1 = new IntPtr(nativecompressedimagesStruct.images[2].pBuffer);
							System.Diagnostics.Trace.WriteLine(BuildLogLineEntry(0, System.Reflection.MethodInfo.GetCurrentMethod().Name) + "Copying data into IntPtr.");
							Marshal.Copy(p1, rearimage1, 0, nativecompressedimagesStruct.images[2].BufferLen);
						}
						else
						{
							rearimage1 = new byte[0];
						}
						// Entry 3 becomes the second rear image, using the same zero-address rule.
						if (nativecompressedimagesStruct.images[3].pBuffer != 0)
						{
							System.Diagnostics.Trace.WriteLine(BuildLogLineEntry(0, System.Reflection.MethodInfo.GetCurrentMethod().Name) + "Image 3 buffer not 0.");
							rearimage2 = new byte[nativecompressedimagesStruct.images[3].BufferLen];
							IntPtr p1 = new IntPtr(nativecompressedimagesStruct.images[3].pBuffer);
							System.Diagnostics.Trace.WriteLine(BuildLogLineEntry(0, System.Reflection.MethodInfo.GetCurrentMethod().Name) + "Copying data into IntPtr.");
							Marshal.Copy(p1, rearimage2, 0, nativecompressedimagesStruct.images[3].BufferLen);
						}
						else
						{
							rearimage2 = new byte[0];
						}

						// Free the returned buffer
						System.Diagnostics.Trace.WriteLine(BuildLogLineEntry(0, System.Reflection.MethodInfo.GetCurrentMethod().Name) + "Freeing image buffer.");
						// Runs only after all four buffers have been copied, because it receives
						// the same address the structures and buffers were read from. From here
						// on, only the managed arrays are used.
						Int32 ireturn = nativeMethods.FreeImagesBuffer(new IntPtr(data));

						System.Diagnostics.Trace.WriteLine(BuildLogLineEntry(0, System.Reflection.MethodInfo.GetCurrentMethod().Name) + "Setting images for event args.");
						// The setters attach the copied arrays to the ImagesStruct, and that
						// struct becomes the Images property of the event args.
						theimages.SetFrontImage1(frontimage1);
						theimages.SetFrontImage2(frontimage2);
						theimages.SetRearImage1(rearimage1);
						theimages.SetRearImage2(rearimage2);
						System.Diagnostics.Trace.WriteLine(BuildLogLineEntry(0, System.Reflection.MethodInfo.GetCurrentMethod().Name) + "Setting images property.");
						eventargs0.Images = theimages;

						System.Diagnostics.Trace.WriteLine(BuildLogLineEntry(0, System.Reflection.MethodInfo.GetCurrentMethod().Name) + "Creating event params");

						// With IQA enabled, the handler runs on the message thread and finishes
						// before WndProc returns for this notification. Otherwise a new thread
						// raises it, and OnMsgSorterApi returns without waiting.
						if (usingiqa)
						{
							System.Diagnostics.Trace.WriteLine(BuildLogLineEntry(0, System.Reflection.MethodInfo.GetCurrentMethod().Name) + "IQA enabled. Raising event synchronously.");
							this.DeviceImagesReadyEvent(this, eventargs0);							
						}
						else
						{
							ArrayList arrayvalues = new ArrayList();
							arrayvalues.Add(7);
							arrayvalues.Add(eventargs0);
							System.Diagnostics.Trace.WriteLine(BuildLogLineEntry(0, System.Reflection.MethodInfo.GetCurrentMethod().Name) + "Raising event.");
							Thread eventthread = new Thread(new ParameterizedThreadStart(RaiseApiEventThread));
							eventthread.Start(arrayvalues);
						}
					}
					break;
				case 8:
					if (this.DeviceSnippetsReadyEvent != null)
					{
						// Same layout as code 7, but the Images field points to a
						// NativeSnippetCompressedImages with ten entries, which are copied into
						// Snippet0 to Snippet9.
						VisionXAPISnippetsReadyEventArgs eventargs0 = new VisionXAPISnippetsReadyEventArgs();
						SnippetImagesStruct theimages = new SnippetImagesStruct();
						NativeImagesStruct nativeimagesStruct = new NativeImagesStruct();
						NativeSnippetCompressedImages nativesnippetcompressedimages = new NativeSnippetCompressedImages();

						nativeimagesStruct = (NativeImagesStruct)Marshal.PtrToStructure(new IntPtr(data), typeof(NativeImagesStruct));
						nativesnippetcompressedimages = (NativeSnippetCompressedImages)Marshal.PtrToStructure((IntPtr)nativeimagesStruct.Images, typeof(NativeSnippetCompressedImages));
						theimages.SetDocNumber(nativeimagesStruct.DocNumber);
						// Only a SnippetFront value of exactly 1 marks the snippets as front. 0
						// and every other value give false.
						if (nativeimagesStruct.SnippetFront == 1)
						{
							theimages.SetSnippetIsFront(true);
						}
						else
						{
							theimages.SetSnippetIsFront(false);
						}
						byte[] snippet0;
						byte[] snippet1;
						byte[] snippet2;
						byte[] snippet3;
						byte[] snippet4;
						byte[] snippet5;
						byte[] snippet6;
						byte[] snippet7;
						byte[] snippet8;
						byte[] snippet9;
		 				// Unlike codes 7 and 13, snippets are tested by BufferLen, not by address.
		 				// A zero length gives an empty array without reading pBuffer; a non-zero
		 				// length copies that many bytes from pBuffer.
		 				if (nativesnippetcompressedimages.images[0].BufferLen != 0)
						{
							snippet0 = new byte[nativesnippetcompressedimages.images[0].BufferLen];
							IntPtr p1 = new IntPtr(nativesnippetcompressedimages.images[0].pBuffer);
							Marshal.Copy(p1, snippet0, 0, nativesnippetcompressedimages.images[0].BufferLen);
						}
						else
						{
							snippet0 = new byte[0];
						}
						if (nativesnippetcompressedimages.images[1].BufferLen != 0)
						{
							snippet1 = new byte[nativesnippetcompressedimages.images[1].BufferLen];
							IntPtr p1 = new IntPtr(nativesnippetcompressedimages.images[1].pBuffer);
							Marshal.Copy(p1, snippet1, 0, nativesnippetcompressedimages.images[1].BufferLen);
						}
						else
						{
							snippet1 = new byte[0];
						}
						if (nativesnippetcompressedimages.images[2].BufferLen != 0)
						{
							snippet2 = new byte[nativesnippetcompressedimages.images[2].BufferLen];
							IntPtr p1 = new IntPtr(nativesnippetcompressedimages.images[2].pBuffer);
							Marshal.Copy(p1, snippet2, 0, nativesnippetcompressedimages.images[2].BufferLen);
						}
						else
						{
							snippet2 = new byte[0];
						}
						if (nativesnippetcompressedimages.images[3].BufferLen != 0)
						{
							snippet3 = new byte[nativesnippetcompressedimages.images[3].BufferLen];
							IntPtr p1 = new IntPtr(nativesnippetcompressedimages.images[3].pBuffer);
							Marshal.Copy(p1, snippet3, 0, nativesnippetcompressedimages.images[3].BufferLen);
						}
						else
						{
							snippet3 = new byte[0];
						}
						if (nativesnippetcompressedimages.images[4].BufferLen != 0)
						{
							snippet4 = new byte[nativesnippetcompressedimages.images[4].BufferLen];
							IntPtr p1 = new IntPtr(nativesnippetcompressedimages.images[4].pBuffer);
							Marshal.Copy(p1, snippet4, 0, nativesnippetcompressedimages.images[4].BufferLen);
						}
						else
						{
							snippet4 = new byte[0];
						}
						// Entries 5 to 9 follow the same length test. Adding or removing a snippet
						// slot means changing the copy here, the local variables above and the
						// setters below together.
						if (nativesnippetcompressedimages.images[5].BufferLen != 0)
						{
							snippet5 = new byte[nativesnippetcompressedimages.images[5].BufferLen];
							IntPtr p1 = new IntPtr(nativesnippetcompressedimages.images[5].pBuffer);
							Marshal.Copy(p1, snippet5, 0, nativesnippetcompressedimages.images[5].BufferLen);
						}
						else
						{
							snippet5 = new byte[0];
						}
						if (nativesnippetcompressedimages.images[6].BufferLen != 0)
						{
							snippet6 = new byte[nativesnippetcompressedimages.images[6].BufferLen];
							IntPtr p1 = new IntPtr(nativesnippetcompressedimages.images[6].pBuffer);
							Marshal.Copy(p1, snippet6, 0, nativesnippetcompressedimages.images[6].BufferLen);
						}
						else
						{
							snippet6 = new byte[0];
						}
						if (nativesnippetcompressedimages.images[7].BufferLen != 0)
						{
							snippet7 = new byte[nativesnippetcompressedimages.images[7].BufferLen];
							IntPtr p1 = new IntPtr(nativesnippetcompressedimages.images[7].pBuffer);
							Marshal.Copy(p1, snippet7, 0, nativesnippetcompressedimages.images[7].BufferLen);
						}
						else
						{
							snippet7 = new byte[0];
						}
						if (nativesnippetcompressedimages.images[8].BufferLen != 0)
						{
							snippet8 = new byte[nativesnippetcompressedimages.images[8].BufferLen];
							IntPtr p1 = new IntPtr(nativesnippetcompressedimages.images[8].pBuffer);
							Marshal.Copy(p1, snippet8, 0, nativesnippetcompressedimages.images[8].BufferLen);
						}
						else
						{
							snippet8 = new byte[0];
						}
						if (nativesnippetcompressedimages.images[9].BufferLen != 0)
						{
							snippet9 = new byte[nativesnippetcompressedimages.images[9].BufferLen];
							IntPtr p1 = new IntPtr(nativesnippetcompressedimages.images[9].pBuffer);
							Marshal.Copy(p1, snippet9, 0, nativesnippetcompressedimages.images[9].BufferLen);
						}
						else
						{
							snippet9 = new byte[0];
						}
						// Free the returned buffer
						Int32 ireturn = nativeMethods.FreeSnippetBuffer(new IntPtr(data));
						// FreeSnippetBuffer has already been called with data on the line above.
						// Every snippet array set below is a managed copy made before that call.
						theimages.SetSnippet0(snippet0);
						theimages.SetSnippet1(snippet1);
						theimages.SetSnippet2(snippet2);
						theimages.SetSnippet3(snippet3);
						theimages.SetSnippet4(snippet4);
						theimages.SetSnippet5(snippet5);
						theimages.SetSnippet6(snippet6);
						theimages.SetSnippet7(snippet7);
						theimages.SetSnippet8(snippet8);
						theimages.SetSnippet9(snippet9);
						eventargs0.Images = theimages;
						ArrayList arrayvalues = new ArrayList();
						arrayvalues.Add(8);
						arrayvalues.Add(eventargs0);
						// Snippet notifications always use a worker thread, whatever usingiqa
						// holds.
						Thread eventthread = new Thread(new ParameterizedThreadStart(RaiseApiEventThread));
						eventthread.Start(arrayvalues);
					}
					break;
				case 9:
					if (this.DeviceDocumentCompletedEvent != null)
					{
						VisionXAPIEventArgs eventargs0 = new VisionXAPIEventArgs();
						// Document completion is the last per-document code, but its handler runs
						// on its own thread. It can start while handlers of earlier codes for the
						// same document are still running on theirs.
						eventargs0.DocNumber = data;
						ArrayList arrayvalues = new ArrayList();
						arrayvalues.Add(9);
						arrayvalues.Add(eventargs0);
						Thread eventthread = new Thread(new ParameterizedThreadStart(RaiseApiEventThread));
						eventthread.Start(arrayvalues);
					}
					break;
				case 10:
					if (this.DeviceStandbyEvent != null)
					{
						VisionXAPIStandbyEventArgs eventargs0 = new VisionXAPIStandbyEventArgs();
						// Any non-zero data means standby. For example, 0 gives IsInStandby false,
						// and 1 or -1 both give true.
						if (data == 0)
						{
							eventargs0.IsInStandby = false;
						}
						else
						{
							eventargs0.IsInStandby = true;
						}
						ArrayList arrayvalues = new ArrayList();
						arrayvalues.Add(10);
						arrayvalues.Add(eventargs0);
						Thread eventthread = new Thread(new ParameterizedThreadStart(RaiseApiEventThread));
						eventthread.Start(arrayvalues);
					}
					break;
				case 11:
					if (this.DeviceMagCardEvent != null)
					{
						VisionXAPIMagReadEventArgs eventargs0 = new VisionXAPIMagReadEventArgs();
						// The raw data is cast to MagCardResult without a range check, so an
						// unknown value shows up as a numeric enum value. VxApiGetMagCardResult
						// fetches the card text separately.
						eventargs0.ReadResult = (MagCardResult)data;
						ArrayList arrayvalues = new ArrayList();
						arrayvalues.Add(11);
						arrayvalues.Add(eventargs0);
						Thread eventthread = new Thread(new ParameterizedThreadStart(RaiseApiEventThread));
						eventthread.Start(arrayvalues);
					}
					break;
				case 12:
					if (this.DeviceSetDownstreamOptionsEvent != null)
					{
						VisionXAPIEventArgs eventargs0 = new VisionXAPIEventArgs();
						eventargs0.DocNumber = data;
						ArrayList arrayvalues = new ArrayList();
						arrayvalues.Add(12);
						arrayvalues.Add(eventargs0);
						// Raised synchronously on the message thread, so whatever the handler sets
						// is in place before WndProc returns for this document.
						this.DeviceSetDownstreamOptionsEvent(this, eventargs0);
					}
					break;
				case 13:
					if (this.DeviceCompressedImagesForDecisionEvent != null)
					{
						// Repeats the code-7 copy sequence for the compressed images used for
						// decisioning, without the trace lines and always on a worker thread. The
						// same four-entry layout and zero-address rule apply.
						VisionXAPIImageReadyEventArgs eventargs0 = new VisionXAPIImageReadyEventArgs();
						ImagesStruct theimages = new ImagesStruct();
						NativeImagesStruct nativeimagesStruct = new NativeImagesStruct();
						NativeCompressedImages nativecompressedimages = new NativeCompressedImages();

						nativeimagesStruct = (NativeImagesStruct)Marshal.PtrToStructure(new IntPtr(data), typeof(NativeImagesStruct));
						nativecompressedimages = (NativeCompressedImages)Marshal.PtrToStructure((IntPtr)nativeimagesStruct.Images, typeof(NativeCompressedImages));
						theimages.SetDocNumber(nativeimagesStruct.DocNumber);
						byte[] frontimage1;
						byte[] frontimage2;
						byte[] rearimage1;
						byte[] rearimage2;
						// Entries are tested by address, as in code 7, so a zero address gives an
						// empty array.
						if (nativecompressedimages.images[0].pBuffer != 0)
						{
							frontimage1 = new byte[nativecompressedimages.images[0].BufferLen];
							IntPtr p1 = new IntPtr(nativecompressedimages.images[0].pBuffer);
							Marshal.Copy(p1, frontimage1, 0, nativecompressedimages.images[0].BufferLen);
						}
						else
						{
							frontimage1 = new byte[0];
						}
						if (nativecompressedimages.images[1].pBuffer != 0)
						{
							frontimage2 = new byte[nativecompressedimages.images[1].BufferLen];
							IntPtr p1 = new IntPtr(nativecompressedimages.images[1].pBuffer);
							Marshal.Copy(p1, frontimage2, 0, nativecompressedimages.images[1].BufferLen);
						}
						else
						{
							frontimage2 = new byte[0];
						}
						if (nativecompressedimages.images[2].pBuffer != 0)
						{
							rearimage1 = new byte[nativecompressedimages.images[2].BufferLen];
							IntPtr p1 = new IntPtr(nativecompressedimages.images[2].pBuffer);
							Marshal.Copy(p1, rearimage1, 0, nativecompressedimages.images[2].BufferLen);
						}
						else
						{
							rearimage1 = new byte[0];
						}
						if (nativecompressedimages.images[3].pBuffer != 0)
						{
							rearimage2 = new byte[nativecompressedimages.images[3].BufferLen];
							IntPtr p1 = new IntPtr(nativecompressedimages.images[3].pBuffer);
							Marshal.Copy(p1, rearimage2, 0, nativecompressedimages.images[3].BufferLen);
						}
						else
						{
							rearimage2 = new byte[0];
						}
						// Free the returned buffer
						Int32 i = nativeMethods.FreeImagesBuffer(new IntPtr(data));
						// FreeImagesBuffer has already been given data on the line above, so only
						// the managed copies are attached to the event args.
						theimages.SetFrontImage1(frontimage1);
						theimages.SetFrontImage2(frontimage2);
						theimages.SetRearImage1(rearimage1);
						theimages.SetRearImage2(rearimage2);
						eventargs0.Images = theimages;
						ArrayList arrayvalues = new ArrayList();
						arrayvalues.Add(13);
						arrayvalues.Add(eventargs0);
						Thread eventthread = new Thread(new ParameterizedThreadStart(RaiseApiEventThread));
						eventthread.Start(arrayvalues);
					}
					break;
			}
		}

		#region "Native Methods Wrapper"
		/// <summary>
		/// Builds a NativeDeviceParameters field by field from the managed settings, logs it and
		/// hands it to the native SetDeviceParameters. Bools become NativeMethods.TRUE or FALSE,
		/// enums and ints are cast to UInt32 or int, and every nested image and snippet structure
		/// is created fresh. paramsin and all its ImageProperties and SnippetProperties members
		/// must be non-null, or a NullReferenceException is thrown before the native call. The
		/// native return code is returned unchanged.
		/// </summary>
		public int VxApiSetDeviceParameters(int DeviceID, DeviceParameters paramsin)
		{
			NativeDeviceParameters nparamsin = new NativeDeviceParameters();

			// Setup device parameter structure
			if (paramsin.EnableMicr == true)
			{
				nparamsin.bMICREnable = NativeMethods.TRUE;
			}
			else
			{
				nparamsin.bMICREnable = NativeMethods.FALSE;
			}
			if (paramsin.SaveMicrSamples == true)
			{
				nparamsin.bMICRSaveSamples = NativeMethods.TRUE;
			}
			else
			{
				nparamsin.bMICRSaveSamples = NativeMethods.FALSE;
			}
			if (paramsin.OneDocMode == true)
			{
				nparamsin.bOneDoc = NativeMethods.TRUE;
			}
			else
			{
				nparamsin.bOneDoc = NativeMethods.FALSE;
			}
			// EnablePrint is copied as its integer enum value, not mapped to TRUE or FALSE, so
			// every PrintType value reaches the native side as-is.
			nparamsin.bPrintEnable = (int)paramsin.EnablePrint;
			if (paramsin.Reserved == true)
			{
				nparamsin.bReserved = NativeMethods.TRUE;
			}
			else
			{
				nparamsin.bReserved = NativeMethods.FALSE;
			}
			// RejectSymbol is copied without conversion, in the native structure's own field type.
			nparamsin.cRejectSymbol = paramsin.RejectSymbol;
			nparamsin.ImagePropertiesFront1 = new NativeImageProperties();
			// The UInt32 casts reinterpret negative values. A Threshold of -1, for example,
			// arrives as 4294967295, and VxApiGetDeviceParameters turns it back into -1.
			nparamsin.ImagePropertiesFront1.ColorDepth = (UInt32)paramsin.ImagePropertiesFront1.ColorDepth;
			nparamsin.ImagePropertiesFront1.Format = (UInt32)paramsin.ImagePropertiesFront1.Format;
			nparamsin.ImagePropertiesFront1.Paging = (UInt32)paramsin.ImagePropertiesFront1.Paging;
			nparamsin.ImagePropertiesFront1.Resolution = (UInt32)paramsin.ImagePropertiesFront1.Resolution;
			nparamsin.ImagePropertiesFront1.Threshold = (UInt32)paramsin.ImagePropertiesFront1.Threshold;
			// Front2 is built exactly like Front1, field for field.
			nparamsin.ImagePropertiesFront2 = new NativeImageProperties();
			nparamsin.ImagePropertiesFront2.ColorDepth = (UInt32)paramsin.ImagePropertiesFront2.ColorDepth;
			nparamsin.ImagePropertiesFront2.Format = (UInt32)paramsin.ImagePropertiesFront2.Format;
			nparamsin.ImagePropertiesFront2.Paging = (UInt32)paramsin.ImagePropertiesFront2.Paging;
			nparamsin.ImagePropertiesFront2.Resolution = (UInt32)paramsin.ImagePropertiesFront2.Resolution;
			nparamsin.ImagePropertiesFront2.Threshold = (UInt32)paramsin.ImagePropertiesFront2.Threshold;
			// Rear1 is built exactly like Front1, field for field.
			nparamsin.ImagePropertiesRear1 = new NativeImageProperties();
			nparamsin.ImagePropertiesRear1.ColorDepth = (UInt32)paramsin.ImagePropertiesRear1.ColorDepth;
			nparamsin.ImagePropertiesRear1.Format = (UInt32)paramsin.ImagePropertiesRear1.Format;
			nparamsin.ImagePropertiesRear1.Paging = (UInt32)paramsin.ImagePropertiesRear1.Paging;
			nparamsin.ImagePropertiesRear1.Resolution = (UInt32)paramsin.ImagePropertiesRear1.Resolution;
			nparamsin.ImagePropertiesRear1.Threshold = (UInt32)paramsin.ImagePropertiesRear1.Threshold;
			// Rear2 is built exactly like Front1, field for field.
			nparamsin.ImagePropertiesRear2 = new NativeImageProperties();
			nparamsin.ImagePropertiesRear2.ColorDepth = (UInt32)paramsin.ImagePropertiesRear2.ColorDepth;
			nparamsin.ImagePropertiesRear2.Format = (UInt32)paramsin.ImagePropertiesRear2.Format;
			nparamsin.ImagePropertiesRear2.Paging = (UInt32)paramsin.ImagePropertiesRear2.Paging;
			nparamsin.ImagePropertiesRear2.Resolution = (UInt32)paramsin.ImagePropertiesRear2.Resolution;
			nparamsin.ImagePropertiesRear2.Threshold = (UInt32)paramsin.ImagePropertiesRear2.Threshold;
			// FeedMode, MicrFont, MicrSpaces and NReserved are passed as their numeric values.
			// VxApiGetDeviceParameters applies the reverse casts.
			nparamsin.nFeedingMode = (UInt32)paramsin.FeedMode;
			nparamsin.nMICRFont = (UInt32)paramsin.MicrFont;
			nparamsin.nMICRSpaces = (UInt32)paramsin.MicrSpaces;
			nparamsin.nReserved = (UInt32)paramsin.NReserved;
			// All ten snippet structures are allocated before any is filled. Each of the ten
			// blocks below repeats the same mapping for its index, so changing one block usually
			// needs the same change in the other nine and in VxApiGetDeviceParameters.
			nparamsin.SnippetProperties0 = new NativeSnippetProperties();
			nparamsin.SnippetProperties1 = new NativeSnippetProperties();
			nparamsin.SnippetProperties2 = new NativeSnippetProperties();
			nparamsin.SnippetProperties3 = new NativeSnippetProperties();
			nparamsin.SnippetProperties4 = new NativeSnippetProperties();
			nparamsin.SnippetProperties5 = new NativeSnippetProperties();
			nparamsin.SnippetProperties6 = new NativeSnippetProperties();
			nparamsin.SnippetProperties7 = new NativeSnippetProperties();
			nparamsin.SnippetProperties8 = new NativeSnippetProperties();
			nparamsin.SnippetProperties9 = new NativeSnippetProperties();
			// Enable is an enum copied as an int, while Front and Millimeters are bools mapped to
			// TRUE or FALSE.
			nparamsin.SnippetProperties0.Enable = (int)paramsin.SnippetProperties0.Enable;
			if (paramsin.SnippetProperties0.Front == true)
			{
				nparamsin.SnippetProperties0.Front = NativeMethods.TRUE;
			}
			else
			{
				nparamsin.SnippetProperties0.Front = NativeMethods.FALSE;
			}
			nparamsin.SnippetProperties0.Properties = new NativeSnippet();
			nparamsin.SnippetProperties0.Properties.Color = (UInt32)paramsin.SnippetProperties0.SnippetPropertySettings.Color;
			nparamsin.SnippetProperties0.Properties.Compression = (UInt32)paramsin.SnippetProperties0.SnippetPropertySettings.Compression;
			// Height, Width, Xposition and Yposition are cast to UInt32 with no unit conversion,
			// whatever the Millimeters flag holds.
			nparamsin.SnippetProperties0.Properties.Height = (UInt32)paramsin.SnippetProperties0.SnippetPropertySettings.Height;
			if (paramsin.SnippetProperties0.SnippetPropertySettings.Millimeters == true)
			{
				nparamsin.SnippetProperties0.Properties.Millimeters = NativeMethods.TRUE;
			}
			else
			{
				nparamsin.SnippetProperties0.Properties.Millimeters = NativeMethods.FALSE;
			}
			nparamsin.SnippetProperties0.Properties.Orientation = (UInt32)paramsin.SnippetProperties0.SnippetPropertySettings.Orientation;
			nparamsin.SnippetProperties0.Properties.Width = (UInt32)paramsin.SnippetProperties0.SnippetPropertySettings.Width;
			nparamsin.SnippetProperties0.Properties.Xposition = (UInt32)paramsin.SnippetProperties0.SnippetPropertySettings.Xposition;
			nparamsin.SnippetProperties0.Properties.Yposition = (UInt32)paramsin.SnippetProperties0.SnippetPropertySettings.Yposition;
			// Snippet 1 uses the same mapping as snippet 0.
			nparamsin.SnippetProperties1.Enable = (int)paramsin.SnippetProperties1.Enable;
			if (paramsin.SnippetProperties1.Front == true)
			{
				nparamsin.SnippetProperties1.Front = NativeMethods.TRUE;
			}
			else
			{
				nparamsin.SnippetProperties1.Front = NativeMethods.FALSE;
			}
			nparamsin.SnippetProperties1.Properties = new NativeSnippet();
			nparamsin.SnippetProperties1.Properties.Color = (UInt32)paramsin.SnippetProperties1.SnippetPropertySettings.Color;
			nparamsin.SnippetProperties1.Properties.Compression = (UInt32)paramsin.SnippetProperties1.SnippetPropertySettings.Compression;
			nparamsin.SnippetProperties1.Properties.Height = (UInt32)paramsin.SnippetProperties1.SnippetPropertySettings.Height;
			if (paramsin.SnippetProperties1.SnippetPropertySettings.Millimeters == true)
			{
				nparamsin.SnippetProperties1.Properties.Millimeters = NativeMethods.TRUE;
			}
			else
			{
				nparamsin.SnippetProperties1.Properties.Millimeters = NativeMethods.FALSE;
			}
			nparamsin.SnippetProperties1.Properties.Orientation = (UInt32)paramsin.SnippetProperties1.SnippetPropertySettings.Orientation;
			nparamsin.SnippetProperties1.Properties.Width = (UInt32)paramsin.SnippetProperties1.SnippetPropertySettings.Width;
			nparamsin.SnippetProperties1.Properties.Xposition = (UInt32)paramsin.SnippetProperties1.SnippetPropertySettings.Xposition;
			nparamsin.SnippetProperties1.Properties.Yposition = (UInt32)paramsin.SnippetProperties1.SnippetPropertySettings.Yposition;
			nparamsin.SnippetProperties2.Enable = (int)paramsin.SnippetProperties2.Enable;
			if (paramsin.SnippetProperties2.Front == true)
			{
				nparamsin.SnippetProperties2.Front = NativeMethods.TRUE;
			}
			else
			{
				nparamsin.SnippetProperties2.Front = NativeMethods.FALSE;
			}
			nparamsin.SnippetProperties2.Properties = new NativeSnippet();
			nparamsin.SnippetProperties2.Properties.Color = (UInt32)paramsin.SnippetProperties2.SnippetPropertySettings.Color;
			nparamsin.SnippetProperties2.Properties.Compression = (UInt32)paramsin.SnippetProperties2.SnippetPropertySettings.Compression;
			nparamsin.SnippetProperties2.Properties.Height = (UInt32)paramsin.SnippetProperties2.SnippetPropertySettings.Height;
			if (paramsin.SnippetProperties2.SnippetPropertySettings.Millimeters == true)
			{
				nparamsin.SnippetProperties2.Properties.Millimeters = NativeMethods.TRUE;
			}
			else
			{
				nparamsin.SnippetProperties2.Properties.Millimeters = NativeMethods.FALSE;
			}
			nparamsin.SnippetProperties2.Properties.Orientation = (UInt32)paramsin.SnippetProperties2.SnippetPropertySettings.Orientation;
			nparamsin.SnippetProperties2.Properties.Width = (UInt32)paramsin.SnippetProperties2.SnippetPropertySettings.Width;
			nparamsin.SnippetProperties2.Properties.Xposition = (UInt32)paramsin.SnippetProperties2.SnippetPropertySettings.Xposition;
			nparamsin.SnippetProperties2.Properties.Yposition = (UInt32)paramsin.SnippetProperties2.SnippetPropertySettings.Yposition;
			nparamsin.SnippetProperties3.Enable = (int)paramsin.SnippetProperties3.Enable;
			if (paramsin.SnippetProperties3.Front == true)
			{
				nparamsin.SnippetProperties3.Front = NativeMethods.TRUE;
			}
			else
			{
				nparamsin.SnippetProperties3.Front = NativeMethods.FALSE;
			}
			nparamsin.SnippetProperties3.Properties = new NativeSnippet();
			nparamsin.SnippetProperties3.Properties.Color = (UInt32)paramsin.SnippetProperties3.SnippetPropertySettings.Color;
			nparamsin.SnippetProperties3.Properties.Compression = (UInt32)paramsin.SnippetProperties3.SnippetPropertySettings.Compression;
			nparamsin.SnippetProperties3.Properties.Height = (UInt32)paramsin.SnippetProperties3.SnippetPropertySettings.Height;
			if (paramsin.SnippetProperties3.SnippetPropertySettings.Millimeters == true)
			{
				nparamsin.SnippetProperties3.Properties.Millimeters = NativeMethods.TRUE;
			}
			else
			{
				nparamsin.SnippetProperties3.Properties.Millimeters = NativeMethods.FALSE;
			}
			nparamsin.SnippetProperties3.Properties.Orientation = (UInt32)paramsin.SnippetProperties3.SnippetPropertySettings.Orientation;
			nparamsin.SnippetProperties3.Properties.Width = (UInt32)paramsin.SnippetProperties3.SnippetPropertySettings.Width;
			nparamsin.SnippetProperties3.Properties.Xposition = (UInt32)paramsin.SnippetProperties3.SnippetPropertySettings.Xposition;
			nparamsin.SnippetProperties3.Properties.Yposition = (UInt32)paramsin.SnippetProperties3.SnippetPropertySettings.Yposition;
			// Snippet 4 uses the same mapping as snippet 0; the remaining snippets follow the same
			// pattern up to 9.
			nparamsin.SnippetProperties4.Enable = (int)paramsin.SnippetProperties4.Enable;
			if (paramsin.SnippetProperties4.Front == true)
			{
				nparamsin.SnippetProperties4.Front = NativeMethods.TRUE;
			}
			else
			{
				nparamsin.SnippetProperties4.Front = NativeMethods.FALSE;
			}
			nparamsin.SnippetProperties4.Properties = new NativeSnippet();
			nparamsin.SnippetProperties4.Properties.Color = (UInt32)paramsin.SnippetProperties4.SnippetPropertySettings.Color;
			nparamsin.SnippetProperties4.Properties.Compression = (UInt32)paramsin.SnippetProperties4.SnippetPropertySettings.Compression;
			nparamsin.SnippetProperties4.Properties.Height = (UInt32)paramsin.SnippetProperties4.SnippetPropertySettings.Height;
			if (paramsin.SnippetProperties4.SnippetPropertySettings.Millimeters == true)
			{
				nparamsin.SnippetProperties4.Properties.Millimeters = NativeMethods.TRUE;
			}
			else
			{
				nparamsin.SnippetProperties4.Properties.Millimeters = NativeMethods.FALSE;
			}
			nparamsin.SnippetProperties4.Properties.Orientation = (UInt32)paramsin.SnippetProperties4.SnippetPropertySettings.Orientation;
			nparamsin.SnippetProperties4.Properties.Width = (UInt32)paramsin.SnippetProperties4.SnippetPropertySettings.Width;
			nparamsin.SnippetProperties4.Properties.Xposition = (UInt32)paramsin.SnippetProperties4.SnippetPropertySettings.Xposition;
			nparamsin.SnippetProperties4.Properties.Yposition = (UInt32)paramsin.SnippetProperties4.SnippetPropertySettings.Yposition;
			nparamsin.SnippetProperties5.Enable = (int)paramsin.SnippetProperties5.Enable;
			if (paramsin.SnippetProperties5.Front == true)
			{
				nparamsin.SnippetProperties5.Front = NativeMethods.TRUE;
			}
			else
			{
				nparamsin.SnippetProperties5.Front = NativeMethods.FALSE;
			}
			nparamsin.SnippetProperties5.Properties = new NativeSnippet();
			nparamsin.SnippetProperties5.Properties.Color = (UInt32)paramsin.SnippetProperties5.SnippetPropertySettings.Color;
			nparamsin.SnippetProperties5.Properties.Compression = (UInt32)paramsin.SnippetProperties5.SnippetPropertySettings.Compression;
			nparamsin.SnippetProperties5.Properties.Height = (UInt32)paramsin.SnippetProperties5.SnippetPropertySettings.Height;
			if (paramsin.SnippetProperties5.SnippetPropertySettings.Millimeters == true)
			{
				nparamsin.SnippetProperties5.Properties.Millimeters = NativeMethods.TRUE;
			}
			else
			{
				nparamsin.SnippetProperties5.Properties.Millimeters = NativeMethods.FALSE;
			}
			nparamsin.SnippetProperties5.Properties.Orientation = (UInt32)paramsin.SnippetProperties5.SnippetPropertySettings.Orientation;
			nparamsin.SnippetProperties5.Properties.Width = (UInt32)paramsin.SnippetProperties5.SnippetPropertySettings.Width;
			nparamsin.SnippetProperties5.Properties.Xposition = (UInt32)paramsin.SnippetProperties5.SnippetPropertySettings.Xposition;
			nparamsin.SnippetProperties5.Properties.Yposition = (UInt32)paramsin.SnippetProperties5.SnippetPropertySettings.Yposition;
			nparamsin.SnippetProperties6.Enable = (int)paramsin.SnippetProperties6.Enable;
			if (paramsin.SnippetProperties6.Front == true)
			{
				nparamsin.SnippetProperties6.Front = NativeMethods.TRUE;
			}
			else
			{
				nparamsin.SnippetProperties6.Front = NativeMethods.FALSE;
			}
			nparamsin.SnippetProperties6.Properties = new NativeSnippet();
			nparamsin.SnippetProperties6.Properties.Color = (UInt32)paramsin.SnippetProperties6.SnippetPropertySettings.Color;
			nparamsin.SnippetProperties6.Properties.Compression = (UInt32)paramsin.SnippetProperties6.SnippetPropertySettings.Compression;
			nparamsin.SnippetProperties6.Properties.Height = (UInt32)paramsin.SnippetProperties6.SnippetPropertySettings.Height;
			if (paramsin.SnippetProperties6.SnippetPropertySettings.Millimeters == true)
			{
				nparamsin.SnippetProperties6.Properties.Millimeters = NativeMethods.TRUE;
			}
			else
			{
				nparamsin.SnippetProperties6.Properties.Millimeters = NativeMethods.FALSE;
			}
			nparamsin.SnippetProperties6.Properties.Orientation = (UInt32)paramsin.SnippetProperties6.SnippetPropertySettings.Orientation;
			nparamsin.SnippetProperties6.Properties.Width = (UInt32)paramsin.SnippetProperties6.SnippetPropertySettings.Width;
			nparamsin.SnippetProperties6.Properties.Xposition = (UInt32)paramsin.SnippetProperties6.SnippetPropertySettings.Xposition;
			nparamsin.SnippetProperties6.Properties.Yposition = (UInt32)paramsin.SnippetProperties6.SnippetPropertySettings.Yposition;
			nparamsin.SnippetProperties7.Enable = (int)paramsin.SnippetProperties7.Enable;
			if (paramsin.SnippetProperties7.Front == true)
			{
				nparamsin.SnippetProperties7.Front = NativeMethods.TRUE;
			}
			else
			{
				nparamsin.SnippetProperties7.Front = NativeMethods.FALSE;
			}
			nparamsin.SnippetProperties7.Properties = new NativeSnippet();
			nparamsin.SnippetProperties7.Properties.Color = (UInt32)paramsin.SnippetProperties7.SnippetPropertySettings.Color;
			nparamsin.SnippetProperties7.Properties.Compression = (UInt32)paramsin.SnippetProperties7.SnippetPropertySettings.Compression;
			nparamsin.SnippetProperties7.Properties.Height = (UInt32)paramsin.SnippetProperties7.SnippetPropertySettings.Height;
			if (paramsin.SnippetProperties7.SnippetPropertySettings.Millimeters == true)
			{
				nparamsin.SnippetProperties7.Properties.Millimeters = NativeMethods.TRUE;
			}
			else
			{
				nparamsin.SnippetProperties7.Properties.Millimeters = NativeMethods.FALSE;
			}
			nparamsin.SnippetProperties7.Properties.Orientation = (UInt32)paramsin.SnippetProperties7.SnippetPropertySettings.Orientation;
			nparamsin.SnippetProperties7.Properties.Width = (UInt32)paramsin.SnippetProperties7.SnippetPropertySettings.Width;
			nparamsin.SnippetProperties7.Properties.Xposition = (UInt32)paramsin.SnippetProperties7.SnippetPropertySettings.Xposition;
			nparamsin.SnippetProperties7.Properties.Yposition = (UInt32)paramsin.SnippetProperties7.SnippetPropertySettings.Yposition;
			nparamsin.SnippetProperties8.Enable = (int)paramsin.SnippetProperties8.Enable;
			if (paramsin.SnippetProperties8.Front == true)
			{
				nparamsin.SnippetProperties8.Front = NativeMethods.TRUE;
			}
			else
			{
				nparamsin.SnippetProperties8.Front = NativeMethods.FALSE;
			}
			nparamsin.SnippetProperties8.Properties = new NativeSnippet();
			nparamsin.SnippetProperties8.Properties.Color = (UInt32)paramsin.SnippetProperties8.SnippetPropertySettings.Color;
			nparamsin.SnippetProperties8.Properties.Compression = (UInt32)paramsin.SnippetProperties8.SnippetPropertySettings.Compression;
			nparamsin.SnippetProperties8.Properties.Height = (UInt32)paramsin.SnippetProperties8.SnippetPropertySettings.Height;
			if (paramsin.SnippetProperties8.SnippetPropertySettings.Millimeters == true)
			{
				nparamsin.SnippetProperties8.Properties.Millimeters = NativeMethods.TRUE;
			}
			else
			{
				nparamsin.SnippetProperties8.Properties.Millimeters = NativeMethods.FALSE;
			}
			nparamsin.SnippetProperties8.Properties.Orientation = (UInt32)paramsin.SnippetProperties8.SnippetPropertySettings.Orientation;
			nparamsin.SnippetProperties8.Properties.Width = (UInt32)paramsin.SnippetProperties8.SnippetPropertySettings.Width;
			nparamsin.SnippetProperties8.Properties.Xposition = (UInt32)paramsin.SnippetProperties8.SnippetPropertySettings.Xposition;
			nparamsin.SnippetProperties8.Properties.Yposition = (UInt32)paramsin.SnippetProperties8.SnippetPropertySettings.Yposition;
			nparamsin.SnippetProperties9.Enable = (int)paramsin.SnippetProperties9.Enable;
			if (paramsin.SnippetProperties9.Front == true)
			{
				nparamsin.SnippetProperties9.Front = NativeMethods.TRUE;
			}
			else
			{
				nparamsin.SnippetProperties9.Front = NativeMethods.FALSE;
			}
			nparamsin.SnippetProperties9.Properties = new NativeSnippet();
			nparamsin.SnippetProperties9.Properties.Color = (UInt32)paramsin.SnippetProperties9.SnippetPropertySettings.Color;
			nparamsin.SnippetProperties9.Properties.Compression = (UInt32)paramsin.SnippetProperties9.SnippetPropertySettings.Compression;
			nparamsin.SnippetProperties9.Properties.Height = (UInt32)paramsin.SnippetProperties9.SnippetPropertySettings.Height;
			if (paramsin.SnippetProperties9.SnippetPropertySettings.Millimeters == true)
			{
				nparamsin.SnippetProperties9.Properties.Millimeters = NativeMethods.TRUE;
			}
			else
			{
				nparamsin.SnippetProperties9.Properties.Millimeters = NativeMethods.FALSE;
			}
			nparamsin.SnippetProperties9.Properties.Orientation = (UInt32)paramsin.SnippetProperties9.SnippetPropertySettings.Orientation;
			nparamsin.SnippetProperties9.Properties.Width = (UInt32)paramsin.SnippetProperties9.SnippetPropertySettings.Width;
			nparamsin.SnippetProperties9.Properties.Xposition = (UInt32)paramsin.SnippetProperties9.SnippetPropertySettings.Xposition;
			nparamsin.SnippetProperties9.Properties.Yposition = (UInt32)paramsin.SnippetProperties9.SnippetPropertySettings.Yposition;

			// Builds one long log entry from the native values after conversion, so the trace
			// shows what is actually passed across. The name-value pairs are concatenated with no
			// separator between them.
			System.Diagnostics.Trace.WriteLine(BuildLogLineEntry(0, System.Reflection.MethodInfo.GetCurrentMethod().Name) + "Logging device parameters.");
			string parammessage = "";
			parammessage += "MICREnable: " + nparamsin.bMICREnable.ToString();
			parammessage += "Save Samples: " + nparamsin.bMICRSaveSamples.ToString();
			parammessage += "OneDoc: " + nparamsin.bOneDoc.ToString();
			parammessage += "PrintEnable: " + nparamsin.bPrintEnable.ToString();
			parammessage += "bReserved: " + nparamsin.bReserved.ToString();
			parammessage += "RejectSymbol: " + nparamsin.cRejectSymbol.ToString();
			parammessage += "ImagePropertiesFront1ColorDepth: " + nparamsin.ImagePropertiesFront1.ColorDepth.ToString();
			parammessage += "ImagePropertiesFront1Format: " + nparamsin.ImagePropertiesFront1.Format.ToString();
			parammessage += "ImagePropertiesFront1Paging: " + nparamsin.ImagePropertiesFront1.Paging.ToString();
			parammessage += "ImagePropertiesFront1Resolution: " + nparamsin.ImagePropertiesFront1.Resolution.ToString();
			parammessage += "ImagePropertiesFront1Threshold: " + nparamsin.ImagePropertiesFront1.Threshold.ToString();
			parammessage += "ImagePropertiesFront2ColorDepth: " + nparamsin.ImagePropertiesFront2.ColorDepth.ToString();
			parammessage += "ImagePropertiesFront2Format: " + nparamsin.ImagePropertiesFront2.Format.ToString();
			parammessage += "ImagePropertiesFront2Paging: " + nparamsin.ImagePropertiesFront2.Paging.ToString();
			parammessage += "ImagePropertiesFront2Resolution: " + nparamsin.ImagePropertiesFront2.Resolution.ToString();
			parammessage += "ImagePropertiesFront2Threshold: " + nparamsin.ImagePropertiesFront2.Threshold.ToString();
			parammessage += "ImagePropertiesRear1ColorDepth: " + nparamsin.ImagePropertiesRear1.ColorDepth.ToString();
			parammessage += "ImagePropertiesRear1Format: " + nparamsin.ImagePropertiesRear1.Format.ToString();
			parammessage += "ImagePropertiesRear1Paging: " + nparamsin.ImagePropertiesRear1.Paging.ToString();
			parammessage += "ImagePropertiesRear1Resolution: " + nparamsin.ImagePropertiesRear1.Resolution.ToString();
			parammessage += "ImagePropertiesRear1Threshold: " + nparamsin.ImagePropertiesRear1.Threshold.ToString();
			parammessage += "ImagePropertiesRear2ColorDepth: " + nparamsin.ImagePropertiesRear2.ColorDepth.ToString();
			parammessage += "ImagePropertiesRear2Format: " + nparamsin.ImagePropertiesRear2.Format.ToString();
			parammessage += "ImagePropertiesRear2Paging: " + nparamsin.ImagePropertiesRear2.Paging.ToString();
			parammessage += "ImagePropertiesRear2Resolution: " + nparamsin.ImagePropertiesRear2.Resolution.ToString();
			parammessage += "ImagePropertiesRear2Threshold: " + nparamsin.ImagePropertiesRear2.Threshold.ToString();
			parammessage += "FeedingMode: " + nparamsin.nFeedingMode.ToString();
			parammessage += "MICRFot: " + nparamsin.nMICRFont.ToString();
			parammessage += "nReserved: " + nparamsin.nReserved.ToString();
			parammessage += "SnippetProperties0Enabled: " + nparamsin.SnippetProperties0.Enable.ToString();
			parammessage += "SnippetProperties0Front: " + nparamsin.SnippetProperties0.Front.ToString();
			parammessage += "SnippetProperties0PropertiesColor: " + nparamsin.SnippetProperties0.Properties.Color.ToString();
			parammessage += "SnippetProperties0PropertiesCompression: " + nparamsin.SnippetProperties0.Properties.Compression.ToString();
			parammessage += "SnippetProperties0PropertiesHeight: " + nparamsin.SnippetProperties0.Properties.Height.ToString();
			parammessage += "SnippetProperties0PropertiesMillimeters: " + nparamsin.SnippetProperties0.Properties.Millimeters.ToString();
			parammessage += "SnippetProperties0PropertiesOrientation: " + nparamsin.SnippetProperties0.Properties.Orientation.ToString();
			parammessage += "SnippetProperties0PropertiesWidth: " + nparamsin.SnippetProperties0.Properties.Width.ToString();
			parammessage += "SnippetProperties0PropertiesXPosition: " + nparamsin.SnippetProperties0.Properties.Xposition.ToString();
			parammessage += "SnippetProperties0PropertiesYPosition: " + nparamsin.SnippetProperties0.Properties.Yposition.ToString();
			parammessage += "SnippetProperties1Enabled: " + nparamsin.SnippetProperties1.Enable.ToString();
			parammessage += "SnippetProperties1Front: " + nparamsin.SnippetProperties1.Front.ToString();
			parammessage += "SnippetProperties1PropertiesColor: " + nparamsin.SnippetProperties1.Properties.Color.ToString();
			parammessage += "SnippetProperties1PropertiesCompression: " + nparamsin.SnippetProperties1.Properties.Compression.ToString();
			parammessage += "SnippetProperties1PropertiesHeight: " + nparamsin.SnippetProperties1.Properties.Height.ToString();
			parammessage += "SnippetProperties1PropertiesMillimeters: " + nparamsin.SnippetProperties1.Properties.Millimeters.ToString();
			parammessage += "SnippetProperties1PropertiesOrientation: " + nparamsin.SnippetProperties1.Properties.Orientation.ToString();
			parammessage += "SnippetProperties1PropertiesWidth: " + nparamsin.SnippetProperties1.Properties.Width.ToString();
			parammessage += "SnippetProperties1PropertiesXPosition: " + nparamsin.SnippetProperties1.Properties.Xposition.ToString();
			parammessage += "SnippetProperties1PropertiesYPosition: " + nparamsin.SnippetProperties1.Properties.Yposition.ToString();
			parammessage += "SnippetProperties2Enabled: " + nparamsin.SnippetProperties2.Enable.ToString();
			parammessage += "SnippetProperties2Front: " + nparamsin.SnippetProperties2.Front.ToString();
			parammessage += "SnippetProperties2PropertiesColor: " + nparamsin.SnippetProperties2.Properties.Color.ToString();
			parammessage += "SnippetProperties2PropertiesCompression: " + nparamsin.SnippetProperties2.Properties.Compression.ToString();
			parammessage += "SnippetProperties2PropertiesHeight: " + nparamsin.SnippetProperties2.Properties.Height.ToString();
			parammessage += "SnippetProperties2PropertiesMillimeters: " + nparamsin.SnippetProperties2.Properties.Millimeters.ToString();
			parammessage += "SnippetProperties2PropertiesOrientation: " + nparamsin.SnippetProperties2.Properties.Orientation.ToString();
			parammessage += "SnippetProperties2PropertiesWidth: " + nparamsin.SnippetProperties2.Properties.Width.ToString();
			parammessage += "SnippetProperties2PropertiesXPosition: " + nparamsin.SnippetProperties2.Properties.Xposition.ToString();
			parammessage += "SnippetProperties2PropertiesYPosition: " + nparamsin.SnippetProperties2.Properties.Yposition.ToString();
			parammessage += "SnippetProperties3Enabled: " + nparamsin.SnippetProperties3.Enable.ToString();
			parammessage += "SnippetProperties3Front: " + nparamsin.SnippetProperties3.Front.ToString();
			parammessage += "SnippetProperties3PropertiesColor: " + nparamsin.SnippetProperties3.Properties.Color.ToString();
			parammessage += "SnippetProperties3PropertiesCompression: " + nparamsin.SnippetProperties3.Properties.Compression.ToString();
			parammessage += "SnippetProperties3PropertiesHeight: " + nparamsin.SnippetProperties3.Properties.Height.ToString();
			parammessage += "SnippetProperties3PropertiesMillimeters: " + nparamsin.SnippetProperties3.Properties.Millimeters.ToString();
			parammessage += "SnippetProperties3PropertiesOrientation: " + nparamsin.SnippetProperties3.Properties.Orientation.ToString();
			parammessage += "SnippetProperties3PropertiesWidth: " + nparamsin.SnippetProperties3.Properties.Width.ToString();
			parammessage += "SnippetProperties3PropertiesXPosition: " + nparamsin.SnippetProperties3.Properties.Xposition.ToString();
			parammessage += "SnippetProperties3PropertiesYPosition: " + nparamsin.SnippetProperties3.Properties.Yposition.ToString();
			parammessage += "SnippetProperties4Enabled: " + nparamsin.SnippetProperties4.Enable.ToString();
			parammessage += "SnippetProperties4Front: " + nparamsin.SnippetProperties4.Front.ToString();
			parammessage += "SnippetProperties4PropertiesColor: " + nparamsin.SnippetProperties4.Properties.Color.ToString();
			parammessage += "SnippetProperties4PropertiesCompression: " + nparamsin.SnippetProperties4.Properties.Compression.ToString();
			parammessage += "SnippetProperties4PropertiesHeight: " + nparamsin.SnippetProperties4.Properties.Height.ToString();
			parammessage += "SnippetProperties4PropertiesMillimeters: " + nparamsin.SnippetProperties4.Properties.Millimeters.ToString();
			parammessage += "SnippetProperties4PropertiesOrientation: " + nparamsin.SnippetProperties4.Properties.Orientation.ToString();
			parammessage += "SnippetProperties4PropertiesWidth: " + nparamsin.SnippetProperties4.Properties.Width.ToString();
			parammessage += "SnippetProperties4PropertiesXPosition: " + nparamsin.SnippetProperties4.Properties.Xposition.ToString();
			parammessage += "SnippetProperties4PropertiesYPosition: " + nparamsin.SnippetProperties4.Properties.Yposition.ToString();
			parammessage += "SnippetProperties5Enabled: " + nparamsin.SnippetProperties5.Enable.ToString();
			parammessage += "SnippetProperties5Front: " + nparamsin.SnippetProperties5.Front.ToString();
			parammessage += "SnippetProperties5PropertiesColor: " + nparamsin.SnippetProperties5.Properties.Color.ToString();
			parammessage += "SnippetProperties5PropertiesCompression: " + nparamsin.SnippetProperties5.Properties.Compression.ToString();
			parammessage += "SnippetProperties5PropertiesHeight: " + nparamsin.SnippetProperties5.Properties.Height.ToString();
			parammessage += "SnippetProperties5PropertiesMillimeters: " + nparamsin.SnippetProperties5.Properties.Millimeters.ToString();
			parammessage += "SnippetProperties5PropertiesOrientation: " + nparamsin.SnippetProperties5.Properties.Orientation.ToString();
			parammessage += "SnippetProperties5PropertiesWidth: " + nparamsin.SnippetProperties5.Properties.Width.ToString();
			parammessage += "SnippetProperties5PropertiesXPosition: " + nparamsin.SnippetProperties5.Properties.Xposition.ToString();
			parammessage += "SnippetProperties5PropertiesYPosition: " + nparamsin.SnippetProperties5.Properties.Yposition.ToString();
			parammessage += "SnippetProperties6Enabled: " + nparamsin.SnippetProperties6.Enable.ToString();
			parammessage += "SnippetProperties6Front: " + nparamsin.SnippetProperties6.Front.ToString();
			parammessage += "SnippetProperties6PropertiesColor: " + nparamsin.SnippetProperties6.Properties.Color.ToString();
			parammessage += "SnippetProperties6PropertiesCompression: " + nparamsin.SnippetProperties6.Properties.Compression.ToString();
			parammessage += "SnippetProperties6PropertiesHeight: " + nparamsin.SnippetProperties6.Properties.Height.ToString();
			parammessage += "SnippetProperties6PropertiesMillimeters: " + nparamsin.SnippetProperties6.Properties.Millimeters.ToString();
			parammessage += "SnippetProperties6PropertiesOrientation: " + nparamsin.SnippetProperties6.Properties.Orientation.ToString();
			parammessage += "SnippetProperties6PropertiesWidth: " + nparamsin.SnippetProperties6.Properties.Width.ToString();
			parammessage += "SnippetProperties6PropertiesXPosition: " + nparamsin.SnippetProperties6.Properties.Xposition.ToString();
			parammessage += "SnippetProperties6PropertiesYPosition: " + nparamsin.SnippetProperties6.Properties.Yposition.ToString();
			parammessage += "SnippetProperties7Enabled: " + nparamsin.SnippetProperties7.Enable.ToString();
			parammessage += "SnippetProperties7Front: " + nparamsin.SnippetProperties7.Front.ToString();
			parammessage += "SnippetProperties7PropertiesColor: " + nparamsin.SnippetProperties7.Properties.Color.ToString();
			parammessage += "SnippetProperties7PropertiesCompression: " + nparamsin.SnippetProperties7.Properties.Compression.ToString();
			parammessage += "SnippetProperties7PropertiesHeight: " + nparamsin.SnippetProperties7.Properties.Height.ToString();
			parammessage += "SnippetProperties7PropertiesMillimeters: " + nparamsin.SnippetProperties7.Properties.Millimeters.ToString();
			parammessage += "SnippetProperties7PropertiesOrientation: " + nparamsin.SnippetProperties7.Properties.Orientation.ToString();
			parammessage += "SnippetProperties7PropertiesWidth: " + nparamsin.SnippetProperties7.Properties.Width.ToString();
			parammessage += "SnippetProperties7PropertiesXPosition: " + nparamsin.SnippetProperties7.Properties.Xposition.ToString();
			parammessage += "SnippetProperties7PropertiesYPosition: " + nparamsin.SnippetProperties7.Properties.Yposition.ToString();
			parammessage += "SnippetProperties8Enabled: " + nparamsin.SnippetProperties8.Enable.ToString();
			parammessage += "SnippetProperties8Front: " + nparamsin.SnippetProperties8.Front.ToString();
			parammessage += "SnippetProperties8PropertiesColor: " + nparamsin.SnippetProperties8.Properties.Color.ToString();
			parammessage += "SnippetProperties8PropertiesCompression: " + nparamsin.SnippetProperties8.Properties.Compression.ToString();
			parammessage += "SnippetProperties8PropertiesHeight: " + nparamsin.SnippetProperties8.Properties.Height.ToString();
			parammessage += "SnippetProperties8PropertiesMillimeters: " + nparamsin.SnippetProperties8.Properties.Millimeters.ToString();
			parammessage += "SnippetProperties8PropertiesOrientation: " + nparamsin.SnippetProperties8.Properties.Orientation.ToString();
			parammessage += "SnippetProperties8PropertiesWidth: " + nparamsin.SnippetProperties8.Properties.Width.ToString();
			parammessage += "SnippetProperties8PropertiesXPosition: " + nparamsin.SnippetProperties8.Properties.Xposition.ToString();
			parammessage += "SnippetProperties8PropertiesYPosition: " + nparamsin.SnippetProperties8.Properties.Yposition.ToString();
			parammessage += "SnippetProperties9Enabled: " + nparamsin.SnippetProperties9.Enable.ToString();
			parammessage += "SnippetProperties9Front: " + nparamsin.SnippetProperties9.Front.ToString();
			parammessage += "SnippetProperties9PropertiesColor: " + nparamsin.SnippetProperties9.Properties.Color.ToString();
			parammessage += "SnippetProperties9PropertiesCompression: " + nparamsin.SnippetProperties9.Properties.Compression.ToString();
			parammessage += "SnippetProperties9PropertiesHeight: " + nparamsin.SnippetProperties9.Properties.Height.ToString();
			parammessage += "SnippetProperties9PropertiesMillimeters: " + nparamsin.SnippetProperties9.Properties.Millimeters.ToString();
			parammessage += "SnippetProperties9PropertiesOrientation: " + nparamsin.SnippetProperties9.Properties.Orientation.ToString();
			parammessage += "SnippetProperties9PropertiesWidth: " + nparamsin.SnippetProperties9.Properties.Width.ToString();
			parammessage += "SnippetProperties9PropertiesXPosition: " + nparamsin.SnippetProperties9.Properties.Xposition.ToString();
			parammessage += "SnippetProperties9PropertiesYPosition: " + nparamsin.SnippetProperties9.Properties.Yposition.ToString();
			System.Diagnostics.Trace.WriteLine(BuildLogLineEntry(0, System.Reflection.MethodInfo.GetCurrentMethod().Name) + "Native device parameters: " + parammessage + ".");


			// The structure is passed directly, unlike VxApiGetDeviceParameters, which goes
			// through an unmanaged buffer. A failure is only traced here, so the caller must
			// compare the returned code with the success value 1.
			int ireturn = nativeMethods.SetDeviceParameters(DeviceID, nparamsin);
			if (ireturn != functionsuccess)
			{
				System.Diagnostics.Trace.WriteLine(BuildLogLineEntry(0, System.Reflection.MethodInfo.GetCurrentMethod().Name) + "SetDeviceParameters failed.  Code: " + ireturn.ToString() + ".");
			}
			return ireturn;
		}
		
		/// <summary>
		/// Reads the current device settings into an unmanaged buffer sized for
		/// NativeDeviceParameters and converts them into a new DeviceParameters, mirroring
		/// VxApiSetDeviceParameters field for field. Returns null when the native call does not
		/// report success.
		/// </summary>
		public DeviceParameters VxApiGetDeviceParameters(int DeviceID)
		{
			NativeDeviceParameters nparamsin = new NativeDeviceParameters();
			DeviceParameters paramsout = new DeviceParameters();
			IntPtr intptrstruct = Marshal.AllocHGlobal(Marshal.SizeOf(nparamsin));
			// The zero-initialised structure is copied into the buffer first, so any field the
			// native side leaves untouched reads back as zero.
			Marshal.StructureToPtr(nparamsin, intptrstruct, true);
			
			int ireturn = nativeMethods.GetDeviceParameters(DeviceID, intptrstruct);
			
			if (ireturn == functionsuccess)
			{
				// The structure is read back only after success, so a buffer the call reported
				// failure on is never interpreted.
				nparamsin = (NativeDeviceParameters)Marshal.PtrToStructure(intptrstruct, typeof(NativeDeviceParameters));
				
				// Only a value equal to NativeMethods.TRUE maps to true; any other value maps to
				// false.
				if (nparamsin.bMICREnable == NativeMethods.TRUE)
				{
					paramsout.EnableMicr = true;
				}
				else
				{
					paramsout.EnableMicr = false;
				}
				if (nparamsin.bMICRSaveSamples == NativeMethods.TRUE)
				{
					paramsout.SaveMicrSamples = true;
				}
				else
				{
					paramsout.SaveMicrSamples = false;
				}
				if (nparamsin.bOneDoc == NativeMethods.TRUE)
				{
					paramsout.OneDocMode = true;
				}
				else
				{
					paramsout.OneDocMode = false;
				}
				// Cast back without validation, so a number PrintType does not define survives as
				// an out-of-range enum value. The other enum casts below behave the same way.
				paramsout.EnablePrint = (PrintType)nparamsin.bPrintEnable;
				if (nparamsin.bReserved == NativeMethods.TRUE)
				{
					paramsout.Reserved = true;
				}
				else
				{
					paramsout.Reserved = false;
				}
				paramsout.RejectSymbol = nparamsin.cRejectSymbol;
				paramsout.FeedMode = (FeedingMode)nparamsin.nFeedingMode;
				paramsout.MicrFont = (MicrFont)nparamsin.nMICRFont;
				paramsout.MicrSpaces = (MicrSpace)nparamsin.nMICRSpaces;
				paramsout.NReserved = (Int32)nparamsin.nReserved;
				paramsout.ImagePropertiesFront1 = new ImageProperties();
				// ColorDepth and Threshold come back as Int32, and values above Int32.MaxValue
				// wrap to negatives. This undoes the UInt32 cast in VxApiSetDeviceParameters, so
				// 4294967295 returns as -1.
				paramsout.ImagePropertiesFront1.ColorDepth = (Int32)nparamsin.ImagePropertiesFront1.ColorDepth;
				paramsout.ImagePropertiesFront1.Format = (ImageFormat)nparamsin.ImagePropertiesFront1.Format;
				paramsout.ImagePropertiesFront1.Paging = (ImagePaging)nparamsin.ImagePropertiesFront1.Paging;
				paramsout.ImagePropertiesFront1.Resolution = (ImageResolution)nparamsin.ImagePropertiesFront1.Resolution;
				paramsout.ImagePropertiesFront1.Threshold = (Int32)nparamsin.ImagePropertiesFront1.Threshold;
				paramsout.ImagePropertiesFront2 = new ImageProperties();
				paramsout.ImagePropertiesFront2.ColorDepth = (Int32)nparamsin.ImagePropertiesFront2.ColorDepth;
				paramsout.ImagePropertiesFront2.Format = (ImageFormat)nparamsin.ImagePropertiesFront2.Format;
				paramsout.ImagePropertiesFront2.Paging = (ImagePaging)nparamsin.ImagePropertiesFront2.Paging;
				paramsout.ImagePropertiesFront2.Resolution = (ImageResolution)nparamsin.ImagePropertiesFront2.Resolution;
				paramsout.ImagePropertiesFront2.Threshold = (Int32)nparamsin.ImagePropertiesFront2.Threshold;
				paramsout.ImagePropertiesRear1 = new ImageProperties();
				paramsout.ImagePropertiesRear1.ColorDepth = (Int32)nparamsin.ImagePropertiesRear1.ColorDepth;
				paramsout.ImagePropertiesRear1.Format = (ImageFormat)nparamsin.ImagePropertiesRear1.Format;
				paramsout.ImagePropertiesRear1.Paging = (ImagePaging)nparamsin.ImagePropertiesRear1.Paging;
				paramsout.ImagePropertiesRear1.Resolution = (ImageResolution)nparamsin.ImagePropertiesRear1.Resolution;
				paramsout.ImagePropertiesRear1.Threshold = (Int32)nparamsin.ImagePropertiesRear1.Threshold;
				paramsout.ImagePropertiesRear2 = new ImageProperties();
				paramsout.ImagePropertiesRear2.ColorDepth = (Int32)nparamsin.ImagePropertiesRear2.ColorDepth;
				paramsout.ImagePropertiesRear2.Format = (ImageFormat)nparamsin.ImagePropertiesRear2.Format;
				paramsout.ImagePropertiesRear2.Paging = (ImagePaging)nparamsin.ImagePropertiesRear2.Paging;
				paramsout.ImagePropertiesRear2.Resolution = (ImageResolution)nparamsin.ImagePropertiesRear2.Resolution;
				paramsout.ImagePropertiesRear2.Threshold = (Int32)nparamsin.ImagePropertiesRear2.Threshold;
				// All ten snippet objects are created before any is filled, matching the order
				// used when setting parameters.
				paramsout.SnippetProperties0 = new SnippetProperties();
				paramsout.SnippetProperties1 = new SnippetProperties();
				paramsout.SnippetProperties2 = new SnippetProperties();
				paramsout.SnippetProperties3 = new SnippetProperties();
				paramsout.SnippetProperties4 = new SnippetProperties();
				paramsout.SnippetProperties5 = new SnippetProperties();
				paramsout.SnippetProperties6 = new SnippetProperties();
				paramsout.SnippetProperties7 = new SnippetProperties();
				paramsout.SnippetProperties8 = new SnippetProperties();
				paramsout.SnippetProperties9 = new SnippetProperties();
				paramsout.SnippetProperties0.Enable = (SnippetEnable)nparamsin.SnippetProperties0.Enable;
				// The three-way test maps TRUE to true and both FALSE and any other value to
				// false, the same result as the two-way tests elsewhere.
				if (nparamsin.SnippetProperties0.Front == NativeMethods.TRUE)
				{
					paramsout.SnippetProperties0.Front = true;
				}
				else if (nparamsin.SnippetProperties0.Front == NativeMethods.FALSE)
				{
					paramsout.SnippetProperties0.Front = false;
				}
				else
				{
					paramsout.SnippetProperties0.Front = false;
				}
				// Each snippet's nested settings object is created before its fields are set, so
				// on success the returned object has no null members.
				paramsout.SnippetProperties0.SnippetPropertySettings = new Snippet();
				paramsout.SnippetProperties0.SnippetPropertySettings.Color = (SnippetColor)nparamsin.SnippetProperties0.Properties.Color;
				paramsout.SnippetProperties0.SnippetPropertySettings.Compression = (Int32)nparamsin.SnippetProperties0.Properties.Compression;
				paramsout.SnippetProperties0.SnippetPropertySettings.Height = (Int32)nparamsin.SnippetProperties0.Properties.Height;
				if (nparamsin.SnippetProperties0.Properties.Millimeters == NativeMethods.TRUE)
				{
					paramsout.SnippetProperties0.SnippetPropertySettings.Millimeters = true;
				}
				else
				{
					paramsout.SnippetProperties0.SnippetPropertySettings.Millimeters = false;
				}
				paramsout.SnippetProperties0.SnippetPropertySettings.Orientation = (SnippetOrientation)nparamsin.SnippetProperties0.Properties.Orientation;
				paramsout.SnippetProperties0.SnippetPropertySettings.Width = (Int32)nparamsin.SnippetProperties0.Properties.Width;
				paramsout.SnippetProperties0.SnippetPropertySettings.Xposition = (Int32)nparamsin.SnippetProperties0.Properties.Xposition;
				paramsout.SnippetProperties0.SnippetPropertySettings.Yposition = (Int32)nparamsin.SnippetProperties0.Properties.Yposition;
				paramsout.SnippetProperties1.Enable = (SnippetEnable)nparamsin.SnippetProperties1.Enable;
				if (nparamsin.SnippetProperties1.Front == NativeMethods.TRUE)
				{
					paramsout.SnippetProperties1.Front = true;
				}
				else if (nparamsin.SnippetProperties1.Front == NativeMethods.FALSE)
				{
					paramsout.SnippetProperties1.Front = false;
				}
				else
				{
					paramsout.SnippetProperties1.Front = false;
				}
				paramsout.SnippetProperties1.SnippetPropertySettings = new Snippet();
				paramsout.SnippetProperties1.SnippetPropertySettings.Color = (SnippetColor)nparamsin.SnippetProperties1.Properties.Color;
				paramsout.SnippetProperties1.SnippetPropertySettings.Compression = (Int32)nparamsin.SnippetProperties1.Properties.Compression;
				paramsout.SnippetProperties1.SnippetPropertySettings.Height = (Int32)nparamsin.SnippetProperties1.Properties.Height;
				if (nparamsin.SnippetProperties1.Properties.Millimeters == NativeMethods.TRUE)
				{
					paramsout.SnippetProperties1.SnippetPropertySettings.Millimeters = true;
				}
				else
				{
					paramsout.SnippetProperties1.SnippetPropertySettings.Millimeters = false;
				}
				paramsout.SnippetProperties1.SnippetPropertySettings.Orientation = (SnippetOrientation)nparamsin.SnippetProperties1.Properties.Orientation;
				paramsout.SnippetProperties1.SnippetPropertySettings.Width = (Int32)nparamsin.SnippetProperties1.Properties.Width;
				paramsout.SnippetProperties1.SnippetPropertySettings.Xposition = (Int32)nparamsin.SnippetProperties1.Properties.Xposition;
				paramsout.SnippetProperties1.SnippetPropertySettings.Yposition = (Int32)nparamsin.SnippetProperties1.Properties.Yposition;
				paramsout.SnippetProperties2.Enable = (SnippetEnable)nparamsin.SnippetProperties2.Enable;
				if (nparamsin.SnippetProperties2.Front == NativeMethods.TRUE)
				{
					paramsout.SnippetProperties2.Front = true;
				}
				else if (nparamsin.SnippetProperties2.Front == NativeMethods.FALSE)
				{
					paramsout.SnippetProperties2.Front = false;
				}
				else
				{
					paramsout.SnippetProperties2.Front = false;
				}
				paramsout.SnippetProperties2.SnippetPropertySettings = new Snippet();
				paramsout.SnippetProperties2.SnippetPropertySettings.Color = (SnippetColor)nparamsin.SnippetProperties2.Properties.Color;
				paramsout.SnippetProperties2.SnippetPropertySettings.Compression = (Int32)nparamsin.SnippetProperties2.Properties.Compression;
				paramsout.SnippetProperties2.SnippetPropertySettings.Height = (Int32)nparamsin.SnippetProperties2.Properties.Height;
				if (nparamsin.SnippetProperties2.Properties.Millimeters == NativeMethods.TRUE)
				{
					paramsout.SnippetProperties2.SnippetPropertySettings.Millimeters = true;
				}
				else
				{
					paramsout.SnippetProperties2.SnippetPropertySettings.Millimeters = false;
				}
				paramsout.SnippetProperties2.SnippetPropertySettings.Orientation = (SnippetOrientation)nparamsin.SnippetProperties2.Properties.Orientation;
				paramsout.SnippetProperties2.SnippetPropertySettings.Width = (Int32)nparamsin.SnippetProperties2.Properties.Width;
				paramsout.SnippetProperties2.SnippetPropertySettings.Xposition = (Int32)nparamsin.SnippetProperties2.Properties.Xposition;
				paramsout.SnippetProperties2.SnippetPropertySettings.Yposition = (Int32)nparamsin.SnippetProperties2.Properties.Yposition;
				paramsout.SnippetProperties3.Enable = (SnippetEnable)nparamsin.SnippetProperties3.Enable;
				if (nparamsin.SnippetProperties3.Front == NativeMethods.TRUE)
				{
					paramsout.SnippetProperties3.Front = true;
				}
				else if (nparamsin.SnippetProperties3.Front == NativeMethods.FALSE)
				{
					paramsout.SnippetProperties3.Front = false;
				}
				else
				{
					paramsout.SnippetProperties3.Front = false;
				}
				paramsout.SnippetProperties3.SnippetPropertySettings = new Snippet();
				paramsout.SnippetProperties3.SnippetPropertySettings.Color = (SnippetColor)nparamsin.SnippetProperties3.Properties.Color;
				paramsout.SnippetProperties3.SnippetPropertySettings.Compression = (Int32)nparamsin.SnippetProperties3.Properties.Compression;
				paramsout.SnippetProperties3.SnippetPropertySettings.Height = (Int32)nparamsin.SnippetProperties3.Properties.Height;
				if (nparamsin.SnippetProperties3.Properties.Millimeters == NativeMethods.TRUE)
				{
					paramsout.SnippetProperties3.SnippetPropertySettings.Millimeters = true;
				}
				else
				{
					paramsout.SnippetProperties3.SnippetPropertySettings.Millimeters = false;
				}
				paramsout.SnippetProperties3.SnippetPropertySettings.Orientation = (SnippetOrientation)nparamsin.SnippetProperties3.Properties.Orientation;
				paramsout.SnippetProperties3.SnippetPropertySettings.Width = (Int32)nparamsin.SnippetProperties3.Properties.Width;
				paramsout.SnippetProperties3.SnippetPropertySettings.Xposition = (Int32)nparamsin.SnippetProperties3.Properties.Xposition;
				paramsout.SnippetProperties3.SnippetPropertySettings.Yposition = (Int32)nparamsin.SnippetProperties3.Properties.Yposition;
				paramsout.SnippetProperties4.Enable = (SnippetEnable)nparamsin.SnippetProperties4.Enable;
				if (nparamsin.SnippetProperties4.Front == NativeMethods.TRUE)
				{
					paramsout.SnippetProperties4.Front = true;
				}
				else if (nparamsin.SnippetProperties4.Front == NativeMethods.FALSE)
				{
					paramsout.SnippetProperties4.Front = false;
				}
				else
				{
					paramsout.SnippetProperties4.Front = false;
				}
				paramsout.SnippetProperties4.SnippetPropertySettings = new Snippet();
				paramsout.SnippetProperties4.SnippetPropertySettings.Color = (SnippetColor)nparamsin.SnippetProperties4.Properties.Color;
				paramsout.SnippetProperties4.SnippetPropertySettings.Compression = (Int32)nparamsin.SnippetProperties4.Properties.Compression;
				paramsout.SnippetProperties4.SnippetPropertySettings.Height = (Int32)nparamsin.SnippetProperties4.Properties.Height;
				if (nparamsin.SnippetProperties4.Properties.Millimeters == NativeMethods.TRUE)
				{
					paramsout.SnippetProperties4.SnippetPropertySettings.Millimeters = true;
				}
				else
				{
					paramsout.SnippetProperties4.SnippetPropertySettings.Millimeters = false;
				}
				paramsout.SnippetProperties4.SnippetPropertySettings.Orientation = (SnippetOrientation)nparamsin.SnippetProperties4.Properties.Orientation;
				paramsout.SnippetProperties4.SnippetPropertySettings.Width = (Int32)nparamsin.SnippetProperties4.Properties.Width;
				paramsout.SnippetProperties4.SnippetPropertySettings.Xposition = (Int32)nparamsin.SnippetProperties4.Properties.Xposition;
				paramsout.SnippetProperties4.SnippetPropertySettings.Yposition = (Int32)nparamsin.SnippetProperties4.Properties.Yposition;
				paramsout.SnippetProperties5.Enable = (SnippetEnable)nparamsin.SnippetProperties5.Enable;
				if (nparamsin.SnippetProperties5.Front == NativeMethods.TRUE)
				{
					paramsout.SnippetProperties5.Front = true;
				}
				else if (nparamsin.SnippetProperties5.Front == NativeMethods.FALSE)
				{
					paramsout.SnippetProperties5.Front = false;
				}
				else
				{
					paramsout.SnippetProperties5.Front = false;
				}
				paramsout.SnippetProperties5.SnippetPropertySettings = new Snippet();
				paramsout.SnippetProperties5.SnippetPropertySettings.Color = (SnippetColor)nparamsin.SnippetProperties5.Properties.Color;
				paramsout.SnippetProperties5.SnippetPropertySettings.Compression = (Int32)nparamsin.SnippetProperties5.Properties.Compression;
				paramsout.SnippetProperties5.SnippetPropertySettings.Height = (Int32)nparamsin.SnippetProperties5.Properties.Height;
				if (nparamsin.SnippetProperties5.Properties.Millimeters == NativeMethods.TRUE)
				{
					paramsout.SnippetProperties5.SnippetPropertySettings.Millimeters = true;
				}
				else
				{
					paramsout.SnippetProperties5.SnippetPropertySettings.Millimeters = false;
				}
				paramsout.SnippetProperties5.SnippetPropertySettings.Orientation = (SnippetOrientation)nparamsin.SnippetProperties5.Properties.Orientation;
				paramsout.SnippetProperties5.SnippetPropertySettings.Width = (Int32)nparamsin.SnippetProperties5.Properties.Width;
				paramsout.SnippetProperties5.SnippetPropertySettings.Xposition = (Int32)nparamsin.SnippetProperties5.Properties.Xposition;
				paramsout.SnippetProperties5.SnippetPropertySettings.Yposition = (Int32)nparamsin.SnippetProperties5.Properties.Yposition;
				paramsout.SnippetProperties6.Enable = (SnippetEnable)nparamsin.SnippetProperties6.Enable;
				if (nparamsin.SnippetProperties6.Front == NativeMethods.TRUE)
				{
					paramsout.SnippetProperties6.Front = true;
				}
				else if (nparamsin.SnippetProperties6.Front == NativeMethods.FALSE)
				{
					paramsout.SnippetProperties6.Front = false;
				}
				else
				{
					paramsout.SnippetProperties6.Front = false;
				}
				paramsout.SnippetProperties6.SnippetPropertySettings = new Snippet();
				paramsout.SnippetProperties6.SnippetPropertySettings.Color = (SnippetColor)nparamsin.SnippetProperties6.Properties.Color;
				paramsout.SnippetProperties6.SnippetPropertySettings.Compression = (Int32)nparamsin.SnippetProperties6.Properties.Compression;
				paramsout.SnippetProperties6.SnippetPropertySettings.Height = (Int32)nparamsin.SnippetProperties6.Properties.Height;
				if (nparamsin.SnippetProperties6.Properties.Millimeters == NativeMethods.TRUE)
				{
					paramsout.SnippetProperties6.SnippetPropertySettings.Millimeters = true;
				}
				else
				{
					paramsout.SnippetProperties6.SnippetPropertySettings.Millimeters = false;
				}
				paramsout.SnippetProperties6.SnippetPropertySettings.Orientation = (SnippetOrientation)nparamsin.SnippetProperties6.Properties.Orientation;
				paramsout.SnippetProperties6.SnippetPropertySettings.Width = (Int32)nparamsin.SnippetProperties6.Properties.Width;
				paramsout.SnippetProperties6.SnippetPropertySettings.Xposition = (Int32)nparamsin.SnippetProperties6.Properties.Xposition;
				paramsout.SnippetProperties6.SnippetPropertySettings.Yposition = (Int32)nparamsin.SnippetProperties6.Properties.Yposition;
				paramsout.SnippetProperties7.Enable = (SnippetEnable)nparamsin.SnippetProperties7.Enable;
				if (nparamsin.SnippetProperties7.Front == NativeMethods.TRUE)
				{
					paramsout.SnippetProperties7.Front = true;
				}
				else if (nparamsin.SnippetProperties7.Front == NativeMethods.FALSE)
				{
					paramsout.SnippetProperties7.Front = false;
				}
				else
				{
					paramsout.SnippetProperties7.Front = false;
				}
				paramsout.SnippetProperties7.SnippetPropertySettings = new Snippet();
				paramsout.SnippetProperties7.SnippetPropertySettings.Color = (SnippetColor)nparamsin.SnippetProperties7.Properties.Color;
				paramsout.SnippetProperties7.SnippetPropertySettings.Compression = (Int32)nparamsin.SnippetProperties7.Properties.Compression;
				paramsout.SnippetProperties7.SnippetPropertySettings.Height = (Int32)nparamsin.SnippetProperties7.Properties.Height;
				if (nparamsin.SnippetProperties7.Properties.Millimeters == NativeMethods.TRUE)
				{
					paramsout.SnippetProperties7.SnippetPropertySettings.Millimeters = true;
				}
				else
				{
					paramsout.SnippetProperties7.SnippetPropertySettings.Millimeters = false;
				}
				paramsout.SnippetProperties7.SnippetPropertySettings.Orientation = (SnippetOrientation)nparamsin.SnippetProperties7.Properties.Orientation;
				paramsout.SnippetProperties7.SnippetPropertySettings.Width = (Int32)nparamsin.SnippetProperties7.Properties.Width;
				paramsout.SnippetProperties7.SnippetPropertySettings.Xposition = (Int32)nparamsin.SnippetProperties7.Properties.Xposition;
				paramsout.SnippetProperties7.SnippetPropertySettings.Yposition = (Int32)nparamsin.SnippetProperties7.Properties.Yposition;
				paramsout.SnippetProperties8.Enable = (SnippetEnable)nparamsin.SnippetProperties8.Enable;
				if (nparamsin.SnippetProperties8.Front == NativeMethods.TRUE)
				{
					paramsout.SnippetProperties8.Front = true;
				}
				else if (nparamsin.SnippetProperties8.Front == NativeMethods.FALSE)
				{
					paramsout.SnippetProperties8.Front = false;
				}
				else
				{
					paramsout.SnippetProperties8.Front = false;
				}
				paramsout.SnippetProperties8.SnippetPropertySettings = new Snippet();
				paramsout.SnippetProperties8.SnippetPropertySettings.Color = (SnippetColor)nparamsin.SnippetProperties8.Properties.Color;
				paramsout.SnippetProperties8.SnippetPropertySettings.Compression = (Int32)nparamsin.SnippetProperties8.Properties.Compression;
				paramsout.SnippetProperties8.SnippetPropertySettings.Height = (Int32)nparamsin.SnippetProperties8.Properties.Height;
				if (nparamsin.SnippetProperties8.Properties.Millimeters == NativeMethods.TRUE)
				{
					paramsout.SnippetProperties8.SnippetPropertySettings.Millimeters = true;
				}
				else
				{
					paramsout.SnippetProperties8.SnippetPropertySettings.Millimeters = false;
				}
				paramsout.SnippetProperties8.SnippetPropertySettings.Orientation = (SnippetOrientation)nparamsin.SnippetProperties8.Properties.Orientation;
				paramsout.SnippetProperties8.SnippetPropertySettings.Width = (Int32)nparamsin.SnippetProperties8.Properties.Width;
				paramsout.SnippetProperties8.SnippetPropertySettings.Xposition = (Int32)nparamsin.SnippetProperties8.Properties.Xposition;
				paramsout.SnippetProperties8.SnippetPropertySettings.Yposition = (Int32)nparamsin.SnippetProperties8.Properties.Yposition;
				paramsout.SnippetProperties9.Enable = (SnippetEnable)nparamsin.SnippetProperties9.Enable;
				if (nparamsin.SnippetProperties9.Front == NativeMethods.TRUE)
				{
					paramsout.SnippetProperties9.Front = true;
				}
				else if (nparamsin.SnippetProperties9.Front == NativeMethods.FALSE)
				{
					paramsout.SnippetProperties9.Front = false;
				}
				else
				{
					paramsout.SnippetProperties9.Front = false;
				}
				paramsout.SnippetProperties9.SnippetPropertySettings = new Snippet();
				paramsout.SnippetProperties9.SnippetPropertySettings.Color = (SnippetColor)nparamsin.SnippetProperties9.Properties.Color;
				paramsout.SnippetProperties9.SnippetPropertySettings.Compression = (Int32)nparamsin.SnippetProperties9.Properties.Compression;
				paramsout.SnippetProperties9.SnippetPropertySettings.Height = (Int32)nparamsin.SnippetProperties9.Properties.Height;
				if (nparamsin.SnippetProperties9.Properties.Millimeters == NativeMethods.TRUE)
				{
					paramsout.SnippetProperties9.SnippetPropertySettings.Millimeters = true;
				}
				else
				{
					paramsout.SnippetProperties9.SnippetPropertySettings.Millimeters = false;
				}
				paramsout.SnippetProperties9.SnippetPropertySettings.Orientation = (SnippetOrientation)nparamsin.SnippetProperties9.Properties.Orientation;
				paramsout.SnippetProperties9.SnippetPropertySettings.Width = (Int32)nparamsin.SnippetProperties9.Properties.Width;
				paramsout.SnippetProperties9.SnippetPropertySettings.Xposition = (Int32)nparamsin.SnippetProperties9.Properties.Xposition;
				paramsout.SnippetProperties9.SnippetPropertySettings.Yposition = (Int32)nparamsin.SnippetProperties9.Properties.Yposition;
			}
			else
			{
				// Null, not a default object, signals failure, so callers must check for it before
				// reading any member.
				paramsout = null;
			}
			// Freed after the branch, so both success and failure release the buffer. paramsout
			// holds its own copies of every value.
			Marshal.FreeHGlobal(intptrstruct);
			return paramsout;
			
		}

		/// <summary>
		/// Passes the engine enum as an int and casts the native result to VApiErrorCode without
		/// comparing it with the success value.
		/// </summary>
		public VApiErrorCode VxApiVApiSetDeviceEngine(DeviceEngine engine)
		{
			int iReturn = nativeMethods.VApiSetDeviceEngine((int)engine);

			return (VApiErrorCode)iReturn;
		}

		/// <summary>
		/// Reading this.Handle creates the control's window if it does not exist yet, so the native
		/// library gets a real window to post WmSorterApi messages to. This must run before device
		/// notifications are expected, and its result is what Dispose later passes to ShutDown.
		/// </summary>
		public int VxApiStartup()
		{
			activehandle = nativeMethods.StartUp(this.Handle.ToInt32(), WmSorterApi /*WM_SORTERAPI*/);
			return activehandle;
		}

		/// <summary>
		/// Shuts down the given handle only. activehandle keeps its value, and Dispose still passes
		/// it to ShutDown later.
		/// </summary>
		public int VxApiShutDown(int DeviceID)
		{
			Int32 ireturn = nativeMethods.ShutDown(DeviceID);
			return ireturn;
		}
		
		/// <summary>
		/// Releases the native library and returns its result unchanged. Dispose calls
		/// FreeVApiLibrary as well.
		/// </summary>
		public Boolean VxApiFreeLibrary()
		{
			Boolean breturn = nativeMethods.FreeVApiLibrary();
			return breturn;
		}
		
		public int VxApiOnline(int DeviceID)
		{
			Int32 ireturn = nativeMethods.OnLine(DeviceID);
			return ireturn;
		}
		
		public int VxApiStartFeeding(int DeviceID)
		{
			Int32 ireturn = nativeMethods.StartFeeding(DeviceID);
			return ireturn;
		}
		
		public int VxApiStopFeeding(int DeviceID)
		{
			Int32 ireturn = nativeMethods.StopFeeding(DeviceID);
			return ireturn;
		}
		
		/// <summary>
		/// docid is the document number delivered in the event args of that document's earlier
		/// notifications, such as the set-item-output event.
		/// </summary>
		public int VxApiSetPocket(int DeviceID, int docid, int pocket)
		{
			Int32 ireturn = nativeMethods.SetPocket(DeviceID, docid, pocket);
			return ireturn;
		}
		
		/// <summary>
		/// Pattern used by the string getters. A string of 255 spaces is copied into an ANSI buffer
		/// of 256 bytes (255 characters plus the terminator), the native call writes into it with
		/// capacity 255, and PtrToStringAnsi reads up to the first terminator. On failure the
		/// padded string is returned as-is, so callers get 255 spaces, not an empty string.
		/// </summary>
		public String VxApiGetMicrCodeline(int DeviceID)
		{
			string micrline = "";
			micrline = micrline.PadLeft(255, ' ');
			IntPtr pmicrline = Marshal.StringToHGlobalAnsi(micrline);
			
			Int32 ireturn = nativeMethods.GetMicrCodeline(DeviceID, pmicrline, 255);
			if (ireturn == functionsuccess)
			{
				micrline = Marshal.PtrToStringAnsi(pmicrline);
			}
			// Freed on both paths. The returned string is a managed copy, not a view of the
			// buffer.
			Marshal.FreeHGlobal(pmicrline);
			return micrline;
		}

		/// <summary>
		/// Extended overload. The three ref counters pass straight through to GetMicrCodelineEx and
		/// keep their incoming values if the native call does not write them. The codeline follows
		/// the same 255-space buffer rule as the simpler overload.
		/// </summary>
		public String VxApiGetMicrCodeline(int DeviceID, ref Int32 MicrRejectCount, ref Int32 OcrRejectsFixed, ref Int32 MicrWaveformLevel)
		{
			string micrline = "";
			micrline = micrline.PadLeft(255, ' ');
			IntPtr pmicrline = Marshal.StringToHGlobalAnsi(micrline);

			Int32 ireturn = nativeMethods.GetMicrCodelineEx(DeviceID, pmicrline, 255, ref MicrRejectCount, ref OcrRejectsFixed, ref MicrWaveformLevel);
			if (ireturn == functionsuccess)
			{
				micrline = Marshal.PtrToStringAnsi(pmicrline);
			}
			Marshal.FreeHGlobal(pmicrline);
			return micrline;
		}

		/// <summary>
		/// Uses 256 characters of padding and capacity, giving a 257-byte ANSI buffer; on failure
		/// the 256 spaces are returned.
		/// </summary>
		public String VxApiGetApiRelease()
		{
			string apiversion = "";
			apiversion = apiversion.PadLeft(256, ' ');
			IntPtr papiversion = Marshal.StringToHGlobalAnsi(apiversion);

			Int32 ireturn = nativeMethods.GetApiRelease(papiversion, 256);
			if (ireturn == functionsuccess)
			{
				apiversion = Marshal.PtrToStringAnsi(papiversion);
			}

			Marshal.FreeHGlobal(papiversion);
			return apiversion;
		}

		/// <summary>
		/// The capacity here is 250 characters. The padding length and the size passed to the
		/// native call must stay equal whenever either is changed.
		/// </summary>
		public String VxApiGetEngineApiRelease(DeviceType devicetype)
		{
			string apiversion = "";
			apiversion = apiversion.PadLeft(250, ' ');
			IntPtr papiversion = Marshal.StringToHGlobalAnsi(apiversion);

			Int32 ireturn = nativeMethods.GetEngineApiRelease((Int32)devicetype, papiversion, 250);
			if (ireturn == functionsuccess)
			{
				apiversion = Marshal.PtrToStringAnsi(papiversion);
			}
			Marshal.FreeHGlobal(papiversion);
			return apiversion;
		}
		
		/// <summary>
		/// Same buffer pattern with 255 characters. The driver string replaces the spaces only when
		/// the call reports success.
		/// </summary>
		public String VxApiGetDriverRelease()
		{
			string driversion = "";
			driversion = driversion.PadLeft(255, ' ');
			IntPtr pdriversion = Marshal.StringToHGlobalAnsi(driversion);
			
			Int32 ireturn = nativeMethods.GetDriverRelease(pdriversion, 255);
			if (ireturn == functionsuccess)
			{
				driversion = Marshal.PtrToStringAnsi(pdriversion);
			}
			Marshal.FreeHGlobal(pdriversion);
			return driversion;
		}
		
		/// <summary>
		/// Same buffer pattern with 255 characters. On failure the caller receives the spaces, not
		/// an empty string.
		/// </summary>
		public String VxApiGetFwVersion(int DeviceID)
		{
			string fvversion = "";
			fvversion = fvversion.PadLeft(255, ' ');
			IntPtr pfwversion = Marshal.StringToHGlobalAnsi(fvversion);
			Int32 ireturn = nativeMethods.GetFwVersion(DeviceID, pfwversion, 255);
			if (ireturn == functionsuccess)
			{
				fvversion = Marshal.PtrToStringAnsi(pfwversion);
			}
			Marshal.FreeHGlobal(pfwversion);
			return fvversion;
		}
		
		/// <summary>
		/// The code starts at -1 and is cast to ApiErrorCode whatever GetApiError returns. If the
		/// native call does not write the code, the caller receives -1 as an ApiErrorCode.
		/// </summary>
		public ApiErrorCode VxApiGetApiError()
		{
			Int32 ierrcode = -1;

			Int32 ireturn = nativeMethods.GetApiError(ref ierrcode);

			return (ApiErrorCode)ierrcode;
		}

		/// <summary>
		/// Same 256-character buffer pattern as the other error-string getters.
		/// </summary>
		public String VxApiGetApiErrorString()
		{
			string errstring = "";
			errstring = errstring.PadLeft(256, ' ');
			
			IntPtr perrstring = Marshal.StringToHGlobalAnsi(errstring);

			Int32 ireturn = nativeMethods.GetApiErrorString(perrstring, 256);
			if (ireturn == functionsuccess)
			{
				errstring = Marshal.PtrToStringAnsi(perrstring);
			}
			Marshal.FreeHGlobal(perrstring);
			return errstring;
		}
		
		/// <summary>
		/// Same as VxApiGetApiError, but for the engine of the given device type, which is passed
		/// as an Int32.
		/// </summary>
		public ApiErrorCode VxApiGetEngineApiError(DeviceType devicetype)
		{
			Int32 ierrcode = -1;

			Int32 ireturn = nativeMethods.GetEngineApiError((Int32)devicetype, ref ierrcode);

			return (ApiErrorCode)ierrcode;
		}
		
		public String VxApiGetEngineApiErrorString(DeviceType devicetype)
		{
			string errstring = "";
			errstring = errstring.PadLeft(256, ' ');
			
			IntPtr perrstring = Marshal.StringToHGlobalAnsi(errstring);

			Int32 ireturn = nativeMethods.GetEngineApiErrorString((Int32)devicetype, perrstring, 256);
			if (ireturn == functionsuccess)
			{
				errstring = Marshal.PtrToStringAnsi(perrstring);
			}
			Marshal.FreeHGlobal(perrstring);
			return errstring;
		}

		/// <summary>
		/// The default of -1 is returned, cast to UsbErrorCode, when the native call leaves the
		/// code unset.
		/// </summary>
		public UsbErrorCode VxApiGetUsbError(int DeviceID)
		{
			Int32 ierrcode = -1;
			Int32 ireturn = nativeMethods.GetUsbError(DeviceID, ref ierrcode);
			
			return (UsbErrorCode)ierrcode;
		}
		
		public String VxApiGetUsbErrorString(int DeviceID)
		{
			string errstring = "";
			errstring = errstring.PadLeft(256, ' ');
			
			IntPtr perrstring = Marshal.StringToHGlobalAnsi(errstring);

			Int32 ireturn = nativeMethods.GetUsbErrorString(DeviceID, perrstring, 256);
			if (ireturn == functionsuccess)
			{
				errstring = Marshal.PtrToStringAnsi(perrstring);
			}
			Marshal.FreeHGlobal(perrstring);
			return errstring;
		}
		
		/// <summary>
		/// The default of -1 is returned, cast to DeviceErrorCode, when GetDeviceError leaves the
		/// code unset; the native return value is not checked.
		/// </summary>
		public DeviceErrorCode VxApiGetDeviceError(int DeviceID)
		{
			Int32 ierrcode = -1;
			Int32 ireturn = nativeMethods.GetDeviceError(DeviceID, ref ierrcode);
			
			return (DeviceErrorCode)ierrcode;
		}
		
		public String VxApiGetDeviceErrorString(int DeviceID)
		{
			string errstring = "";
			errstring = errstring.PadLeft(256, ' ');
			
			IntPtr perrstring = Marshal.StringToHGlobalAnsi(errstring);

			Int32 ireturn = nativeMethods.GetDeviceErrorString(DeviceID, perrstring, 256);
			if (ireturn == functionsuccess)
			{
				errstring = Marshal.PtrToStringAnsi(perrstring);
			}
			Marshal.FreeHGlobal(perrstring);
			return errstring;
		}
		
		/// <summary>
		/// The full 32-bit code from GetSorterError is cast to SorterErrorCode unchanged, and -1 is
		/// returned if it is never written.
		/// </summary>
		public SorterErrorCode VxApiGetSorterError(int DeviceID)
		{
			Int32 ierrcode = -1;
			Int32 ireturn = nativeMethods.GetSorterError(DeviceID, ref ierrcode);
			Int64 ierr1 = (ierrcode & 0xff000000) >> 24;
			Int64 ierr2 = (ierrcode & 0xff000000) >> 16;
			Int64 ierr3 = (ierrcode & 0xff000000) >> 8;
			Int64 ierr4 = ierrcode & 0xff000000;
			return (SorterErrorCode)ierrcode;
		}
		
		public String VxApiGetSorterErrorString(int DeviceID)
		{
			string errstring = "";
			errstring = errstring.PadLeft(256, ' ');
			
			// StringToHGlobalAuto allocates a Unicode buffer on Windows, two bytes per character,
			// so the 257 characters take 514 bytes. The result is read back with PtrToStringAnsi.
			IntPtr perrstring = Marshal.StringToHGlobalAuto(errstring);

			Int32 ireturn = nativeMethods.GetSorterErrorString(DeviceID, perrstring, 256);
			if (ireturn == functionsuccess)
			{
				errstring = Marshal.PtrToStringAnsi(perrstring);
			}
			Marshal.FreeHGlobal(perrstring);
			return errstring;
		}

		/// <summary>
		/// The DpmValue enum is passed as its integer value; VxApiGetMaxDPM applies the reverse
		/// cast.
		/// </summary>
		public Int32 VxApiSetMaxDPM(int DeviceID, DpmValue dpm)
		{
			Int32 ireturn = nativeMethods.SetMaxDPM(DeviceID, (Int32)dpm);
			return ireturn;
		}
		
		/// <summary>
		/// Returns -1 cast to DpmValue when GetMaxDPM leaves the value unset, because the native
		/// return code is not inspected.
		/// </summary>
		public DpmValue VxApiGetMaxDPM(int DeviceID)
		{
			Int32 imaxdpm = -1;
			Int32 ireturn = nativeMethods.GetMaxDPM(DeviceID, ref imaxdpm);
			return (DpmValue)imaxdpm;
		}
		
		/// <summary>
		/// Same 255-character buffer pattern as the other string getters.
		/// </summary>
		public String VxApiGetSerialNumber(int DeviceID)
		{
			string sernum = "";
			sernum = sernum.PadLeft(255, ' ');
			IntPtr psernum = Marshal.StringToHGlobalAnsi(sernum);
			Int32 ireturn = nativeMethods.GetSerialNumber(DeviceID, psernum, 255);
			if (ireturn == functionsuccess)
			{
				sernum = Marshal.PtrToStringAnsi(psernum);
			}
			Marshal.FreeHGlobal(psernum);
			return sernum;
		}
		
		/// <summary>
		/// Returns -1 cast to DeviceState when the native call does not write the state.
		/// </summary>
		public DeviceState VxApiGetDeviceState(int DeviceID)
		{
			Int32 devicestate = -1;
			Int32 ireturn = nativeMethods.GetDeviceState(DeviceID, ref devicestate);
			return (DeviceState)devicestate;
		}
		
		public String VxApiGetDeviceStateString(int DeviceID)
		{
			string curstate = "";
			curstate = curstate.PadLeft(256, ' ');
			
			IntPtr pcurstate = Marshal.StringToHGlobalAnsi(curstate);

			Int32 ireturn = nativeMethods.GetDeviceStateString(DeviceID, pcurstate, 256);
			if (ireturn == functionsuccess)
			{
				curstate = Marshal.PtrToStringAnsi(pcurstate);
			}
			Marshal.FreeHGlobal(pcurstate);
			return curstate;
		}
		
		public Int32 VxApiChangeParameters(int DeviceID)
		{
			Int32 ireturn = nativeMethods.ChangeParameters(DeviceID);
			return ireturn;
		}
		
		/// <summary>
		/// Both the parameter id and its value are passed as Int32 enum values.
		/// </summary>
		public Int32 VxApiSetSorterParameter(int DeviceID, SorterParameter parameter, SorterParameterValue parametervalue)
		{
			Int32 ireturn = nativeMethods.SetSorterParameter(DeviceID, (Int32)parameter, (Int32)parametervalue);
			return ireturn;
		}
		
		/// <summary>
		/// Starts from a zeroed AParameter with empty strings, so the caller gets a usable object,
		/// not null, when the native call fails. On success all six fields are copied from the
		/// native structure read back out of the unmanaged buffer.
		/// </summary>
		public AParameter VxApiGetSorterParameter(int DeviceID, SorterParameter parameterin)
		{
			AParameter aparameter = new AParameter();
			aparameter.Default = 0;
			aparameter.Description = "";
			aparameter.Max = 0;
			aparameter.Min = 0;
			aparameter.Unit = "";
			aparameter.Value = 0;
			NativeAParameter naparameter = new NativeAParameter();

			IntPtr intptrstruct = Marshal.AllocHGlobal(Marshal.SizeOf(naparameter));
			Marshal.StructureToPtr(naparameter, intptrstruct, true);
		
			Int32 ireturn = nativeMethods.GetSorterParameter(DeviceID, (Int32)parameterin, intptrstruct);
			if (ireturn == functionsuccess)
			{
				naparameter = (NativeAParameter)Marshal.PtrToStructure(intptrstruct, typeof(NativeAParameter));
				
				aparameter.Default = naparameter.Default;
				aparameter.Description = naparameter.Description;
				aparameter.Max = naparameter.Max;
				aparameter.Min = naparameter.Min;
				aparameter.Unit = naparameter.Unit;
				aparameter.Value = naparameter.Value;
			}
			Marshal.FreeHGlobal(intptrstruct);
			return aparameter;
		}
		
		public int VxApiFreeTrack(int DeviceID, int pocket)
		{
			Int32 ireturn = nativeMethods.FreeTrack(DeviceID, pocket);
			return ireturn;
		}
		
		/// <summary>
		/// Returns the length directly, or 0 if the native call did not set it. The native return
		/// code is discarded, so 0 can mean either a failure or a real zero length.
		/// </summary>
		public int VxApiGetDocumentLength(int DeviceID, int docid)
		{
			Int32 doclength = 0;
			Int32 ireturn = nativeMethods.GetDocumentLength(DeviceID, docid, ref doclength);
			return doclength;
		}
		
		/// <summary>
		/// The integer imageaddress is converted straight to an IntPtr, so it must be an address
		/// that is valid in this process. The codeline uses the usual 255-space buffer.
		/// </summary>
		public String VxApiGetOCRCodeline(int DeviceID, int imageaddress, OcrEnumEngine1Font ocrfont, OcrRejectThreshold rejecthreshold)
		{
			string theline = "";
			theline = theline.PadLeft(255, ' ');
			IntPtr pTheLine = Marshal.StringToHGlobalAnsi(theline);
			
			Int32 ireturn = nativeMethods.GetOCRCodeline(DeviceID, (IntPtr)imageaddress, pTheLine, 255, (Int32)ocrfont, (Int32)rejecthreshold);
			if (ireturn == functionsuccess)
			{
				theline = Marshal.PtrToStringAnsi(pTheLine);
			}
			Marshal.FreeHGlobal(pTheLine);
			return theline;
		}
		
		/// <summary>
		/// The AgpLines enum is passed as its Int32 value.
		/// </summary>
		public Int32 VxApiSetAGPLines(int DeviceID, AgpLines lines)
		{
			Int32 ireturn = nativeMethods.SetAGPLines(DeviceID, (Int32)lines);
			return ireturn;
		}

		/// <summary>
		/// The FeederLimit enum is passed as its Int32 value.
		/// </summary>
		public Int32 VxApiSetFeederLimit(int DeviceID, FeederLimit limit)
		{
			Int32 ireturn = nativeMethods.SetFeederLimit(DeviceID, (Int32)limit);
			return ireturn;
		}
		
		public Int32 VxApiSetHandDropDly(int DeviceID, Int32 delay)
		{
			Int32 ireturn = nativeMethods.SetHandDropDly(DeviceID, delay);
			return ireturn;
		}
		
		public Int32 VxApiRs232SetBaud(int DeviceID, Int32 baudrate)
		{
			return 0;
		}
		
		public Int32 VxApiRs232GetLen(int DeviceID)
		{
			Int32 ibufferlen = -1;
			return ibufferlen;
		}
		
		/// <summary>
		/// The Int32 counter is widened to long on return, and -1 comes back if the native call
		/// does not write it.
		/// </summary>
		public long VxApiReadPrinterDropsCounter(int DeviceID)
		{
			Int32 ctr = -1;
			Int32 ireturn = nativeMethods.ReadPrinterDropsCounter(DeviceID, ref ctr);
			return ctr;
		}
		
		public Int32 VxApiResetPrinterDropsCounter(int DeviceID)
		{
			Int32 ireturn = nativeMethods.ResetPrinterDropsCounter(DeviceID);
			return ireturn;
		}
		
		/// <summary>
		/// Returns -1 when GetAvailablePockets leaves the count unset.
		/// </summary>
		public Int32 VxApiGetAvailablePockets(int DeviceID)
		{
			Int32 ipockets = -1;
			Int32 ireturn = nativeMethods.GetAvailablePockets(DeviceID, ref ipockets);
			return ipockets;
		}
		
		public Int32 VxApiSetMaxPocket(int DeviceID, Int32 pocket)
		{
			Int32 ireturn = nativeMethods.SetMaxPocket(DeviceID, pocket);
			return ireturn;
		}
		
		/// <summary>
		/// Returns the native result unchanged; the if/else only restates it.
		/// </summary>
		public Boolean VxApiIsFeederEmpty(int DeviceID)
		{
			Boolean breturn = nativeMethods.IsFeederEmpty(DeviceID);
			if (breturn)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		
		public Boolean VxApiIsTrackFree(int DeviceID)
		{
			Boolean breturn = nativeMethods.IsTrackFree(DeviceID);
			return breturn;
		}
		
		/// <summary>
		/// Same 255-character buffer pattern as the other string getters.
		/// </summary>
		public String VxApiVApiGetVersion()
		{
			string ver = "";
			ver = ver.PadLeft(255, ' ');
			IntPtr pver = Marshal.StringToHGlobalAnsi(ver);
			
			Int32 ireturn = nativeMethods.VApiGetVersion(pver, 255);
			if (ireturn == functionsuccess)
			{
				ver = Marshal.PtrToStringAnsi(pver);
			}
			Marshal.FreeHGlobal(pver);
			return ver;
		}
		
		/// <summary>
		/// Unlike the other error getters, the native function returns the code directly instead of
		/// writing it through a ref argument.
		/// </summary>
		public VApiErrorCode VxApiVApiGetError()
		{
			Int32 errcode = nativeMethods.VApiGetError();
			return (VApiErrorCode)errcode;
		}
		
		/// <summary>
		/// errorcode is passed through unchanged, so it can be a value returned earlier by
		/// VxApiVApiGetError.
		/// </summary>
		public String VxApiVApiGetErrorString(Int32 errorcode)
		{
			string emessage = "";
			emessage = emessage.PadLeft(256, ' ');
			IntPtr pmessage = Marshal.StringToHGlobalAnsi(emessage);

			Int32 ireturn = nativeMethods.VApiGetErrorString(errorcode, pmessage, 256);
			if (ireturn == functionsuccess)
			{
				emessage = Marshal.PtrToStringAnsi(pmessage);
			}
			Marshal.FreeHGlobal(pmessage);
			return emessage;
		}
		
		/// <summary>
		/// The value the native call writes into ldoclength is cast to DocumentType; 0 is cast if
		/// nothing is written.
		/// </summary>
		public DocumentType VxApiGetDocumentType(int DeviceID, int docid)
		{
			Int32 ldoclength = 0;
			Int32 ireturn = nativeMethods.GetDocumentType(DeviceID, docid, ref ldoclength);
			return (DocumentType)ldoclength;
		}
		
		/// <summary>
		/// Same 256-character buffer pattern. The text is read back only after success, so a failed
		/// read returns spaces.
		/// </summary>
		public String VxApiGetMagCardResult(int DeviceID)
		{
			string magresults = "";
			magresults = magresults.PadLeft(256, ' ');
			
			IntPtr pszMagCardResult = Marshal.StringToHGlobalAnsi(magresults);
			
			Int32 ireturn = nativeMethods.GetMagCardResult(DeviceID, pszMagCardResult, 256);
			if (ireturn == functionsuccess)
			{
				magresults = Marshal.PtrToStringAnsi(pszMagCardResult);
			}
			Marshal.FreeHGlobal(pszMagCardResult);
			return magresults;
		}
		
		/// <summary>
		/// The alignment enum is passed as Int32, and startposition passes through unchanged.
		/// </summary>
		public int VxApiEnableFranking(int DeviceID, EdgeAlignment alignment, int startposition)
		{ 
			Int32 ireturn = nativeMethods.EnableFranking(DeviceID, (Int32)alignment, startposition);
			return ireturn;
		}
		
		/// <summary>
		/// Widened to Int64 on return; -1 is returned when the counter is not written.
		/// </summary>
		public Int64 VxApiGetHistoricalCounter(int DeviceID, CounterType type)
		{
			Int32 lcount = -1;
			Int32 ireturn = nativeMethods.GetHistoricalCounter(DeviceID, (Int32)type, ref lcount);
			return lcount;
		}

		public int VxApiResetHistoricalCounter(int DeviceID, CounterType type)
		{
			Int32 ireturn = nativeMethods.ResetHistoricalCounter(DeviceID, (Int32)type);
			return ireturn;
		}

		public int VxApiDisableDownStreamImage(int DeviceID, int docid)
		{
			Int32 ireturn = nativeMethods.DisableDownstreamImage(DeviceID, docid);
			return ireturn;
		}
		
		/// <summary>
		/// Returns true only when the native call succeeds and the result it writes equals the
		/// success value 1. Any other result, or a failed call, gives false; for example, results
		/// of 0 and 2 both give false.
		/// </summary>
		public Boolean VxApiGetDoubleFeedingResult(int DeviceID, int docid)
		{
			Int32 iresult = -1;
			Int32 iapicode = nativeMethods.GetDoubleFeedingResult(DeviceID, docid, ref iresult);
			if (iapicode == functionsuccess)
			{
				if (iresult == functionsuccess)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			else
			{
				return false;
			}
		}

		public int VxApiSetFeedingMode(int DeviceID, VisionSFeedingMode feedingmode)
		{
			Int32 ireturn = nativeMethods.SetFeedingMode(DeviceID, (Int32)feedingmode);
			return ireturn;
		}
		
		/// <summary>
		/// front is mapped to TRUE or FALSE, while contrast and brightness pass through unchanged.
		/// </summary>
		public int VxApiSetImageAdjustment(int DeviceID, int contrast, int brightness, bool front)
		{
			Int32 ifront = 0;
			if (front)
			{
				ifront = NativeMethods.TRUE;
			}
			else
			{
				ifront = NativeMethods.FALSE;
			}
			Int32 ireturn = nativeMethods.SetImageAdjustment(DeviceID, contrast, brightness, ifront);
			return ireturn;
		}

		/// <summary>
		/// Collects the device description. The text comes back through pdescr, passed by reference
		/// so the native side can replace the pointer, and the capability flags come back in a
		/// NativeDevices structure. Each flag maps to true only when it equals NativeMethods.TRUE,
		/// and the method returns null when the call fails.
		/// </summary>
		public Devices VxApiGetIDCardDescription(int DeviceID)
		{
			Devices devicedescription = new Devices();
			NativeDevices nativedevicedescription = new NativeDevices();
			string descr = "";
			descr = descr.PadLeft(255, ' ');
			IntPtr pdescr = Marshal.StringToHGlobalAnsi(descr);
			int ldescr = 255;
			// ldescr starts as the 255-character capacity and is passed by reference alongside the
			// pointer.
			Int32 ireturn = nativeMethods.GetIDCardDescription(DeviceID, ref pdescr, ref ldescr, ref nativedevicedescription);
			if (ireturn == functionsuccess)
			{
				devicedescription.Description = Marshal.PtrToStringAnsi(pdescr);
				devicedescription.FeederLimit = (FeederLimit)nativedevicedescription.FeederLimit;
				if (nativedevicedescription.ImageFront == NativeMethods.TRUE)
				{
					devicedescription.ImageFront = true;
				}
				else
				{
					devicedescription.ImageFront = false;
				}
				if (nativedevicedescription.ImageFrontClr == NativeMethods.TRUE)
				{
					devicedescription.ImageFrontClr = true;
				}
				else
				{
					devicedescription.ImageFrontClr = false;
				}
				if (nativedevicedescription.ImageFrontDropOut == NativeMethods.TRUE)
				{
					devicedescription.ImageFrontDropOut = true;
				}
				else
				{
					devicedescription.ImageFrontDropOut = false;
				}
				if (nativedevicedescription.ImageRear == NativeMethods.TRUE)
				{
					devicedescription.ImageRear = true;
				}
				else
				{
					devicedescription.ImageRear = false;
				}
				if (nativedevicedescription.ImageRearClr == NativeMethods.TRUE)
				{
					devicedescription.ImageRearClr = true;
				}
				else
				{
					devicedescription.ImageRearClr = false;
				}
				if (nativedevicedescription.ImageRearDropOut == NativeMethods.TRUE)
				{
					devicedescription.ImageRearDropOut = true;
				}
				else
				{
					devicedescription.ImageRearDropOut = false;
				}
				if (nativedevicedescription.Inkjet == NativeMethods.TRUE)
				{
					devicedescription.Inkjet = true;
				}
				else
				{
					devicedescription.Inkjet = false;
				}
				if (nativedevicedescription.InkjetGraphic == NativeMethods.TRUE)
				{
					devicedescription.InkjetGraphic = true;
				}
				else
				{
					devicedescription.InkjetGraphic = false;
				}
				devicedescription.InkjetLines = (Int32)nativedevicedescription.InkjetLines;
				if (nativedevicedescription.InkjetMultiline == NativeMethods.TRUE)
				{
					devicedescription.InkjetMultiline = true;
				}
				else
				{
					devicedescription.InkjetMultiline = false;
				}
				// MaxDPM and FeederLimit are cast straight into their enums, and InkjetLines into
				// an Int32, without validation.
				devicedescription.MaxDpm = (DpmValue)nativedevicedescription.MaxDPM;
				if (nativedevicedescription.MicrAUTO == NativeMethods.TRUE)
				{
					devicedescription.MicrAuto = true;
				}
				else
				{
					devicedescription.MicrAuto = false;
				}
				if (nativedevicedescription.MicrCMC7 == NativeMethods.TRUE)
				{
					devicedescription.MicrCmc7 = true;
				}
				else
				{
					devicedescription.MicrCmc7 = false;
				}
				if (nativedevicedescription.MicrE13B == NativeMethods.TRUE)
				{
					devicedescription.MicrE13b = true;
				}
				else
				{
					devicedescription.MicrE13b = false;
				}
				if (nativedevicedescription.OcrAB == NativeMethods.TRUE)
				{
					devicedescription.OcrAB = true;
				}
				else
				{
					devicedescription.OcrAB = false;
				}
				if (nativedevicedescription.OcrBarcode1D == NativeMethods.TRUE)
				{
					devicedescription.OcrBarcode1D = true;
				}
				else
				{
					devicedescription.OcrBarcode1D = false;
				}
				if (nativedevicedescription.OcrBarcode2D == NativeMethods.TRUE)
				{
					devicedescription.OcrBarcode2D = true;
				}
				else
				{
					devicedescription.OcrBarcode2D = false;
				}
				if (nativedevicedescription.OcrMicr == NativeMethods.TRUE)
				{
					devicedescription.OcrMicr = true;
				}
				else
				{
					devicedescription.OcrMicr = false;
				}
				// SerialNumber is copied as the native structure presents it.
				devicedescription.SerialNumber = nativedevicedescription.SerialNumber;
			}
			else
			{
				devicedescription = null;
			}
			return devicedescription;
		}
		
		/// <summary>
		/// The native image memory was already freed in OnMsgSorterApi after copying, so this only
		/// clears the four managed arrays on the given ImagesStruct. Setting the parameter to null
		/// affects only this method's copy of the reference. Always returns 0.
		/// </summary>
		public int VxApiFreeImagesBuffer(ImagesStruct imagestruct)
		{
			imagestruct.SetFrontImage1(null);
			imagestruct.SetFrontImage2(null);
			imagestruct.SetRearImage1(null);
			imagestruct.SetRearImage2(null);
			imagestruct = null;
			return 0;
		}
		
		/// <summary>
		/// Snippet buffers are released with FreeSnippetBuffer inside OnMsgSorterApi when code 8 is
		/// handled.
		/// </summary>
		public int VxApiFreeSnippetBuffer(SnippetImagesStruct imagestruct)
		{
			// Obsolete.  Memory is freed automatically.
			return functionsuccess;
		}

		/// <summary>
		/// Returns the NativeDeviceList as the native layer fills it. When the call does not return
		/// 0, the zero-initialised structure is returned instead, so an empty list and a failure
		/// look the same.
		/// </summary>
		public NativeDeviceList VxApiVApiGetDeviceList()
		{
			System.Diagnostics.Trace.WriteLine(BuildLogLineEntry(0, System.Reflection.MethodInfo.GetCurrentMethod().Name) + "Entered method.");
			NativeDeviceList nativedevicelist = new NativeDeviceList();
			IntPtr pnativedevicelist = Marshal.AllocHGlobal(Marshal.SizeOf(nativedevicelist));
			Marshal.StructureToPtr(nativedevicelist, pnativedevicelist, true);
			int idevicecount = 0;
			Int32 ireturn = nativeMethods.VApiGetDeviceList(pnativedevicelist, 8, ref idevicecount);
			if (ireturn == 0)
			{
				nativedevicelist = (NativeDeviceList)Marshal.PtrToStructure(pnativedevicelist, typeof(NativeDeviceList));
			}
			Marshal.FreeHGlobal(pnativedevicelist);
			return nativedevicelist;
		}

		/// <summary>
		/// The serial number is marshalled as an ANSI copy and freed right after the call, so the
		/// native side must not keep the pointer.
		/// </summary>
		public Int32 VxApiVApiSelectDevice(string serialnumber, Int32 devicetype)
		{
			IntPtr pchar = Marshal.StringToHGlobalAnsi(serialnumber);
			int ireturn = nativeMethods.VApiSelectDevice(pchar, devicetype);
			Marshal.FreeHGlobal(pchar);
			return ireturn;
		}

		/// <summary>
		/// The value is passed by reference together with its size, sizeof(Int32), which is 4, so
		/// the native call receives the address of a four-byte value.
		/// </summary>
		public int VxApiSetDocProcessingParam(int DeviceID, DocumentType DocType, DocumentProcessingParameter Parameter, DocumentProcessingParameterValue ParameterValue)
		{
			System.Diagnostics.Trace.WriteLine(BuildLogLineEntry(0, System.Reflection.MethodInfo.GetCurrentMethod().Name) + "Entered method.");
			System.Diagnostics.Trace.WriteLine(BuildLogLineEntry(0, System.Reflection.MethodInfo.GetCurrentMethod().Name) + "Document type: " + DocType.ToString() + ", Parameter: " + Parameter.ToString() + ", ParameterValue:" + ((int)ParameterValue).ToString() + ".");
			Int32 iapicode = 0;
			Int32 ivalue = (Int32)ParameterValue;
			iapicode = nativeMethods.SetDocProcessingParam(DeviceID, (Int32)DocType, (Int32)Parameter, ref ivalue, sizeof(Int32));
			System.Diagnostics.Trace.WriteLine(BuildLogLineEntry(0, System.Reflection.MethodInfo.GetCurrentMethod().Name) + "SetDocProcessingParam result: " + iapicode.ToString());
			return iapicode;
		}

		/// <summary>
		/// Same shape as SetDocProcessingParam: the value is passed by reference with size 4, and
		/// ParamID is cast to UInt32.
		/// </summary>
		public int VxApiSetExtendedParameter(int DeviceID, ExtendedParameter ParamID, ExtendedParameterValues ParameterValue)
		{
			int iparamvalue = (int)ParameterValue;
			int ireturn = nativeMethods.SetExtendedParameter(DeviceID, (UInt32)ParamID, ref iparamvalue, 4);
			return ireturn;
		}

		/// <summary>
		/// On success only the value is returned; the lock flag and any size the native call
		/// updates are dropped.
		/// </summary>
		public int VxApiGetExtendedParameter(int DeviceID, ExtendedParameter extendedParam)
		{
			Int32 iapicode = 0;
			Int32 ilock = 0;
			Int32 ivalue = 0;
			Int32 ivaluesize = 4;

			iapicode = nativeMethods.GetExtendedParameter(DeviceID, (Int32)extendedParam, ref ilock, ref ivalue, ref ivaluesize);
			if (iapicode == functionsuccess)
			{
				return ivalue;
			}
			else
			{
				return -1;    // Application supplied value.  Make sure it cannot conflict with a valid value.
			}
		}

		/// <summary>
		/// Returns null when the call fails, otherwise a new PrinterCartridgeInfo holding the
		/// cartridge id and the inserted flag.
		/// </summary>
		public PrinterCartridgeInfo VxApiGetPrinterCartridgeInfoInserted(int DeviceID)
		{
			PrinterCartridgeInfo cartridgeinfo = new PrinterCartridgeInfo();

			bool info_printerinserted = false;
			Int32 info_cartridgeid = 0;

			Int32 ireturn = nativeMethods.GetPrinterCartridgeInfo(DeviceID, ref info_printerinserted, ref info_cartridgeid);
			if (ireturn == functionsuccess)
			{
				cartridgeinfo.cartridgeid = info_cartridgeid;
				cartridgeinfo.inserted = info_printerinserted;
				return cartridgeinfo;
			}
			else
			{
				return null;
			}

		}
		
		/// <summary>
		/// The feature id decides how the result is read and formatted. Serial-number features go
		/// into an 11-character string buffer, numeric features into a four-byte int returned as
		/// decimal text, and every other feature is read as a flag that gives "True" only for the
		/// value 1. On failure these return the 11 padding spaces, "-1" or "False" respectively.
		/// </summary>
		public String VxApiGetDeviceFeature(int DeviceID, DeviceFeature FeatureID)
		{
			string szValue;
			IntPtr pszValue;
			Int32 iReturnValue, iApiCode;

			switch (FeatureID)
			{
				case DeviceFeature.SerialNumber:
				case DeviceFeature.IdCardSerialNumber:
				case DeviceFeature.ExternalIdCardSerialNumber:
					szValue = "";
					// Eleven spaces give a 12-byte ANSI buffer, and the capacity passed is 11; on
					// failure the 11 spaces are returned.
					szValue = szValue.PadLeft(11, ' ');
					pszValue = Marshal.StringToHGlobalAnsi(szValue);
					iApiCode = nativeMethods.GetDeviceFeature(DeviceID, (int)FeatureID, pszValue, 11);
					if (iApiCode == functionsuccess)
					{
						szValue = Marshal.PtrToStringAnsi(pszValue);
					}
					Marshal.FreeHGlobal(pszValue);
					return szValue;
				case DeviceFeature.DeviceType:
				case DeviceFeature.Dpm:
				case DeviceFeature.FeederLimit:
				case DeviceFeature.PrinterType:
				case DeviceFeature.PrinterLines:
				case DeviceFeature.PrinterBitmapHeight:
				case DeviceFeature.FrontImageDpi:
				case DeviceFeature.RearImageDpi:
				case DeviceFeature.Pockets:
				case DeviceFeature.FrankingLength:
				case DeviceFeature.Reserved1:
				case DeviceFeature.CardsImageFrontDpi:
				case DeviceFeature.CardsImageRearDpi:
				case DeviceFeature.PagesImageFrontDpi:
				case DeviceFeature.PagesImageRearDpi:
				case DeviceFeature.PrinterService:
					iReturnValue = -1;
					iApiCode = nativeMethods.GetDeviceFeature(DeviceID, (int)FeatureID, ref iReturnValue, 4);
					if (iApiCode == functionsuccess)
					{
						// A zero value is handled separately. FeederLimit gives "Unlimited" and
						// PrinterLines gives "4". Every other numeric feature leaves the switch
						// through break and reaches the final return of "0". For example, Dpm
						// reading 0 returns "0", while Dpm reading 300 returns "300".
						if (iReturnValue == 0)
						{
							if (FeatureID == DeviceFeature.FeederLimit)
							{
								return "Unlimited";
							}
							else if (FeatureID == DeviceFeature.PrinterLines)
							{
								return "4"; // Legacy feature support.  Always returns 0
							}
						}
						else
						{
							return iReturnValue.ToString();
						}
					}
					else
					{
						return "-1";
					}
					break;
				default:
					int iDeviceProperty = -1;
					int iApiCode2 = nativeMethods.GetDeviceFeature(DeviceID, (int)FeatureID, ref iDeviceProperty, 4);
					if (iApiCode2 == functionsuccess)
					{
						// Only a value of exactly 1 counts as set; 0, 2 and -1 all give "False".
						if (iDeviceProperty == 1)
						{
							return "True";
						}
						else
						{
							return "False";
						}
					}
					else
					{
						return "False";
					}
			}
			// Reached when a numeric feature reads zero.
			return "0";
		}
		
		/// <summary>
		/// Allocates length bytes of unmanaged memory, lets the native call fill it and copies all
		/// length bytes back. On failure it returns a zero-filled array of the same length, so
		/// callers cannot tell a failure from zero data by the array alone. A negative length
		/// throws an OverflowException before any native call.
		/// </summary>
		public byte[] VxApiRs232Read(int DeviceID, int length)
		{
			byte[] by = new byte[length];
			IntPtr pbuffer = Marshal.AllocHGlobal(length);
			Int32 ireturn = nativeMethods.Rs232Read(DeviceID, pbuffer, length);
			if (ireturn == functionsuccess)
			{
				Marshal.Copy(pbuffer, by, 0, length);
				Marshal.FreeHGlobal(pbuffer);
				return by;
			}
			else
			{
				Marshal.FreeHGlobal(pbuffer);
				return by;
			}
		}
		
		public Int32 VxApiRs232Write(int DeviceID, int pBuffer, int Len)
		{
			Int32 ireturn = nativeMethods.Rs232Write(DeviceID, pBuffer, Len);
			return ireturn;
		}
		
		/// <summary>
		/// The native call receives a 200-byte block and reports through iBufferSize how many bytes
		/// it wrote; exactly that many are copied out. An empty array is returned on failure.
		/// </summary>
		public byte[] VxApiReadCryptedIDCard(int DeviceID)
		{
			byte[] btemp = new byte[200];
			Int32 iBufferSize = 0;
			IntPtr pBuffer = Marshal.AllocHGlobal(btemp.Length);
			Int32 iApiCode = nativeMethods.ReadCryptedIDCard(DeviceID, pBuffer, ref iBufferSize);
			if (iApiCode == functionsuccess)
			{
				byte[] bIDCardData = new byte[iBufferSize];
				Marshal.Copy(pBuffer, bIDCardData, 0, iBufferSize);
				Marshal.FreeHGlobal(pBuffer);
				return bIDCardData;
			}
			else
			{
				Marshal.FreeHGlobal(pBuffer);
				byte[] bzyxw = new byte[0];
				return bzyxw;
			}
		}
		
		/// <summary>
		/// Loads the whole file into memory, copies it into an unmanaged block of the same length
		/// and passes that block to UpgradeIDCard, freeing it afterwards. Any exception, such as a
		/// missing file, is caught and reported as 0. The FileStream constructor used here asks for
		/// read and write access, so a read-only file also ends up in the catch.
		/// </summary>
		public int VxApiUpgradeIDCard(int DeviceID, String IDCardFile)
		{
			try
			{
				byte[] fileStream;
				using (System.IO.FileStream f1 = new System.IO.FileStream(IDCardFile, System.IO.FileMode.Open))
				{
					fileStream = new byte[f1.Length];
					f1.Read(fileStream, 0, (Int32)f1.Length);
				}

				IntPtr pBuffer = Marshal.AllocHGlobal(fileStream.Length);
				Marshal.Copy(fileStream, 0, pBuffer, fileStream.Length);
				Int32 iApiCode = nativeMethods.UpgradeIDCard(DeviceID, pBuffer, fileStream.Length);
				Marshal.FreeHGlobal(pBuffer);
				return iApiCode;
			}
			catch
			{
				return 0;
			}
		}

		/// <summary>
		/// Forwards the setting and also updates usingiqa. An Enable test sets it, a Disable test
		/// clears it, and any other test leaves it unchanged. The flag makes OnMsgSorterApi deliver
		/// images-ready events synchronously, and the next connected notification clears it again.
		/// </summary>
		public int VxApiSetIqaParameter(int DeviceID, IqaImage ImageNumber, IqaTest Test, IqaParameter Parameter, Int32 Value)
		{
			Int32 ireturn = nativeMethods.SetIQAParameter(DeviceID, (UInt32)ImageNumber, (Int32)Test, (Int32)Parameter, Value);
			if (Test == IqaTest.Enable)
			{
				usingiqa = true;
			}
			else if (Test == IqaTest.Disable)
			{
				usingiqa = false;
			}
			return ireturn;
		}

		/// <summary>
		/// Calls the same native SetIQAParameter as VxApiSetIqaParameter, with the value type in
		/// the parameter position, and never changes usingiqa.
		/// </summary>
		public int VxApiSetIqaValue(int DeviceID, IqaImage ImageNumber, IqaTest Test, IqaValueType ValueType, Int32 Value)
		{
			Int32 ireturn = nativeMethods.SetIQAParameter(DeviceID, (UInt32)ImageNumber, (Int32)Test, (Int32)ValueType, Value);
			return ireturn;
		}

		/// <summary>
		/// Maps the native code: 1 to DefectPresent and 2 to DefectNotPresent. 0, any other value
		/// and a failed call all give NotTested, so NotTested also covers failures.
		/// </summary>
		public IqaResult VxApiGetIqaResults(int DeviceID, Int32 DocID, IqaImage ImageNumber, IqaTest Test)
		{
			Int32 iiqacode = 0;

			Int32 ireturn = nativeMethods.GetIQAResults(DeviceID, DocID, (UInt32)ImageNumber, (Int32)Test, ref iiqacode);
			if (ireturn == functionsuccess)
			{
				switch (iiqacode)
				{
					case 0:
						return IqaResult.NotTested;
					case 1:
						return IqaResult.DefectPresent;
					case 2:
						return IqaResult.DefectNotPresent;
					default:
						return IqaResult.NotTested;
				}
			}
			return IqaResult.NotTested;
		}

		/// <summary>
		/// Returns -1 cast to DeviceErrorCode when GetIQALastError does not write a value.
		/// </summary>
		public DeviceErrorCode VxApiGetIqaLastError(int DeviceID)
		{
			Int32 ilasterror = -1;

			Int32 ireturn = nativeMethods.GetIQALastError(DeviceID, ref ilasterror);
			return (DeviceErrorCode)ilasterror;
		}

		/// <summary>
		/// Same 256-character buffer pattern as the other error-string getters.
		/// </summary>
		public String VxApiGetIqaLastErrorString(int DeviceID)
		{
			string thelasterror = "";
			thelasterror = thelasterror.PadLeft(256, ' ');
			IntPtr pTheLasterror = Marshal.StringToHGlobalAnsi(thelasterror);

			Int32 ireturn = nativeMethods.GetIQALastErrorString(DeviceID, pTheLasterror, 256);
			if (ireturn == functionsuccess)
			{
				thelasterror = Marshal.PtrToStringAnsi(pTheLasterror);
			}
			Marshal.FreeHGlobal(pTheLasterror);
			return thelasterror;
		}

		/// <summary>
		/// Returns the value directly, or 0 if it is not written, because the native return code is
		/// discarded.
		/// </summary>
		public Int32 VxApiGetIqaValues(int DeviceID, Int32 DocID, IqaImage ImageNumber, IqaValueType Value)
		{
			Int32 ivalue = 0;

			Int32 ireturn = nativeMethods.GetIQAValues(DeviceID, DocID, (UInt32)ImageNumber, (Int32)Value, ref ivalue);
			return ivalue;
		}

		/// <summary>
		/// Writes the enum value as a 32-bit integer into a four-byte unmanaged block and passes
		/// its address. The block is freed right after the call, so the native side must not keep
		/// the pointer.
		/// </summary>
		public int VxApiSetVirtualEndorsementAreaProperty(int DeviceID, VirtualEndorsementArea Area, VirtualEndorsementProperty Property, VirtualEndorsementValue Value)
		{
			UInt32 iValue = (UInt32)Value;
			IntPtr pValue = Marshal.AllocHGlobal(sizeof(UInt32));
			Marshal.WriteInt32(pValue, (int)iValue);
			int iReturn = nativeMethods.SetVirtualEndorsementAreaProperty(DeviceID, (int)Area, (int)Property, pValue);
			Marshal.FreeHGlobal(pValue);
			return iReturn;
		}

		/// <summary>
		/// Converts the Rectangle into a RECT of edges. For example, a Rectangle at (10, 20) with
		/// width 100 and height 50 becomes left 10, top 20, right 110, bottom 70.
		/// </summary>
		public unsafe int VxApiSetVirtualEndorsementAreaRectangle(int DeviceID, VirtualEndorsementArea Area, Rectangle Rect)
		{
			RECT rEndorsementRectangle = new RECT();

			rEndorsementRectangle._Bottom = Rect.Bottom;
			rEndorsementRectangle._Left = Rect.Left;
			rEndorsementRectangle._Right = Rect.Right;
			rEndorsementRectangle._Top = Rect.Top;
			IntPtr pEndorsementRectangle = Marshal.AllocHGlobal(sizeof(RECT));
			Marshal.StructureToPtr(rEndorsementRectangle, pEndorsementRectangle, false);

			int iReturn = nativeMethods.SetVirtualEndorsementAreaProperty(DeviceID, (int)Area, (int)VirtualEndorsementProperty.Rectangle, pEndorsementRectangle);
			Marshal.FreeHGlobal(pEndorsementRectangle);
			return iReturn;

		}

		/// <summary>
		/// A COLORREF built from the Color is copied into a block sized for it. The Color property
		/// id tells the native call how to read the block.
		/// </summary>
		public unsafe int VxApiSetVirtualEndorsementAreaColor(int DeviceID, VirtualEndorsementArea Area, Color Clr)
		{
			COLORREF cColor = new COLORREF(Clr);
			IntPtr pColor = Marshal.AllocHGlobal(sizeof(COLORREF));
			Marshal.StructureToPtr(cColor, pColor, false);

			int iReturn = nativeMethods.SetVirtualEndorsementAreaProperty(DeviceID, (int)Area, (int)VirtualEndorsementProperty.Color, pColor);
			Marshal.FreeHGlobal(pColor);
			return iReturn;
		}

		/// <summary>
		/// ToLogFont fills the LOGFONT instance in place, and that instance is then copied into
		/// unmanaged memory sized by Marshal.SizeOf.
		/// </summary>
		public int VxApiSetVirtualEndorsementAreaFont(int DeviceID, VirtualEndorsementArea Area, Font fnt)
		{
			LOGFONT lfTemp = new LOGFONT();
			fnt.ToLogFont(lfTemp);
			IntPtr pLogFont = Marshal.AllocHGlobal(Marshal.SizeOf(lfTemp));
			Marshal.StructureToPtr(lfTemp, pLogFont, false);

			int iReturn = nativeMethods.SetVirtualEndorsementAreaProperty(DeviceID, (int)Area, (int)VirtualEndorsementProperty.Font, pLogFont);
			Marshal.FreeHGlobal(pLogFont);
			return iReturn;
		}

		/// <summary>
		/// Text-only overload: the bitmap pointer is null and the last argument is 0.
		/// </summary>
		public int VxApiSetVirtualEndorsement(int DeviceID, VirtualEndorsementArea Area, String Text)
		{
			IntPtr pSetString = Marshal.StringToHGlobalAnsi((string)Text);

			int iReturn = nativeMethods.SetVirtualEndorsement(DeviceID, (int)Area, pSetString, IntPtr.Zero, 0);
			Marshal.FreeHGlobal(pSetString);
			return iReturn;
		}

		/// <summary>
		/// Path overload: both strings are ANSI copies freed after the call, and the last argument
		/// is still 0.
		/// </summary>
		public int VxApiSetVirtualEndorsement(int DeviceID, VirtualEndorsementArea Area, String Text, String BitmapPath)
		{
			IntPtr pSetString = Marshal.StringToHGlobalAnsi((string)Text);
			IntPtr pBmp = Marshal.StringToHGlobalAnsi((string)BitmapPath);

			int iReturn = nativeMethods.SetVirtualEndorsement(DeviceID, (int)Area, pSetString, pBmp, 0);
			Marshal.FreeHGlobal(pSetString);
			Marshal.FreeHGlobal(pBmp);
			return iReturn;
		}

		/// <summary>
		/// Address overload: the last argument is 1, and the bitmap pointer wraps the caller's
		/// address. That pointer is not freed here, because this method did not allocate it.
		/// </summary>
		public int VxApiSetVirtualEndorsement(int DeviceID, VirtualEndorsementArea Area, String Text, long BitmapImageAddress)
		{
			IntPtr pSetString = Marshal.StringToHGlobalAnsi(Text);
			IntPtr pBmp = new IntPtr(BitmapImageAddress);

			int iReturn = nativeMethods.SetVirtualEndorsement(DeviceID, (int)Area, pSetString, pBmp, 1);
			Marshal.FreeHGlobal(pSetString);
			return iReturn;
		}


		/// <summary>
		/// Returns an empty Color (all components zero, IsEmpty true) when the call fails. On
		/// success the COLORREF read back is converted with GetColor.
		/// </summary>
		public unsafe Color VxApiGetVirtualEndorsementAreaColor(int DeviceID, VirtualEndorsementArea Area)
		{
			COLORREF cColor = new COLORREF();
			IntPtr pColor = Marshal.AllocHGlobal(sizeof(COLORREF));
			Marshal.StructureToPtr(cColor, pColor, false);

			int iReturn = nativeMethods.GetVirtualEndorsementAreaProperty(DeviceID, (int)Area, (int)VirtualEndorsementProperty.Color, pColor);
			if (iReturn == functionsuccess)
			{
				Color eReturnColor = new Color();
				cColor = (COLORREF)Marshal.PtrToStructure(pColor, typeof(COLORREF));
				Marshal.FreeHGlobal(pColor);
				eReturnColor = cColor.GetColor();
				return eReturnColor;
			}
			else
			{
				Marshal.FreeHGlobal(pColor);
				return new Color();
			}
		}

		/// <summary>
		/// Reads the LOGFONT back into the existing instance and builds a new Font from it. On
		/// failure SystemFonts.DefaultFont is returned, so the result alone does not show whether
		/// the read failed.
		/// </summary>
		public Font VxApiGetVirtualEndorsementAreaFont(int DeviceID, VirtualEndorsementArea Area)
		{
			LOGFONT lfReturnFont = new LOGFONT();
			IntPtr pReturnFont = Marshal.AllocHGlobal(Marshal.SizeOf(lfReturnFont));
			Marshal.StructureToPtr(lfReturnFont, pReturnFont, false);

			Int32 iReturn = nativeMethods.GetVirtualEndorsementAreaProperty(DeviceID, (int)Area, (int)VirtualEndorsementProperty.Font, pReturnFont);

			if (iReturn == functionsuccess)
			{
				Marshal.PtrToStructure(pReturnFont, lfReturnFont);
				Marshal.FreeHGlobal(pReturnFont);
				Font returnfont = Font.FromLogFont(lfReturnFont);
				return returnfont;
			}
			else
			{
				Marshal.FreeHGlobal(pReturnFont);
				return SystemFonts.DefaultFont;
			}
		}

		/// <summary>
		/// Unlike the other getters, this one passes a four-byte block that is not initialised. The
		/// value is read only after success, so a failure returns 0 cast to
		/// VirtualEndorsementValue.
		/// </summary>
		public VirtualEndorsementValue VxApiGetVirtualEndorsementAreaProperty(int DeviceID, VirtualEndorsementArea Area, VirtualEndorsementProperty Property)
		{
			UInt32 iValue = 0x000;
			IntPtr pValue = Marshal.AllocHGlobal(sizeof(UInt32));
			Int32 iReturn = nativeMethods.GetVirtualEndorsementAreaProperty(DeviceID, (int)Area, (int)Property, pValue);
			if (iReturn == functionsuccess)
			{
				iValue = (UInt32)Marshal.ReadInt32(pValue);
			}
			Marshal.FreeHGlobal(pValue);
			return (VirtualEndorsementValue)iValue;
		}
		
		/// <summary>
		/// Converts the RECT edges back into a position and size. Left 10, top 20, right 110,
		/// bottom 70 gives a Rectangle at (10, 20) of 100 by 50. An empty Rectangle is returned on
		/// failure.
		/// </summary>
		public unsafe Rectangle VxApiGetVirtualEndorsementAreaRectangle(int DeviceID, VirtualEndorsementArea Area)
		{
			RECT rRect = new RECT();

			IntPtr pRect = Marshal.AllocHGlobal(sizeof(RECT));
			Marshal.StructureToPtr(rRect, pRect, false);

			int iReturn = nativeMethods.GetVirtualEndorsementAreaProperty(DeviceID, (int)Area, (int)VirtualEndorsementProperty.Rectangle, pRect);
			if (iReturn == functionsuccess)
			{
				rRect = (RECT)Marshal.PtrToStructure(pRect, typeof(RECT));
				Marshal.FreeHGlobal(pRect);
				Rectangle rReturnRect = new Rectangle(rRect._Left, rRect._Top, rRect._Right - rRect._Left, rRect._Bottom - rRect._Top);
				return rReturnRect;
			}
			else
			{
				Marshal.FreeHGlobal(pRect);
				return new Rectangle();
			}
		}

		/// <summary>
		/// ImageAddress is wrapped as an IntPtr, and the destination file name is passed as an ANSI
		/// copy that is freed after the call.
		/// </summary>
		public Int32 VxApiProcessPage(Int32 DeviceID, Int32 ImageAddress, string destinationpdfname)
		{
			IntPtr pointer = new IntPtr(ImageAddress);
			IntPtr destpdfname = Marshal.StringToHGlobalAnsi(destinationpdfname);
			Int32 ireturn = nativeMethods.ProcessPage(DeviceID, pointer, destpdfname);
			Marshal.FreeHGlobal(destpdfname);

			return ireturn;
		}
		
		/// <summary>
		/// Both flags are mapped to TRUE or FALSE before being passed through.
		/// </summary>
		public int VxApiSetFrankingMode(int DeviceID, bool Enable, bool SmartFranking)
		{
			Int32 ienable = 0;
			if (Enable)
			{
				ienable = NativeMethods.TRUE;
			}
			else
			{
				ienable = NativeMethods.FALSE;
			}
			Int32 ismartfranking = 0;
			if (SmartFranking)
			{
				ismartfranking = NativeMethods.TRUE;
			}
			else
			{
				ismartfranking = NativeMethods.FALSE;
			}
			Int32 ireturn = nativeMethods.SetFrankingMode(DeviceID, ienable, ismartfranking);
			return ireturn;
		}

		/// <summary>
		/// PrintValue's runtime type must match the parameter: bool for Enable and TrailingEdge,
		/// Font for Font, string for Text and Image, and int for the position, source-type and
		/// quality parameters. A mismatch throws InvalidCastException from the cast. Each case
		/// allocates its own unmanaged block, Done sends a null pointer with size 0, and any other
		/// parameter makes no native call and returns 0.
		/// </summary>
		public int VxApiSetPrinterParam(int DeviceID, MultiLinePrintingGroup Group, MultiLinePrintingParameter PrintParameter, object PrintValue)
		{
			System.Diagnostics.Trace.WriteLine(BuildLogLineEntry(0, System.Reflection.MethodInfo.GetCurrentMethod().Name) + "Entered method.");
			int iReturn = 0;
			IntPtr pData = IntPtr.Zero;
			System.Diagnostics.Trace.WriteLine(BuildLogLineEntry(0, System.Reflection.MethodInfo.GetCurrentMethod().Name) + "Printing Parameter: " + PrintParameter.ToString() + ".");
			switch (PrintParameter)
			{
				case MultiLinePrintingParameter.Enable:
				case MultiLinePrintingParameter.TrailingEdge:
					bool bValue = (bool)PrintValue;
					// Marshal.SizeOf on a bool gives 4, so the block holds exactly the four bytes
					// that WriteInt32 stores below.
					pData = Marshal.AllocHGlobal(Marshal.SizeOf(bValue));
					int bData = 0;
					if (bValue == true)
					{
						bData = NativeMethods.TRUE;
					}
					else
					{
						bData = NativeMethods.FALSE;
					}
					Marshal.WriteInt32(pData, bData);
					iReturn = nativeMethods.SetPrinterParam(DeviceID, (int)Group, (int)PrintParameter, pData, Marshal.SizeOf(bData));
					break;
				case MultiLinePrintingParameter.Font:
					LOGFONT lTemp = new LOGFONT();
					pData = Marshal.AllocHGlobal(Marshal.SizeOf(lTemp));
					Font fnt = (Font)PrintValue;
					fnt.ToLogFont(lTemp);
					Marshal.StructureToPtr(lTemp, pData, true);
					iReturn = nativeMethods.SetPrinterParam(DeviceID, (int)Group, (int)PrintParameter, pData, Marshal.SizeOf(lTemp));
					break;
				case MultiLinePrintingParameter.Text:
				case MultiLinePrintingParameter.Image:
					string sValue = (string)PrintValue;
					pData = Marshal.StringToHGlobalAnsi(sValue);
					// The length passed is the character count without the terminating zero. For
					// example, "HELLO" passes 5, while its ANSI copy occupies 6 bytes.
					iReturn = nativeMethods.SetPrinterParam(DeviceID, (int)Group, (int)PrintParameter, pData, sValue.Length);
					break;
				case MultiLinePrintingParameter.TextPosition:
				case MultiLinePrintingParameter.ImgSrcType:
				case MultiLinePrintingParameter.ImagePosition:
				case MultiLinePrintingParameter.PrintQuality:
					int iValue = (int)PrintValue;
					pData = Marshal.AllocHGlobal(Marshal.SizeOf(iValue));
					Marshal.WriteInt32(pData, iValue);
					iReturn = nativeMethods.SetPrinterParam(DeviceID, (int)Group, (int)PrintParameter, pData, Marshal.SizeOf(iValue));
					break;
				case MultiLinePrintingParameter.Done:
					iReturn = nativeMethods.SetPrinterParam(DeviceID, (int)Group, (int)PrintParameter, IntPtr.Zero, 0);
					break;
			}
			System.Diagnostics.Trace.WriteLine(BuildLogLineEntry(0, System.Reflection.MethodInfo.GetCurrentMethod().Name) + "SetPrinterParam returned: " + iReturn.ToString() + ".");
			// Runs for every case. For Done and unlisted parameters pData is still IntPtr.Zero,
			// and FreeHGlobal does nothing for that value.
			Marshal.FreeHGlobal(pData);
			return iReturn;
		}

		/// <summary>
		/// The Font and strings are handed to the wrapper as managed objects, and the source-type
		/// enum is passed as an int.
		/// </summary>
		public int VxApiSendPrinterData(int DeviceID, int head, System.Drawing.Font theFont, string printtext, int position, string imagepath, int imageposition, PrintSource imageSourceType)
		{
			int ireturn = nativeMethods.SendPrinterData(DeviceID, head, theFont, printtext, position, imagepath, imageposition, (int)imageSourceType);
			return ireturn;
		}
		
		/// <summary>
		/// Forwards the byte array to SetTimeLeds, with the device id cast to uint.
		/// </summary>
		public int VxApiF2(int DeviceID, byte[] data)
		{
			int iReturn = nativeMethods.SetTimeLeds((uint)DeviceID, data);
			return iReturn;
		}
		
		/// <summary>
		/// Forwards to ImageCalibration, with the device id cast to uint.
		/// </summary>
		public int VxApiF50(int DeviceID)
		{
			int iReturn = nativeMethods.ImageCalibration((uint)DeviceID);
			return iReturn;
		}
		
		/// <summary>
		/// Returns the bool result of WriteFw directly; no success-code comparison applies.
		/// </summary>
		public bool VxApiF8001(int DeviceID, byte[] Firmware)
		{
			return nativeMethods.WriteFw(DeviceID, Firmware);
		}
		
		/// <summary>
		/// Returns the bool result of WriteFpga directly.
		/// </summary>
		public bool VxApiF8002(int DeviceID, byte[] Firmware)
		{
			return nativeMethods.WriteFpga(DeviceID, Firmware);
		}
		
		/// <summary>
		/// Returns the bool result of Reboot directly.
		/// </summary>
		public bool VxApiF104(int DeviceID)
		{
			return nativeMethods.Reboot(DeviceID);
		}

		public int GetCurrentThreadId()
		{
			return 0;
		}

		/// <summary>
		/// Builds the prefix shared by every trace line in this class: timestamp, assembly name,
		/// class name, process id, thread id, whether the thread is pooled, and the method name.
		/// The parts are joined by "&gt;&gt;&gt;" and end with the level and " - ", and callers
		/// append their message after that. Levels 0, 10, 20 and 40 map to INFO, WARN, ERR and
		/// FATAL, anything else to UNKN, and every call in this class passes 0.
		/// </summary>
		private String BuildLogLineEntry(int entrytype, string functionname)
		{
			string sEntryType = "";
			switch (entrytype)
			{
				case 0:
					sEntryType = "INFO";
					break;
				case 10:
					sEntryType = "WARN";
					break;
				case 20:
					sEntryType = "ERR";
					break;
				case 40:
					sEntryType = "FATAL";
					break;
				default:
					sEntryType = "UNKN";
					break;
			}
			// The arguments to Trace.WriteLine are evaluated before the call, so this work runs on
			// every logged step even when no trace listener records it.
			string logline = GetCurrentDateTimeStamp() + ">>>" + System.Reflection.Assembly.GetExecutingAssembly().GetName().Name + ">>>Class: " + this.GetType().Name + ">>>ProcessID: " + System.Diagnostics.Process.GetCurrentProcess().Id.ToString() + ">>>ThreadID: " + GetCurrentThreadId().ToString() + ">>>Pooled: " + System.Threading.Thread.CurrentThread.IsThreadPoolThread.ToString() + ">>>" + functionname + ">>>" + sEntryType + " - ";
			return logline;
		}

		/// <summary>
		/// Year, month and day are not zero-padded, while hours, minutes and seconds are padded to
		/// two digits and milliseconds to three, all joined by dots. For example, a time of 9:05:03
		/// plus 7 ms becomes 09.05.03.007.
		/// </summary>
		private String GetCurrentDateTimeStamp()
		{
			DateTime DTnow = DateTime.Now;
			return DTnow.Year.ToString() + "/" + DTnow.Month.ToString() + "/" + DTnow.Day.ToString() + " " + DTnow.Hour.ToString().PadLeft(2, '0') + "." + DTnow.Minute.ToString().PadLeft(2, '0') + "." + DTnow.Second.ToString().PadLeft(2, '0') + "." + DTnow.Millisecond.ToString().PadLeft(3, '0');
		}
		#endregion //"native methods wrapper"

		#region "Component Designer generated code"
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Native cleanup happens only on a disposing call with an initialised components
			// container. A finalizer-driven call skips ShutDown and FreeVApiLibrary.
			if (disposing)
			{
				if (components != null) 
				{
					// ShutDown runs before FreeVApiLibrary, so the shutdown call still goes
					// through the loaded library. It uses the handle that VxApiStartup stored.
					nativeMethods.ShutDown(activehandle);
					nativeMethods.FreeVApiLibrary();
					components.Dispose();
				}
			}
			// The base control releases its window handle here, after which no further WmSorterApi
			// messages can reach WndProc.
			base.Dispose(disposing);
		}
		
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void  InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion //"component designer generated code"
	}
}

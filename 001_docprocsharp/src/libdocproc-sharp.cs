/*
 * Wraps one native document-processor handle in a single shared instance. The constructor opens
 * the handle, and the rest of the class turns native callbacks into .NET events and exposes native
 * commands and settings as methods and properties. Callers reach the instance through
 * CurrentDocumentProcessor, which builds it on first use under a lock. Dispose closes the handle
 * and clears that slot, so a later access opens a fresh handle. Every command and property casts
 * Handle to IntPtr and passes it to an Interop function, so all of them need a live handle.
 * Variable-length string and byte properties first ask for a size, then read into a buffer of that
 * size, and throw BadHandleException only for DpError.BadHandle.
 */
using System;
using System.IO;

namespace libdocprocsharp
{
	/// <summary>
	/// Implements IDisposable so the handle opened in the constructor can be closed through
	/// Dispose. Because the constructor is protected internal, derived types can build an instance,
	/// but every construction still goes through the same instance counter.
	/// </summary>
	public class DocumentProcessorBase : IDisposable
	{
		/// <summary>
		/// Guards lazy creation in CurrentDocumentProcessor and teardown in Dispose, so clearing
		/// the slot and filling it cannot interleave inside their locked sections.
		/// </summary>
		private static object lockObj = new object();
		
		/// <summary>
		/// Holds the instance handed out by CurrentDocumentProcessor. It is null before first use
		/// and null again after that instance is disposed.
		/// </summary>
		private static DocumentProcessorBase documentProcessor = null;
		/// <summary>
		/// Counts live instances. Each constructor run adds one, and disposing the current instance
		/// takes one away, so building a second instance while one is live raises it to 2 and
		/// throws.
		/// </summary>
		private static int count = 0;

		/// <summary>
		/// One callback table shared by every instance. Because it sits in a static field, the
		/// delegates stored in it stay referenced for as long as the type is loaded, even while
		/// native code may still call them.
		/// </summary>
		private static DPCallbacks callbacks = new DPCallbacks();
		
		/// <summary>
		/// Every command and property reads this at call time and casts it to IntPtr, so assigning
		/// a different handle redirects all later native calls.
		/// </summary>
		public DocProcHandle Handle { get; set; }
		
		protected internal DocumentProcessorBase()
		{
			// Device enumeration runs before the handle is opened, and its result is discarded.
			Interop.getDPDevices();
			// The Runtime folder sits beside the executing assembly: an assembly loaded from
			// bin/lib.dll gives bin/Runtime. CreateDirectory does nothing if the folder already
			// exists.
			string destinationDir = Path.Combine (
					Path.GetDirectoryName (System.Reflection.Assembly.GetExecutingAssembly ().Location), "Runtime");
			
			Directory.CreateDirectory(destinationDir);
			// Opens a SmartSource handle with no open flags, passing the Runtime folder and a
			// Patching folder next to the assembly. The result is cast to DocProcHandle before
			// being stored.
			Handle = (DocProcHandle) Interop.DPOpenHandle (DeviceType.SmartSource, destinationDir, 
				Path.Combine (
					Path.GetDirectoryName (System.Reflection.Assembly.GetExecutingAssembly ().Location), "Patching"), DPOpenFlags.None);
			// Recomputed from the same assembly location, so this path equals the Patching path
			// already passed to DPOpenHandle. CreateDirectory leaves an existing folder in place.
			string patchingDir = Path.Combine (
					Path.GetDirectoryName (System.Reflection.Assembly.GetExecutingAssembly ().Location), "Patching");
			Directory.CreateDirectory(patchingDir);
			// Interlocked makes the increment atomic even if two threads construct at once, and
			// the test below reads the shared total.
			System.Threading.Interlocked.Increment(ref count);
			// Trace: the first instance moves count from 0 to 1 and passes. A second instance
			// built before the first is disposed makes it 2 and throws. After Dispose brings count
			// back to 0, the next construction reaches 1 again and passes.
			if (count > 1)
			{
				throw new System.Exception("More than one DocumentProcessor classes have been instantiated. This indicates an internal error.");
			}
			
			// Binding has to come before DPSetCallBacks so that the table handed to native code
			// already holds delegates to this instance's forwarders. A later instance rebinds the
			// same shared table to itself.
			SetEventTable(callbacks);
			
			Interop.DPSetCallBacks((IntPtr) Handle, callbacks);
		}
		
		/// <summary>
		/// Double-checked lazy creation. The unlocked read returns quickly once an instance exists,
		/// and the second test inside the lock stops two threads that both saw null from each
		/// constructing one.
		/// </summary>
		public static DocumentProcessorBase CurrentDocumentProcessor 
		{
			get
			{
				if (documentProcessor != null)
					return documentProcessor;
				// Only threads that found the slot empty pay for the lock. After creation, every
				// access returns through the unlocked test above.
				lock(lockObj)
				{
					if (documentProcessor == null)
						documentProcessor = new DocumentProcessorBase();
					return documentProcessor;
				}
			}
		}
		
		/// <summary>
		/// Formats the handle through its own ToString, for example "[DocumentProcessor:
		/// handle=...]" with the handle's text filled in.
		/// </summary>
		public override string ToString ()
		{
			return string.Format ("[DocumentProcessor: handle={0}]", Handle);
		}
		
		/// <summary>
		/// Each of the nineteen native callback slots gets a delegate to the matching private
		/// forwarder below. All of them are bound to this instance, so the public events fire on
		/// the object that called this method.
		/// </summary>
		private void SetEventTable(DPCallbacks callbacks)
		{
			callbacks.Connected = new ConnectedDelegate(ConnectedInternal);
			callbacks.Disconnected = new DisconnectedDelegate(DisconnectedInternal);
			callbacks.DocComplete = new DocCompleteDelegate(DocCompleteInternal);
			callbacks.DocImageComplete = new DocImageCompleteDelegate(DocImageCompleteInternal);
			callbacks.DocImageSnippetComplete = new DocImageSnippetCompleteDelegate(DocImageSnippetCompleteInternal);
			callbacks.DocReadComplete = new DocReadCompleteDelegate(DocReadCompleteInternal);
			callbacks.ExceptionComplete = new ExceptionCompleteDelegate(ExceptionCompleteInternal);
			callbacks.ExceptionInProgress = new ExceptionInProgressDelegate(ExceptionInProgressInternal);
			callbacks.FlowStopped = new FlowStoppedDelegate(FlowStoppedInternal);
			callbacks.HopperEmpty = new HopperEmptyDelegate(HopperEmptyInternal);
			callbacks.Idle = new IdleDelegate(IdleInternal);
			callbacks.MachineDead = new MachineDeadDelegate(MachineDeadInternal);
			callbacks.PoweredDown = new PoweredDownDelegate(PoweredDownInternal);
			callbacks.PoweredUp = new PoweredUpDelegate(PoweredUpInternal);
			callbacks.PoweringUp = new PoweringUpDelegate(PoweringUpInternal);
			callbacks.Readying = new ReadyingDelegate(ReadyingInternal);
			callbacks.ReadyToProcess = new ReadyToProcessDelegate(ReadyToProcessInternal);
			callbacks.StateException = new StateExceptionDelegate(StateExceptionInternal);
			callbacks.Warning = new WarningDelegate(WarningInternal);
		}

		/// <summary>
		/// Each public event is raised only through its private forwarder, which the callback table
		/// points at. When a forwarder has no subscribers, the notification is dropped silently.
		/// </summary>
		public event ConnectedDelegate Connected;
		
		/// <summary>
		/// Passes the native handle argument through unchanged, so subscribers receive the raw
		/// IntPtr rather than a DocProcHandle.
		/// </summary>
		private void ConnectedInternal(IntPtr handle)
		{
			if (Connected != null)
				Connected(handle);
		}

		public event DisconnectedDelegate Disconnected;
		
		private void DisconnectedInternal(IntPtr handle)
		{
			if (Disconnected != null)
				Disconnected(handle);
		}

		public event DocCompleteDelegate DocComplete;
		
		private void DocCompleteInternal(IntPtr handle)
		{
			if (DocComplete != null)
				DocComplete(handle);
		}

		public event DocImageCompleteDelegate DocImageComplete;
		
		private void DocImageCompleteInternal(IntPtr handle)
		{
			if (DocImageComplete != null)
				DocImageComplete(handle);
		}

		public event DocImageSnippetCompleteDelegate DocImageSnippetComplete;
		
		private void DocImageSnippetCompleteInternal(IntPtr handle)
		{
			if (DocImageSnippetComplete != null)
				DocImageSnippetComplete(handle);
		}

		public event DocReadCompleteDelegate DocReadComplete;
		
		private void DocReadCompleteInternal(IntPtr handle)
		{
			if (DocReadComplete != null)
				DocReadComplete(handle);
		}

		public event ExceptionCompleteDelegate ExceptionComplete;
		
		private void ExceptionCompleteInternal(IntPtr handle)
		{
			if (ExceptionComplete != null)
				ExceptionComplete(handle);
		}

		public event ExceptionInProgressDelegate ExceptionInProgress;
		
		private void ExceptionInProgressInternal(IntPtr handle)
		{
			if (ExceptionInProgress != null)
				ExceptionInProgress(handle);
		}

		public event FlowStoppedDelegate FlowStopped;
		private void FlowStoppedInternal(IntPtr handle)
		{
			if (FlowStopped != null)
				FlowStopped(handle);
		}

		public event HopperEmptyDelegate HopperEmpty;
		
		private void HopperEmptyInternal(IntPtr handle)
		{
			if (HopperEmpty != null)
				HopperEmpty(handle);
		}

		public event IdleDelegate Idle;
		
		private void IdleInternal(IntPtr handle)
		{
			if (Idle != null)
				Idle(handle);
		}

		public event MachineDeadDelegate MachineDead;
		
		private void MachineDeadInternal(IntPtr handle)
		{
			if (MachineDead != null)
				MachineDead(handle);
		}

		public event PoweredDownDelegate PoweredDown;
		
		private void PoweredDownInternal(IntPtr handle)
		{
			if (PoweredDown != null)
				PoweredDown(handle);
		}

		public event PoweredUpDelegate PoweredUp;
		
		private void PoweredUpInternal(IntPtr handle)
		{
			if (PoweredUp != null)
				PoweredUp(handle);
		}

		public event PoweringUpDelegate PoweringUp;
		
		private void PoweringUpInternal(IntPtr handle)
		{
			if (PoweringUp != null)
				PoweringUp(handle);
		}

		public event ReadyingDelegate Readying;
		
		private void ReadyingInternal(IntPtr handle)
		{
			if (Readying != null)
				Readying(handle);
		}

		public event ReadyToProcessDelegate ReadyToProcess;
		
		private void ReadyToProcessInternal(IntPtr handle)
		{
			if (ReadyToProcess != null)
				ReadyToProcess(handle);
		}

		public event StateExceptionDelegate StateException;
		
		/// <summary>
		/// This is the only forwarder that carries more than the handle: it passes the state,
		/// method and message strings to subscribers in the same order the native callback supplies
		/// them.
		/// </summary>
		private void StateExceptionInternal(IntPtr handle, string sState, string sMethod, string sMessage)
		{
			if (StateException != null)
				StateException(handle, sState, sMethod, sMessage);
		}

		public event WarningDelegate Warning;
		
		private void WarningInternal(IntPtr handle)
		{
			if (Warning != null)
				Warning(handle);
		}

		#region IDisposable implementation
		/// <summary>
		/// Only the instance stored in documentProcessor closes anything. Disposing any other
		/// instance, or disposing the current one a second time, returns at the first check.
		/// </summary>
		public void Dispose ()
		{
			lock (lockObj)
			{
				if (documentProcessor != this)
					return;
				// The handle is closed before the slot is cleared, so the next
				// CurrentDocumentProcessor access builds a new instance with a newly opened
				// handle.
				Interop.DPCloseHandle((IntPtr) Handle);
				documentProcessor = null;
				// Brings count back down so the next construction passes the single-instance check
				// in the constructor.
				System.Threading.Interlocked.Decrement(ref count);
			}
		}
		#endregion

		#region Methods
		
		/// <summary>
		/// Commands return the native DpError as it is and never throw on it, unlike the string and
		/// byte getters. Callers must test the result themselves.
		/// </summary>
		public DpError DocAccept()
		{
			return Interop.DPDocAccept((IntPtr) Handle);
		}
		
		public DpError DocProcess()
		{
			return Interop.DPDocProcess((IntPtr) Handle);
		}
		
		public DpError FlowStart(FlowMode mode)
		{
			return Interop.DPFlowStart ((IntPtr) this.Handle, mode);
		}
		
		public DpError FlowStop()
		{
			return Interop.DPFlowStop((IntPtr) Handle);
		}
		
		public DpError GoIdle()
		{
			return Interop.DPGoIdle((IntPtr) Handle);
		}
		
		public DpError GoReadyToProcess()
		{
			return Interop.DPGoReadyToProcess((IntPtr) Handle);
		}
		
		public DpError ImageEndOfFile()
		{
			return Interop.DPImageEndOfFile((IntPtr) Handle);
		}
		
		public DpError PowerDown()
		{
			return Interop.DPPowerDown((IntPtr) Handle);
		}
		
		public DpError PowerUp()
		{
			return Interop.DPPowerUp((IntPtr) Handle);
		}
		
		public DpError ResumeFeeding()
		{
			return Interop.DPResumeFeeding((IntPtr) Handle);
		}
		
		public DpError SetLED ()
		{
			return Interop.DPSetLED((IntPtr) Handle);
		}
	
		#endregion
		
		#region Options
		/// <summary>
		/// Two-call read: first a size query with no buffer, then a fill into a buffer of that size
		/// that also reports how many bytes were actually written.
		/// </summary>
		public byte [] cAppDocData
		{
			get 
			{ 
				int buffSize = Interop.getDPcAppDocData((IntPtr) Handle, IntPtr.Zero, 0);

				byte [] buffer = new byte[buffSize];
				uint actualSize = 0;
				var output = Interop.getDPcAppDocData((IntPtr) Handle, buffer, out actualSize);
				// Only BadHandle is turned into an exception. Other DpError values are not
				// checked, and the result is built from whatever actualSize holds.
				if (output == DpError.BadHandle)
				{
					throw new BadHandleException((IntPtr)Handle);
				}
				// Trims the buffer to the written length: with buffSize 64 and actualSize 10, the
				// 64-byte buffer becomes a new 10-byte array.
				var actual = new byte[actualSize];
				
				Buffer.BlockCopy(buffer, 0, actual, 0, actual.Length);
				
				return actual;
			}
			set 
			{ 
				// Unlike rDoubleDocAdcs, no length is passed with the array.
				Interop.setDPcAppDocData((IntPtr) Handle, value);
			}
		}
		
		public uint cAppDocDIN
		{
			get 
			{ 
				return Interop.getDPcAppDocDIN((IntPtr) Handle);
			}
			set 
			{ 
				Interop.setDPcAppDocDIN((IntPtr) Handle, value);
			}
		}
		
		public uint cDocCompleteDevInfo
		{
			get 
			{ 
				return Interop.getDPcDocCompleteDevInfo((IntPtr) Handle);
			}
			set 
			{ 
				Interop.setDPcDocCompleteDevInfo((IntPtr) Handle, value);
			}
		}
		
		/// <summary>
		/// Uses the same size-then-fill steps as cAppDocData, but fills a StringBuilder whose
		/// starting capacity is the queried size. The returned string is whatever the builder holds
		/// after the fill.
		/// </summary>
		public string epExceptionCode
		{
			get 
			{ 
				int buffSize = Interop.getDPepExceptionCode((IntPtr) Handle, IntPtr.Zero, 0);
				
				var builder = new System.Text.StringBuilder(buffSize);
				
				var result = Interop.getDPepExceptionCode((IntPtr) Handle, builder);
				// As with the byte properties, only BadHandle throws. Any other error still
				// returns the builder's current text, which can be empty.
				if (result == DpError.BadHandle)
				{
					throw new BadHandleException((IntPtr) Handle);
				}
				
				return builder.ToString();
			}
			set 
			{ 
				Interop.setDPepExceptionCode((IntPtr) Handle, value);
			}
		}
		
		public uint epExceptionDevice
		{
			get 
			{ 
				return Interop.getDPepExceptionDevice((IntPtr) Handle);
			}
			set 
			{ 
				Interop.setDPepExceptionDevice((IntPtr) Handle, value);
			}
		}
		
		public uint epExceptionType
		{
			get 
			{ 
				return Interop.getDPepExceptionType((IntPtr) Handle);
			}
			set 
			{ 
				Interop.setDPepExceptionType((IntPtr) Handle, value);
			}
		}
		
		public string iEndFontSetup
		{
			get 
			{ 
				int buffSize = Interop.getDPiEndFontSetup((IntPtr) Handle, IntPtr.Zero, 0);
				
				var builder = new System.Text.StringBuilder(buffSize);
				
				var result = Interop.getDPiEndFontSetup((IntPtr) Handle, builder);
				
				if (result == DpError.BadHandle)
				{
					throw new BadHandleException((IntPtr)Handle);
				}
				
				
				return builder.ToString();
			}
			set 
			{ 
				Interop.setDPiEndFontSetup((IntPtr) Handle, value);
			}
		}
		
		public uint iOptions
		{
			get 
			{ 
				return Interop.getDPiOptions((IntPtr) Handle);
			}
			set 
			{ 
				Interop.setDPiOptions((IntPtr) Handle, value);
			}
		}
		
		/// <summary>
		/// The image properties are read-only pairs: a size and a raw IntPtr into native memory.
		/// The wrapper copies nothing, so reading an image means using each Ptr together with its
		/// matching Size.
		/// </summary>
		public uint img1FrontSize
		{
			get 
			{ 
				return Interop.getDPimg1FrontSize((IntPtr) Handle);
			}
		}
		
		public IntPtr img1FrontPtr
		{
			get 
			{ 
				return Interop.getDPimg1FrontPtr((IntPtr) Handle);
			}
		}
		
		public uint img1RearSize
		{
			get 
			{ 
				return Interop.getDPimg1RearSize((IntPtr) Handle);
			}
		}
		
		public IntPtr img1RearPtr
		{
			get 
			{ 
				return Interop.getDPimg1RearPtr((IntPtr) Handle);
			}
		}
		
		public uint img2FrontSize
		{
			get 
			{ 
				return Interop.getDPimg2FrontSize((IntPtr) Handle);
			}
		}
		
		public IntPtr img2FrontPtr
		{
			get 
			{ 
				return Interop.getDPimg2FrontPtr((IntPtr) Handle);
			}
		}
		
		public uint img2RearSize
		{
			get 
			{ 
				return Interop.getDPimg2RearSize((IntPtr) Handle);
			}
		}
		
		public IntPtr img2RearPtr
		{
			get 
			{ 
				return Interop.getDPimg2RearPtr((IntPtr) Handle);
			}
		}
		
		/// <summary>
		/// The snippet pair follows the same pattern: the byte count and the native pointer are
		/// read with separate native calls.
		/// </summary>
		public uint imgSnippetSize
		{
			get 
			{ 
				return Interop.getDPimgSnippetSize((IntPtr) Handle);
			}
		}
		
		public IntPtr imgSnippetPtr
		{
			get 
			{ 
				return Interop.getDPimgSnippetPtr((IntPtr) Handle);
			}
		}
		
		
		public string iImgCarSetupFilePath
		{
			get 
			{ 
				int buffSize = Interop.getDPiImgCarSetupFilePath((IntPtr) Handle, IntPtr.Zero, 0);
				
				var builder = new System.Text.StringBuilder(buffSize);
				
				var result = Interop.getDPiImgCarSetupFilePath((IntPtr) Handle, builder);
				if (result == DpError.BadHandle)
				{
					throw new BadHandleException((IntPtr)Handle);
				}
				
				
				return builder.ToString();
			}
			set 
			{ 
				Interop.setDPiImgCarSetupFilePath((IntPtr) Handle, value);
			}
		}
		
		/// <summary>
		/// Same string read as epExceptionCode. The setter hands the new directory text straight to
		/// the native setter.
		/// </summary>
		public string iImgImageDirectory
		{
			get 
			{ 
				int buffSize = Interop.getDPiImgImageDirectory((IntPtr) Handle, IntPtr.Zero, 0);
				
				var builder = new System.Text.StringBuilder(buffSize);
				
				var result = Interop.getDPiImgImageDirectory((IntPtr) Handle, builder);
				if (result == DpError.BadHandle)
				{
					throw new BadHandleException((IntPtr)Handle);
				}
				
				
				return builder.ToString();
			}
			set 
			{ 
				Interop.setDPiImgImageDirectory((IntPtr) Handle, value);
			}
		}
		
		public uint iMandatoryDevices
		{
			get 
			{ 
				return Interop.getDPiMandatoryDevices((IntPtr) Handle);
			}
			set 
			{ 
				Interop.setDPiMandatoryDevices((IntPtr) Handle, value);
			}
		}
		
		public uint imgDocId
		{
			get 
			{ 
				return Interop.getDPimgDocId((IntPtr) Handle);
			}
			set 
			{ 
				Interop.setDPimgDocId((IntPtr) Handle, value);
			}
		}
		
		public uint imgSorterId
		{
			get 
			{ 
				return Interop.getDPimgSorterId((IntPtr) Handle);
			}
			set 
			{ 
				Interop.setDPimgSorterId((IntPtr) Handle, value);
			}
		}
		
		public uint iOutputXML
		{
			get 
			{ 
				return Interop.getDPiOutputXML((IntPtr) Handle);
			}
			set 
			{ 
				Interop.setDPiOutputXML((IntPtr) Handle, value);
			}
		}
		
		public string iRdrFontLoadPath
		{
			get 
			{ 
				int buffSize = Interop.getDPiRdrFontLoadPath((IntPtr) Handle, IntPtr.Zero, 0);
				
				var builder = new System.Text.StringBuilder(buffSize);
				
				var result = Interop.getDPiRdrFontLoadPath((IntPtr) Handle, builder);
				if (result == DpError.BadHandle)
				{
					throw new BadHandleException((IntPtr)Handle);
				}
				
				
				return builder.ToString();
			}
			set 
			{ 
				Interop.setDPiRdrFontLoadPath((IntPtr) Handle, value);
			}
		}
		
		public uint ledState
		{
			get 
			{ 
				return Interop.getDPledState((IntPtr) Handle);
			}
			set 
			{ 
				Interop.setDPledState((IntPtr) Handle, value);
			}
		}
		
		public uint nextEndRearOptions
		{
			get 
			{ 
				return Interop.getDPnextEndRearOptions((IntPtr) Handle);
			}
			set 
			{ 
				Interop.setDPnextEndRearOptions((IntPtr) Handle, value);
			}
		}

		public uint nextEndRearPosition
		{
			get 
			{ 
				return Interop.getDPnextEndRearPosition((IntPtr) Handle);
			}
			set 
			{ 
				Interop.setDPnextEndRearPosition((IntPtr) Handle, value);
			}
		}
		
		public uint nextEndRearFontNumber
		{
			get 
			{ 
				return Interop.getDPnextEndRearFontNumber((IntPtr) Handle);
			}
			set 
			{ 
				Interop.setDPnextEndRearFontNumber((IntPtr) Handle, value);
			}
		}
		
		/// <summary>
		/// Each of the four line properties is its own native field, read with the size-then-fill
		/// pattern. Setting one calls only its own native setter and leaves the others untouched.
		/// </summary>
		public string nextEndRearLine1
		{
			get 
			{ 
				int buffSize = Interop.getDPnextEndRearLine1((IntPtr) Handle, IntPtr.Zero, 0);
				
				var builder = new System.Text.StringBuilder(buffSize);
				
				var result = Interop.getDPnextEndRearLine1((IntPtr) Handle, builder);
				if (result == DpError.BadHandle)
				{
					throw new BadHandleException((IntPtr) Handle);
				}
				
				
				return builder.ToString();
			}
			set 
			{ 
				Interop.setDPnextEndRearLine1((IntPtr) Handle, value);
			}
		}
		
		public string nextEndRearLine2
		{
			get 
			{ 
				int buffSize = Interop.getDPnextEndRearLine2((IntPtr) Handle, IntPtr.Zero, 0);
				
				var builder = new System.Text.StringBuilder(buffSize);
				
				var result = Interop.getDPnextEndRearLine2((IntPtr) Handle, builder);
				if (result == DpError.BadHandle)
				{
					throw new BadHandleException((IntPtr) Handle);
				}
				
				
				return builder.ToString();
			}
			set 
			{ 
				Interop.setDPnextEndRearLine2((IntPtr) Handle, value);
			}
		}
		
		public string nextEndRearLine3
		{
			get 
			{ 
				int buffSize = Interop.getDPnextEndRearLine3((IntPtr) Handle, IntPtr.Zero, 0);
				
				var builder = new System.Text.StringBuilder(buffSize);
				
				var result = Interop.getDPnextEndRearLine3((IntPtr) Handle, builder);
				if (result == DpError.BadHandle)
				{
					throw new BadHandleException((IntPtr) Handle);
				}
				
				
				return builder.ToString();
			}
			set 
			{ 
				Interop.setDPnextEndRearLine3((IntPtr) Handle, value);
			}
		}
		
		public string nextEndRearLine4
		{
			get 
			{ 
				int buffSize = Interop.getDPnextEndRearLine4((IntPtr) Handle, IntPtr.Zero, 0);
				
				var builder = new System.Text.StringBuilder(buffSize);
				
				var result = Interop.getDPnextEndRearLine4((IntPtr) Handle, builder);
				if (result == DpError.BadHandle)
				{
					throw new BadHandleException((IntPtr) Handle);
				}
				
				
				return builder.ToString();
			}
			set 
			{ 
				Interop.setDPnextEndRearLine4((IntPtr) Handle, value);
			}
		}
		
		public uint nextEndRearLogoNumber
		{
			get 
			{ 
				return Interop.getDPnextEndRearLogoNumber((IntPtr) Handle);
			}
			set 
			{ 
				Interop.setDPnextEndRearLogoNumber((IntPtr) Handle, value);
			}
		}

		/// <summary>
		/// These one-line accessors behave like the expanded ones above: each get and each set is a
		/// single native call on the current Handle.
		/// </summary>
		public uint pAppDocDIN 
		{
			get { return Interop.getDPpAppDocDIN((IntPtr) Handle); }
			set { Interop.setDPpAppDocDIN((IntPtr) Handle, value); }
		}
		
		public uint pImgOptions
		{
			get { return Interop.getDPpImgOptions((IntPtr) this.Handle); }
			set { Interop.setDPpImgOptions((IntPtr) Handle, value); }
		}
		
		public uint pSorterId 
		{
			get { return Interop.getDPpSorterId((IntPtr) Handle); }
			set { Interop.setDPpSorterId((IntPtr) Handle, value); }
		}
		
		public uint pImgCarDocType 
		{
			get { return Interop.getDPpImgCarDocType((IntPtr) Handle); }
			set { Interop.setDPpImgCarDocType((IntPtr) Handle, value); }
		}
		
		public uint pStkPocket 
		{
			get { return Interop.getDPpStkPocket((IntPtr) Handle); }
			set { Interop.setDPpStkPocket((IntPtr) Handle, value); }
		}
		
		public uint pEndRearOptions
		{
			get { return Interop.getDPpEndRearOptions((IntPtr) Handle); }
			set { Interop.setDPpEndRearOptions((IntPtr) Handle, value); }
		}

		public uint pEndRearPosition
		{
			get { return Interop.getDPpEndRearPosition((IntPtr) Handle); }
			set { Interop.setDPpEndRearPosition((IntPtr) Handle, value); }
		}
		
		public uint pEndRearFontNumber
		{
			get { return Interop.getDPpEndRearFontNumber((IntPtr) Handle); }
			set { Interop.setDPpEndRearFontNumber((IntPtr) Handle, value); }
		}
		
		/// <summary>
		/// The same four-line string pattern as nextEndRearLine1 to nextEndRearLine4, but backed by
		/// a separate set of native getters and setters.
		/// </summary>
		public string pEndRearLine1
		{
			get 
			{ 
				int buffSize = Interop.getDPpEndRearLine1((IntPtr) Handle, IntPtr.Zero, 0);
				
				var builder = new System.Text.StringBuilder(buffSize);
				
				var result = Interop.getDPpEndRearLine1((IntPtr) Handle, builder);
				
				if (result == DpError.BadHandle)
				{
					throw new BadHandleException((IntPtr)Handle);
				}
				
				return builder.ToString();
			}
			set { Interop.setDPpEndRearLine1((IntPtr) Handle, value); }
		}
		
		public string pEndRearLine2
		{
			get 
			{ 
				int buffSize = Interop.getDPpEndRearLine2((IntPtr) Handle, IntPtr.Zero, 0);
				
				var builder = new System.Text.StringBuilder(buffSize);
				
				var result = Interop.getDPpEndRearLine2((IntPtr) Handle, builder);
				
				if (result == DpError.BadHandle)
				{
					throw new BadHandleException((IntPtr)Handle);
				}
				
				return builder.ToString();
			}
			set { Interop.setDPpEndRearLine2((IntPtr) Handle, value); }
		}
		
		public string pEndRearLine3
		{
			get 
			{ 
				int buffSize = Interop.getDPpEndRearLine3((IntPtr) Handle, IntPtr.Zero, 0);
				
				var builder = new System.Text.StringBuilder(buffSize);
				
				var result = Interop.getDPpEndRearLine3((IntPtr) Handle, builder);
				
				if (result == DpError.BadHandle)
				{
					throw new BadHandleException((IntPtr)Handle);
				}
				
				return builder.ToString();
			}
			set { Interop.setDPpEndRearLine3((IntPtr) Handle, value); }
		}
		
		public string pEndRearLine4
		{
			get 
			{ 
				int buffSize = Interop.getDPpEndRearLine4((IntPtr) Handle, IntPtr.Zero, 0);
				
				var builder = new System.Text.StringBuilder(buffSize);
				
				var result = Interop.getDPpEndRearLine4((IntPtr) Handle, builder);
				
				if (result == DpError.BadHandle)
				{
					throw new BadHandleException((IntPtr)Handle);
				}
				
				return builder.ToString();
			}
			set { Interop.setDPpEndRearLine4((IntPtr) Handle, value); }
		}
		
		public uint pEndRearLogoNumber
		{
			get { return Interop.getDPpEndRearLogoNumber((IntPtr) Handle); }
			set { Interop.setDPpEndRearLogoNumber((IntPtr) Handle, value); }
		}

		public uint pStmpOptions
		{
			get { return Interop.getDPpStmpOptions((IntPtr) this.Handle); }
			set { Interop.setDPpStmpOptions((IntPtr) Handle, value); }
		}

		/// <summary>
		/// The native value is an unsigned flag. Any nonzero value reads as true (2 gives true),
		/// and writing stores 1 for true and 0 for false.
		/// </summary>
		public bool pupRemapCharsAbove80Hex
		{
			get { return Interop.getDPpupRemapCharsAbove80Hex((IntPtr) this.Handle) != 0; }
			set { Interop.setDPpupRemapCharsAbove80Hex((IntPtr) Handle, (uint) (value ? 1 : 0)); }
		}

		public uint rRdrDocStatus
		{
			get { return Interop.getDPrRdrDocStatus((IntPtr) Handle); }
			set { Interop.setDPrRdrDocStatus((IntPtr) Handle, value); }
		}
		
		/// <summary>
		/// Same trimmed two-call byte read as cAppDocData, with BadHandle as the only result that
		/// throws.
		/// </summary>
		public byte [] rDoubleDocAdcs
		{
			get { 
				int buffSize = Interop.getDPrDoubleDocAdcs((IntPtr) Handle, IntPtr.Zero, 0);
				
				byte [] buffer = new byte[buffSize];
				uint actualSize = 0;
				var output = Interop.getDPrDoubleDocAdcs((IntPtr) Handle, buffer, out actualSize);
				if (output == DpError.BadHandle)
				{
					throw new BadHandleException((IntPtr)Handle);
				}
				var actual = new byte[actualSize];
				
				Buffer.BlockCopy(buffer, 0, actual, 0, actual.Length);
				
				return actual; }
			set 
			{
				// The length comes from value.Length, so assigning null throws
				// NullReferenceException before the native call is reached.
				Interop.setDPrDoubleDocAdcs((IntPtr) Handle, value, (uint) value.Length);
			}
		
		}
		
		/// <summary>
		/// Each of the three code-line properties is read and written independently through its own
		/// native getter and setter pair.
		/// </summary>
		public string rRdr1CodeLine
		{
			get 
			{ 
				int buffSize = Interop.getDPrRdr1CodeLine((IntPtr) Handle, IntPtr.Zero, 0);
				
				var builder = new System.Text.StringBuilder(buffSize);
				
				var result = Interop.getDPrRdr1CodeLine((IntPtr) Handle, builder);
				if (result == DpError.BadHandle)
				{
					throw new BadHandleException((IntPtr) Handle);
				}
				
				return builder.ToString();
			}
			set { Interop.setDPrRdr1CodeLine((IntPtr) Handle, value); }
		}
		
		public string rRdr2CodeLine
		{
			get 
			{ 
				int buffSize = Interop.getDPrRdr2CodeLine((IntPtr) Handle, IntPtr.Zero, 0);
				
				var builder = new System.Text.StringBuilder(buffSize);
				
				var result = Interop.getDPrRdr2CodeLine((IntPtr) Handle, builder);
				if (result == DpError.BadHandle)
				{
					throw new BadHandleException((IntPtr) Handle);
				}
				
				return builder.ToString();
			}
			set { Interop.setDPrRdr2CodeLine((IntPtr) Handle, value); }
		}
		
		public string rRdr3CodeLine
		{
			get 
			{ 
				int buffSize = Interop.getDPrRdr3CodeLine((IntPtr) Handle, IntPtr.Zero, 0);
				
				var builder = new System.Text.StringBuilder(buffSize);
				
				var result = Interop.getDPrRdr3CodeLine((IntPtr) Handle, builder);
				if (result == DpError.BadHandle)
				{
					throw new BadHandleException((IntPtr) Handle);
				}
				
				return builder.ToString();
			}
			set { Interop.setDPrRdr3CodeLine((IntPtr) Handle, value); }
		}
		
		/// <summary>
		/// The counts are writable as well as readable, so assigning a value such as 0 stores it
		/// through the native setter.
		/// </summary>
		public uint rRdr1CantReadCount
		{
			get { return Interop.getDPrRdr1CantReadCount((IntPtr) Handle); }
			set { Interop.setDPrRdr1CantReadCount((IntPtr) Handle, value); }
		}
		
		public uint rRdr2CantReadCount
		{
			get { return Interop.getDPrRdr2CantReadCount((IntPtr) Handle); }
			set { Interop.setDPrRdr2CantReadCount((IntPtr) Handle, value); }
		}
		
		public uint rRdr3CantReadCount
		{
			get { return Interop.getDPrRdr3CantReadCount((IntPtr) Handle); }
			set { Interop.setDPrRdr3CantReadCount((IntPtr) Handle, value); }
		}
		
		public uint rRdrDocId 
		{
			get { return Interop.getDPrRdrDocId((IntPtr) Handle); }
			set { Interop.setDPrRdrDocId((IntPtr) Handle, value); }
		}
		
		public uint rSorterId 
		{
			get { return Interop.getDPrSorterId((IntPtr) Handle); }
			set { Interop.setDPrSorterId((IntPtr) Handle, value); }
		}
		
		public uint tSorterId 
		{
			get { return Interop.getDPtSorterId((IntPtr) Handle); }
			set { Interop.setDPtSorterId((IntPtr) Handle, value); }
		}
		
		public uint tTrackState
		{
			get { return Interop.getDPtTrackState((IntPtr) Handle); }
			set { Interop.setDPtTrackState((IntPtr) Handle, value); }
		}

		/// <summary>
		/// Like the other uint properties, no error is reported here: the getter returns the native
		/// value directly, and the setter's outcome is not surfaced.
		/// </summary>
		public uint wAlert
		{
			get { return Interop.getDPwAlert((IntPtr) Handle); }
			set { Interop.setDPwAlert((IntPtr) Handle, value); }
		}
		
		#endregion
	}
}

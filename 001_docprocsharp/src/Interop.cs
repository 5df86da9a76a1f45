/*
 * Declares P/Invoke bindings to the native DocProc.dll library, all using the cdecl calling
 * convention, plus a few managed overloads that fill in buffer lengths. Except for device
 * enumeration, every call takes as its first argument the IntPtr handle returned by DPOpenHandle;
 * DPCloseHandle also takes that handle. Most entries come in get/set pairs on a per-handle field:
 * numbers travel as uint, text through StringBuilder or string, binary data through byte arrays,
 * and image memory as raw IntPtr addresses. getDPDevices uses two calls: the first asks only for a
 * count, then an array of that size is pinned and filled.
 */
using System;
using System.Runtime.InteropServices;
using System.Linq;
using System.Text;

namespace libdocprocsharp
{
	/// <summary>
	/// Holds only constants and static methods, so it has no state of its own; any state lives
	/// behind the native handles. Each managed overload forwards to an extern with the same name,
	/// supplying a length taken from the builder's Capacity or the array's Length.
	/// </summary>
	public static class Interop
	{
		/// <summary>
		/// The runtime loads this library lazily, on the first call to any import, so a missing DLL
		/// shows up as DllNotFoundException at that first call rather than when the class is first
		/// touched.
		/// </summary>
		private const string LibName = "DocProc.dll";

		/// <summary>
		/// Attribute arguments must be compile-time constants, which is why this is a const;
		/// changing it changes the calling convention of every import in the class at once, and it
		/// must match how the native exports were built or the stack is unbalanced.
		/// </summary>
		public const CallingConvention Cvention = CallingConvention.Cdecl;

		/// <summary>
		/// Without an EntryPoint, the runtime binds to the native export whose name matches the C#
		/// method name exactly, so renaming any such method here breaks the binding with
		/// EntryPointNotFoundException on its first call.
		/// </summary>
		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern IntPtr DPOpenHandle();

		/// <summary>
		/// The C# name differs from the export, so EntryPoint names DPOpenHandleEx explicitly; the
		/// two string arguments are marshalled as null-terminated strings using the default
		/// DllImport character set, and the two enum arguments as their underlying integer values.
		/// </summary>
		[DllImport(LibName, EntryPoint = "DPOpenHandleEx", CallingConvention = Cvention)]
		public static extern IntPtr DPOpenHandle(DeviceType type, string trkBaseWrite, string trkBaseConfig, DPOpenFlags openFlags);

		/// <summary>
		/// Returns void, so this signature gives no way to detect a failed close.
		/// </summary>
		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern void DPCloseHandle(IntPtr handle);

		/// <summary>
		/// Bound by name, so the lowercase "l" in Getlast has to stay exactly as the export spells
		/// it.
		/// </summary>
		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError DPGetlastError(IntPtr handle);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError DPSetCallBacks(IntPtr handle, DPCallbacks callbacks);

		/// <summary>
		/// The action calls from here through DPSetLED take only the handle and report their
		/// outcome as a DpError value rather than throwing, so callers must check the return
		/// themselves.
		/// </summary>
		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError DPDocAccept(IntPtr handle);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError DPDocProcess(IntPtr handle);

		/// <summary>
		/// FlowMode is passed by value as its underlying integer, so its members must keep the
		/// numbers the native side expects.
		/// </summary>
		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError DPFlowStart(IntPtr handle, FlowMode mode);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError DPFlowStop(IntPtr handle);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError DPGoIdle(IntPtr handle);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError DPGoReadyToProcess(IntPtr handle);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError DPImageEndOfFile(IntPtr handle);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError DPPowerDown(IntPtr handle);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError DPPowerUp(IntPtr handle);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError DPResumeFeeding(IntPtr handle);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError DPSetLED(IntPtr handle);

		/// <summary>
		/// Untyped overload, used only for the first, counting call, where IntPtr.Zero is passed in
		/// place of an array; both private overloads bind to the same getDPDevices export, because
		/// DllImport uses the method name as the entry point.
		/// </summary>
		[DllImport(LibName, CallingConvention = Cvention)]
		private static extern int getDPDevices(IntPtr devices, ref uint count);

		/// <summary>
		/// Typed-pointer overload for the second call; taking a pointer to DocProcHandleNative is
		/// only legal if that struct is an unmanaged type, so it cannot hold reference-type fields.
		/// </summary>
		[DllImport(LibName, CallingConvention = Cvention)]
		private static extern unsafe int getDPDevices(DocProcHandle.DocProcHandleNative* devices, ref uint count);

		/// <summary>
		/// Two-call enumeration: first learn how many devices there are, then allocate exactly that
		/// many native records, let the library fill them, and wrap each in a DocProcHandle; the
		/// int status of both native calls is ignored.
		/// </summary>
		public static unsafe DocProcHandle[] getDPDevices()
		{
			var count = 0u;
			// With a null pointer the native side only writes the device count into count; for
			// example, three devices leave count at 3.
			getDPDevices(IntPtr.Zero, ref count);

			// Needed because &data[0] on an empty array throws IndexOutOfRangeException, so zero
			// devices must return before the fixed statement.
			if (count == 0)
				return new DocProcHandle[0];

			// Sized from the first call's count; with count 3 this is a three-element array of
			// native records.
			var data = new DocProcHandle.DocProcHandleNative[count];
			// The fixed statement pins the array so the garbage collector cannot move it while
			// native code writes through the pointer; the pointer is only valid inside this block.
			fixed (DocProcHandle.DocProcHandleNative* ptr = &data[0])
			{
				// The count passed back here may be updated by the native side, but the result
				// below is built from the whole array allocated earlier, not from this second
				// value.
				getDPDevices(ptr, ref count);
			}
			// Each native record is converted to a managed DocProcHandle after the pin is
			// released, so the result no longer depends on the pinned buffer.
			return data.Select(x => new DocProcHandle(x)).ToArray();
		}

		/// <summary>
		/// Raw form for caller-owned unmanaged memory: the caller allocates buffer, passes its
		/// length, and gets the status as a plain int plus the size the native side reports in
		/// returnSize.
		/// </summary>
		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern int getDPcAppDocData(IntPtr handle, IntPtr buffer, uint length, out uint returnSize);

		/// <summary>
		/// Convenience form that discards the reported size and returns only the int status, so a
		/// caller using it cannot tell how many bytes were actually written.
		/// </summary>
		public static int getDPcAppDocData(IntPtr handle, IntPtr buffer, uint length)
		{
			uint size;
			return getDPcAppDocData(handle, buffer, length, out size);
		}

		/// <summary>
		/// Same native export as the IntPtr overload, but the marshaller passes the byte array
		/// directly, and the return is typed as DpError instead of int.
		/// </summary>
		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError getDPcAppDocData(IntPtr handle, [Out] byte[] data, uint length, out uint returnSize);

		/// <summary>
		/// Length comes from data.Length, so a 512-byte array tells the native side it may write up
		/// to 512; a null array throws NullReferenceException here, before any native call.
		/// </summary>
		public static DpError getDPcAppDocData(IntPtr handle, [Out] byte[] data, out uint returnSize)
		{
			return getDPcAppDocData(handle, data, (uint)data.Length, out returnSize);
		}

		/// <summary>
		/// Marked [In], so the array is only sent to the native side; setSize tells it how many
		/// bytes to take.
		/// </summary>
		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPcAppDocData(IntPtr handle, [In] byte[] data, uint setSize);

		/// <summary>
		/// Sends the entire array; to send only a prefix, call the three-argument overload with a
		/// smaller setSize.
		/// </summary>
		public static DpError setDPcAppDocData(IntPtr handle, byte[] data)
		{
			return setDPcAppDocData(handle, data, (uint)data.Length);
		}

		/// <summary>
		/// The numeric getters return the value itself as uint and have no error channel, so a
		/// failure cannot be told apart from a real value; only the matching setters report a
		/// DpError.
		/// </summary>
		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern uint getDPcAppDocDIN(IntPtr handle);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPcAppDocDIN(IntPtr handle, uint number);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern uint getDPcDocCompleteDevInfo(IntPtr handle);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPcDocCompleteDevInfo(IntPtr handle, uint number);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern uint getDPcSorterId(IntPtr handle);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPcSorterId(IntPtr handle, uint number);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern uint getDPcStkPocket(IntPtr handle);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPcStkPocket(IntPtr handle, uint number);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern uint getDPecSorterId(IntPtr handle);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPecSorterId(IntPtr handle, uint number);

		/// <summary>
		/// Raw text form taking an unmanaged buffer the caller allocates and frees; its int return
		/// is the same native result that the next overload types as DpError.
		/// </summary>
		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern int getDPepExceptionCode(IntPtr handle, IntPtr buffer, uint length);

		/// <summary>
		/// For a StringBuilder argument the marshaller allocates a native buffer of Capacity
		/// characters and copies the text back up to the first null terminator; strsize tells the
		/// native side how large that buffer is.
		/// </summary>
		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError getDPepExceptionCode(IntPtr handle, [Out] StringBuilder builder, uint strsize);

		/// <summary>
		/// Uses builder.Capacity as strsize: new StringBuilder(64) gives 64, while new
		/// StringBuilder() has the default capacity of 16, which can truncate longer text; a null
		/// builder throws NullReferenceException.
		/// </summary>
		public static DpError getDPepExceptionCode(IntPtr handle, [Out] StringBuilder builder)
		{
			return getDPepExceptionCode(handle, builder, (uint)builder.Capacity);
		}

		/// <summary>
		/// Text setters take a plain string with no length argument, so the native side finds the
		/// end of the text by its null terminator.
		/// </summary>
		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPepExceptionCode(IntPtr handle, string str);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern uint getDPepExceptionDevice(IntPtr handle);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPepExceptionDevice(IntPtr handle, uint number);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern uint getDPepExceptionType(IntPtr handle);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPepExceptionType(IntPtr handle, uint number);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern uint getDPepSorterId(IntPtr handle);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPepSorterId(IntPtr handle, uint number);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern int getDPiEndFontSetup(IntPtr handle, IntPtr buffer, uint length);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError getDPiEndFontSetup(IntPtr handle, [Out] StringBuilder builder, uint strsize);

		public static DpError getDPiEndFontSetup(IntPtr handle, [Out] StringBuilder builder)
		{
			return getDPiEndFontSetup(handle, builder, (uint)builder.Capacity);
		}

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPiEndFontSetup(IntPtr handle, string str);

		/// <summary>
		/// Unlike most text getters, this one also reports through retsize the size the native side
		/// produced, which can be compared with the capacity passed in.
		/// </summary>
		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError getDPiImgAnnotate(IntPtr handle, [Out] StringBuilder builder, uint strsize, out uint retsize);

		/// <summary>
		/// Same Capacity rule as the other wrappers; retsize is passed through untouched from the
		/// native call.
		/// </summary>
		public static DpError getDPiImgAnnotate(IntPtr handle, [Out] StringBuilder builder, out uint retsize)
		{
			return getDPiImgAnnotate(handle, builder, (uint)builder.Capacity, out retsize);
		}

		/// <summary>
		/// Here the caller must supply setsize; nothing in this class derives it from str, so it
		/// should agree with the text being sent.
		/// </summary>
		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPiImgAnnotate(IntPtr handle, string str, uint setsize);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern int getDPiImgCarSetupFilePath(IntPtr handle, IntPtr buffer, uint length);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError getDPiImgCarSetupFilePath(IntPtr handle, [Out] StringBuilder builder, uint strsize);

		public static DpError getDPiImgCarSetupFilePath(IntPtr handle, [Out] StringBuilder builder)
		{
			return getDPiImgCarSetupFilePath(handle, builder, (uint)builder.Capacity);
		}

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPiImgCarSetupFilePath(IntPtr handle, string str);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern int getDPiImgImageDirectory(IntPtr handle, IntPtr buffer, uint length);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError getDPiImgImageDirectory(IntPtr handle, [Out] StringBuilder builder, uint strsize);

		public static DpError getDPiImgImageDirectory(IntPtr handle, [Out] StringBuilder builder)
		{
			return getDPiImgImageDirectory(handle, builder, (uint)builder.Capacity);
		}

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPiImgImageDirectory(IntPtr handle, string str);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern uint getDPiMandatoryDevices(IntPtr handle);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPiMandatoryDevices(IntPtr handle, uint number);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern uint getDPiOptions(IntPtr handle);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPiOptions(IntPtr handle, uint number);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern uint getDPiOutputXML(IntPtr handle);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPiOutputXML(IntPtr handle, uint number);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern int getDPiRdrFontLoadPath(IntPtr handle, IntPtr buffer, uint length);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError getDPiRdrFontLoadPath(IntPtr handle, [Out] StringBuilder builder, uint strsize);

		public static DpError getDPiRdrFontLoadPath(IntPtr handle, [Out] StringBuilder builder)
		{
			return getDPiRdrFontLoadPath(handle, builder, (uint)builder.Capacity);
		}

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPiRdrFontLoadPath(IntPtr handle, string str);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern uint getDPimgDocId(IntPtr handle);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPimgDocId(IntPtr handle, uint number);

		/// <summary>
		/// Image pointer getters return a native address as-is; this class neither reads nor frees
		/// the memory behind it, and copying data out needs something like Marshal.Copy with a byte
		/// count obtained separately.
		/// </summary>
		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern IntPtr getDPimg1FrontPtr(IntPtr handle);

		/// <summary>
		/// An IntPtr argument is not pinned by the marshaller, so if addr points into managed
		/// memory the caller has to keep that memory pinned for as long as the native side may use
		/// it.
		/// </summary>
		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPimg1FrontPtr(IntPtr handle, IntPtr addr);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern IntPtr getDPimg1RearPtr(IntPtr handle);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPimg1RearPtr(IntPtr handle, IntPtr addr);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern IntPtr getDPimg2FrontPtr(IntPtr handle);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPimg2FrontPtr(IntPtr handle, IntPtr addr);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern IntPtr getDPimg2RearPtr(IntPtr handle);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPimg2RearPtr(IntPtr handle, IntPtr addr);

		/// <summary>
		/// The size getters are plain uint values with no status, and nothing in this class ties a
		/// size to a particular pointer.
		/// </summary>
		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern uint getDPimg1FrontSize(IntPtr handle);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPimg1FrontSize(IntPtr handle, uint number);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern uint getDPimg1RearSize(IntPtr handle);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPimg1RearSize(IntPtr handle, uint number);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern uint getDPimg2FrontSize(IntPtr handle);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPimg2FrontSize(IntPtr handle, uint number);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern uint getDPimg2RearSize(IntPtr handle);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPimg2RearSize(IntPtr handle, uint number);

		/// <summary>
		/// Snippet pointer and size follow the same unmanaged-address pattern as the image pointers
		/// above.
		/// </summary>
		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern IntPtr getDPimgSnippetPtr(IntPtr handle);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPimgSnippetPtr(IntPtr handle, IntPtr addr);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern uint getDPimgSnippetSize(IntPtr handle);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPimgSnippetSize(IntPtr handle, uint number);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern uint getDPimgSorterId(IntPtr handle);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPimgSorterId(IntPtr handle, uint number);

		/// <summary>
		/// Numeric state, passed as a raw uint with no enum typing, so any range checking happens
		/// on the native side.
		/// </summary>
		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern uint getDPledState(IntPtr handle);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPledState(IntPtr handle, uint number);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern uint getDPnextEndRearFontNumber(IntPtr handle);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPnextEndRearFontNumber(IntPtr handle, uint number);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern int getDPnextEndRearLine1(IntPtr handle, IntPtr buffer, uint length);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError getDPnextEndRearLine1(IntPtr handle, [Out] StringBuilder builder, uint strsize);

		public static DpError getDPnextEndRearLine1(IntPtr handle, [Out] StringBuilder builder)
		{
			return getDPnextEndRearLine1(handle, builder, (uint)builder.Capacity);
		}

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPnextEndRearLine1(IntPtr handle, string str);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern int getDPnextEndRearLine2(IntPtr handle, IntPtr buffer, uint length);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError getDPnextEndRearLine2(IntPtr handle, [Out] StringBuilder builder, uint strsize);

		public static DpError getDPnextEndRearLine2(IntPtr handle, [Out] StringBuilder builder)
		{
			return getDPnextEndRearLine2(handle, builder, (uint)builder.Capacity);
		}

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPnextEndRearLine2(IntPtr handle, string str);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern int getDPnextEndRearLine3(IntPtr handle, IntPtr buffer, uint length);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError getDPnextEndRearLine3(IntPtr handle, [Out] StringBuilder builder, uint strsize);

		public static DpError getDPnextEndRearLine3(IntPtr handle, [Out] StringBuilder builder)
		{
			return getDPnextEndRearLine3(handle, builder, (uint)builder.Capacity);
		}

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPnextEndRearLine3(IntPtr handle, string str);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern int getDPnextEndRearLine4(IntPtr handle, IntPtr buffer, uint length);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError getDPnextEndRearLine4(IntPtr handle, [Out] StringBuilder builder, uint strsize);

		public static DpError getDPnextEndRearLine4(IntPtr handle, [Out] StringBuilder builder)
		{
			return getDPnextEndRearLine4(handle, builder, (uint)builder.Capacity);
		}

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPnextEndRearLine4(IntPtr handle, string str);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern uint getDPnextEndRearLogoNumber(IntPtr handle);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPnextEndRearLogoNumber(IntPtr handle, uint number);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern uint getDPnextEndRearOptions(IntPtr handle);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPnextEndRearOptions(IntPtr handle, uint number);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern uint getDPnextEndRearPosition(IntPtr handle);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPnextEndRearPosition(IntPtr handle, uint number);

		/// <summary>
		/// This data is exchanged as text through a StringBuilder, whereas the similarly named
		/// cAppDocData uses byte arrays; retsize reports what the native side produced.
		/// </summary>
		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError getDPpAppDocData(IntPtr handle, [Out] StringBuilder builder, uint strsize, out uint retsize);

		/// <summary>
		/// strsize is the builder's Capacity, so the builder must be created large enough before
		/// the call.
		/// </summary>
		public static DpError getDPpAppDocData(IntPtr handle, [Out] StringBuilder builder, out uint retsize)
		{
			return getDPpAppDocData(handle, builder, (uint)builder.Capacity, out retsize);
		}

		/// <summary>
		/// As with setDPiImgAnnotate, setsize comes from the caller rather than from str.
		/// </summary>
		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPpAppDocData(IntPtr handle, string str, uint setsize);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern uint getDPpAppDocDIN(IntPtr handle);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPpAppDocDIN(IntPtr handle, uint number);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern uint getDPpEndRearFontNumber(IntPtr handle);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPpEndRearFontNumber(IntPtr handle, uint number);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern int getDPpEndRearLine1(IntPtr handle, IntPtr buffer, uint length);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError getDPpEndRearLine1(IntPtr handle, [Out] StringBuilder builder, uint strsize);

		public static DpError getDPpEndRearLine1(IntPtr handle, [Out] StringBuilder builder)
		{
			return getDPpEndRearLine1(handle, builder, (uint)builder.Capacity);
		}

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPpEndRearLine1(IntPtr handle, string str);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern int getDPpEndRearLine2(IntPtr handle, IntPtr buffer, uint length);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError getDPpEndRearLine2(IntPtr handle, [Out] StringBuilder builder, uint strsize);

		public static DpError getDPpEndRearLine2(IntPtr handle, [Out] StringBuilder builder)
		{
			return getDPpEndRearLine2(handle, builder, (uint)builder.Capacity);
		}

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPpEndRearLine2(IntPtr handle, string str);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern int getDPpEndRearLine3(IntPtr handle, IntPtr buffer, uint length);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError getDPpEndRearLine3(IntPtr handle, [Out] StringBuilder builder, uint strsize);

		public static DpError getDPpEndRearLine3(IntPtr handle, [Out] StringBuilder builder)
		{
			return getDPpEndRearLine3(handle, builder, (uint)builder.Capacity);
		}

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPpEndRearLine3(IntPtr handle, string str);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern int getDPpEndRearLine4(IntPtr handle, IntPtr buffer, uint length);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError getDPpEndRearLine4(IntPtr handle, [Out] StringBuilder builder, uint strsize);

		public static DpError getDPpEndRearLine4(IntPtr handle, [Out] StringBuilder builder)
		{
			return getDPpEndRearLine4(handle, builder, (uint)builder.Capacity);
		}

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPpEndRearLine4(IntPtr handle, string str);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern uint getDPpEndRearLogoNumber(IntPtr handle);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPpEndRearLogoNumber(IntPtr handle, uint number);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern uint getDPpEndRearOptions(IntPtr handle);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPpEndRearOptions(IntPtr handle, uint number);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern uint getDPpEndRearPosition(IntPtr handle);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPpEndRearPosition(IntPtr handle, uint number);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern uint getDPpImgCarDocType(IntPtr handle);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPpImgCarDocType(IntPtr handle, uint number);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError getDPpImgFilename(IntPtr handle, [Out] StringBuilder builder, uint strsize);

		public static DpError getDPpImgFilename(IntPtr handle, [Out] StringBuilder builder)
		{
			return getDPpImgFilename(handle, builder, (uint)builder.Capacity);
		}

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPpImgFilename(IntPtr handle, string str);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern uint getDPpImgOptions(IntPtr handle);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPpImgOptions(IntPtr handle, uint number);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern uint getDPpSorterId(IntPtr handle);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPpSorterId(IntPtr handle, uint number);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern uint getDPpStkPocket(IntPtr handle);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPpStkPocket(IntPtr handle, uint number);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern uint getDPpStmpOptions(IntPtr handle);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPpStmpOptions(IntPtr handle, uint number);

		/// <summary>
		/// A uint switch passed straight through, with no conversion on the managed side.
		/// </summary>
		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern uint getDPpupRemapCharsAbove80Hex(IntPtr handle);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPpupRemapCharsAbove80Hex(IntPtr handle, uint number);

		/// <summary>
		/// Raw byte form with a caller-owned unmanaged buffer, following the same pattern as
		/// getDPcAppDocData.
		/// </summary>
		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern int getDPrDoubleDocAdcs(IntPtr handle, IntPtr buffer, uint length, out uint retsize);

		/// <summary>
		/// Discards the reported size and keeps only the int status.
		/// </summary>
		public static int getDPrDoubleDocAdcs(IntPtr handle, IntPtr buffer, uint length)
		{
			uint size;
			return getDPrDoubleDocAdcs(handle, buffer, length, out size);
		}

		/// <summary>
		/// Managed-array form of the same export, returning DpError; the byte array is passed
		/// directly to native code for the call.
		/// </summary>
		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError getDPrDoubleDocAdcs(IntPtr handle, [Out] byte[] data, uint strsize, out uint retsize);

		/// <summary>
		/// The array length becomes the size argument: a 64-byte array passes 64.
		/// </summary>
		public static DpError getDPrDoubleDocAdcs(IntPtr handle, [Out] byte[] data, out uint retsize)
		{
			return getDPrDoubleDocAdcs(handle, data, (uint)data.Length, out retsize);
		}

		/// <summary>
		/// No wrapper derives setsize from data here, so the caller chooses how many bytes of the
		/// array the native side takes.
		/// </summary>
		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPrDoubleDocAdcs(IntPtr handle, byte[] data, uint setsize);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern uint getDPrRdr1CantReadCount(IntPtr handle);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPrRdr1CantReadCount(IntPtr handle, uint number);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern uint getDPrRdr2CantReadCount(IntPtr handle);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPrRdr2CantReadCount(IntPtr handle, uint number);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern uint getDPrRdr3CantReadCount(IntPtr handle);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPrRdr3CantReadCount(IntPtr handle, uint number);

		/// <summary>
		/// The three reader code-line getters come in the same raw, sized and Capacity-wrapped
		/// forms as the other text fields.
		/// </summary>
		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern int getDPrRdr1CodeLine(IntPtr handle, IntPtr buffer, uint length);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError getDPrRdr1CodeLine(IntPtr handle, [Out] StringBuilder builder, uint strsize);

		/// <summary>
		/// The builder lacks [Out], but StringBuilder parameters are marshalled in and out by
		/// default, so the native text still comes back.
		/// </summary>
		public static DpError getDPrRdr1CodeLine(IntPtr handle, StringBuilder builder)
		{
			return getDPrRdr1CodeLine(handle, builder, (uint)builder.Capacity);
		}

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPrRdr1CodeLine(IntPtr handle, string str);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern int getDPrRdr2CodeLine(IntPtr handle, IntPtr buffer, uint length);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError getDPrRdr2CodeLine(IntPtr handle, [Out] StringBuilder builder, uint strsize);

		public static DpError getDPrRdr2CodeLine(IntPtr handle, StringBuilder builder)
		{
			return getDPrRdr2CodeLine(handle, builder, (uint)builder.Capacity);
		}

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPrRdr2CodeLine(IntPtr handle, string str);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern int getDPrRdr3CodeLine(IntPtr handle, IntPtr buffer, uint length);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError getDPrRdr3CodeLine(IntPtr handle, [Out] StringBuilder builder, uint strsize);

		public static DpError getDPrRdr3CodeLine(IntPtr handle, StringBuilder builder)
		{
			return getDPrRdr3CodeLine(handle, builder, (uint)builder.Capacity);
		}

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPrRdr3CodeLine(IntPtr handle, string str);

		/// <summary>
		/// Reader document fields are plain uint pairs, with the getter returning the value and the
		/// setter a status.
		/// </summary>
		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern uint getDPrRdrDocId(IntPtr handle);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPrRdrDocId(IntPtr handle, uint number);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern uint getDPrRdrDocLength(IntPtr handle);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPrRdrDocLength(IntPtr handle, uint number);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern uint getDPrRdrDocStatus(IntPtr handle);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPrRdrDocStatus(IntPtr handle, uint number);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern uint getDPrSorterId(IntPtr handle);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPrSorterId(IntPtr handle, uint number);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern uint getDPStartSorterType(IntPtr handle);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPStartSorterType(IntPtr handle, uint number);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern uint getDPStartState(IntPtr handle);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPStartState(IntPtr handle, uint number);

		/// <summary>
		/// Returns uint rather than DpError. The uint array is blittable, so it is passed directly,
		/// and native writes into it are visible after the call without [Out]; nbrsize counts
		/// elements, not bytes.
		/// </summary>
		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern uint getDPStartVersion(IntPtr handle, uint[] number, uint nbrsize, out uint retsize);

		/// <summary>
		/// Element count comes from number.Length, so a four-element array passes 4; retsize
		/// reports how many the native side produced.
		/// </summary>
		public static uint getDPStartVersion(IntPtr handle, uint[] number, out uint retsize)
		{
			return getDPStartVersion(handle, number, (uint)number.Length, out retsize);
		}

		/// <summary>
		/// setsize is an element count, with the same unit as nbrsize in the getter.
		/// </summary>
		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPStartVersion(IntPtr handle, uint[] number, uint setsize);

		/// <summary>
		/// Sends every element of the array; use the three-argument form to send fewer.
		/// </summary>
		public static DpError setDPStartVersion(IntPtr handle, uint[] number)
		{
			return setDPStartVersion(handle, number, (uint)number.Length);
		}

		/// <summary>
		/// End-of-file annotation text uses the usual StringBuilder pattern, with Capacity as the
		/// buffer size.
		/// </summary>
		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError getDPtImgEOFAnnotation(IntPtr handle, [Out] StringBuilder builder, uint strsize);

		public static DpError getDPtImgEOFAnnotation(IntPtr handle, [Out] StringBuilder builder)
		{
			return getDPtImgEOFAnnotation(handle, builder, (uint)builder.Capacity);
		}

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPtImgEOFAnnotation(IntPtr handle, string str);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern uint getDPtImgEOFMode(IntPtr handle);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPtImgEOFMode(IntPtr handle, uint number);

		/// <summary>
		/// Same pattern for the end-of-file name.
		/// </summary>
		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError getDPtImgEOFName(IntPtr handle, [Out] StringBuilder builder, uint strsize);

		public static DpError getDPtImgEOFName(IntPtr handle, [Out] StringBuilder builder)
		{
			return getDPtImgEOFName(handle, builder, (uint)builder.Capacity);
		}

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPtImgEOFName(IntPtr handle, string str);

		/// <summary>
		/// Without [Out] the builder is still marshalled in both directions by default, so the
		/// caller's existing contents are also sent to the native side.
		/// </summary>
		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError getDPtSerialNumber0(IntPtr handle, StringBuilder builder, uint strsize);

		/// <summary>
		/// Capacity becomes strsize; a builder too small for the full text receives it truncated or
		/// an error status, depending on the native side.
		/// </summary>
		public static DpError getDPtSerialNumber0(IntPtr handle, StringBuilder builder)
		{
			return getDPtSerialNumber0(handle, builder, (uint)builder.Capacity);
		}

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPtSerialNumber0(IntPtr handle, string str);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern uint getDPtSorterId(IntPtr handle);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPtSorterId(IntPtr handle, uint number);

		/// <summary>
		/// Track state is a raw uint; its numbering is defined by the native library.
		/// </summary>
		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern uint getDPtTrackState(IntPtr handle);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPtTrackState(IntPtr handle, uint number);

		/// <summary>
		/// The alert value is returned as a bare uint with no status, like the other numeric
		/// getters.
		/// </summary>
		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern uint getDPwAlert(IntPtr handle);

		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPwAlert(IntPtr handle, uint number);

		/// <summary>
		/// Alert text comes back in the caller's builder, sized by its Capacity through the wrapper
		/// below.
		/// </summary>
		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError getDPwAlertEnglishText(IntPtr handle, [Out] StringBuilder builder, uint strsize);

		public static DpError getDPwAlertEnglishText(IntPtr handle, [Out] StringBuilder builder)
		{
			return getDPwAlertEnglishText(handle, builder, (uint)builder.Capacity);
		}

		/// <summary>
		/// Text setter, null-terminated like the other string setters, returning DpError.
		/// </summary>
		[DllImport(LibName, CallingConvention = Cvention)]
		public static extern DpError setDPwAlertEnglishText(IntPtr handle, string str);
	}
}

/*
 * Pairs a native device handle with the device's name and state. An instance comes either from a
 * native record, copying its handle, name and state, or from a bare IntPtr through the explicit
 * cast. That cast queries the device list on every call and falls back to a nameless record with
 * state Unknown when no entry has that handle. Casting back yields the raw handle.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace libdocprocsharp
{
	public class DocProcHandle
	{
		[StructLayout(LayoutKind.Sequential)]
		public unsafe struct DocProcHandleNative
		{
			public IntPtr Handle;
			public DeviceType Type;
			public DeviceState State;
			public fixed sbyte Name[64];
		}

		private readonly IntPtr handle;

		public string DeviceName { get; private set; }

		public DeviceState DeviceState { get; private set; }

		public unsafe DocProcHandle(DocProcHandleNative native)
		{
			handle = native.Handle;
			DeviceName = new string(native.Name);
			DeviceState = native.State;
		}

		private DocProcHandle(IntPtr handle)
		{
			this.handle = handle;
			DeviceState = DeviceState.Unknown;
		}

		// The opened device's record, as getDPDevices reports it
		public static explicit operator DocProcHandle(IntPtr handle)
		{
			return Interop.getDPDevices().FirstOrDefault(x => x.handle == handle) ?? new DocProcHandle(handle);
		}

		public static explicit operator IntPtr(DocProcHandle handle)
		{
			return handle.handle;
		}

		public override string ToString()
		{
			return string.Format("{0} ({1}, {2})", DeviceName, handle, DeviceState);
		}
	}
}

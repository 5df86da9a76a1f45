/*
 * Declares the Cdecl callback signatures that native code can call through function pointers made
 * from these delegates. Every callback gets the same IntPtr handle first, and only
 * StateExceptionDelegate adds text: a state, a method and a message.
 */
using System;
using System.Runtime.InteropServices;
namespace libdocprocsharp
{
                /// <summary>
                /// Cdecl must match the native side's calling convention; on x86 a mismatch
                /// corrupts the stack after each call.
                /// </summary>
                [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
                public delegate void ConnectedDelegate(IntPtr handle);
                [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
                public delegate void DisconnectedDelegate(IntPtr handle);
                /// <summary>
                /// The IntPtr is passed through as a raw pointer-sized value, so the callee gets
                /// only the handle and nothing is marshaled.
                /// </summary>
                [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
                public delegate void DocCompleteDelegate(IntPtr handle);
                [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
                public delegate void DocImageCompleteDelegate(IntPtr handle);
                [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
                public delegate void DocImageSnippetCompleteDelegate(IntPtr handle);
                [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
                public delegate void DocReadCompleteDelegate(IntPtr handle);
                [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
                public delegate void ExceptionCompleteDelegate(IntPtr handle);
                [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
                public delegate void ExceptionInProgressDelegate(IntPtr handle);
                [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
                public delegate void FlowStoppedDelegate(IntPtr handle);
                /// <summary>
                /// A delegate instance passed to native code must stay referenced from managed code
                /// for as long as native code may call it, or the garbage collector can reclaim it
                /// and leave the pointer dangling.
                /// </summary>
                [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
                public delegate void HopperEmptyDelegate(IntPtr handle);
                [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
                public delegate void IdleDelegate(IntPtr handle);
                [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
                public delegate void MachineDeadDelegate(IntPtr handle);
                [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
                public delegate void PoweredDownDelegate(IntPtr handle);
                [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
                public delegate void PoweredUpDelegate(IntPtr handle);
                [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
                public delegate void PoweringUpDelegate(IntPtr handle);
                [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
                public delegate void ReadyToProcessDelegate(IntPtr handle);
                [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
                public delegate void ReadyingDelegate(IntPtr handle);
                /// <summary>
                /// No MarshalAs attribute is given, so the three strings use the runtime's default
                /// string marshaling and arrive as managed copies of the native text.
                /// </summary>
                [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate void StateExceptionDelegate(
			IntPtr handle,
			string sState,
			string sMethod,
			string sMessage
		);
                /// <summary>
                /// WarningDelegate carries only the handle, so the callback gets no warning text.
                /// </summary>
                [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
                public delegate void WarningDelegate(IntPtr handle);
}

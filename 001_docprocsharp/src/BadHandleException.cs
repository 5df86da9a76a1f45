/*
 * Signals a bad native device handle; the message shows its value.
 */
using System;

namespace libdocprocsharp
{
	public class BadHandleException : Exception
	{
		public BadHandleException(IntPtr handle)
			: base(string.Format("Bad DocProc handle: {0}", handle))
		{
		}
	}
}

/*
 * Holds the managed delegates that native code calls for device events. Sequential layout makes
 * field order the native order, so inserting, removing or reordering a field shifts every later
 * pointer onto the wrong event. A null field marshals as a null pointer, and each delegate that is
 * set must stay referenced while native code may call it.
 */
using System;
using System.Runtime.InteropServices;

namespace libdocprocsharp
{
	// Native callback table: one function pointer per event, in the order of DpEvents
	[StructLayout(LayoutKind.Sequential)]
	public class DPCallbacks
	{
		public PoweringUpDelegate PoweringUp;
		public PoweredUpDelegate PoweredUp;
		public ConnectedDelegate Connected;
		public ReadyingDelegate Readying;
		public ReadyToProcessDelegate ReadyToProcess;
		public IdleDelegate Idle;
		public HopperEmptyDelegate HopperEmpty;
		public MachineDeadDelegate MachineDead;
		public FlowStoppedDelegate FlowStopped;
		public DocReadCompleteDelegate DocReadComplete;
		public DocImageCompleteDelegate DocImageComplete;
		public DocImageSnippetCompleteDelegate DocImageSnippetComplete;
		public DocCompleteDelegate DocComplete;
		public DisconnectedDelegate Disconnected;
		public PoweredDownDelegate PoweredDown;
		public ExceptionInProgressDelegate ExceptionInProgress;
		public ExceptionCompleteDelegate ExceptionComplete;
		public WarningDelegate Warning;
		public StateExceptionDelegate StateException;
	}
}

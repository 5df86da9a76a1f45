/*
 * Defines the plain and bit-flag codes for open options, device status and type, error results,
 * feed modes, methods, events and states. The explicit values pin each name to a fixed number, so
 * raw integers cast to these types land on the matching member.
 */
using System;
namespace libdocprocsharp
{
                /// <summary>
                /// DPOpenFlags defines only None, which means no bits are set.
                /// </summary>
                [Flags]
                public enum DPOpenFlags : uint
                {
                        None = 0,
                }
                /// <summary>
                /// Error and Supported are separate bits, so one value can carry both: Error |
                /// Supported is 3, and Unknown (0) means no bit is set.
                /// </summary>
                [Flags]
                public enum DeviceState : uint
                {
                        Unknown = 0,
                        Error = 1 << 0,
                        Supported = 1 << 1,
                }
                /// <summary>
                /// The values skip from 0 to 7, so casting any other number gives a value with no
                /// name.
                /// </summary>
                public enum DeviceType : uint
                {
                        Unkown = 0,
                        SmartSource = 7,
                }
                /// <summary>
                /// Success is 0, so a zero result reads as Success and any nonzero code names a
                /// failure.
                /// </summary>
                public enum DpError : int
		{
			Success = 0,
			BadHandle = 1,
			DataTruncation = 2,
			SetStringTooLong = 3
		}
                public enum FlowMode : int
                {
                        AutoFeed = 0,
                        SingleFeed = 1,
                        UNKNOWNETC = 2,
                        fmSidelining = 3
                }
		/// <summary>
		/// Numbering starts at 1, so default(DpMethods), which is 0, matches no member; the same
		/// holds for DpEvents and DpStates.
		/// </summary>
		public enum DpMethods : int
		{
			DOC_ACCEPT = 1,
			DOC_PROCESS = 2,
			FLOW_START = 3,
			FLOW_STOP = 4,
			GO_IDLE = 5,
			GO_READY_TO_PROCESS = 6,
			IMAGE_END_OF_FILE = 7,
			POWER_DOWN = 8,
			POWER_UP = 9,
			RESUME_FEEDING = 10,
			SET_LED = 11
		}
		public enum DpEvents : int
		{
			POWER_UP = 1,
			POWER_DOWN = 2,
			GO_READY = 3,
			GO_IDLE = 4,
			START_FLOW = 5,
			STOP_FLOW = 6,
			POWERING_UP = 7,
			POWERED_UP = 8,
			CONNECTED = 9,
			READYING = 10,
			READY_TO_PROCESS = 11,
			IDLE = 12,
			HOPPER_EMPTY = 13,
			MACHINE_DEAD = 14,
			FLOW_STOPPED = 15,
			DOC_READ_COMPLETE = 16,
			DOC_IMAGE_COMPLETE = 17,
			DOC_IMAGE_SNIPPET_COMPLETE = 18,
			DOC_COMPLETE = 19,
			DISCONNECTED = 20,
			POWERED_DOWN = 21,
			EXCEPTION_IN_PROGRESS = 22,
			EXCEPTION_COMPLETE = 23,
			WARNING = 24,
			STATE_EXCEPTION = 25
		}
		public enum DpStates : int
		{
			POWER_OFF = 1,
			POWERING_UP = 2,
			IDLE = 3,
			GETTING_READY = 4,
			READY = 5,
			FLOWING = 6,
			GOING_IDLE = 7,
			POWERING_DOWN = 8
		}
}

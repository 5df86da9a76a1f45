/*
 * Loads a native device library at run time and exposes its exports as instance methods. Each
 * library wrapper follows the same path: if the shared hmod handle is still zero it loads the
 * library, then resolves one export by a decorated name passed through
 * NativeFunctionStrings.ResolveEntryPointForArchitecture, turns the address into a StdCall
 * delegate and forwards its arguments. Only the module handle is kept between calls, so every call
 * repeats the export lookup and delegate creation. Most wrappers return the native integer
 * unchanged; IsFeederEmpty, IsTrackFree, WriteFw, WriteFpga and Reboot turn it into a bool, and a
 * few allocate and free unmanaged memory around the call. FreeVApiLibrary is the teardown path: it
 * calls the library's unload routine, frees the module and clears hmod, so the next wrapper call
 * loads it again.
 */
using Eldalix.Utilities.Settings;
using System;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Threading;

namespace Eldalix.VisionAPI
{
    /// <summary>
    /// Holds one module handle per instance. Windows reference-counts modules per LoadLibrary call,
    /// so if two instances each load the library, one instance freeing its handle leaves the module
    /// mapped for the other.
    /// </summary>
    internal class NativeMethods
    {

        #region Imported Functions

        /// <summary>
        /// The Win32 module functions are bound statically through P/Invoke, while the device
        /// exports are bound at run time through delegates over addresses from GetProcAddress.
        /// LoadLibrary returns IntPtr.Zero when the module cannot be found or loaded. SetLastError
        /// is not set on this import, so Marshal.GetLastWin32Error does not reliably describe such
        /// a failure.
        /// </summary>
        [DllImport("kernel32", EntryPoint = "LoadLibrary")]
        public static extern IntPtr LoadLibrary(string lpLibFileName);
        /// <summary>
        /// Returns false when the handle is not a loaded module. FreeVApiLibrary passes its result
        /// back to its own caller.
        /// </summary>
        [DllImport("kernel32", EntryPoint = "FreeLibrary")]
        public static extern bool FreeLibrary(IntPtr hLibModule);
        /// <summary>
        /// CharSet.Ansi matters here because GetProcAddress exists only as a narrow-character
        /// function, so the export name has to be marshaled as an ANSI string. The lookup is
        /// case-sensitive and needs the exact decorated name.
        /// </summary>
        [DllImport("kernel32", EntryPoint = "GetProcAddress", CharSet = CharSet.Ansi)]
        public static extern IntPtr GetProcAddress(IntPtr hModule, string lpProcName);
        /// <summary>
        /// Gives the native thread id. It differs from the managed thread id and is what
        /// BuildLogLineEntry writes after "ThreadID:".
        /// </summary>
        [DllImport("kernel32", EntryPoint = "GetCurrentThreadId")]
        public static extern int GetCurrentThreadId();

        #endregion Imported Functions

        #region Public Constants
        /// <summary>
        /// Win32-style BOOL values. IsTrackFree compares the flag read back from the native call
        /// against FALSE, so any non-zero flag counts as true.
        /// </summary>
        public const int TRUE = 1;
        public const int FALSE = 0;
        #endregion Public Constants

        #region Private Data Fields
        /// <summary>
        /// The module name given to LoadLibrary. It has no extension, so Windows appends ".dll" and
        /// searches the standard DLL search order.
        /// </summary>
        private string APIDLL = "VisionAPI";
        /// <summary>
        /// IntPtr.Zero means "not loaded". Every wrapper tests for that value before resolving an
        /// export, and FreeVApiLibrary resets the field to it.
        /// </summary>
        private IntPtr hmod_priv = IntPtr.Zero;
        private int LoadLibraryXPlatformcount = 0;
        #endregion Private Data Fields

        #region Public Properties
        /// <summary>
        /// The module handle shared by all wrappers. A caller that sets a non-zero handle makes
        /// every later lookup use that module without loading anything. Setting it to IntPtr.Zero
        /// makes the next wrapper call load APIDLL again.
        /// </summary>
        public IntPtr hmod
        {
            get
            {
                return hmod_priv;
            }
            set
            {
                hmod_priv = value;
            }
        }
        #endregion Public Properties

        #region Private Methods

        /// <summary>
        /// Returns IntPtr.Zero when the export is not found. Callers pass the result straight to
        /// Marshal.GetDelegateForFunctionPointer, which throws ArgumentNullException for a zero
        /// pointer, so a missing export shows up as a managed exception before any native code
        /// runs.
        /// </summary>
        private IntPtr GetAddressOfFunction(IntPtr libhandle, string funcname)
        {
            IntPtr funcaddress = GetProcAddress(libhandle, funcname);
            return funcaddress;
        }

        /// <summary>
        /// Builds the prefix of a trace line, and the caller appends the message text. Every call
        /// in this class passes LogLevel.verbose, so all lines read INFO, including the FAILED
        /// lines of WriteFw, WriteFpga and Reboot.
        /// </summary>
        private string BuildLogLineEntry(int entrytype, string functionname)
        {
            string logleveltext = "";

            // The level arrives as an int cast from the LogHelpers enum. Any value outside the
            // four mapped members, for example a cast of an unrelated number, falls through to
            // UNKN rather than throwing.
            switch (entrytype)
            {
                case (int)LogHelpers.LogLevel.verbose:
                    logleveltext = "INFO";
                    break;
                case (int)LogHelpers.LogLevel.light:
                    logleveltext = "WARN";
                    break;
                case (int)LogHelpers.LogLevel.standard:
                    logleveltext = "ERR";
                    break;
                case (int)LogHelpers.LogLevel.heavy:
                    logleveltext = "FATAL";
                    break;
                default:
                    logleveltext = "UNKN";
                    break;
            }

            // Fields are joined with ">>>", except for a doubled ">>>>>>" before "Pooled:". A
            // constructor call yields a prefix such as "<stamp>>>>AssemblyName>>>Class:
            // NativeMethods>>>ProcessID: 1234>>>ThreadID: 5678>>>>>>Pooled: False>>>.ctor>>>INFO -
            // ". The process, thread and pool state are queried again on every call, and the class
            // name comes from the runtime type, so a derived type would show its own name.
            string BuiltLogEntry = GetCurrentDateTimeStamp() + ">>>" +
                                                            Assembly.GetExecutingAssembly().GetName().Name + ">>>" +
                                                            "Class: " + GetType().Name + ">>>" +
                                                            "ProcessID: " + Process.GetCurrentProcess().Id.ToString() + ">>>" +
                                                            "ThreadID: " + GetCurrentThreadId().ToString() + ">>>>>>" +
                                                            "Pooled: " + Thread.CurrentThread.IsThreadPoolThread.ToString() + ">>>" +
                                                            functionname + ">>>" +
                                                            logleveltext + " - ";
            return BuiltLogEntry;
        }
        private string GetCurrentDateTimeStamp()
        {
            DateTime dt = DateTime.Now;
            string logdatestamp = dt.Year.ToString() + "/" + dt.Month.ToString() + "/" + dt.Day.ToString() + " " +
                                    dt.Hour.ToString().PadLeft(2, '0') + "." +
                                    dt.Minute.ToString().PadLeft(2, '0') + "." +
                                    dt.Second.ToString().PadLeft(2, '0') + "." +
                                    dt.Millisecond.ToString().PadLeft(3, '0');
            return logdatestamp;
        }
        #endregion Private Methods

        #region Constructors
        
        /// <summary>
        /// Construction loads nothing; the first wrapper call loads the library through the hmod
        /// check. MethodBase.GetCurrentMethod().Name yields ".ctor" here, which is the function
        /// name written into both trace lines.
        /// </summary>
        public NativeMethods ()
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Exiting method.");
        }

        #endregion Constructors

        #region Marshalling

        /// <summary>
        /// Every delegate below uses StdCall. With that convention the callee pops the arguments,
        /// so each declared parameter list must match the native export in count and size, or the
        /// stack is left unbalanced after the call. All of them return the native int unchanged.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int ChangeParametersFunc(int DeviceID);

        /// <summary>
        /// Both arguments are plain 32-bit values. DisableDownstreamImage binds this delegate to an
        /// export whose name is spelled with a capital S in "DownStream".
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int DisableDownstreamImageFunc(int DeviceID, int DocID);

        /// <summary>
        /// Bound by EnableFranking; the three ints are forwarded by value.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int EnabledFrankingFunc(int DeviceID, int TrailingEdgeAlignment, int StartPosition);

        /// <summary>
        /// Takes a raw pointer to a native image structure. The wrapper passes the caller's pointer
        /// through and does not manage that memory.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int FreeImagesBufferFunc(IntPtr ImageStruct);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int FreeSnippetBufferFunc(IntPtr ImageStruct);

        /// <summary>
        /// The pocket value is declared as int on the managed side, so it is pushed as a full
        /// 32-bit argument.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int FreeTrackFunc(int DeviceID, int ucPocket);

        /// <summary>
        /// ref int is marshaled as a pointer to a 4-byte integer, so whatever the native code
        /// stores there becomes visible in the caller's variable when the call returns.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int GetApiErrorFunc(ref int pdwError);

        /// <summary>
        /// The pointer and length form a caller-owned unmanaged buffer. The same
        /// pointer-plus-length shape is used by every ...String, ...Release and ...Version delegate
        /// below.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int GetApiErrorStringFunc(IntPtr pcErrorString, int MaxLen);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int GetApiReleaseFunc(IntPtr sVersion, int MaxLen);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int GetAvailablePocketsFunc(int DeviceID, ref int pucPockets);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int GetDeviceErrorFunc(int DeviceID, ref int pdwError);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int GetDeviceErrorStringFunc(int DeviceID, IntPtr pcErrorString, int MaxLen);

        /// <summary>
        /// The raw-buffer form of GetDeviceFeature; the native side receives the caller's pointer
        /// and size as given.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int GetDeviceFeatureFunc(int DeviceID, int FeatureID, IntPtr lpReturnedBuffer, int BufferSize);

        /// <summary>
        /// Binds the same export as GetDeviceFeatureFunc but passes the address of a single managed
        /// int instead of a raw buffer, for features whose value fits in four bytes.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int GetDeviceFeatureIntFunc(int DeviceID, int FeatureID, ref int lpReturnedBuffer, int BufferSize);

        /// <summary>
        /// Takes the parameter block by pointer. SetDeviceParametersFunc instead passes the
        /// structure by value.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int GetDeviceParametersFunc(int DeviceID, IntPtr DeviceParam);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int GetDeviceStateFunc(int DeviceID, ref int pdwDeviceState);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int GetDeviceStateStringFunc(int DeviceID, IntPtr pcDeviceStateString, int MaxLen);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int GetDocumentLengthFunc(int DeviceID, int dwDocId, ref int pdwDocLength);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int GetDocumentTypeFunc(int DeviceID, int DocID, ref int DocType);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int GetDoubleFeedingResultFunc(int DeviceID, int dwDocID, ref int pbDetected);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int GetDriverReleaseFunc(IntPtr sVersion, int MaxLen);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int GetEngineApiErrorFunc(int devicetype, ref int pdwError);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int GetEngineApiErrorStringFunc(int devicetype, IntPtr pcErrorString, int MaxLen);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int GetEngineApiReleaseFunc(int devicetype, IntPtr sVersion, int MaxLen);

        /// <summary>
        /// Three ref ints, so the native side can write the parameter type, value and length back
        /// into the caller's variables in one call.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int GetExtendedParameterFunc(int DeviceID, int ParamID, ref int ParamType, ref int DataValue, ref int DataLength);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int GetFullPocketStatusFunc(int DeviceID, IntPtr pStatus, int bWarning);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int GetFwVersionFunc(int DeviceID, IntPtr sVersion, int MaxLen);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int GetHistoricalCounterFunc(int DeviceID, int CounterID, ref int pValue);

        /// <summary>
        /// ref IntPtr lets the native side write a pointer back to the caller. ref NativeDevices
        /// passes the structure by reference, so changes made by the native code are copied back
        /// into the caller's struct.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int GetIDCardDescriptionFunc(int DeviceID, ref IntPtr pDescription, ref int pLen, ref NativeDevices Devices);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int GetIQALastErrorFunc(int DeviceID, ref int Error);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int GetIQALastErrorStringFunc(int DeviceID, IntPtr ErrorString, int MaxErrorStringLen);

        /// <summary>
        /// ImageNumber is uint, while DocID and Test are int; all are 32 bits, so only the managed
        /// sign interpretation differs.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int GetIQAResultsFunc(int DeviceID, int DocID, uint ImageNumber, int Test, ref int Value);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int GetIQAValuesFunc(int DeviceID, int DocID, uint ImageNumber, int Parameter, ref int Value);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int GetMagCardResultFunc(int DeviceID, IntPtr sResult, int BufferLen);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int GetMaxDpmFunc(int DeviceID, ref int Dpm);

        /// <summary>
        /// Extends GetMicrCodelineFunc with three output counters written through ref ints.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int GetMicrCodelineExFunc(int DeviceID, IntPtr pcDestination, int dwMaxLength, ref int MicrRejectCount, ref int OcrFixedCount, ref int MicrWaveformlevel);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int GetMicrCodelineFunc(int DeviceID, IntPtr pcDestination, int dwMaxLength);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int GetOCRCodelineFunc(int DeviceID, IntPtr pBmp, IntPtr pDestString, int StringLen, int Font, int Threshold);

        /// <summary>
        /// ref bool is marshaled by default as a 4-byte Win32 BOOL. A non-zero value written by the
        /// native side becomes true in the caller's variable.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int GetPrinterCartridgeInfoFunc(int DeviceID, ref bool pInserted, ref int pCartridgeID);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int GetSerialNumberFunc(int DeviceID, IntPtr pSerialNumber, int MaxLen);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int GetSorterErrorFunc(int DeviceID, ref int pdwError);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int GetSorterErrorStringFunc(int DeviceID, IntPtr pcErrorString, int MaxLen);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int GetSorterParameterFunc(int DeviceID, int unParamId, IntPtr pParamStruct);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int GetUsbErrorFunc(int DeviceID, ref int pdwError);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int GetUsbErrorStringFunc(int DeviceID, IntPtr pcErrorString, int MaxLen);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int GetVirtualEndorsementAreaPropertyFunc(int DeviceID, int AreaID, int PropID, IntPtr pData);

        /// <summary>
        /// Declared with a uint device id; ImageCalibration takes uint directly, so no cast is
        /// involved.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int ImageCalibrationFunc(uint DeviceID);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int IsFeederEmptyFunc(int DeviceID, ref int pFlag);

        /// <summary>
        /// The flag is a raw pointer rather than ref int. IsTrackFree allocates and frees the
        /// 4-byte cell itself.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int IsTrackFreeFunc(int DeviceID, IntPtr pFlag);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int OnLineFunc(int DeviceID);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int ProcessPageFunc(int DeviceID, IntPtr pBmp, IntPtr PDFFileName);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int ReadCryptedIDCardFunc(int DeviceID, IntPtr pIDCard, ref int pLen);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int ReadPrinterDropsCounterFunc(int DeviceID, ref int pdwDropsCounter);

        /// <summary>
        /// Declared with uint; Reboot casts its int argument, which keeps the same bit pattern.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int RebootFunc(uint DeviceID);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int ResetHistoricalCounterFunc(int DeviceID, int CounterID);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int ResetPrinterDropsCounterFunc(int DeviceID);

        /// <summary>
        /// Both arguments are passed as plain ints by value.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int Rs232GetLenFunc(int DeviceID, int pLen);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int Rs232ReadFunc(int DeviceID, IntPtr pBuffer, int Len);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int Rs232SetBaudFunc(int DeviceID, int Baudrate);

        /// <summary>
        /// The buffer argument is declared as an int value here, so Rs232Write forwards whatever
        /// integer it is given.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int Rs232WriteFunc(int DeviceID, int pBuffer, int Len);

        /// <summary>
        /// The font structure is passed by value, copied onto the call stack. Text and image path
        /// go in as IntPtr to ANSI strings that SendPrinterData allocates. CharSet.Ansi governs how
        /// string members are marshaled for this delegate.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        private delegate int SendPrinterDataMemImageFunc(uint DeviceID, uint Head, tagLOGFONTW lfFont, IntPtr Text, uint TextPosition, IntPtr ImgPath, uint ImagePosition, uint SrcType);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int SetAGPLinesFunc(int DeviceID, int Lines);

        /// <summary>
        /// The NativeDeviceParameters structure is copied by value into the call, so changes the
        /// native side makes to it are not seen by the caller.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int SetDeviceParametersFunc(int DeviceID, NativeDeviceParameters DeviceParam);

        /// <summary>
        /// pValue is passed by reference, which gives the native side the address of one int
        /// together with the Length argument.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int SetDocProcessingParamFunc(int DeviceID, int DocType, int Parameter, ref int pValue, int Length);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int SetExtendedParameterFunc(int DeviceID, uint ParamID, ref int pData, uint Length);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int SetFeederLimitFunc(int DeviceID, int Limit);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int SetFeedingModeFunc(int DeviceID, int Mode);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int SetFrankingModeFunc(int DeviceID, int Enable, int SmartFranking);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int SetHandDropDlyFunc(int DeviceID, int Dly);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int SetIQAParameterFunc(int DeviceID, uint ImageNumber, int Test, int Parameter, int Value);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int SetImageAdjustmentFunc(int DeviceID, int Contrast, int Brightness, int Front);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int SetMaxDpmFunc(int DeviceID, int Dpm);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int SetMaxPocketFunc(int DeviceID, int Pocket);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int SetPocketFunc(int DeviceID, int dwDocId, int ucPocket);

        /// <summary>
        /// Every argument is uint. SetPrinterParam casts its int arguments before the call.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int SetPrinterParamFunc(uint DeviceID, uint GroupID, uint ParamID, IntPtr ParamData, uint Length);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int SetSorterParameterFunc(int DeviceID, int unParamId, int unParamValue);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int SetTimeLedsFunc(uint DeviceID, IntPtr ParamData, uint Length);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int SetVirtualEndorsementAreaPropertyFunc(int DeviceID, int AreaID, int PropID, IntPtr pData);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int SetVirtualEndorsementFunc(int DeviceID, int AreaID, IntPtr sText, IntPtr sBmpPath, int BmpSrcType);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int ShutDownFunc(int deviceid);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int StartFeedingFunc(int DeviceID);

        /// <summary>
        /// The window handle is declared as a 32-bit int, and the message id is uint.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int StartUpFunc(int hWnd, uint SorterMessage);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int StopFeedingFunc(int DeviceID);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int UpgradeIDCardFunc(int DeviceID, IntPtr pIDCardUpgrade, int Len);

        /// <summary>
        /// pDevList is a caller-allocated buffer of Length units. DetectedDevices comes back
        /// through a ref int.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int VApiGetDeviceListFunc(IntPtr pDevList, int Length, ref int DetectedDevices);

        /// <summary>
        /// Takes no arguments and returns the error value directly as the call result instead of
        /// through an out pointer.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int VApiGetErrorFunc();

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int VApiGetErrorStringFunc(int ErrorCode, IntPtr sErrorString, int MaxLen);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int VApiGetVersionFunc(IntPtr sVersion, int MaxLen);

        /// <summary>
        /// The serial number travels as a raw pointer, so the caller must supply an unmanaged
        /// string.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int VApiSelectDeviceFunc(IntPtr SerialNumber, int DeviceType);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int VApiSetDeviceEngineFunc(int EngineSelector);

        /// <summary>
        /// Takes no arguments; its return value is what FreeVApiLibrary logs as the unload result.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int VApiUnloadFunc();

        /// <summary>
        /// Takes the image as a pointer plus byte count. WriteFpga copies a managed array into
        /// unmanaged memory to fill it.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int WriteFpgaFunc(uint DeviceID, IntPtr FwAddress, uint FwSize);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int WriteFwFunc(uint DeviceID, IntPtr FwAddress, uint FwSize);

        /// <summary>
        /// Tears down the library in a fixed order: the native unload routine first, while the
        /// module is still mapped, then FreeLibrary on the handle, then hmod is cleared. Calling
        /// FreeLibrary first would leave VApiUnload resolving an export from an unloaded module.
        /// </summary>
        public bool FreeVApiLibrary()
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            // Blocks the calling thread for one second before the unload starts.
            Thread.Sleep(1000);
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "LIB handle instance count before Free: "+ LoadLibraryXPlatformcount.ToString()+".");
            // If hmod is already zero, VApiUnload's own lazy check loads the library just so its
            // unload export can be called, and FreeLibrary then releases that fresh handle.
            int unloadresult = VApiUnload();
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "VapiUnload result: " + unloadresult.ToString() + ".");
            // The result is taken from FreeLibrary alone. The unload result is only logged, and a
            // non-zero or failing unload does not stop the FreeLibrary call.
            bool freelib = FreeLibrary(hmod);
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "FreeLibrary result: " + freelib.ToString() + ", LIB handle instance count: " + LoadLibraryXPlatformcount.ToString() +".");
            // The handle is cleared even when FreeLibrary returns false, so any later wrapper call
            // loads the module again instead of reusing the old handle.
            hmod = IntPtr.Zero;
            return freelib;
        }

        /// <summary>
        /// Loads the module named by the APIDLL field and returns the handle without storing it.
        /// The local hmod hides the property, and callers assign the result to hmod themselves. The
        /// return is IntPtr.Zero when loading fails.
        /// </summary>
        public IntPtr LoadLibraryXPlatform(string library)
        {
            IntPtr hmod = LoadLibrary(APIDLL);
            return hmod;
        }

        #endregion Marshalling

        #region Library Functions

        /// <summary>
        /// Forwards a window handle and a message id to the library's start-up export and returns
        /// its integer result unchanged.
        /// </summary>
        public int StartUp(int handle, uint SorterMessage)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            // This lazy load is repeated in every wrapper. The first call on an instance, or the
            // first after FreeVApiLibrary, loads the module. If the load fails, hmod stays zero
            // and the next call tries again.
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            // The decorated export name is passed through
            // NativeFunctionStrings.ResolveEntryPointForArchitecture, and the resolved name is
            // what is looked up. A zero address here makes the next line throw.
            IntPtr pStartUp = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?StartUp@@YGKPAUHWND__@@I@Z"));
            // A new delegate is created on each call; nothing is cached between calls apart from
            // hmod.
            StartUpFunc StartUp = (StartUpFunc)Marshal.GetDelegateForFunctionPointer(pStartUp, typeof(StartUpFunc));
            return StartUp(handle, SorterMessage);
        }

        /// <summary>
        /// Passes the device id to the shutdown export. The module stays loaded afterwards; only
        /// FreeVApiLibrary frees it.
        /// </summary>
        public int ShutDown(int deviceid)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pShutDown = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?ShutDown@@YGHK@Z"));
            ShutDownFunc ShutDown = (ShutDownFunc)Marshal.GetDelegateForFunctionPointer(pShutDown, typeof(ShutDownFunc));
            return ShutDown(deviceid);
        }

        /// <summary>
        /// Forwards a caller-owned unmanaged buffer and its length. The wrapper neither allocates
        /// nor frees pIDCardUpgrade.
        /// </summary>
        public int UpgradeIDCard(int deviceid, IntPtr pIDCardUpgrade, int Len)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pUpgradeIDCard = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?UpgradeIDCard@@YGHKPAEK@Z"));
            UpgradeIDCardFunc UpgradeIDCard = (UpgradeIDCardFunc)Marshal.GetDelegateForFunctionPointer(pUpgradeIDCard, typeof(UpgradeIDCardFunc));
            return UpgradeIDCard(deviceid, pIDCardUpgrade, Len);
        }

        /// <summary>
        /// The device state comes back through the ref int. The return value is the export's status
        /// code.
        /// </summary>
        public int GetDeviceState(int deviceid, ref int pdwDeviceState)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pGetDeviceState = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?GetDeviceState@@YGHKPAK@Z"));
            GetDeviceStateFunc GetDeviceState = (GetDeviceStateFunc)Marshal.GetDelegateForFunctionPointer(pGetDeviceState, typeof(GetDeviceStateFunc));
            return GetDeviceState(deviceid, ref pdwDeviceState);
        }

        /// <summary>
        /// The parameter structure is copied by value into the call, so the caller's struct is not
        /// updated by the native side.
        /// </summary>
        public int SetDeviceParameters(int DeviceID, NativeDeviceParameters DeviceParam)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pSetDeviceParameters = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?SetDeviceParameters@@YGHKU_DeviceParameters@@@Z"));
            SetDeviceParametersFunc SetDeviceParameters = (SetDeviceParametersFunc)Marshal.GetDelegateForFunctionPointer(pSetDeviceParameters, typeof(SetDeviceParametersFunc));
            return SetDeviceParameters(DeviceID, DeviceParam);
        }

        /// <summary>
        /// Writes into the caller's buffer of MaxLen units. The buffer's allocation and any string
        /// conversion stay with the caller.
        /// </summary>
        public int GetApiRelease(IntPtr sVersion, int MaxLen)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pGetApiRelease = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?GetApiRelease@@YGHPADE@Z"));
            GetApiReleaseFunc GetApiRelease = (GetApiReleaseFunc)Marshal.GetDelegateForFunctionPointer(pGetApiRelease, typeof(GetApiReleaseFunc));
            return GetApiRelease(sVersion, MaxLen);
        }

        /// <summary>
        /// Same buffer convention as GetApiRelease, with an added device-type selector as the first
        /// argument.
        /// </summary>
        public int GetEngineApiRelease(int devicetype, IntPtr sVersion, int MaxLen)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pGetEngineApiRelease = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?GetEngineApiRelease@@YGHHPADE@Z"));
            GetEngineApiReleaseFunc GetEngineApiRelease = (GetEngineApiReleaseFunc)Marshal.GetDelegateForFunctionPointer(pGetEngineApiRelease, typeof(GetEngineApiReleaseFunc));
            return GetEngineApiRelease(devicetype, sVersion, MaxLen);
        }

        /// <summary>
        /// The caller supplies and later reads the unmanaged buffer. MaxLen is forwarded without
        /// any check against the buffer's real size.
        /// </summary>
        public int GetDriverRelease(IntPtr sVersion, int MaxLen)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pGetDriverRelease = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?GetDriverRelease@@YGHPADE@Z"));
            GetDriverReleaseFunc GetDriverRelease = (GetDriverReleaseFunc)Marshal.GetDelegateForFunctionPointer(pGetDriverRelease, typeof(GetDriverReleaseFunc));
            return GetDriverRelease(sVersion, MaxLen);
        }

        /// <summary>
        /// Adds the device id in front of the version buffer and its length; the result code is
        /// passed back unchanged.
        /// </summary>
        public int GetFwVersion(int DeviceID, IntPtr sVersion, int MaxLen)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pGetFwVersion = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?GetFwVersion@@YGHKPADE@Z"));
            GetFwVersionFunc GetFwVersion = (GetFwVersionFunc)Marshal.GetDelegateForFunctionPointer(pGetFwVersion, typeof(GetFwVersionFunc));
            return GetFwVersion(DeviceID, sVersion, MaxLen);
        }

        /// <summary>
        /// Reads the library-level error value through the ref int. No device id is involved.
        /// </summary>
        public int GetApiError(ref int pdwError)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pGetApiError = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?GetApiError@@YGHPAK@Z"));
            GetApiErrorFunc GetApiError = (GetApiErrorFunc)Marshal.GetDelegateForFunctionPointer(pGetApiError, typeof(GetApiErrorFunc));
            return GetApiError(ref pdwError);
        }

        /// <summary>
        /// Fills the caller's buffer with the library-level error text. The buffer must be at least
        /// MaxLen long, because the wrapper does not check it.
        /// </summary>
        public int GetApiErrorString(IntPtr pcErrorString, int MaxLen)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pGetApiErrorString = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?GetApiErrorString@@YGHPADH@Z"));
            GetApiErrorStringFunc GetApiErrorString = (GetApiErrorStringFunc)Marshal.GetDelegateForFunctionPointer(pGetApiErrorString, typeof(GetApiErrorStringFunc));
            return GetApiErrorString(pcErrorString, MaxLen);
        }

        /// <summary>
        /// Engine-level error for the given device type, returned through the ref int.
        /// </summary>
        public int GetEngineApiError(int devicetype, ref int pdwError)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pGetEngineApiError = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?GetEngineApiError@@YGHHPAK@Z"));
            GetEngineApiErrorFunc GetEngineApiError = (GetEngineApiErrorFunc)Marshal.GetDelegateForFunctionPointer(pGetEngineApiError, typeof(GetEngineApiErrorFunc));
            return GetEngineApiError(devicetype, ref pdwError);
        }

        /// <summary>
        /// Text counterpart of GetEngineApiError, written into the caller's buffer of MaxLen units.
        /// </summary>
        public int GetEngineApiErrorString(int devicetype, IntPtr pcErrorString, int MaxLen)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pGetEngineApiErrorString = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?GetEngineApiErrorString@@YGHHPADH@Z"));
            GetEngineApiErrorStringFunc GetEngineApiErrorString = (GetEngineApiErrorStringFunc)Marshal.GetDelegateForFunctionPointer(pGetEngineApiErrorString, typeof(GetEngineApiErrorStringFunc));
            return GetEngineApiErrorString(devicetype, pcErrorString, MaxLen);
        }

        /// <summary>
        /// USB-level error for one device, returned through the ref int.
        /// </summary>
        public int GetUsbError(int DeviceID, ref int pdwError)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pGetUsbError = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?GetUsbError@@YGHKPAK@Z"));
            GetUsbErrorFunc GetUsbError = (GetUsbErrorFunc)Marshal.GetDelegateForFunctionPointer(pGetUsbError, typeof(GetUsbErrorFunc));
            return GetUsbError(DeviceID, ref pdwError);
        }

        /// <summary>
        /// Writes the USB error text for the device into the caller-owned buffer.
        /// </summary>
        public int GetUsbErrorString(int DeviceID, IntPtr pcErrorString, int MaxLen)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pGetUsbErrorString = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?GetUsbErrorString@@YGHKPADH@Z"));
            GetUsbErrorStringFunc GetUsbErrorString = (GetUsbErrorStringFunc)Marshal.GetDelegateForFunctionPointer(pGetUsbErrorString, typeof(GetUsbErrorStringFunc));
            return GetUsbErrorString(DeviceID, pcErrorString, MaxLen);
        }

        /// <summary>
        /// Device-level error code, returned through the ref int; the native status is returned as
        /// is.
        /// </summary>
        public int GetDeviceError(int DeviceID, ref int pdwError)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pGetDeviceError = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?GetDeviceError@@YGHKPAK@Z"));
            GetDeviceErrorFunc GetDeviceError = (GetDeviceErrorFunc)Marshal.GetDelegateForFunctionPointer(pGetDeviceError, typeof(GetDeviceErrorFunc));
            return GetDeviceError(DeviceID, ref pdwError);
        }

        /// <summary>
        /// Device error text goes into the caller's buffer. Allocation and release of pcErrorString
        /// remain with the caller.
        /// </summary>
        public int GetDeviceErrorString(int DeviceID, IntPtr pcErrorString, int MaxLen)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pGetDeviceErrorString = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?GetDeviceErrorString@@YGHKPADH@Z"));
            GetDeviceErrorStringFunc GetDeviceErrorString = (GetDeviceErrorStringFunc)Marshal.GetDelegateForFunctionPointer(pGetDeviceErrorString, typeof(GetDeviceErrorStringFunc));
            return GetDeviceErrorString(DeviceID, pcErrorString, MaxLen);
        }

        /// <summary>
        /// Sorter-level error code for the device, returned through the ref int.
        /// </summary>
        public int GetSorterError(int DeviceID, ref int pdwError)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pGetSorterError = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?GetSorterError@@YGHKPAK@Z"));
            GetSorterErrorFunc GetSorterError = (GetSorterErrorFunc)Marshal.GetDelegateForFunctionPointer(pGetSorterError, typeof(GetSorterErrorFunc));
            return GetSorterError(DeviceID, ref pdwError);
        }

        /// <summary>
        /// Sorter error text goes into the caller-supplied buffer, bounded by the MaxLen value
        /// passed in.
        /// </summary>
        public int GetSorterErrorString(int DeviceID, IntPtr pcErrorString, int MaxLen)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pGetSorterErrorString = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?GetSorterErrorString@@YGHKPADH@Z"));
            GetSorterErrorStringFunc GetSorterErrorString = (GetSorterErrorStringFunc)Marshal.GetDelegateForFunctionPointer(pGetSorterErrorString, typeof(GetSorterErrorStringFunc));
            return GetSorterErrorString(DeviceID, pcErrorString, MaxLen);
        }

        /// <summary>
        /// Forwards the device id and the Dpm value unchanged; no range check is applied on the
        /// managed side.
        /// </summary>
        public int SetMaxDPM(int DeviceID, int Dpm)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pSetMaxDPM = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?SetMaxDPM@@YGHKH@Z"));
            SetMaxDpmFunc SetMaxDPM = (SetMaxDpmFunc)Marshal.GetDelegateForFunctionPointer(pSetMaxDPM, typeof(SetMaxDpmFunc));
            return SetMaxDPM(DeviceID, Dpm);
        }

        /// <summary>
        /// Reads the current setting back through the ref int; the paired setter is SetMaxDPM.
        /// </summary>
        public int GetMaxDPM(int DeviceID, ref int Dpm)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pGetMaxDPM = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?GetMaxDPM@@YGHKPAH@Z"));
            GetMaxDpmFunc GetMaxDPM = (GetMaxDpmFunc)Marshal.GetDelegateForFunctionPointer(pGetMaxDPM, typeof(GetMaxDpmFunc));
            return GetMaxDPM(DeviceID, ref Dpm);
        }

        /// <summary>
        /// The serial number is written into the caller's unmanaged buffer. The caller converts it
        /// to a managed string afterwards.
        /// </summary>
        public int GetSerialNumber(int DeviceID, IntPtr pSerialNumber, int MaxLen)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pGetSerialNumber = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?GetSerialNumber@@YGHKPADE@Z"));
            GetSerialNumberFunc GetSerialNumber = (GetSerialNumberFunc)Marshal.GetDelegateForFunctionPointer(pGetSerialNumber, typeof(GetSerialNumberFunc));
            return GetSerialNumber(DeviceID, pSerialNumber, MaxLen);
        }

        /// <summary>
        /// pLen is passed by reference, so the native side can both read the buffer size and write
        /// back a length.
        /// </summary>
        public int ReadCryptedIDCard(int DeviceID, IntPtr pIDCard, ref int pLen)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pReadCryptedIDCard = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?ReadCryptedIDCard@@YGHKPAE0@Z"));
            ReadCryptedIDCardFunc ReadCryptedIDCard = (ReadCryptedIDCardFunc)Marshal.GetDelegateForFunctionPointer(pReadCryptedIDCard, typeof(ReadCryptedIDCardFunc));
            return ReadCryptedIDCard(DeviceID, pIDCard, ref pLen);
        }

        /// <summary>
        /// All three ref parameters come back updated. pDescription receives a pointer written by
        /// the native side, and this wrapper neither frees nor copies what it points to.
        /// </summary>
        public int GetIDCardDescription(int DeviceID, ref IntPtr pDescription, ref int pLen, ref NativeDevices Devices)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pGetIDCardDescription = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?GetIDCardDescription@@YGHKPAPADPAHPAU_tagDevices@@@Z"));
            GetIDCardDescriptionFunc GetIDCardDescription = (GetIDCardDescriptionFunc)Marshal.GetDelegateForFunctionPointer(pGetIDCardDescription, typeof(GetIDCardDescriptionFunc));
            return GetIDCardDescription(DeviceID, ref pDescription, ref pLen, ref Devices);
        }

        /// <summary>
        /// Text form of the device state, written into the caller's buffer.
        /// </summary>
        public int GetDeviceStateString(int DeviceID, IntPtr pcDeviceStateString, int MaxLen)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pGetDeviceStateString = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?GetDeviceStateString@@YGHKPADH@Z"));
            GetDeviceStateStringFunc GetDeviceStateString = (GetDeviceStateStringFunc)Marshal.GetDelegateForFunctionPointer(pGetDeviceStateString, typeof(GetDeviceStateStringFunc));
            return GetDeviceStateString(DeviceID, pcDeviceStateString, MaxLen);
        }

        /// <summary>
        /// Single-argument call on the device id; the native status is returned unchanged.
        /// </summary>
        public int OnLine(int DeviceID)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pOnLine = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?OnLine@@YGHK@Z"));
            OnLineFunc OnLine = (OnLineFunc)Marshal.GetDelegateForFunctionPointer(pOnLine, typeof(OnLineFunc));

            return OnLine(DeviceID);
        }

        /// <summary>
        /// Single-argument call; whatever it applies on the native side is not visible from this
        /// wrapper.
        /// </summary>
        public int ChangeParameters(int DeviceID)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pChangeParameters = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?ChangeParameters@@YGHK@Z"));
            ChangeParametersFunc ChangeParameters = (ChangeParametersFunc)Marshal.GetDelegateForFunctionPointer(pChangeParameters, typeof(ChangeParametersFunc));

            return ChangeParameters(DeviceID);
        }

        /// <summary>
        /// Both parameter values are forwarded as plain ints.
        /// </summary>
        public int SetSorterParameter(int DeviceID, int unParamId, int unParamValue)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pSetSorterParameter = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?SetSorterParameter@@YGHKGG@Z"));
            SetSorterParameterFunc SetSorterParameter = (SetSorterParameterFunc)Marshal.GetDelegateForFunctionPointer(pSetSorterParameter, typeof(SetSorterParameterFunc));

            return SetSorterParameter(DeviceID, unParamId, unParamValue);
        }

        /// <summary>
        /// pParamStruct points to caller-allocated memory that the native side fills. Its size is
        /// not passed, so the caller must allocate at least what the native structure needs.
        /// </summary>
        public int GetSorterParameter(int DeviceID, int unParamId, IntPtr pParamStruct)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pGetSorterParameter = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?GetSorterParameter@@YGHKGPAU_AParameter@@@Z"));
            GetSorterParameterFunc GetSorterParameter = (GetSorterParameterFunc)Marshal.GetDelegateForFunctionPointer(pGetSorterParameter, typeof(GetSorterParameterFunc));

            return GetSorterParameter(DeviceID, unParamId, pParamStruct);
        }

        /// <summary>
        /// Unlike SetDeviceParameters, this passes a pointer, so the caller allocates the unmanaged
        /// block and reads the structure back from it afterwards.
        /// </summary>
        public int GetDeviceParameters(int DeviceID, IntPtr DeviceParam)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pGetDeviceParameters = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?GetDeviceParameters@@YGHKPAU_DeviceParameters@@@Z"));
            GetDeviceParametersFunc GetDeviceParameters = (GetDeviceParametersFunc)Marshal.GetDelegateForFunctionPointer(pGetDeviceParameters, typeof(GetDeviceParametersFunc));
            return GetDeviceParameters(DeviceID, DeviceParam);
        }

        /// <summary>
        /// Forwards the device id to the start-feeding export and returns its result.
        /// </summary>
        public int StartFeeding(int DeviceID)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pStartFeeding = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?StartFeeding@@YGHK@Z"));
            StartFeedingFunc StartFeeding = (StartFeedingFunc)Marshal.GetDelegateForFunctionPointer(pStartFeeding, typeof(StartFeedingFunc));
            return StartFeeding(DeviceID);
        }

        /// <summary>
        /// Counterpart of StartFeeding, with the same argument and return handling.
        /// </summary>
        public int StopFeeding(int DeviceID)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pStopFeeding = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?StopFeeding@@YGHK@Z"));
            StopFeedingFunc StopFeeding = (StopFeedingFunc)Marshal.GetDelegateForFunctionPointer(pStopFeeding, typeof(StopFeedingFunc));
            return StopFeeding(DeviceID);
        }
        /// <summary>
        /// Forwards the device id and pocket number as two ints.
        /// </summary>
        public int FreeTrack(int DeviceID, int ucPocket)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pFreeTrack = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?FreeTrack@@YGHKE@Z"));
            FreeTrackFunc FreeTrack = (FreeTrackFunc)Marshal.GetDelegateForFunctionPointer(pFreeTrack, typeof(FreeTrackFunc));

            return FreeTrack(DeviceID, ucPocket);
        }
        /// <summary>
        /// Passes the document id and pocket number through unchanged for the given device.
        /// </summary>
        public int SetPocket(int DeviceID, int dwDocId, int ucPocket)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pSetPocket = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?SetPocket@@YGHKKE@Z"));
            SetPocketFunc SetPocket = (SetPocketFunc)Marshal.GetDelegateForFunctionPointer(pSetPocket, typeof(SetPocketFunc));

            return SetPocket(DeviceID, dwDocId, ucPocket);
        }

        /// <summary>
        /// The document length comes back through the ref int.
        /// </summary>
        public int GetDocumentLength(int DeviceID, int dwDocId, ref int pdwDocLength)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pGetDocumentLength = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?GetDocumentLength@@YGHKKPAK@Z"));
            GetDocumentLengthFunc GetDocumentLength = (GetDocumentLengthFunc)Marshal.GetDelegateForFunctionPointer(pGetDocumentLength, typeof(GetDocumentLengthFunc));
            return GetDocumentLength(DeviceID, dwDocId, ref pdwDocLength);
        }

        /// <summary>
        /// Writes the codeline into the caller's buffer, with dwMaxLength as the size limit handed
        /// to the native side.
        /// </summary>
        public int GetMicrCodeline(int DeviceID, IntPtr pcDestination, int dwMaxLength)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pGetMicrCodeline = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?GetMicrCodeline@@YGHKPADK@Z"));
            GetMicrCodelineFunc GetMicrCodeline = (GetMicrCodelineFunc)Marshal.GetDelegateForFunctionPointer(pGetMicrCodeline, typeof(GetMicrCodelineFunc));

            return GetMicrCodeline(DeviceID, pcDestination, dwMaxLength);
        }

        /// <summary>
        /// Same buffer convention as GetMicrCodeline, plus three counters written back through the
        /// ref ints. A caller who does not need them still has to pass variables.
        /// </summary>
        public int GetMicrCodelineEx(int DeviceID, IntPtr pcDestination, int dwMaxLength, ref int RejectCount, ref int OcrFixed, ref int WaveLevel)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pGetMicrCodelineEx = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?GetMicrCodelineEx@@YGHKPADKPAH11@Z"));
            GetMicrCodelineExFunc GetMicrCodelineEx = (GetMicrCodelineExFunc)Marshal.GetDelegateForFunctionPointer(pGetMicrCodelineEx, typeof(GetMicrCodelineExFunc));

            return GetMicrCodelineEx(DeviceID, pcDestination, dwMaxLength, ref RejectCount, ref OcrFixed, ref WaveLevel);
        }

        /// <summary>
        /// Both pointers come from the caller. pBmp is read from and pDestString written into by
        /// the native side, and neither is freed here.
        /// </summary>
        public int GetOCRCodeline(int DeviceID, IntPtr pBmp, IntPtr pDestString, int StringLen, int Font, int Threshold)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pGetOCRCodeline = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?GetOCRCodeline@@YGHKPAEPADKHH@Z"));
            GetOCRCodelineFunc GetOCRCodeline = (GetOCRCodelineFunc)Marshal.GetDelegateForFunctionPointer(pGetOCRCodeline, typeof(GetOCRCodelineFunc));

            return GetOCRCodeline(DeviceID, pBmp, pDestString, StringLen, Font, Threshold);
        }

        /// <summary>
        /// Hands the pointer back to the library's own release export. Memory that the native
        /// library allocated is released through this call and not with Marshal.FreeHGlobal.
        /// </summary>
        public int FreeImagesBuffer(IntPtr ImageStruct)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pFreeImagesBuffer = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?FreeImagesBuffer@@YGHPAU_ImagesStruct@@@Z"));
            FreeImagesBufferFunc FreeImagesBuffer = (FreeImagesBufferFunc)Marshal.GetDelegateForFunctionPointer(pFreeImagesBuffer, typeof(FreeImagesBufferFunc));

            return FreeImagesBuffer(ImageStruct);
        }

        /// <summary>
        /// Same release pattern as FreeImagesBuffer, through a separate export.
        /// </summary>
        public int FreeSnippetBuffer(IntPtr ImageStruct)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pFreeSnippetBuffer = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?FreeSnippetBuffer@@YGHPAU_ImagesStruct@@@Z"));
            FreeSnippetBufferFunc FreeSnippetBuffer = (FreeSnippetBufferFunc)Marshal.GetDelegateForFunctionPointer(pFreeSnippetBuffer, typeof(FreeSnippetBufferFunc));
            return FreeSnippetBuffer(ImageStruct);
        }



        /// <summary>
        /// The contrast, brightness and side selector are forwarded as three ints.
        /// </summary>
        public int SetImageAdjustment(int DeviceID, int Contrast, int Brightness, int Front)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pSetImageAdjustment = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?SetImageAdjustment@@YGHKHHH@Z"));
            SetImageAdjustmentFunc SetImageAdjustment = (SetImageAdjustmentFunc)Marshal.GetDelegateForFunctionPointer(pSetImageAdjustment, typeof(SetImageAdjustmentFunc));

            return SetImageAdjustment(DeviceID, Contrast, Brightness, Front);
        }

        /// <summary>
        /// Forwards the line count as a 32-bit int.
        /// </summary>
        public int SetAGPLines(int DeviceID, int Lines)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pSetAGPLines = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?SetAGPLines@@YGHKE@Z"));
            SetAGPLinesFunc SetAGPLines = (SetAGPLinesFunc)Marshal.GetDelegateForFunctionPointer(pSetAGPLines, typeof(SetAGPLinesFunc));

            return SetAGPLines(DeviceID, Lines);
        }

        /// <summary>
        /// Forwards the limit as a 32-bit int.
        /// </summary>
        public int SetFeederLimit(int DeviceID, int Limit)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pSetFeederLimit = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?SetFeederLimit@@YGHKE@Z"));
            SetFeederLimitFunc SetFeederLimit = (SetFeederLimitFunc)Marshal.GetDelegateForFunctionPointer(pSetFeederLimit, typeof(SetFeederLimitFunc));

            return SetFeederLimit(DeviceID, Limit);
        }

        /// <summary>
        /// Forwards the delay value unchanged; the unit is set by the native side.
        /// </summary>
        public int SetHandDropDly(int DeviceID, int Dly)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pSetHandDropDly = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?SetHandDropDly@@YGHKK@Z"));
            SetHandDropDlyFunc SetHandDropDly = (SetHandDropDlyFunc)Marshal.GetDelegateForFunctionPointer(pSetHandDropDly, typeof(SetHandDropDlyFunc));

            return SetHandDropDly(DeviceID, Dly);
        }

        /// <summary>
        /// The counter value comes back through the ref int.
        /// </summary>
        public int ReadPrinterDropsCounter(int DeviceID, ref int pdwDropsCounter)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pReadPrinterDropsCounter = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?ReadPrinterDropsCounter@@YGHKPAK@Z"));
            ReadPrinterDropsCounterFunc ReadPrinterDropsCounter = (ReadPrinterDropsCounterFunc)Marshal.GetDelegateForFunctionPointer(pReadPrinterDropsCounter, typeof(ReadPrinterDropsCounterFunc));
            return ReadPrinterDropsCounter(DeviceID, ref pdwDropsCounter);
        }

        /// <summary>
        /// Companion to ReadPrinterDropsCounter; takes only the device id.
        /// </summary>
        public int ResetPrinterDropsCounter(int DeviceID)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pResetPrinterDropsCounter = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?ResetPrinterDropsCounter@@YGHK@Z"));
            ResetPrinterDropsCounterFunc ResetPrinterDropsCounter = (ResetPrinterDropsCounterFunc)Marshal.GetDelegateForFunctionPointer(pResetPrinterDropsCounter, typeof(ResetPrinterDropsCounterFunc));

            return ResetPrinterDropsCounter(DeviceID);
        }

        /// <summary>
        /// The pocket information comes back through the ref int.
        /// </summary>
        public int GetAvailablePockets(int DeviceID, ref int pucPockets)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pGetAvailablePockets = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?GetAvailablePockets@@YGHKPAE@Z"));
            GetAvailablePocketsFunc GetAvailablePockets = (GetAvailablePocketsFunc)Marshal.GetDelegateForFunctionPointer(pGetAvailablePockets, typeof(GetAvailablePocketsFunc));

            return GetAvailablePockets(DeviceID, ref pucPockets);
        }

        /// <summary>
        /// Forwards the pocket number for the device.
        /// </summary>
        public int SetMaxPocket(int DeviceID, int Pocket)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pSetMaxPocket = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?SetMaxPocket@@YGHKE@Z"));
            SetMaxPocketFunc SetMaxPocket = (SetMaxPocketFunc)Marshal.GetDelegateForFunctionPointer(pSetMaxPocket, typeof(SetMaxPocketFunc));

            return SetMaxPocket(DeviceID, Pocket);
        }


        /// <summary>
        /// Returns a bool instead of the native status. The native result is stored but not used to
        /// decide the answer, so a failing call that leaves the flag untouched reads as "not
        /// empty".
        /// </summary>
        public bool IsFeederEmpty(int DeviceID)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pIsFeederEmpty = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?IsFeederEmpty@@YGHKPAH@Z"));
            IsFeederEmptyFunc IsFeederEmpty = (IsFeederEmptyFunc)Marshal.GetDelegateForFunctionPointer(pIsFeederEmpty, typeof(IsFeederEmptyFunc));
            // Both start at zero, so the flag reads 0, meaning false, unless the native side
            // writes to it.
            int result = 0;
            int tempVal = 0;
            result = IsFeederEmpty(DeviceID, ref tempVal);
            // Only a flag of exactly 1 gives true; any other value, for example 2 or -1, gives
            // false.
            if (tempVal == 1)
                return true;
            else
                return false;
        }


        /// <summary>
        /// Passes the flag through an unmanaged 4-byte cell rather than ref int, to match the
        /// pointer parameter of IsTrackFreeFunc. The answer depends on both the return code and the
        /// flag.
        /// </summary>
        public bool IsTrackFree(int DeviceID)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pIsTrackFree = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?IsTrackFree@@YGHKPAH@Z"));
            IsTrackFreeFunc IsTrackFree = (IsTrackFreeFunc)Marshal.GetDelegateForFunctionPointer(pIsTrackFree, typeof(IsTrackFreeFunc));

            int result = 0;
            int tempVal = 0;
            // Marshal.SizeOf on an int gives 4, so a 4-byte block is allocated. Writing 0 first
            // means the flag reads as false if the native side does not set it.
            IntPtr ptrVal = Marshal.AllocHGlobal(Marshal.SizeOf(tempVal));
            Marshal.WriteInt32(ptrVal, tempVal);

            result = IsTrackFree(DeviceID, ptrVal);

            // A zero return means the call failed. The flag is not read, and the block is freed
            // before returning false.
            if (result == 0)
            {
                Marshal.FreeHGlobal(ptrVal);
                return false;
            }
            else
            {
                // The flag is read before the block is freed, because the memory cannot be read
                // once it is released.
                tempVal = Marshal.ReadInt32(ptrVal);
                Marshal.FreeHGlobal(ptrVal);
                // Any non-zero flag counts as free; for example 1 and 255 both return true.
                return tempVal != FALSE;
             }

        }

        /// <summary>
        /// The library version is written into the caller's buffer; no device id is needed.
        /// </summary>
        public int VApiGetVersion(IntPtr sVersion, int MaxLen)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pVApiGetVersion = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?VApiGetVersion@@YGKPADK@Z"));
            VApiGetVersionFunc VApiGetVersion = (VApiGetVersionFunc)Marshal.GetDelegateForFunctionPointer(pVApiGetVersion, typeof(VApiGetVersionFunc));

            return VApiGetVersion(sVersion, MaxLen);
        }

        /// <summary>
        /// Passes the engine selector unchanged. The device list and later calls may depend on it,
        /// and this wrapper keeps no record of the selection.
        /// </summary>
        public int VApiSetDeviceEngine(int EngineSelector)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pVApiSetDeviceEngine = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?VApiSetDeviceEngine@@YGKK@Z"));
            VApiSetDeviceEngineFunc VApiSetDeviceEngine = (VApiSetDeviceEngineFunc)Marshal.GetDelegateForFunctionPointer(pVApiSetDeviceEngine, typeof(VApiSetDeviceEngineFunc));

            return VApiSetDeviceEngine(EngineSelector);
        }

        /// <summary>
        /// Returns the error value directly. No out parameter and no buffer are involved.
        /// </summary>
        public int VApiGetError()
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pVApiGetError = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?VApiGetError@@YGKXZ"));
            VApiGetErrorFunc VApiGetError = (VApiGetErrorFunc)Marshal.GetDelegateForFunctionPointer(pVApiGetError, typeof(VApiGetErrorFunc));

            return VApiGetError();
        }

        /// <summary>
        /// Takes the error code to describe and a caller-owned buffer for its text.
        /// </summary>
        public int VApiGetErrorString(int ErrorCode, IntPtr sErrorString, int MaxLen)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pVApiGetErrorString = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?VApiGetErrorString@@YGKKPADH@Z"));
            VApiGetErrorStringFunc VApiGetErrorString = (VApiGetErrorStringFunc)Marshal.GetDelegateForFunctionPointer(pVApiGetErrorString, typeof(VApiGetErrorStringFunc));

            return VApiGetErrorString(ErrorCode, sErrorString, MaxLen);
        }


        /// <summary>
        /// This routine frees the Device and releases system resources used by the device. 
        /// </summary>
        /// <returns></returns>
        public int VApiUnload()
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            // The export takes no arguments. Its result is returned as is; FreeVApiLibrary logs it
            // and frees the module whatever value comes back.
            IntPtr pVApiUnload = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?VApiUnload@@YGHXZ"));
            VApiUnloadFunc VApiUnload = (VApiUnloadFunc)Marshal.GetDelegateForFunctionPointer(pVApiUnload, typeof(VApiUnloadFunc));

            int tmp = VApiUnload();
            return tmp;
        }

        /// <summary>
        /// The document type comes back through the ref int for the given document id.
        /// </summary>
        public int GetDocumentType(int DeviceID, int DocID, ref int DocType)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pGetDocumentType = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?GetDocumentType@@YGHKKPAK@Z"));
            GetDocumentTypeFunc GetDocumentType = (GetDocumentTypeFunc)Marshal.GetDelegateForFunctionPointer(pGetDocumentType, typeof(GetDocumentTypeFunc));

            return GetDocumentType(DeviceID, DocID, ref DocType);
        }

        /// <summary>
        /// The result is written into the caller's buffer of BufferLen units.
        /// </summary>
        public int GetMagCardResult(int DeviceID, IntPtr sResult, int BufferLen)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pGetMagCardResult = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?GetMagCardResult@@YGHKPADK@Z"));
            GetMagCardResultFunc GetMagCardResult = (GetMagCardResultFunc)Marshal.GetDelegateForFunctionPointer(pGetMagCardResult, typeof(GetMagCardResultFunc));

            return GetMagCardResult(DeviceID, sResult, BufferLen);
        }

        /// <summary>
        /// Binds the export through EnabledFrankingFunc and forwards the alignment and start
        /// position as ints.
        /// </summary>
        public int EnableFranking(int DeviceID, int TrailingEdgeAlignment, int StartPosition)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pEnableFranking = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?EnableFranking@@YGHKKK@Z"));
            EnabledFrankingFunc EnableFranking = (EnabledFrankingFunc)Marshal.GetDelegateForFunctionPointer(pEnableFranking, typeof(EnabledFrankingFunc));

            return EnableFranking(DeviceID, TrailingEdgeAlignment, StartPosition);
        }

        /// <summary>
        /// The counter value selected by CounterID comes back through the ref int.
        /// </summary>
        public int GetHistoricalCounter(int DeviceID, int CounterID, ref int pValue)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pGetHistoricalCounter = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?GetHistoricalCounter@@YGHKKPAK@Z"));
            GetHistoricalCounterFunc GetHistoricalCounter = (GetHistoricalCounterFunc)Marshal.GetDelegateForFunctionPointer(pGetHistoricalCounter, typeof(GetHistoricalCounterFunc));

            return GetHistoricalCounter(DeviceID, CounterID, ref pValue);
        }

        /// <summary>
        /// Resets the counter selected by CounterID; no value comes back besides the status.
        /// </summary>
        public int ResetHistoricalCounter(int DeviceID, int CounterID)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pResetHistoricalCounter = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?ResetHistoricalCounter@@YGHKK@Z"));
            ResetHistoricalCounterFunc ResetHistoricalCounter = (ResetHistoricalCounterFunc)Marshal.GetDelegateForFunctionPointer(pResetHistoricalCounter, typeof(ResetHistoricalCounterFunc));
            return ResetHistoricalCounter(DeviceID, CounterID);
        }

        /// <summary>
        /// pInserted is marshaled as a 4-byte BOOL, so any non-zero value the native side writes
        /// becomes true. The cartridge id comes back through the second ref.
        /// </summary>
        public int GetPrinterCartridgeInfo(int DeviceID, ref bool pInserted, ref int pCartridgeID)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pGetPrinterCartridgeInfo = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?GetPrinterCartridgeInfo@@YGHKPAHPAK@Z"));
            GetPrinterCartridgeInfoFunc GetPrinterCartridgeInfo = (GetPrinterCartridgeInfoFunc)Marshal.GetDelegateForFunctionPointer(pGetPrinterCartridgeInfo, typeof(GetPrinterCartridgeInfoFunc));

            return GetPrinterCartridgeInfo(DeviceID, ref pInserted, ref pCartridgeID);
        }

        /// <summary>
        /// Raw-buffer form: the caller allocates lpReturnedBuffer and BufferSize is forwarded as
        /// given.
        /// </summary>
        public int GetDeviceFeature(int DeviceID, int FeatureID, IntPtr lpReturnedBuffer, int BufferSize)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pGetDeviceFeature = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?GetDeviceFeature@@YGHKKPAXK@Z"));
            GetDeviceFeatureFunc GetDeviceFeature = (GetDeviceFeatureFunc)Marshal.GetDelegateForFunctionPointer(pGetDeviceFeature, typeof(GetDeviceFeatureFunc));

            return GetDeviceFeature(DeviceID, FeatureID, lpReturnedBuffer, BufferSize);
        }

        /// <summary>
        /// Same export as the raw-buffer overload, but the native side receives the address of the
        /// caller's int. BufferSize is forwarded independently of the 4 bytes that int occupies.
        /// </summary>
        public int GetDeviceFeature(int DeviceID, int FeatureID, ref int lpReturnedBuffer, int BufferSize)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pGetDeviceFeature = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?GetDeviceFeature@@YGHKKPAXK@Z"));
            GetDeviceFeatureIntFunc GetDeviceFeature = (GetDeviceFeatureIntFunc)Marshal.GetDelegateForFunctionPointer(pGetDeviceFeature, typeof(GetDeviceFeatureIntFunc));

            return GetDeviceFeature(DeviceID, FeatureID, ref lpReturnedBuffer, BufferSize);
        }



        public int DisableDownstreamImage(int DeviceID, int DocID)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            // GetProcAddress compares names case-sensitively, so the "DownStream" spelling in the
            // looked-up name has to stay as written even though the method name differs.
            IntPtr pDisableDownstreamImage = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?DisableDownStreamImage@@YGHKK@Z"));
            DisableDownstreamImageFunc DisableDownstreamImage = (DisableDownstreamImageFunc)Marshal.GetDelegateForFunctionPointer(pDisableDownstreamImage, typeof(DisableDownstreamImageFunc));

            return DisableDownstreamImage(DeviceID, DocID);
        }

        /// <summary>
        /// pStatus is a caller-allocated block that the native side writes into. bWarning is
        /// forwarded as an int flag.
        /// </summary>
        public int GetFullPocketStatus(int DeviceID, IntPtr pStatus, int bWarning)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pGetFullPocketStatus = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?GetFullPocketStatus@@YGHKPAKH@Z"));
            GetFullPocketStatusFunc GetFullPocketStatus = (GetFullPocketStatusFunc)Marshal.GetDelegateForFunctionPointer(pGetFullPocketStatus, typeof(GetFullPocketStatusFunc));

            return GetFullPocketStatus(DeviceID, pStatus, bWarning);
        }

        /// <summary>
        /// The detection result comes back through the ref int for the given document id.
        /// </summary>
        public int GetDoubleFeedingResult(int DeviceID, int dwDocID, ref int pbDetected)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pGetDoubleFeedingResult = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?GetDoubleFeedingResult@@YGHKKPAH@Z"));
            GetDoubleFeedingResultFunc GetDoubleFeedingResult = (GetDoubleFeedingResultFunc)Marshal.GetDelegateForFunctionPointer(pGetDoubleFeedingResult, typeof(GetDoubleFeedingResultFunc));

            return GetDoubleFeedingResult(DeviceID, dwDocID, ref pbDetected);
        }

        /// <summary>
        /// Forwards the mode as an int.
        /// </summary>
        public int SetFeedingMode(int DeviceID, int Mode)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pSetFeedingMode = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?SetFeedingMode@@YGHKE@Z"));
            SetFeedingModeFunc SetFeedingMode = (SetFeedingModeFunc)Marshal.GetDelegateForFunctionPointer(pSetFeedingMode, typeof(SetFeedingModeFunc));

            return SetFeedingMode(DeviceID, Mode);
        }

        /// <summary>
        /// pData points to caller memory whose size and layout depend on PropID. The wrapper does
        /// not check either.
        /// </summary>
        public int GetVirtualEndorsementAreaProperty(int DeviceID, int AreaID, int PropID, IntPtr pData)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pGetVirtualEndorsementAreaProperty = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?GetVirtualEndorsementAreaProperty@@YGHKKKPAX@Z"));
            GetVirtualEndorsementAreaPropertyFunc GetVirtualEndorsementAreaProperty = (GetVirtualEndorsementAreaPropertyFunc)Marshal.GetDelegateForFunctionPointer(pGetVirtualEndorsementAreaProperty, typeof(GetVirtualEndorsementAreaPropertyFunc));

            return GetVirtualEndorsementAreaProperty(DeviceID, AreaID, PropID, pData);
        }

        /// <summary>
        /// Mirror of GetVirtualEndorsementAreaProperty. pData is read by the native side and
        /// remains owned by the caller.
        /// </summary>
        public int SetVirtualEndorsementAreaProperty(int DeviceID, int AreaID, int PropID, IntPtr pData)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pSetVirtualEndorsementAreaProperty = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?SetVirtualEndorsementAreaProperty@@YGHKKKPAX@Z"));
            SetVirtualEndorsementAreaPropertyFunc SetVirtualEndorsementAreaProperty = (SetVirtualEndorsementAreaPropertyFunc)Marshal.GetDelegateForFunctionPointer(pSetVirtualEndorsementAreaProperty, typeof(SetVirtualEndorsementAreaPropertyFunc));

            return SetVirtualEndorsementAreaProperty(DeviceID, AreaID, PropID, pData);
        }

        /// <summary>
        /// Text and image path arrive as raw pointers, so unlike SendPrinterData the caller must
        /// already have converted and allocated both strings.
        /// </summary>
        public int SetVirtualEndorsement(int DeviceID, int AreaID, IntPtr sText, IntPtr sBmpPath, int BmpSrcType)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pSetVirtualEndorsement = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?SetVirtualEndorsement@@YGHKKPAD0K@Z"));
            SetVirtualEndorsementFunc SetVirtualEndorsement = (SetVirtualEndorsementFunc)Marshal.GetDelegateForFunctionPointer(pSetVirtualEndorsement, typeof(SetVirtualEndorsementFunc));
            return SetVirtualEndorsement(DeviceID, AreaID, sText, sBmpPath, BmpSrcType);
        }

        /// <summary>
        /// The caller sizes pDevList through Length. The number of detected devices comes back
        /// through the ref int.
        /// </summary>
        public int VApiGetDeviceList(IntPtr pDevList, int Length, ref int DetectedDevices)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pVApiGetDeviceList = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?VApiGetDeviceList@@YGKPAU_DeviceListStruct@@KPAK@Z"));
            VApiGetDeviceListFunc VApiGetDeviceList = (VApiGetDeviceListFunc)Marshal.GetDelegateForFunctionPointer(pVApiGetDeviceList, typeof(VApiGetDeviceListFunc));

            return VApiGetDeviceList(pDevList, Length, ref DetectedDevices);
        }

        /// <summary>
        /// SerialNumber must point to an unmanaged string that the caller allocates and frees.
        /// </summary>
        public int VApiSelectDevice(IntPtr SerialNumber, int DeviceType)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pVApiSelectDevice = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?VApiSelectDevice@@YGKPADK@Z"));
            VApiSelectDeviceFunc VApiSelectDevice = (VApiSelectDeviceFunc)Marshal.GetDelegateForFunctionPointer(pVApiSelectDevice, typeof(VApiSelectDeviceFunc));

            return VApiSelectDevice(SerialNumber, DeviceType);
        }

        /// <summary>
        /// The native side gets the address of pValue plus a separate Length, so the value is
        /// passed by reference rather than copied.
        /// </summary>
        public int SetDocProcessingParam(int DeviceID, int DocType, int Parameter, ref int pValue, int Length)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pSetDocProcessingParam = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?SetDocProcessingParam@@YGHKKKPAXK@Z"));
            SetDocProcessingParamFunc SetDocProcessingParam = (SetDocProcessingParamFunc)Marshal.GetDelegateForFunctionPointer(pSetDocProcessingParam, typeof(SetDocProcessingParamFunc));

            return SetDocProcessingParam(DeviceID, DocType, Parameter, ref pValue, Length);
        }

        /// <summary>
        /// ParamID and Length are uint to match the delegate. pData is passed by address, so the
        /// native side can read from the caller's int.
        /// </summary>
        public int SetExtendedParameter(int DeviceID, uint ParamID, ref int pData, uint Length)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pSetExtendedParameter = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?SetExtendedParameter@@YGHKIPAXI@Z"));
            SetExtendedParameterFunc SetExtendedParameter = (SetExtendedParameterFunc)Marshal.GetDelegateForFunctionPointer(pSetExtendedParameter, typeof(SetExtendedParameterFunc));

            return SetExtendedParameter(DeviceID, ParamID, ref pData, Length);
        }

        /// <summary>
        /// Three values come back through the ref ints: parameter type, data value and data length.
        /// </summary>
        public int GetExtendedParameter(int DeviceID, int ParamID, ref int ParamType, ref int DataValue, ref int DataLength)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pGetExtendedParameter = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?GetExtendedParameter@@YGHKIPAIPAX0@Z"));
            GetExtendedParameterFunc GetExtendedParameter = (GetExtendedParameterFunc)Marshal.GetDelegateForFunctionPointer(pGetExtendedParameter, typeof(GetExtendedParameterFunc));

            return GetExtendedParameter(DeviceID, ParamID, ref ParamType, ref DataValue, ref DataLength);
        }

        /// <summary>
        /// Forwards the baud rate as a 32-bit int.
        /// </summary>
        public int Rs232SetBaud(int DeviceID, int Baudrate)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pRs232SetBaud = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?Rs232SetBaud@@YGHKI@Z"));
            Rs232SetBaudFunc Rs232SetBaud = (Rs232SetBaudFunc)Marshal.GetDelegateForFunctionPointer(pRs232SetBaud, typeof(Rs232SetBaudFunc));

            return Rs232SetBaud(DeviceID, Baudrate);
        }

        /// <summary>
        /// All three ints are passed through as values; no buffer is allocated or copied here.
        /// </summary>
        public int Rs232Write(int DeviceID, int pBuffer, int Len)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pRs232Write = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?Rs232Write@@YGHKPAEE@Z"));
            Rs232WriteFunc Rs232Write = (Rs232WriteFunc)Marshal.GetDelegateForFunctionPointer(pRs232Write, typeof(Rs232WriteFunc));

            return Rs232Write(DeviceID, pBuffer, Len);
        }

        /// <summary>
        /// pLen is an int passed by value, so nothing is written back to the caller through it.
        /// </summary>
        public int Rs232GetLen(int DeviceID, int pLen)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pRs232GetLen = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?Rs232GetLen@@YGHKPAE@Z"));
            Rs232GetLenFunc Rs232GetLen = (Rs232GetLenFunc)Marshal.GetDelegateForFunctionPointer(pRs232GetLen, typeof(Rs232GetLenFunc));

            return Rs232GetLen(DeviceID, pLen);
        }

        /// <summary>
        /// Reads into the caller's unmanaged buffer of Len units and returns the native status.
        /// </summary>
        public int Rs232Read(int DeviceID, IntPtr pBuffer, int Len)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pRs232Read = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?Rs232Read@@YGHKPAEE@Z"));
            Rs232ReadFunc Rs232Read = (Rs232ReadFunc)Marshal.GetDelegateForFunctionPointer(pRs232Read, typeof(Rs232ReadFunc));

            return Rs232Read(DeviceID, pBuffer, Len);
        }

        /// <summary>
        /// ImageNumber is uint; the remaining selectors and the value are ints forwarded unchanged.
        /// </summary>
        public int SetIQAParameter(int DeviceID, uint ImageNumber, int Test, int Parameter, int Value)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pSetIQAParameter = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?SetIQAParameter@@YGHKIKKH@Z"));
            SetIQAParameterFunc SetIQAParameter = (SetIQAParameterFunc)Marshal.GetDelegateForFunctionPointer(pSetIQAParameter, typeof(SetIQAParameterFunc));

            return SetIQAParameter(DeviceID, ImageNumber, Test, Parameter, Value);
        }

        /// <summary>
        /// The test result comes back through the ref int for the chosen document, image and test.
        /// </summary>
        public int GetIQAResults(int DeviceID, int DocID, uint ImageNumber, int Test, ref int Value)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pGetIQAResults = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?GetIQAResults@@YGHKKIKPAH@Z"));
            GetIQAResultsFunc GetIQAResults = (GetIQAResultsFunc)Marshal.GetDelegateForFunctionPointer(pGetIQAResults, typeof(GetIQAResultsFunc));

            return GetIQAResults(DeviceID, DocID, ImageNumber, Test, ref Value);
        }

        /// <summary>
        /// Like GetIQAResults, but selected by Parameter instead of Test.
        /// </summary>
        public int GetIQAValues(int DeviceID, int DocID, uint ImageNumber, int Parameter, ref int Value)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pGetIQAValues = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?GetIQAValues@@YGHKKIKPAH@Z"));
            GetIQAValuesFunc GetIQAValues = (GetIQAValuesFunc)Marshal.GetDelegateForFunctionPointer(pGetIQAValues, typeof(GetIQAValuesFunc));

            return GetIQAValues(DeviceID, DocID, ImageNumber, Parameter, ref Value);
        }

        /// <summary>
        /// The last image-quality error code comes back through the ref int.
        /// </summary>
        public int GetIQALastError(int DeviceID, ref int Error)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pGetIQALastError = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?GetIQALastError@@YGHKPAH@Z"));
            GetIQALastErrorFunc GetIQALastError = (GetIQALastErrorFunc)Marshal.GetDelegateForFunctionPointer(pGetIQALastError, typeof(GetIQALastErrorFunc));

            return GetIQALastError(DeviceID, ref Error);
        }

        /// <summary>
        /// The error text goes into the caller's buffer, bounded by MaxErrorStringLen.
        /// </summary>
        public int GetIQALastErrorString(int DeviceID, IntPtr ErrorString, int MaxErrorStringLen)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pGetIQALastErrorString = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?GetIQALastErrorString@@YGHKPADK@Z"));
            GetIQALastErrorStringFunc GetIQALastErrorString = (GetIQALastErrorStringFunc)Marshal.GetDelegateForFunctionPointer(pGetIQALastErrorString, typeof(GetIQALastErrorStringFunc));

            return GetIQALastErrorString(DeviceID, ErrorString, MaxErrorStringLen);
        }

        /// <summary>
        /// Both pointers are caller-owned: the bitmap data and an unmanaged file-name string.
        /// </summary>
        public int ProcessPage(int DeviceID, IntPtr pBmp, IntPtr PDFFileName)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pProcessPage = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?ProcessPage@@YGHKPAEPAD@Z"));
            ProcessPageFunc ProcessPage = (ProcessPageFunc)Marshal.GetDelegateForFunctionPointer(pProcessPage, typeof(ProcessPageFunc));
            return ProcessPage(DeviceID, pBmp, PDFFileName);
        }

        /// <summary>
        /// Enable and SmartFranking are forwarded as int flags.
        /// </summary>
        public int SetFrankingMode(int DeviceID, int Enable, int SmartFranking)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pSetFrankingMode = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?SetFrankingMode@@YGHKHH@Z"));
            SetFrankingModeFunc SetFrankingMode = (SetFrankingModeFunc)Marshal.GetDelegateForFunctionPointer(pSetFrankingMode, typeof(SetFrankingModeFunc));
            return SetFrankingMode(DeviceID, Enable, SmartFranking);
        }

        /// <summary>
        /// The ints are cast to uint, which keeps their bit pattern. For example, a GroupID of -1
        /// reaches the native side as 4294967295. ParamData stays owned by the caller.
        /// </summary>
        public int SetPrinterParam(int DeviceID, int GroupID, int ParamID, IntPtr ParamData, int DataLength)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pSetPrinterParam = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?SetPrinterParam@@YGHKKKPAXK@Z"));
            SetPrinterParamFunc SetPrinterParam = (SetPrinterParamFunc)Marshal.GetDelegateForFunctionPointer(pSetPrinterParam, typeof(SetPrinterParamFunc));
            return SetPrinterParam((uint) DeviceID, (uint)GroupID, (uint)ParamID, ParamData, (uint) DataLength);
        }

        /// <summary>
        /// Builds the native font from a System.Drawing.Font, converts the text and image path to
        /// unmanaged ANSI strings, calls the export and frees the strings. It writes no entry trace
        /// line.
        /// </summary>
        public int SendPrinterData(int DeviceID, int Head, Font PrintFont, string printText, int TextPosition, string imagePath, int imagePosition, int ImgSrcType)
        {
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pSendPrinterData = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?SendPrinterData@@YGHKKUtagLOGFONTA@@PADK1KK@Z"));
            SendPrinterDataMemImageFunc SendPrinterData = (SendPrinterDataMemImageFunc)Marshal.GetDelegateForFunctionPointer(pSendPrinterData, typeof(SendPrinterDataMemImageFunc));
            int result = 0;
            // Font.ToLogFont fills an object argument. A struct passed directly would be boxed
            // into a temporary copy whose contents are lost.
            tagLOGFONTW nativeFont = new tagLOGFONTW();
            IntPtr nativeFontAsIntPtr = (IntPtr)Marshal.AllocHGlobal(Marshal.SizeOf(nativeFont));
            // Boxing into an object of its own and unboxing after ToLogFont keeps the filled copy.
            // The unboxed struct is what is passed by value to the native call.
            object logFont = nativeFont;
            PrintFont.ToLogFont(logFont);
            nativeFont = (tagLOGFONTW)logFont;
            // Allocates an ANSI copy of the text that has to be freed with FreeHGlobal. A null
            // printText gives IntPtr.Zero. Characters with no match in the system ANSI code page
            // are replaced during conversion.
            IntPtr PrintText = Marshal.StringToHGlobalAnsi(printText);
            // A null imagePath throws NullReferenceException at Trim. An empty or whitespace-only
            // path sends IntPtr.Zero with position 0 and ignores imagePosition; for example, "   "
            // prints the text only.
            if (imagePath.Trim() == "")
            {
                result = SendPrinterData((uint)DeviceID, (uint)Head, nativeFont, PrintText, (uint)TextPosition, IntPtr.Zero, 0, (uint)ImgSrcType);
            }
            else
            {
                IntPtr ImagePath = Marshal.StringToHGlobalAnsi(imagePath);
                result = SendPrinterData((uint)DeviceID, (uint)Head, nativeFont, PrintText, (uint)TextPosition, ImagePath, (uint)imagePosition, (uint)ImgSrcType);
                // The path buffer is freed as soon as the call returns, so it is valid only for
                // the duration of the call.
                Marshal.FreeHGlobal(ImagePath);
            }
            // The text buffer is freed after either branch, once the native call has returned.
            Marshal.FreeHGlobal(PrintText);
            Marshal.FreeHGlobal(nativeFontAsIntPtr);
            return result;
        }



        /// <summary>
        /// Copies the managed bytes into unmanaged memory for the call and frees them in a finally
        /// block, so the memory is released even if the call throws a managed exception.
        /// </summary>
        public int SetTimeLeds(uint DeviceID, byte[] data)
        {
            int result = 0;
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pSetTimeLeds = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?f2@@YGHKPAEK@Z"));
            SetTimeLedsFunc SetTimeLeds = (SetTimeLedsFunc)Marshal.GetDelegateForFunctionPointer(pSetTimeLeds, typeof(SetTimeLedsFunc));
            // Marshal.SizeOf of a byte is 1, so the size equals the array length; 16 bytes
            // allocate 16. An empty array throws IndexOutOfRangeException at data[0] before
            // anything is allocated.
            int unmanagedSize = Marshal.SizeOf(data[0]) * data.Length;
            IntPtr pData = Marshal.AllocHGlobal(unmanagedSize);
            try
            {
                Marshal.Copy(data, 0, pData, data.Length);
                // The length passed to the export is the element count, which for bytes equals the
                // size in bytes.
                result = SetTimeLeds(DeviceID, pData, (uint)data.Length);
            }
            finally
            {
                Marshal.FreeHGlobal(pData);
            }

            return result;
        }

        /// <summary>
        /// Forwards the uint device id and returns the native result; result starts at 0 and is
        /// overwritten by the call.
        /// </summary>
        public int ImageCalibration(uint DeviceID)
        {
            int result = 0;
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pImageCalibration = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?f50@@YGHK@Z"));
            ImageCalibrationFunc ImageCalibration = (ImageCalibrationFunc)Marshal.GetDelegateForFunctionPointer(pImageCalibration, typeof(ImageCalibrationFunc));

            try
            {
                result = ImageCalibration(DeviceID);
            }
            finally
            {
            }

            return result;
        }

        
        /// <summary>
        /// Copies the firmware image into unmanaged memory, hands pointer and length to the export
        /// and frees the copy. It reports success as a bool and logs the outcome.
        /// </summary>
        public bool WriteFw(int DeviceID, byte[] Firmware)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pWriteFw = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?f8001@@YGHKPAEK@Z"));
            WriteFwFunc WriteFw = (WriteFwFunc)Marshal.GetDelegateForFunctionPointer(pWriteFw, typeof(WriteFwFunc));

            // One byte is allocated per array element. A null array throws NullReferenceException
            // here, before the export is called.
            IntPtr pData = Marshal.AllocHGlobal(Firmware.Length);
            Marshal.Copy(Firmware, 0, pData, Firmware.Length);
            int result = WriteFw((uint)DeviceID, pData, (uint)Firmware.Length);
            // The copy is freed right after the call returns and is not in a finally block, so it
            // stays allocated if the call throws.
            Marshal.FreeHGlobal(pData);

            // Only a zero result counts as failure; any other value, such as 1 or -1, returns
            // true.
            if (result == 0)
            {
                Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "FAILED.");
                Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Exiting method.");
                return false;
            }
            else
            {
                Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "SUCCESS.");
                Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Exiting method.");
                return true;
            }

            
        }

        /// <summary>
        /// Same copy, call and free sequence as WriteFw, but through a different export. The log
        /// text differs only in the missing period after "FAILED".
        /// </summary>
        public bool WriteFpga(int DeviceID, byte[] Firmware)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pWriteFpga = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?f8002@@YGHKPAEK@Z"));
            WriteFpgaFunc WriteFpga = (WriteFpgaFunc)Marshal.GetDelegateForFunctionPointer(pWriteFpga, typeof(WriteFpgaFunc));

            // Allocates exactly Firmware.Length bytes, for example 65536 for a 64 KB image, and
            // copies the whole array into it.
            IntPtr pData = Marshal.AllocHGlobal(Firmware.Length);
            Marshal.Copy(Firmware, 0, pData, Firmware.Length);
            int result = WriteFpga((uint)DeviceID, pData, (uint)Firmware.Length);
            Marshal.FreeHGlobal(pData);

            // Zero maps to false and anything else to true, mirroring WriteFw.
            if (result == 0)
            {
                Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "FAILED");
                Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Exiting method.");
                return false;
            }
            else
            {
                Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "SUCCESS.");
                Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Exiting method.");
                return true;
            }
        }


        /// <summary>
        /// Turns the native result into a bool and logs FAILED or SUCCESS before returning.
        /// </summary>
        public bool Reboot(int DeviceID)
        {
            Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Entered method.");
            if (hmod == IntPtr.Zero)
            {
                hmod = LoadLibraryXPlatform(APIDLL);
            }
            IntPtr pReboot = GetAddressOfFunction(hmod, NativeFunctionStrings.ResolveEntryPointForArchitecture("?f104@@YGHK@Z"));
            RebootFunc Reboot = (RebootFunc)Marshal.GetDelegateForFunctionPointer(pReboot, typeof(RebootFunc));

            // Casting to uint keeps the bits, so the native side receives the same 32-bit value
            // the caller passed.
            int result = Reboot((uint)DeviceID);

            if (result == 0)
            {
                Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "FAILED.");
                Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Exiting method.");
                return false;
            }
            else
            {
                Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "SUCCESS.");
                Trace.WriteLine(BuildLogLineEntry((int)LogHelpers.LogLevel.verbose, MethodBase.GetCurrentMethod().Name) + "Exiting method.");
                return true;
            }
        }

        #endregion Library Functions
    }
}

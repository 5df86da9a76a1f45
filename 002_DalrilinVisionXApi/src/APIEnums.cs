#pragma warning disable 1591

namespace Eldalix.VisionAPI
{
    #region enums
    /// <summary>
    /// Byte-based, so it occupies the one-byte lfCharSet field. HANGEUL and HANGUL share 129, so
    /// Enum.GetName or ToString on 129 returns one of the two names with no guaranteed choice. The
    /// members are not in numeric order (OEM 255 comes before JOHAB 130), which does not affect
    /// their values.
    /// </summary>
    public enum FontCharSet : byte
    {
        ANSI_CHARSET = 0,
        DEFAULT_CHARSET = 1,
        SYMBOL_CHARSET = 2,
        SHIFTJIS_CHARSET = 128,
        HANGEUL_CHARSET = 129,
        HANGUL_CHARSET = 129,
        GB2312_CHARSET = 134,
        CHINESEBIG5_CHARSET = 136,
        OEM_CHARSET = 255,
        JOHAB_CHARSET = 130,
        HEBREW_CHARSET = 177,
        ARABIC_CHARSET = 178,
        GREEK_CHARSET = 161,
        TURKISH_CHARSET = 162,
        VIETNAMESE_CHARSET = 163,
        THAI_CHARSET = 222,
        EASTEUROPE_CHARSET = 238,
        RUSSIAN_CHARSET = 204,
        MAC_CHARSET = 77,
        BALTIC_CHARSET = 186
    };

    /// <summary>
    /// CLIP_MASK, 0xf, spans the low four bits that hold the precision codes 0–2, and the values
    /// 16–128 are single bits above it. For example, CLIP_STROKE_PRECIS | CLIP_LH_ANGLES = 2 | 16 =
    /// 18, and 18 &amp; CLIP_MASK gives back 2. With no Flags attribute, ToString of such a sum
    /// prints the number.
    /// </summary>
    public enum FontClipPrecision : byte
    {
        CLIP_DEFAULT_PRECIS = 0,
        CLIP_CHARACTER_PRECIS = 1,
        CLIP_STROKE_PRECIS = 2,
        CLIP_MASK = 0xf,
        CLIP_LH_ANGLES = 16,
        CLIP_TT_ALWAYS = 32,
        CLIP_DFA_DISABLE = 64,
        CLIP_EMBEDDED = 128
    };

    /// <summary>
    /// Pitch sits in the low two bits and family in bits 4–7, so one of each ORs into a single
    /// byte: FIXED_PITCH | FF_MODERN = 1 | 48 = 49 (0x31). FF_DONTCARE and DEFAULT_PITCH are both
    /// 0. Family values are multi-bit codes, not independent flags, so OR-ing two families yields a
    /// third: FF_ROMAN | FF_SWISS = 16 | 32 = 48, which is FF_MODERN.
    /// </summary>
    [System.Flags]
    public enum FontPitchAndFamily : byte
    {
        DEFAULT_PITCH = 0,
        FIXED_PITCH = 1,
        VARIABLE_PITCH = 2,
        FF_DONTCARE = (0 << 4),
        FF_ROMAN = (1 << 4),
        FF_SWISS = (2 << 4),
        FF_MODERN = (3 << 4),
        FF_SCRIPT = (4 << 4),
        FF_DECORATIVE = (5 << 4)
    }

    /// <summary>
    /// Sequential codes 0–10, one per choice. Unlike the clip values, they are not bits meant to be
    /// combined.
    /// </summary>
    public enum FontPrecision : byte
    {
        OUT_DEFAULT_PRECIS = 0,
        OUT_STRING_PRECIS = 1,
        OUT_CHARACTER_PRECIS = 2,
        OUT_STROKE_PRECIS = 3,
        OUT_TT_PRECIS = 4,
        OUT_DEVICE_PRECIS = 5,
        OUT_RASTER_PRECIS = 6,
        OUT_TT_ONLY_PRECIS = 7,
        OUT_OUTLINE_PRECIS = 8,
        OUT_SCREEN_OUTLINE_PRECIS = 9,
        OUT_PS_ONLY_PRECIS=10
    };

    /// <summary>
    /// Sequential codes 0–6, with zero as the default entry.
    /// </summary>
    public enum FontQuality : byte
    {
        DEFAULT_QUALITY = 0,
        DRAFT_QUALITY = 1,
        PROOF_QUALITY = 2,
        NONANTIALIASED_QUALITY = 3,
        ANTIALIASED_QUALITY = 4,
        CLEARTYPE_QUALITY = 5,
        CLEARTYPE_NATURAL_QUALITY = 6
    };

    /// <summary>
    /// Int-based, unlike the other font enums, so it fills the four-byte lfWeight field. The named
    /// weights step by 100 from 100 to 900, and 400 and 700 carry the normal and bold names.
    /// </summary>
    public enum FontWeight
    {
        FW_DONTCARE = 0,
        FW_THIN = 100,
        FW_EXTRALIGHT = 200,
        FW_LIGHT = 300,
        FW_NORMAL = 400,
        FW_MEDIUM = 500,
        FW_SEMIBOLD = 600,
        FW_BOLD = 700,
        FW_EXTRABOLD = 800,
        FW_HEAVY = 900,
    };

    public enum DocumentType
    {
        Check = 0,
        Card = 1,
        Page = 2,
    };

    /// <summary>
    /// Every member except None equals the number in its name, so an integer of one of these sizes
    /// casts straight to its member.
    /// </summary>
    public enum DpmValue
    {
        None = 0,
        Dpm30 = 30,
        Dpm50 = 50,
        Dpm60 = 60,
        Dpm75 = 75,
        Dpm90 = 90,
        Dpm100 = 100,
        Dpm125 = 125,
        Dpm160 = 160
    };

    /// <summary>
    /// Eleven distinct states, 0–10. DeviceChangeParameters (3) and DeviceChangingParameters (4)
    /// differ only in wording but are separate values, so comparisons need the exact member.
    /// </summary>
    public enum DeviceState
    {
        DeviceShutdown      = 0,
        DeviceStartingUp    = 1,
        DeviceShuttingDown  = 2,
        DeviceChangeParameters = 3,
        DeviceChangingParameters = 4,
        DeviceOnline        = 5,
        DeviceOffline       = 6,
        DeviceStandby       = 7,
        DeviceFeeding       = 8,
        DeviceExceptionInProgress = 9,
        DeviceLocked        = 10,
    };
    
    /// <summary>
    /// Codes run contiguously from 0 to 44. Length, 45, is one past the last code and so equals the
    /// number of codes before it.
    /// </summary>
    public enum DeviceErrorCode
    {
        None = 0,
        UnknownSorterError = 1,
        Usb = 2,
        UsbRxcrc = 3,
        WaitFeedDoneTimeout = 4,
        WaitLastDocumentPocketedTimeout = 5,
        ReadSorterStatus = 6,
        SorterErrorPending = 7,
        CommunicationFailure = 8,
        FeedFailure = 9,
        FullPocket = 10,
        Safety = 11,
        GetLastDocumentPocketedId = 12,
        FeedDocument = 13,
        TrackNotClear = 14,
        SetPocketError = 15,
        GetLastDocumentId = 16,
        ReadMicrSize = 17,
        ReadMicrWaveformChunk = 18,
        DifferentMicrSize = 19,
        MicrBufferOverflow = 20,
        MicrReading = 21,
        AcquisitionFailed = 22,
        CompressionError = 23,
        ReadError = 24,
        CreateCompensationTables = 25,
        IdCard = 26,
        DeviceEnabling = 27,
        LoadingOcr = 28,
        ConnectionTimeout = 29,
        FeederEmpty = 30,
        FreeTrackFailed = 31,
        SoftwareOverload = 32,
        Standby = 33,
        NotCompatibleFW = 34,
        InvalidSendPrinter = 35,
        UnsupportedIdCard = 36,
        InvalidParameters = 37,
        FeederLimit = 38,
        WaitingFeederEmpty = 39,
        FeederLimitReset = 40,
        NotAvailableMaxDpm = 41,
        NotCalibratedImage = 42,
        UpgradeUnsuccessful = 43,
        NoPrerequisiteForUpgrade = 44,
        Length = 45,
    };

    /// <summary>
    /// Only the zero value and one further code are named. Any other integer cast to this type
    /// prints as its number.
    /// </summary>
    public enum GeneralError
    {
        ErrorNone = 0,
        ErrorOpenedCover = 1,

    };

    #region DocumentProcessingParameter enumerations

    /// <summary>
    /// Numbered in blocks: MICR 0–6, four image slots of five fields starting at 7, 12, 17 and 22,
    /// printer 27–31, OneDoc 32, ten snippet blocks of ten fields starting at 33, 43 … 123, and
    /// FeedingMode 133. Image slot k (0–3), field f is 7 + 5k + f, e.g. RearImage1Resolution = 7 +
    /// 10 + 2 = 19. Snippet n, field f is 33 + 10(n − 1) + f, e.g. Snippet4Color = 33 + 30 + 7 =
    /// 70. Inserting a member mid-list renumbers every later one.
    /// </summary>
    public enum DocumentProcessingParameter
    {
        MicrEnable = 0,
        MicrFont = 1,
        MicrSpacing = 2,
        MicrSaveSamples = 3,
        MicrRejectSymbol = 4,
        MicrReserved1 = 5,
        MicrReserved2 = 6,

        FrontImage1Format = 7,
        FrontImage1Paging = 8,
        FrontImage1Resolution = 9,
        FrontImage1ColorDepth = 10,
        FrontImage1Quality = 11,

        FrontImage2Format = 12,
        FrontImage2Paging = 13,
        FrontImage2Resolution = 14,
        FrontImage2ColorDepth = 15,
        FrontImage2Quality = 16,

        RearImage1Format = 17,
        RearImage1Paging = 18,
        RearImage1Resolution = 19,
        RearImage1ColorDepth = 20,
        RearImage1Quality = 21,

        RearImage2Format = 22,
        RearImage2Paging = 23,
        RearImage2Resolution = 24,
        RearImage2ColorDepth = 25,
        RearImage2Quality = 26,

        PrinterEnable = 27,
        PrinterTrailingEdge = 28,
        PrinterAgpQuality = 29,
        PrinterSmartJet =30,
        PrinterVirtual = 31,

        OneDoc = 32,

        /// <summary>
        /// Each snippet block lists Enable and Side, then the eight positional and format fields,
        /// in the order of NativeSnippetProperties, with Side in the place of its Front field.
        /// </summary>
        Snippet1Enable = 33,
        Snippet1Side = 34,
        Snippet1X = 35,
        Snippet1Y = 36,
        Snippet1Width = 37,
        Snippet1Height = 38,
        Snippet1Orientation = 39,
        Snippet1Color = 40,
        Snippet1Compression = 41,
        Snippet1Millimeters = 42,

        Snippet2Enable = 43,
        Snippet2Side = 44,
        Snippet2X = 45,
        Snippet2Y = 46,
        Snippet2Width = 47,
        Snippet2Height = 48,
        Snippet2Orientation = 49,
        Snippet2Color = 50,
        Snippet2Compression = 51,
        Snippet2Millimeters = 52,

        Snippet3Enable = 53,
        Snippet3Side = 54,
        Snippet3X = 55,
        Snippet3Y = 56,
        Snippet3Width = 57,
        Snippet3Height = 58,
        Snippet3Orientation = 59,
        Snippet3Color = 60,
        Snippet3Compression = 61,
        Snippet3Millimeters = 62,

        Snippet4Enable = 63,
        Snippet4Side = 64,
        Snippet4X = 65,
        Snippet4Y = 66,
        Snippet4Width = 67,
        Snippet4Height = 68,
        Snippet4Orientation = 69,
        Snippet4Color = 70,
        Snippet4Compression = 71,
        Snippet4Millimeters = 72,

        Snippet5Enable = 73,
        Snippet5Side = 74,
        Snippet5X = 75,
        Snippet5Y = 76,
        Snippet5Width = 77,
        Snippet5Height = 78,
        Snippet5Orientation = 79,
        Snippet5Color = 80,
        Snippet5Compression = 81,
        Snippet5Millimeters = 82,

        Snippet6Enable = 83,
        Snippet6Side = 84,
        Snippet6X = 85,
        Snippet6Y = 86,
        Snippet6Width = 87,
        Snippet6Height = 88,
        Snippet6Orientation = 89,
        Snippet6Color = 90,
        Snippet6Compression = 91,
        Snippet6Millimeters = 92,

        Snippet7Enable = 93,
        Snippet7Side = 94,
        Snippet7X = 95,
        Snippet7Y = 96,
        Snippet7Width = 97,
        Snippet7Height = 98,
        Snippet7Orientation = 99,
        Snippet7Color = 100,
        Snippet7Compression = 101,
        Snippet7Millimeters = 102,

        Snippet8Enable = 103,
        Snippet8Side = 104,
        Snippet8X = 105,
        Snippet8Y = 106,
        Snippet8Width = 107,
        Snippet8Height = 108,
        Snippet8Orientation = 109,
        Snippet8Color = 110,
        Snippet8Compression = 111,
        Snippet8Millimeters = 112,

        Snippet9Enable = 113,
        Snippet9Side = 114,
        Snippet9X = 115,
        Snippet9Y = 116,
        Snippet9Width = 117,
        Snippet9Height = 118,
        Snippet9Orientation = 119,
        Snippet9Color = 120,
        Snippet9Compression = 121,
        Snippet9Millimeters = 122,

        Snippet10Enable = 123,
        Snippet10Side = 124,
        Snippet10X = 125,
        Snippet10Y = 126,
        Snippet10Width = 127,
        Snippet10Height = 128,
        Snippet10Orientation = 129,
        Snippet10Color = 130,
        Snippet10Compression = 131,
        Snippet10Millimeters = 132,

        /// <summary>
        /// The last parameter. Its name matches the separate FeedingMode enum below, whose values
        /// differ.
        /// </summary>
        FeedingMode = 133,
    };

    #region DocumentProcessingParameter value enumerations

    /// <summary>
    /// Values for every DocumentProcessingParameter share this one enum, so the same number carries
    /// many names. Zero alone is False, CMC7, SpaceNone, FormatNone, PagingOnlySingle, None,
    /// Normal, Disabled, GrayLevel and StartStop. The parameter being set decides which reading
    /// applies, and Enum.ToString on a shared number returns one of its names with no guaranteed
    /// choice.
    /// </summary>
    public enum DocumentProcessingParameterValue
    {
        False = 0,
        True = 1,

        /// <summary>
        /// The values 0–5 repeat MicrFont member for member.
        /// </summary>
        CMC7 = 0,
        E13B = 1,
        Auto = 2,
        E13BOcr = 3,
        CMC7Ocr = 4,
        AutoOcr = 5,

        SpaceNone = 0,
        SpaceOne = 1,
        SpaceAll = 2,

        /// <summary>
        /// Formats 0–15 and 65536 repeat ImageFormat's numbers. FormatJpegGColor here holds the 6
        /// that ImageFormat names FormatJpegColor. Formats 16–25 and the other high bits have no
        /// names here, though a cast still carries them.
        /// </summary>
        FormatNone = 0,
        FormatGroup4 = 1,
        FormatJpeg = 2,
        FormatBmp = 3,
        FormatNativeBmp = 4,
        FormatBmpColor = 5,
        FormatJpegGColor = 6,
        FormatGroup4DropoutRed = 7,
        FormatGroup4DropoutGreen = 8,
        FormatGroup4DropoutBlue = 9,
        FormatBmpTrueColor = 10,
        FormatJpegTrueColor = 11,
        FormatGroup4DropoutRedTrueColor = 12,
        FormatGroup4DropoutGreenTrueColor = 13,
        FormatGroup4DropoutBlueTrueColor = 14,
        FormatGroup4DropoutIR = 15,
        FrankedImage = 65536,

        PagingOnlySingle = 0,
        PagingOnlyMulti = 1,
        PagingSingleMulti = 2,

        Resolution100 = 100,
        Resolution200 = 200,
        Resolution300 = 300,
        Resolution600 = 600,

        /// <summary>
        /// None, LeadingEdge and TrailingEdge (0, 1, 3) use the low bits, High and Draft are bits 8
        /// and 9, and SmartJet is bit 16, so their bits do not overlap. For example, TrailingEdge |
        /// High = 3 | 256 = 259, and 259 &amp; 0xFF gives back 3.
        /// </summary>
        None = 0,
        LeadingEdge = 1,
        TrailingEdge = 3,

        SmartJet = 65536,

        Normal = 0,
        High = 256,
        Draft = 512,

        /// <summary>
        /// Rotation and mirror values 1–7 repeat SnippetOrientation. Its zero value is the shared
        /// None above.
        /// </summary>
        CCW90DegreeRotation = 1,
        UpsideDown = 2,
        CW90DegreeRotation = 3,
        VerticalMirror = 4,
        CCW90DegreeRotationVerticalMirror = 5,
        UpsideDownVerticalMirror = 6,
        CW90DegreeRotationVerticalMirror = 7,

        /// <summary>
        /// EnabledForDecision, 257, is Enabled with bit 8 added, matching SnippetEnable.
        /// </summary>
        Disabled = 0,
        Enabled = 1,
        EnabledForDecision = 257,

        GrayLevel = 0,
        BlackWhite = 1,
        Color = 2,

        /// <summary>
        /// StartStop and FlowMode carry the same numbers 0 and 1 as VisionSFeedingMode's StartStop
        /// and Flow.
        /// </summary>
        StartStop = 0,
        FlowMode = 1,
    };

    #endregion

    #endregion

    /// <summary>
    /// Codes run contiguously from 0 to 25, with zero as None. Values beyond 25 cast in unchanged
    /// and print as numbers.
    /// </summary>
    public enum ApiErrorCode
    {
        None                 = 0,
        DeviceCreate         = 1,
        BridgeThread         = 2,
        PollingThread        = 3,
        CompressionThread    = 4,
        OcrManager           = 5,
        OcrNotEnabled        = 6,
        BufferAllocation     = 7,
        NoUsbPortAvailable   = 8,
        Log                  = 9,
        InvalidDeviceId      = 10,
        InvalidDeviceObject  = 11,
        InvalidParameter     = 12,
        InvalidState         = 13,
        Device               = 14,
        Usb                  = 15,
        FpgaProgramming      = 16,
        E2PromWrite          = 17,
        E2PromRead           = 18,
        SetTimeLeds          = 19,
        SetGains             = 20,
        SetOffsets           = 21,
        SerialPort           = 22,
        SendSerialCommand    = 23,
        NotAvailableDevice   = 24,
        TransferThread       = 25,
    };

    /// <summary>
    /// Six settings, 0–5. ExtendedParameterValues below lists values under names that begin with
    /// the same setting name.
    /// </summary>
    public enum ExtendedParameter
    {
        IgnoreCroppingError = 0,
        AutoOrientation = 1,
        AutoDeSkew = 2,
        AllowOcrOnly = 3,
        MinimumCodelineLength = 4,
        MaximumAcceptableSkew = 5,
    };

    /// <summary>
    /// The four on/off settings each use 0 for disabled and 1 for enabled, so their names collide
    /// on those two numbers.
    /// </summary>
    public enum ExtendedParameterValues
    {
        IgnoreCroppingErrorDisabled = 0,
        IgnoreCroppingErrorEnabled = 1,

        AutoOrientationDisabled = 0,
        AutoOrientationEnabled = 1,

        AutoDeSkewDisabled = 0,
        AutoDeSkewEnabled = 1,

        AllowOcrOnlyDisabled = 0,
        AllowOcrOnlyEnabled = 1,

        /// <summary>
        /// MinimumCodelineLength0 to MinimumCodelineLength200 name every length from 0 to 200 by
        /// its own number, so an int length casts straight to a member.
        /// MinimumCodelineLengthDefault is 20, the same value as MinimumCodelineLength20, so the
        /// two compare equal.
        /// </summary>
        MinimumCodelineLength0 = 0,
        MinimumCodelineLength1 = 1,
        MinimumCodelineLength2 = 2,
        MinimumCodelineLength3 = 3,
        MinimumCodelineLength4 = 4,
        MinimumCodelineLength5 = 5,
        MinimumCodelineLength6 = 6,
        MinimumCodelineLength7 = 7,
        MinimumCodelineLength8 = 8,
        MinimumCodelineLength9 = 9,
        MinimumCodelineLength10 = 10,
        MinimumCodelineLength11 = 11,
        MinimumCodelineLength12 = 12,
        MinimumCodelineLength13 = 13,
        MinimumCodelineLength14 = 14,
        MinimumCodelineLength15 = 15,
        MinimumCodelineLength16 = 16,
        MinimumCodelineLength17 = 17,
        MinimumCodelineLength18 = 18,
        MinimumCodelineLength19 = 19,
        MinimumCodelineLength20 = 20,
        MinimumCodelineLength21 = 21,
        MinimumCodelineLength22 = 22,
        MinimumCodelineLength23 = 23,
        MinimumCodelineLength24 = 24,
        MinimumCodelineLength25 = 25,
        MinimumCodelineLength26 = 26,
        MinimumCodelineLength27 = 27,
        MinimumCodelineLength28 = 28,
        MinimumCodelineLength29 = 29,
        MinimumCodelineLength30 = 30,
        MinimumCodelineLength31 = 31,
        MinimumCodelineLength32 = 32,
        MinimumCodelineLength33 = 33,
        MinimumCodelineLength34 = 34,
        MinimumCodelineLength35 = 35,
        MinimumCodelineLength36 = 36,
        MinimumCodelineLength37 = 37,
        MinimumCodelineLength38 = 38,
        MinimumCodelineLength39 = 39,
        MinimumCodelineLength40 = 40,
        MinimumCodelineLength41 = 41,
        MinimumCodelineLength42 = 42,
        MinimumCodelineLength43 = 43,
        MinimumCodelineLength44 = 44,
        MinimumCodelineLength45 = 45,
        MinimumCodelineLength46 = 46,
        MinimumCodelineLength47 = 47,
        MinimumCodelineLength48 = 48,
        MinimumCodelineLength49 = 49,
        MinimumCodelineLength50 = 50,
        MinimumCodelineLength51 = 51,
        MinimumCodelineLength52 = 52,
        MinimumCodelineLength53 = 53,
        MinimumCodelineLength54 = 54,
        MinimumCodelineLength55 = 55,
        MinimumCodelineLength56 = 56,
        MinimumCodelineLength57 = 57,
        MinimumCodelineLength58 = 58,
        MinimumCodelineLength59 = 59,
        MinimumCodelineLength60 = 60,
        MinimumCodelineLength61 = 61,
        MinimumCodelineLength62 = 62,
        MinimumCodelineLength63 = 63,
        MinimumCodelineLength64 = 64,
        MinimumCodelineLength65 = 65,
        MinimumCodelineLength66 = 66,
        MinimumCodelineLength67 = 67,
        MinimumCodelineLength68 = 68,
        MinimumCodelineLength69 = 69,
        MinimumCodelineLength70 = 70,
        MinimumCodelineLength71 = 71,
        MinimumCodelineLength72 = 72,
        MinimumCodelineLength73 = 73,
        MinimumCodelineLength74 = 74,
        MinimumCodelineLength75 = 75,
        MinimumCodelineLength76 = 76,
        MinimumCodelineLength77 = 77,
        MinimumCodelineLength78 = 78,
        MinimumCodelineLength79 = 79,
        MinimumCodelineLength80 = 80,
        MinimumCodelineLength81 = 81,
        MinimumCodelineLength82 = 82,
        MinimumCodelineLength83 = 83,
        MinimumCodelineLength84 = 84,
        MinimumCodelineLength85 = 85,
        MinimumCodelineLength86 = 86,
        MinimumCodelineLength87 = 87,
        MinimumCodelineLength88 = 88,
        MinimumCodelineLength89 = 89,
        MinimumCodelineLength90 = 90,
        MinimumCodelineLength91 = 91,
        MinimumCodelineLength92 = 92,
        MinimumCodelineLength93 = 93,
        MinimumCodelineLength94 = 94,
        MinimumCodelineLength95 = 95,
        MinimumCodelineLength96 = 96,
        MinimumCodelineLength97 = 97,
        MinimumCodelineLength98 = 98,
        MinimumCodelineLength99 = 99,
        MinimumCodelineLength100 = 100,
        MinimumCodelineLength101 = 101,
        MinimumCodelineLength102 = 102,
        MinimumCodelineLength103 = 103,
        MinimumCodelineLength104 = 104,
        MinimumCodelineLength105 = 105,
        MinimumCodelineLength106 = 106,
        MinimumCodelineLength107 = 107,
        MinimumCodelineLength108 = 108,
        MinimumCodelineLength109 = 109,
        MinimumCodelineLength110 = 110,
        MinimumCodelineLength111 = 111,
        MinimumCodelineLength112 = 112,
        MinimumCodelineLength113 = 113,
        MinimumCodelineLength114 = 114,
        MinimumCodelineLength115 = 115,
        MinimumCodelineLength116 = 116,
        MinimumCodelineLength117 = 117,
        MinimumCodelineLength118 = 118,
        MinimumCodelineLength119 = 119,
        MinimumCodelineLength120 = 120,
        MinimumCodelineLength121 = 121,
        MinimumCodelineLength122 = 122,
        MinimumCodelineLength123 = 123,
        MinimumCodelineLength124 = 124,
        MinimumCodelineLength125 = 125,
        MinimumCodelineLength126 = 126,
        MinimumCodelineLength127 = 127,
        MinimumCodelineLength128 = 128,
        MinimumCodelineLength129 = 129,
        MinimumCodelineLength130 = 130,
        MinimumCodelineLength131 = 131,
        MinimumCodelineLength132 = 132,
        MinimumCodelineLength133 = 133,
        MinimumCodelineLength134 = 134,
        MinimumCodelineLength135 = 135,
        MinimumCodelineLength136 = 136,
        MinimumCodelineLength137 = 137,
        MinimumCodelineLength138 = 138,
        MinimumCodelineLength139 = 139,
        MinimumCodelineLength140 = 140,
        MinimumCodelineLength141 = 141,
        MinimumCodelineLength142 = 142,
        MinimumCodelineLength143 = 143,
        MinimumCodelineLength144 = 144,
        MinimumCodelineLength145 = 145,
        MinimumCodelineLength146 = 146,
        MinimumCodelineLength147 = 147,
        MinimumCodelineLength148 = 148,
        MinimumCodelineLength149 = 149,
        MinimumCodelineLength150 = 150,
        MinimumCodelineLength151 = 151,
        MinimumCodelineLength152 = 152,
        MinimumCodelineLength153 = 153,
        MinimumCodelineLength154 = 154,
        MinimumCodelineLength155 = 155,
        MinimumCodelineLength156 = 156,
        MinimumCodelineLength157 = 157,
        MinimumCodelineLength158 = 158,
        MinimumCodelineLength159 = 159,
        MinimumCodelineLength160 = 160,
        MinimumCodelineLength161 = 161,
        MinimumCodelineLength162 = 162,
        MinimumCodelineLength163 = 163,
        MinimumCodelineLength164 = 164,
        MinimumCodelineLength165 = 165,
        MinimumCodelineLength166 = 166,
        MinimumCodelineLength167 = 167,
        MinimumCodelineLength168 = 168,
        MinimumCodelineLength169 = 169,
        MinimumCodelineLength170 = 170,
        MinimumCodelineLength171 = 171,
        MinimumCodelineLength172 = 172,
        MinimumCodelineLength173 = 173,
        MinimumCodelineLength174 = 174,
        MinimumCodelineLength175 = 175,
        MinimumCodelineLength176 = 176,
        MinimumCodelineLength177 = 177,
        MinimumCodelineLength178 = 178,
        MinimumCodelineLength179 = 179,
        MinimumCodelineLength180 = 180,
        MinimumCodelineLength181 = 181,
        MinimumCodelineLength182 = 182,
        MinimumCodelineLength183 = 183,
        MinimumCodelineLength184 = 184,
        MinimumCodelineLength185 = 185,
        MinimumCodelineLength186 = 186,
        MinimumCodelineLength187 = 187,
        MinimumCodelineLength188 = 188,
        MinimumCodelineLength189 = 189,
        MinimumCodelineLength190 = 190,
        MinimumCodelineLength191 = 191,
        MinimumCodelineLength192 = 192,
        MinimumCodelineLength193 = 193,
        MinimumCodelineLength194 = 194,
        MinimumCodelineLength195 = 195,
        MinimumCodelineLength196 = 196,
        MinimumCodelineLength197 = 197,
        MinimumCodelineLength198 = 198,
        MinimumCodelineLength199 = 199,
        MinimumCodelineLength200 = 200,
        MinimumCodelineLengthDefault = 20,

        /// <summary>
        /// Skew names cover 10–50, and the default of 15 equals MaximumAcceptableSkew15. Because
        /// this is one enum, 20 is at once MinimumCodelineLength20, MinimumCodelineLengthDefault
        /// and MaximumAcceptableSkew20, and ToString of 20 returns one of them.
        /// </summary>
        MaximumAcceptableSkew10 = 10,
        MaximumAcceptableSkew11 = 11,
        MaximumAcceptableSkew12 = 12,
        MaximumAcceptableSkew13 = 13,
        MaximumAcceptableSkew14 = 14,
        MaximumAcceptableSkew15 = 15,
        MaximumAcceptableSkew16 = 16,
        MaximumAcceptableSkew17 = 17,
        MaximumAcceptableSkew18 = 18,
        MaximumAcceptableSkew19 = 19,
        MaximumAcceptableSkew20 = 20,
        MaximumAcceptableSkew21 = 21,
        MaximumAcceptableSkew22 = 22,
        MaximumAcceptableSkew23 = 23,
        MaximumAcceptableSkew24 = 24,
        MaximumAcceptableSkew25 = 25,
        MaximumAcceptableSkew26 = 26,
        MaximumAcceptableSkew27 = 27,
        MaximumAcceptableSkew28 = 28,
        MaximumAcceptableSkew29 = 29,
        MaximumAcceptableSkew30 = 30,
        MaximumAcceptableSkew31 = 31,
        MaximumAcceptableSkew32 = 32,
        MaximumAcceptableSkew33 = 33,
        MaximumAcceptableSkew34 = 34,
        MaximumAcceptableSkew35 = 35,
        MaximumAcceptableSkew36 = 36,
        MaximumAcceptableSkew37 = 37,
        MaximumAcceptableSkew38 = 38,
        MaximumAcceptableSkew39 = 39,
        MaximumAcceptableSkew40 = 40,
        MaximumAcceptableSkew41 = 41,
        MaximumAcceptableSkew42 = 42,
        MaximumAcceptableSkew43 = 43,
        MaximumAcceptableSkew44 = 44,
        MaximumAcceptableSkew45 = 45,
        MaximumAcceptableSkew46 = 46,
        MaximumAcceptableSkew47 = 47,
        MaximumAcceptableSkew48 = 48,
        MaximumAcceptableSkew49 = 49,
        MaximumAcceptableSkew50 = 50,
        MaximumAcceptableSkewDefault = 15,
    };

    /// <summary>
    /// DeviceType and DeviceEngine share names and numbers 0–6, so a value in that range cast from
    /// one to the other keeps its name. MyVisionX, 7, exists only here and has no name once cast to
    /// DeviceEngine.
    /// </summary>
    public enum DeviceType
    {
        VisionX = 0,
        VisionS = 1,
        IDeal = 2,
        wIDeal = 3,
        VisionXA4 = 4,
        Reserved = 5,
        VisionNext = 6,
        MyVisionX = 7,
    };

    public enum DeviceEngine
    {
        VisionX = 0,
        VisionS = 1,
        IDeal = 2,
        wIDeal = 3,
        VisionXA4 = 4,
        Reserved = 5,
        VisionNext = 6,
    };

    /// <summary>
    /// Sixty features numbered contiguously 0–59. Several match NativeDevices capability fields by
    /// name (MicrE13B, OcrAB, OcrBarcode1D), but that struct orders them differently, so a field
    /// position there does not give a number here.
    /// </summary>
    public enum DeviceFeature
    {
        DeviceType = 0,
        SerialNumber = 1,
        IdCardSerialNumber = 2,
        ExternalIdCard = 3,
        ExternalIdCardSerialNumber = 4,
        Dpm = 5,
        FeederLimit = 6,
        FeederSD = 7,
        MicrE13B = 8,
        MicrCmc7 = 9,
        MicrAuto = 10,
        MicrOcrE13B = 11,
        MicrOcrCmc7 = 12,
        PrinterType = 13,
        PrinterLines = 14,
        PrinterBitmap = 15,
        PrinterBitmapHeight = 16,
        FrontImage = 17,
        FrontImageFastColor = 18,
        FrontImageTrueColor = 19,
        FrontImageFastDropout = 20,
        FrontImageDpi = 21,
        FrontImageFastDropoutIR = 22,
        RearImage = 23,
        RearImageFastColor = 24,
        RearImageTrueColor = 25,
        RearImageFastDropout = 26,
        RearImageDpi = 27,
        RearImageFastDropoutIR = 28,
        OcrAB = 29,
        OcrMicr = 30,
        OcrBarcode1D = 31,
        OcrBarcode2D = 32,
        Iqa = 33,
        Pockets = 34,
        RohsCompliant = 35,
        SmartJet = 36,
        MagCard = 37,
        OcrEngine = 38,
        Barcode1DEngine = 39,
        Barcode2DEngine = 40,
        MicrOcrEngine = 41,
        UltraSonicDfd = 42,
        Cards = 43,
        Franking = 44,
        FrankingLength = 45,
        Pages = 46,
        OcrPage = 47,
        PhysicalPockets = 48,
        ImageFrontUV = 49,
        ImageRearUV = 50,
        Adf = 51,
        Reserved1 = 52,
        CardsImageFrontDpi = 53,
        CardsImageRearDpi = 54,
        PagesImageFrontDpi = 55,
        PagesImageRearDpi = 56,
        FeederAlignment = 57,
        PrinterMultiArea = 58,
        PrinterService = 59,
    };

    /// <summary>
    /// The zero value is named Unlimited, so zero here does not mean no lines, and Two is 2.
    /// </summary>
    public enum AgpLines
    {
        Unlimited = 0,
        Two = 2,
    };

    /// <summary>
    /// The same three numbers as Normal, High and Draft in DocumentProcessingParameterValue: 0,
    /// then bits 8 and 9.
    /// </summary>
    public enum AgpPrintQuality
    {
        Normal = 0,
        High = 256,
        Draft = 512,
    };

    /// <summary>
    /// The zero value is named Full; One, Small and Half are 1, 30 and 50. Numbers between these
    /// are valid casts with no name. The type shares its name with DeviceFeature.FeederLimit (6)
    /// but is a separate enum.
    /// </summary>
    public enum FeederLimit
    {
        Full = 0,
        One = 1,
        Small = 30,
        Half = 50,
    };

    /// <summary>
    /// Three counters, 0–2, with Docs as the zero value.
    /// </summary>
    public enum CounterType
    {
        Docs = 0,
        Cards = 1,
        Franking = 2,
    };

    /// <summary>
    /// A separate type from VisionSFeedingMode and from the DocumentProcessingParameter member of
    /// the same name. Its 0 and 1 are HopperFeed and DropFeed, not StartStop and Flow.
    /// </summary>
    public enum FeedingMode
    {
        HopperFeed = 0,
        DropFeed = 1,
        TwoPats = 2,
    }

    /// <summary>
    /// Two values, with Leading as zero, so an unset field of this type reads as Leading.
    /// </summary>
    public enum EdgeAlignment
    {
        Leading  = 0,
        Trailing = 1,
    }

    #endregion

    #region classes

    /// <summary>
    /// Event data carrying one ImagesStruct in m_Images. It is exposed through a plain get/set
    /// property with no checks, and holds its type's default value until the setter runs.
    /// </summary>
    public class VisionXAPIImageReadyEventArgs : System.EventArgs
    {
        ImagesStruct m_Images;

        #region Public Properties

        public ImagesStruct Images
        {
            get
            {
                return m_Images;
            }
            set
            {
                m_Images = value;
            }
        }

        #endregion
    }
    
    #endregion
}

#pragma warning restore 1591

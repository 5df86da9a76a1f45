/*
 * Names the integer codes used for image, MICR, snippet, IQA and printing settings, and declares
 * the memory layouts exchanged with the native VisionAPI library. With sequential layout, field
 * order and width fix where each value sits in native memory, and names play no part, so
 * reordering or retyping a field shifts every field after it. The enums are int-based while most
 * struct fields are UInt32 or Int32, so a value moves between them by cast. The font, rectangle
 * and color types at the end give Win32 forms, and COLORREF converts to and from
 * System.Drawing.Color.
 */
using System;
using System.Runtime.InteropServices;

namespace Eldalix.VisionAPI
{
    #region Enums

    #region ImageFormat enumerations

    /// <summary>
    /// Values 0–25 are plain formats. The four larger values are single bits (0x10000, 0x20000,
    /// 0x40000, 0x1000000) above that range, so OR-ing one with a plain format keeps both parts
    /// recoverable. For example, FormatJpeg | PrintedImage = 2 | 262144 = 262146, and 262146 &amp;
    /// 0xFFFF = 2. Without a Flags attribute, ToString of such a sum prints the bare number.
    /// </summary>
    public enum ImageFormat
    {
        FormatNone = 0,
        FormatGroup4 = 1,
        FormatJpeg = 2,
        FormatBmp = 3,
        FormatNativeBmp = 4,
        FormatBmpColor = 5,
        FormatJpegColor = 6,
        FormatGroup4DropoutRed = 7,
        FormatGroup4DropoutGreen = 8,
        FormatGroup4DropoutBlue = 9,
        FormatBmpTrueColor = 10,
        FormatJpegTrueColor = 11,
        FormatGroup4DropoutRedTrueColor = 12,
        FormatGroup4DropoutGreenTrueColor = 13,
        FormatGroup4DropoutBlueTrueColor = 14,
        FormatGroup4DropoutIR = 15,
        FormatReserved1 = 16,
        FormatJpegUv = 17,
        FormatReserved2 = 18,
        FormatReserved3 = 19,
        FormatJpegUvNegative = 20,
        FormatGroup4UvNegative = 21,
        FormatGroup4Uv = 22,
        FormatPng = 23,
        FormatPngColor = 24,
        FormatPngTrueColor = 25,
        FrankedImage = 65536, // 0x00010000
        CompressedImageForDecision = 131072, // 0x00020000
        PrintedImage = 262144, // 0x00040000
        ImageCorrectionDoctypeTxt = 16777216
    }

    #endregion

    #region ImagePaging enumerations
    public enum ImagePaging
    {
        PagingOnlySingle = 0,
        PagingOnlyMulti = 1,
        PagingSingleMulti = 2,
    };
    #endregion

    #region ImageResolution enumerations
    public enum ImageResolution
    {
        None = 0,
        Resolution100 = 100,
        Resolution200 = 200,
        Resolution300 = 300,
        Resolution600 = 600,
    };
    #endregion

    #region IqaImage enumerations
    /// <summary>
    /// Indexes the four image slots as front 1, front 2, rear 1, rear 2, the same order as the four
    /// ImageProperties fields of NativeDeviceParameters.
    /// </summary>
    public enum IqaImage
    {
        FrontImage1 = 0,
        FrontImage2 = 1,
        RearImage1 = 2,
        RearImage2 = 3,
    };
    #endregion

    #region Device parameter enumerations
    public enum PrintType
    {
        None = 0,
        BeforeMICR = 1,
        AfterMICR = 2,
    };

    public enum MicrFont
    {
        CMC7 = 0,
        E13B = 1,
        Auto = 2,
        E13BOcr = 3,
        CMC7Ocr = 4,
        AutoOcr = 5,
    };

    public enum MicrSpace
    {
        None = 0,
        Single = 1,
        All = 2,
    };

    /// <summary>
    /// EnabledForDecision is 257 = 0x101, the Enabled value plus 0x100, so a test of the low bit
    /// alone also reads it as enabled.
    /// </summary>
    public enum SnippetEnable
    {
        Disabled = 0,
        Enabled = 1,
        EnabledForDecision = 257,
    };

    public enum SnippetColor
    {
        GrayLevel = 0,
        BlackWhite = 1,
        Color = 2,
    };

    /// <summary>
    /// By the names, adding 4 to a rotation 0–3 gives its vertically mirrored form, so bit 2 is the
    /// mirror and the low two bits are the rotation. For example, CCW90DegreeRotation 1 + 4 = 5 =
    /// CCW90DegreeRotationVerticalMirror.
    /// </summary>
    public enum SnippetOrientation
    {
        None = 0,
        CCW90DegreeRotation = 1,
        UpsideDown = 2,
        CW90DegreeRotation = 3,
        VerticalMirror = 4,
        CCW90DegreeRotationVerticalMirror = 5,
        UpsideDownVerticalMirror = 6,
        CW90DegreeRotationVerticalMirror = 7,
    };

    public enum VisionSFeedingMode
    {
        StartStop = 0,
        Flow = 1,
    };
    #endregion

    #region Result and error enumerations
    public enum MagCardResult
    {
        NotRead = 0,
        Read = 1,
    };

    /// <summary>
    /// Only zero is named here and in the two error enums below. Any other integer cast to these
    /// types is kept and prints as its bare number.
    /// </summary>
    public enum VApiErrorCode
    {
        NoError = 0,
    };

    public enum UsbErrorCode
    {
        NoError = 0,
    };

    public enum SorterErrorCode
    {
        NoError = 0,
    };
    #endregion

    #region Sorter parameter enumerations
    public enum SorterParameter
    {
        None = 0,
    };

    public enum SorterParameterValue
    {
        None = 0,
    };
    #endregion

    #region OCR enumerations
    public enum OcrEnumEngine1Font
    {
        Footer = 0,
    };

    public enum OcrRejectThreshold
    {
        BestPossible = 0,
    };
    #endregion

    #region IQA enumerations
    public enum IqaTest
    {
        Disable = 0,
        Enable = 1,
        CheckIfPartialBlackFrame = 2,
        SkewAngle = 3,
    };

    public enum IqaParameter
    {
        IqaParam_NA = 0,
        IqaParam_Threshold = 1,
        IqaParam_Threshold2 = 2,
    };

    public enum IqaValueType
    {
        StdDevAngleAllDocs = 0,
    };

    public enum IqaResult
    {
        NotTested = 0,
        DefectPresent = 1,
        DefectNotPresent = 2,
    };
    #endregion

    #region Printing enumerations
    public enum VirtualEndorsementArea
    {
        Area1 = 0,
    };

    public enum VirtualEndorsementProperty
    {
        Rectangle = 0,
        Color = 1,
        Font = 2,
    };

    public enum VirtualEndorsementValue
    {
        None = 0,
    };

    public enum MultiLinePrintingGroup
    {
        Group1 = 0,
    };

    public enum MultiLinePrintingParameter
    {
        Enable = 0,
        TrailingEdge = 1,
        Font = 2,
        Text = 3,
        Image = 4,
        TextPosition = 5,
        ImgSrcType = 6,
        ImagePosition = 7,
        PrintQuality = 8,
        Done = 9,
    };

    public enum PrintSource
    {
        VISIONX_PRINTSOURCE_CODELINE = 0,
    };
    #endregion

    #region GeneralErrors

    #endregion
    #endregion

    #region Structs

    // The native layout (x86 VisionAPI): device parameters in the order of DocumentProcessingParameter
    [StructLayout(LayoutKind.Sequential)]
    public struct NativeImageProperties
    {
        public UInt32 Format;
        public UInt32 Paging;
        public UInt32 Resolution;
        public UInt32 ColorDepth;
        public UInt32 Threshold;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct NativeSnippet
    {
        public UInt32 Xposition;
        public UInt32 Yposition;
        public UInt32 Width;
        public UInt32 Height;
        public UInt32 Orientation;
        public UInt32 Color;
        public UInt32 Compression;
        public Int32 Millimeters;
    }

    /// <summary>
    /// Enable and Front followed by the 32-byte NativeSnippet make 40 bytes and ten values. They
    /// follow the same order as the ten fields of each SnippetN block in
    /// DocumentProcessingParameter (Enable, Side, X, Y … Millimeters).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct NativeSnippetProperties
    {
        public Int32 Enable;
        public Int32 Front;
        public NativeSnippet Properties;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct NativeDeviceParameters
    {
        public Int32 bMICREnable;
        public UInt32 nMICRFont;
        public UInt32 nMICRSpaces;
        public Int32 bMICRSaveSamples;
        /// <summary>
        /// Under CharSet.Ansi a char field marshals as one byte, so three padding bytes follow it
        /// to keep bReserved on a 4-byte boundary at offset 20.
        /// </summary>
        public char cRejectSymbol;
        public Int32 bReserved;
        public UInt32 nReserved;
        public NativeImageProperties ImagePropertiesFront1;
        public NativeImageProperties ImagePropertiesFront2;
        public NativeImageProperties ImagePropertiesRear1;
        public NativeImageProperties ImagePropertiesRear2;
        public Int32 bPrintEnable;
        public Int32 bOneDoc;
        /// <summary>
        /// The ten snippet blocks are separate fields, not an array. By position,
        /// SnippetPropertiesK holds snippet K + 1 of DocumentProcessingParameter, so Snippet4 lands
        /// in SnippetProperties3.
        /// </summary>
        public NativeSnippetProperties SnippetProperties0;
        public NativeSnippetProperties SnippetProperties1;
        public NativeSnippetProperties SnippetProperties2;
        public NativeSnippetProperties SnippetProperties3;
        public NativeSnippetProperties SnippetProperties4;
        public NativeSnippetProperties SnippetProperties5;
        public NativeSnippetProperties SnippetProperties6;
        public NativeSnippetProperties SnippetProperties7;
        public NativeSnippetProperties SnippetProperties8;
        public NativeSnippetProperties SnippetProperties9;
        public UInt32 nFeedingMode;
    }

    // Images and snippets as the device delivers them: 32-bit pointers, as in the x86 library
    [StructLayout(LayoutKind.Sequential)]
    public struct NativeImagesStruct
    {
        public Int32 DocNumber;
        public Int32 Images;
        public Int32 SnippetFront;
    }

    /// <summary>
    /// Each entry is 8 bytes: a buffer address held as an Int32, then its length.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct NativeCompressedImage
    {
        public Int32 pBuffer;
        public Int32 BufferLen;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct NativeCompressedImages
    {
        /// <summary>
        /// ByValArray embeds exactly four 8-byte entries, 32 bytes, inline in the struct. A managed
        /// array of another length cannot be marshaled into it.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public NativeCompressedImage[] images;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct NativeSnippetCompressedImages
    {
        /// <summary>
        /// Ten inline entries, 80 bytes, one for each of the ten snippet blocks of
        /// NativeDeviceParameters.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public NativeCompressedImage[] images;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct NativeDeviceListStruct
    {
        /// <summary>
        /// A bool in a marshaled struct defaults to the 4-byte Win32 BOOL, so Connected takes four
        /// bytes and any nonzero value reads as true.
        /// </summary>
        public bool Connected;
        public Int32 DeviceID;
        public Int32 DeviceType;
        /// <summary>
        /// ByValTStr with SizeConst 11 embeds an 11-byte ANSI buffer holding at most 10 characters
        /// and a terminating null. The 12 + 11 bytes round up to 24 per entry, so the eight-entry
        /// NativeDeviceList spans 192 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)]
        public string DeviceSerialNumber;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct NativeDeviceList
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public NativeDeviceListStruct[] devices;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct NativeDevices
    {
        public Int32 MicrE13B;
        public Int32 MicrCMC7;
        public Int32 MicrAUTO;
        public Int32 OcrMicr;
        public Int32 OcrAB;
        public Int32 OcrBarcode1D;
        public Int32 OcrBarcode2D;
        public Int32 ImageFront;
        public Int32 ImageFrontClr;
        public Int32 ImageFrontDropOut;
        public Int32 ImageRear;
        public Int32 ImageRearClr;
        public Int32 ImageRearDropOut;
        public Int32 Inkjet;
        public Int32 InkjetGraphic;
        public Int32 InkjetMultiline;
        public Int32 InkjetLines;
        public Int32 MaxDPM;
        public Int32 FeederLimit;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)]
        public string SerialNumber;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct NativeAParameter
    {
        /// <summary>
        /// Four Int32 values plus the 64- and 16-byte text buffers make 96 bytes with no padding.
        /// Each string keeps one character fewer than its buffer, leaving room for the null.
        /// </summary>
        public Int32 Value;
        public Int32 Default;
        public Int32 Min;
        public Int32 Max;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string Description;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string Unit;
    }

    // Win32 LOGFONTA, as SendPrinterData takes it
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct tagLOGFONTW
    {
        public Int32 lfHeight;
        public Int32 lfWidth;
        public Int32 lfEscapement;
        public Int32 lfOrientation;
        /// <summary>
        /// FontWeight is int-based, four bytes like the Win32 LONG. The eight fields after it use
        /// byte-based enums, so each stays one byte, and 5 × 4 + 8 + 32 gives 60 bytes in all.
        /// </summary>
        public FontWeight lfWeight;
        public byte lfItalic;
        public byte lfUnderline;
        public byte lfStrikeOut;
        public FontCharSet lfCharSet;
        public FontPrecision lfOutPrecision;
        public FontClipPrecision lfClipPrecision;
        public FontQuality lfQuality;
        public FontPitchAndFamily lfPitchAndFamily;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string lfFaceName;
    }

    // Win32 LOGFONT, as Font.ToLogFont fills it
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public class LOGFONT
    {
        /// <summary>
        /// CharSet.Auto chooses Unicode on Windows, making lfFaceName 32 UTF-16 characters (64
        /// bytes) and the whole layout 92 bytes. As a class, an instance is passed by reference, so
        /// a callee can fill it in place.
        /// </summary>
        public Int32 lfHeight;
        public Int32 lfWidth;
        public Int32 lfEscapement;
        public Int32 lfOrientation;
        public FontWeight lfWeight;
        public byte lfItalic;
        public byte lfUnderline;
        public byte lfStrikeOut;
        public FontCharSet lfCharSet;
        public FontPrecision lfOutPrecision;
        public FontClipPrecision lfClipPrecision;
        public FontQuality lfQuality;
        public FontPitchAndFamily lfPitchAndFamily;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string lfFaceName;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct RECT
    {
        public Int32 _Left;
        public Int32 _Top;
        public Int32 _Right;
        public Int32 _Bottom;
    }

    // Win32 COLORREF: 0x00BBGGRR
    [StructLayout(LayoutKind.Sequential)]
    public struct COLORREF
    {
        public UInt32 ColorDWORD;

        /// <summary>
        /// Packs R into bits 0–7, G into 8–15 and B into 16–23, and drops alpha. For example,
        /// Color.FromArgb(255, 0x12, 0x34, 0x56) becomes 0x00563412.
        /// </summary>
        public COLORREF(System.Drawing.Color color)
        {
            ColorDWORD = (UInt32)color.R | ((UInt32)color.G << 8) | ((UInt32)color.B << 16);
        }

        /// <summary>
        /// Unpacks the same three bytes. The three-argument FromArgb sets alpha to 255, so a
        /// translucent color comes back opaque and the top byte of ColorDWORD is ignored.
        /// </summary>
        public System.Drawing.Color GetColor()
        {
            return System.Drawing.Color.FromArgb((int)(ColorDWORD & 0xFF), (int)((ColorDWORD >> 8) & 0xFF), (int)((ColorDWORD >> 16) & 0xFF));
        }
    }

    #endregion
}

/*
 * Property bags with no logic of their own: the payloads of device events, the settings for a
 * scan, the images and snippets a document yields, and what a device can do. What a value means is
 * fixed by the code that fills or reads it. Where a default matters it is set inline.
 * DeviceParameters is one such case: its ten snippet slots start disabled with zeroed settings,
 * while its four image settings start null.
 */
using System;

namespace Eldalix.VisionAPI
{
    #region Event arguments

    /// <summary>
    /// Two plain integers with no meaning fixed here; both default to 0.
    /// </summary>
    public class VisionXAPIDeviceEventArgs : EventArgs
    {
        public int EventParam1 { get; set; }
        public int EventParam2 { get; set; }
    }

    public class VisionXAPIEventArgs : EventArgs
    {
        public int DocNumber { get; set; }
    }

    public class VisionXAPISorterExceptionEventArgs : EventArgs
    {
        public DeviceErrorCode ErrorCode { get; set; }
    }

    public class VisionXAPISnippetsReadyEventArgs : EventArgs
    {
        /// <summary>
        /// Refers to the raiser's SnippetImagesStruct, not a copy, so a change made through either
        /// reference is seen by both.
        /// </summary>
        public SnippetImagesStruct Images { get; set; }
    }

    public class VisionXAPIStandbyEventArgs : EventArgs
    {
        public bool IsInStandby { get; set; }
    }

    public class VisionXAPIMagReadEventArgs : EventArgs
    {
        public MagCardResult ReadResult { get; set; }
    }

    #endregion

    #region Device parameters

    public class DeviceParameters
    {
        public bool EnableMicr { get; set; }
        public bool SaveMicrSamples { get; set; }
        public bool OneDocMode { get; set; }
        public bool Reserved { get; set; }
        public PrintType EnablePrint { get; set; }
        public char RejectSymbol { get; set; }
        public FeedingMode FeedMode { get; set; }
        public MicrFont MicrFont { get; set; }
        public MicrSpace MicrSpaces { get; set; }
        public int NReserved { get; set; }
        /// <summary>
        /// These four start null, unlike the snippet slots below, so code reading them must set or
        /// check them first.
        /// </summary>
        public ImageProperties ImagePropertiesFront1 { get; set; }
        public ImageProperties ImagePropertiesFront2 { get; set; }
        public ImageProperties ImagePropertiesRear1 { get; set; }
        public ImageProperties ImagePropertiesRear2 { get; set; }
        /// <summary>
        /// Ten numbered slots, 0 to 9, parallel by number to Snippet0 to Snippet9 of
        /// SnippetImagesStruct; each starts as its own instance, so changing one never changes
        /// another.
        /// </summary>
        public SnippetProperties SnippetProperties0 { get; set; } = new SnippetProperties();
        public SnippetProperties SnippetProperties1 { get; set; } = new SnippetProperties();
        public SnippetProperties SnippetProperties2 { get; set; } = new SnippetProperties();
        public SnippetProperties SnippetProperties3 { get; set; } = new SnippetProperties();
        public SnippetProperties SnippetProperties4 { get; set; } = new SnippetProperties();
        public SnippetProperties SnippetProperties5 { get; set; } = new SnippetProperties();
        public SnippetProperties SnippetProperties6 { get; set; } = new SnippetProperties();
        public SnippetProperties SnippetProperties7 { get; set; } = new SnippetProperties();
        public SnippetProperties SnippetProperties8 { get; set; } = new SnippetProperties();
        public SnippetProperties SnippetProperties9 { get; set; } = new SnippetProperties();
    }

    public class ImageProperties
    {
        /// <summary>
        /// ColorDepth and Threshold are unchecked ints, and the enums default to the value 0.
        /// </summary>
        public int ColorDepth { get; set; }
        public ImageFormat Format { get; set; }
        public ImagePaging Paging { get; set; }
        public ImageResolution Resolution { get; set; }
        public int Threshold { get; set; }
    }

    public class SnippetProperties
    {
        /// <summary>
        /// Only Enable is set explicitly. Front starts false, and SnippetPropertySettings starts as
        /// a fresh Snippet rather than null, so its fields can be assigned without creating one
        /// first.
        /// </summary>
        public SnippetEnable Enable { get; set; } = SnippetEnable.Disabled;
        public bool Front { get; set; }
        public Snippet SnippetPropertySettings { get; set; } = new Snippet();
    }

    public class Snippet
    {
        /// <summary>
        /// Position and size are plain ints with no range check; all start at 0, and Millimeters
        /// starts false.
        /// </summary>
        public SnippetColor Color { get; set; }
        public int Compression { get; set; }
        public int Height { get; set; }
        public bool Millimeters { get; set; }
        public SnippetOrientation Orientation { get; set; }
        public int Width { get; set; }
        public int Xposition { get; set; }
        public int Yposition { get; set; }
    }

    #endregion

    #region Images

    /// <summary>
    /// Readers see get-only properties, while the public Set methods let any code fill them. Each
    /// Set method stores the given array reference, so later writes to that array show through.
    /// </summary>
    public class ImagesStruct
    {
        public int DocNumber { get; private set; }
        public byte[] FrontImage1 { get; private set; }
        public byte[] FrontImage2 { get; private set; }
        public byte[] RearImage1 { get; private set; }
        public byte[] RearImage2 { get; private set; }

        public void SetDocNumber(int docnumber) { DocNumber = docnumber; }
        public void SetFrontImage1(byte[] image) { FrontImage1 = image; }
        public void SetFrontImage2(byte[] image) { FrontImage2 = image; }
        public void SetRearImage1(byte[] image) { RearImage1 = image; }
        public void SetRearImage2(byte[] image) { RearImage2 = image; }
    }

    /// <summary>
    /// A single SnippetIsFront flag covers all ten snippets, so one instance cannot mix front and
    /// rear snippets. Each Set method stores the array reference as given.
    /// </summary>
    public class SnippetImagesStruct
    {
        public int DocNumber { get; private set; }
        public bool SnippetIsFront { get; private set; }
        public byte[] Snippet0 { get; private set; }
        public byte[] Snippet1 { get; private set; }
        public byte[] Snippet2 { get; private set; }
        public byte[] Snippet3 { get; private set; }
        public byte[] Snippet4 { get; private set; }
        public byte[] Snippet5 { get; private set; }
        public byte[] Snippet6 { get; private set; }
        public byte[] Snippet7 { get; private set; }
        public byte[] Snippet8 { get; private set; }
        public byte[] Snippet9 { get; private set; }

        public void SetDocNumber(int docnumber) { DocNumber = docnumber; }
        public void SetSnippetIsFront(bool front) { SnippetIsFront = front; }
        public void SetSnippet0(byte[] snippet) { Snippet0 = snippet; }
        public void SetSnippet1(byte[] snippet) { Snippet1 = snippet; }
        public void SetSnippet2(byte[] snippet) { Snippet2 = snippet; }
        public void SetSnippet3(byte[] snippet) { Snippet3 = snippet; }
        public void SetSnippet4(byte[] snippet) { Snippet4 = snippet; }
        public void SetSnippet5(byte[] snippet) { Snippet5 = snippet; }
        public void SetSnippet6(byte[] snippet) { Snippet6 = snippet; }
        public void SetSnippet7(byte[] snippet) { Snippet7 = snippet; }
        public void SetSnippet8(byte[] snippet) { Snippet8 = snippet; }
        public void SetSnippet9(byte[] snippet) { Snippet9 = snippet; }
    }

    #endregion

    #region Device descriptions

    /// <summary>
    /// Describes one device; its strings start null and its flags false until filled.
    /// </summary>
    public class Devices
    {
        public string Description { get; set; }
        public FeederLimit FeederLimit { get; set; }
        public bool ImageFront { get; set; }
        public bool ImageFrontClr { get; set; }
        public bool ImageFrontDropOut { get; set; }
        public bool ImageRear { get; set; }
        public bool ImageRearClr { get; set; }
        public bool ImageRearDropOut { get; set; }
        public bool Inkjet { get; set; }
        public bool InkjetGraphic { get; set; }
        public int InkjetLines { get; set; }
        public bool InkjetMultiline { get; set; }
        public DpmValue MaxDpm { get; set; }
        public bool MicrAuto { get; set; }
        public bool MicrCmc7 { get; set; }
        public bool MicrE13b { get; set; }
        public bool OcrAB { get; set; }
        public bool OcrBarcode1D { get; set; }
        public bool OcrBarcode2D { get; set; }
        public bool OcrMicr { get; set; }
        public string SerialNumber { get; set; }
    }

    public class DeviceInformation
    {
    }

    /// <summary>
    /// Nothing here keeps Value within Min and Max or starts it at Default; Value starts at 0 like
    /// the others.
    /// </summary>
    public class AParameter
    {
        public int Default { get; set; }
        public string Description { get; set; }
        public int Max { get; set; }
        public int Min { get; set; }
        public string Unit { get; set; }
        public int Value { get; set; }
    }

    public class PrinterCartridgeInfo
    {
        public int cartridgeid { get; set; }
        public bool inserted { get; set; }
    }

    #endregion
}

namespace Eldalix.VisionAPI
{
    #region Enums

    #region ImageFormat enumerations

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
    public enum IqaImage
    {
        FrontImage1 = 0,
        FrontImage2 = 1,
        RearImage1 = 2,
        RearImage2 = 3,
    };
    #endregion

    #region GeneralErrors

    #endregion
    #endregion

    #region Structs
    #endregion
}

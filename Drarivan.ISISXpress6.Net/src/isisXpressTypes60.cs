using System;
using System.Runtime.InteropServices; //for MarshalAs

using Drarivan.ISISXpressSdk;

namespace Drarivan.ISISXpressSdk
{
    /// <summary>
    /// You can set and get the numeric debug state for more precise control over debugging output.
    /// A program compiled with debugging turned on will detect this setting. 
    /// </summary>
    public enum ErrorLevelInfo
    {
        /// <summary>
        /// These values are passed as the integer error level through WrkrPutErrorLevel and read
        /// back through WrkrGetErrorLevel.
        /// </summary>
        Production = 0,
        Development = 1,
        Detailed = 2
    }

    /// <summary>
    /// Possible evaulation image modes for ISISXpress.
    /// </summary>
    /// <remarks>
    /// <list type="table">
    ///		<listheader>
    ///			<term>ISISXpress.EvaluationChoice</term>
    ///			<description>Modes for product evaluation.</description>
    ///		</listheader>
    ///		<item><term>EvaluationChoice.TrialDialog = 0</term><description>Evaluation Image is a static image with a modal dialog willl show</description></item>
    ///		<item><term>EvaluationChoice.Timeout = 1</term><description>Image pops up randomly and disappears after some time</description></item>	
    /// </list>
    /// </remarks>
    public enum EvaluationChoice
    {
        /// <summary>
        /// This enum is passed directly as the mode argument of WrkrSetEvalMode, so the numbers
        /// have to match what the library expects.
        /// </summary>
        TrialDialog = 0,
        Timeout = 1
    }
    
    /// <summary>
    /// Data type as represented by the driver and scanner setting.
    /// </summary>
    /// <remarks>
    /// <list type="table">
    ///		<listheader>
    ///			<term>ISIS.DataTypeInfo</term>
    ///			<description>Describes the type of setting and is represented as either ascii or long setting.</description>
    ///		</listheader>
    ///		<item><term>DataTypeInfo.RangeLong = 0</term><description>Long range setting data.</description></item>
    ///		<item><term>DataTypeInfo.ListLong = 1</term><description>Long list setting data.</description></item>
    ///		<item><term>DataTypeInfo.ListString = 2</term><description>String list setting data.</description></item>
    ///		<item><term>DataTypeInfo.String = 3</term><description>String setting data.</description></item>
    ///		<item><term>DataTypeInfo.Long = 4</term><description>Long setting data.</description></item>
    ///		<item><term>DataTypeInfo.Rational = 5</term><description>Rational (fraction) setting data.</description></item>
    ///		<item><term>DataTypeInfo.ListRational = 6</term><description>Rational list setting data.</description></item>
    ///		<item><term>DataTypeInfo.RangeRational = 7</term><description>Rational range setting data.</description></item>
    /// </list>
    /// </remarks>
    public enum DataTypeInfo
    {
        /// <summary>
        /// These numbers are what WrkrGetScanChoiceType reports; they decide which of the Long,
        /// Ascii or Rational get and put functions apply to the current setting.
        /// </summary>
        RangeLong = 0,
        ListLong = 1,
        ListString = 2,
        String = 3,
        Long = 4,
        Rational = 5,
        ListRational = 6,
        RangeRational = 7
    }

    /// <summary>
    /// Use ScanAhead.Off to set the driver program to work in single scan mode. Turns ScanAhead off.
    /// Use ScanAhead.On to set driver program to use scan ahead functionality. Turns ScanAhead on.
    /// </summary>
    public enum ScanAhead
    {
        /// <summary>
        /// Set through the ScanAhead entry of ScanSettingInfo.
        /// </summary>
        Off = 0,
        On = 1
    }

    /// <summary>
    /// Paper source used by the scanner.
    /// </summary>
    public enum Source
    {
        /// <summary>
        /// These codes are the values used for the Source entry of ScanSettingInfo.
        /// </summary>
        Automatic = 0, 
        Transparency = 1, 
        Flatbed = 2, 
        Feeder = 3, 
        Duplex = 4, 
        BackFront = 5, 
        BackOnly = 6
    }

    /// <summary>
    /// Use ScanSettingInfo to control various areas of the image acquisition.
    /// </summary>
    /// <remarks>
    /// You can control resolution, contrast, brightness, page size as well as other  
    /// parameters of image acquisition.
    /// </remarks>
    public enum ScanSettingInfo
    {
        /// <summary>
        /// Each value selects the current setting through WrkrPutScanSetting, so the numbers have
        /// to stay the same as the library's own codes.
        /// </summary>
        XResolution = 0, 
        YResolution = 1, 
        PageSize = 2, 
        Brightness = 3, 
        Contrast = 4, 
        XPosition = 5, 
        YPosition = 6, 
        ImageWidth = 7, 
        ImageLength = 8, 
        ResUnit = 9, 
        Source = 10, 
        ScanAhead = 11, 
        ScanAheadMaxPages = 12, 
        ScanAheadPages = 13, 
        SamplesPerPixel = 14, 
        BitsPerSample = 15, 
        AdvancedTag = 16
    }

    /// <summary> 
    /// Flag for file type before saving.
    /// </summary>
    public enum FileTypeInfo
    {
        /// <summary>
        /// These are passed as integers to WrkrPutSaveFileType and read back with
        /// WrkrGetSaveFileType.
        /// </summary>
        TiffRaw = 0, 
        TiffPackBits = 1, 
        TiffG3 = 2, 
        TiffG3M = 3, 
        TiffG4 = 4, 
        JpegColor = 5, 
        JpegGray = 6, 
        Dcx = 7
    }

    /// <summary>
    /// Flag for display options in settings for the driver program.
    /// </summary>
    [FlagsAttribute()]
    public enum SetupOptions
    {
        /// <summary>
        /// These are bit flags, so they can be combined, for example Binary together with Area
        /// gives 3; Normal is the empty set.
        /// </summary>
        Normal = 0, 
        Binary = 1, 
        Area = 2, 
        Return = 4, 
        AreaPreview = 8
    }
}

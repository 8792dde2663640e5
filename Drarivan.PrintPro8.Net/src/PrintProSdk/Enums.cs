namespace Drarivan.PrintProSdk
{
    /// <summary>
    /// Specifies the horizontal and vertical alignment of a primitive.
    /// </summary>
    public enum Alignment
    {
        /// <summary>
        /// Aligned to the left edge and the top.
        /// </summary>
        LeftJustifyTop = 0,

        /// <summary>
        /// Aligned to the left edge and the vertical middle.
        /// </summary>
        LeftJustifyMiddle = 1,

        /// <summary>
        /// Aligned to the left edge and the bottom.
        /// </summary>
        LeftJustifyBottom = 2,

        /// <summary>
        /// Aligned to the right edge and the top.
        /// </summary>
        RightJustifyTop = 3,

        /// <summary>
        /// Aligned to the right edge and the vertical middle.
        /// </summary>
        RightJustifyMiddle = 4,

        /// <summary>
        /// Aligned to the right edge and the bottom.
        /// </summary>
        RightJustifyBottom = 5,

        /// <summary>
        /// Centered horizontally and aligned to the top.
        /// </summary>
        CenterJustifyTop = 6,

        /// <summary>
        /// Centered horizontally and vertically.
        /// </summary>
        CenterJustifyMiddle = 7,

        /// <summary>
        /// Centered horizontally and aligned to the bottom.
        /// </summary>
        CenterJustifyBottom = 8
    }

    /// <summary>
    /// Specifies the appearance of shadows; opaque or transparent.
    /// </summary>
    /// <remarks>
    /// Shadows of primitives (e.g. <see cref="PrintText"/>, <see cref="PrintRectangle"/>) 
    /// are drawn from the lower right of the primitive. By default, the color of a shadow 
    /// is set to Gray. A primitive also has a property that sets the shadow's BackStyle, 
    /// either to Transparent or Opaque.
    /// 
    /// The BackStyle primitive property allows the shadow of a rectangle, for example, to 
    /// appear either like a white box (BackStyleConstants.Opaque) or like glass 
    /// (BackStyleConstants.Transparent).
    /// </remarks>
    public enum BackStyle
    {
        /// <summary>
        /// The primitive has no transparent background.
        /// </summary>
        Transparent,

        /// <summary>
        /// The primitive has a solid background.
        /// </summary>
        Opaque
    }

    /// <summary>
    /// Specifies the error level at which Quick Response Code errors are tolerated.
    /// </summary>
    public enum DebugErrorLevel
    {
        /// <summary>
        /// Normal takes the implicit value 0, so it is also what default(DebugErrorLevel) and an
        /// unset field of this type hold.
        /// </summary>
        Normal,

        /// <summary>
        /// Development is 1 and Detailed is 2, numbered by position. Putting a new member above
        /// them would shift these values.
        /// </summary>
        Development,

        /// <summary>
        /// Detailed is the last member. Adding new levels after it leaves the existing numbers
        /// unchanged.
        /// </summary>
        Detailed
    }

    /// <summary>
    /// Specifies how the pen colour of a drawn primitive combines with the colour already on
    /// the page.
    /// </summary>
    public enum DrawMode
    {
        /// <summary>
        /// The pixel is always black.
        /// </summary>
        Blackness = 1,

        /// <summary>
        /// The inverse of MergePen.
        /// </summary>
        NotMergePen = 2,

        /// <summary>
        /// The colours common to the background and the inverse of the pen.
        /// </summary>
        MaskNotPen = 3,

        /// <summary>
        /// The inverse of CopyPen.
        /// </summary>
        NotCopyPen = 4,

        /// <summary>
        /// The colours common to the pen and the inverse of the background.
        /// </summary>
        MaskPenNot = 5,

        /// <summary>
        /// The inverse of the background colour.
        /// </summary>
        Invert = 6,

        /// <summary>
        /// The colours in the pen or in the background, but not in both.
        /// </summary>
        XorPen = 7,

        /// <summary>
        /// The inverse of MaskPen.
        /// </summary>
        NotMaskPen = 8,

        /// <summary>
        /// The colours common to the pen and the background.
        /// </summary>
        MaskPen = 9,

        /// <summary>
        /// The inverse of XorPen.
        /// </summary>
        NotXorPen = 10,

        /// <summary>
        /// The page is left unchanged.
        /// </summary>
        Nop = 11,

        /// <summary>
        /// The background combined with the inverse of the pen.
        /// </summary>
        MergeNotPen = 12,

        /// <summary>
        /// The pen colour (the default).
        /// </summary>
        CopyPen = 13,

        /// <summary>
        /// The pen combined with the inverse of the background.
        /// </summary>
        MergePenNot = 14,

        /// <summary>
        /// The pen combined with the background.
        /// </summary>
        MergePen = 15,

        /// <summary>
        /// The pixel is always white.
        /// </summary>
        Whiteness = 16
    }

    /// <summary>
    /// Specifies the output style of PrintShape.
    /// </summary>
    /// <remarks>
    /// In order for a line style to appear on the printed document, the 
    /// <see cref="PrintShape.DrawWidth"/> property must have a value of 0 or 1 (the default).
    /// If DrawWidth is not one of these values, the line will be drawn as a solid line.
    /// </remarks>
    public enum DrawStyle
    {
        /// <summary>
        /// Indicates that the line style will be transparent (the line will not be visible).
        /// </summary>
        Transparent,

        /// <summary>
        /// Indicates that the line style will be solid (the line will be visible as a solid line
        /// from one end point to the other).
        /// </summary>
        Solid,

        /// <summary>
        /// Indicate that the line style will be dashed (the line will be visible as a dashed 
        /// line from one end point to the other).
        /// </summary>
        Dash,

        /// <summary>
        /// Indicates that the line style will be dotted (the line will be visible as a line 
        /// of dots from one end point to the other).
        /// </summary>
        Dot,

        /// <summary>
        /// Indicates that the line style will be dot-dashed (the line will be visible as a 
        /// line of dots and dashes from one end point to the other).
        /// </summary>
        DashDot,

        /// <summary>
        /// Indicates that the line style will be dash-dot-dashed (the line will be visible as a
        /// line of dots and dashes from one end point to the other).
        /// </summary>
        DashDotDot
    }

    /// <summary>
    /// Specifies the mode used for an evaluation license.
    /// </summary>
    public enum EvaluationMode
    {
        /// <summary>
        /// Automatic takes the implicit value 0, so it is what default(EvaluationMode) and an unset
        /// field of this type hold.
        /// </summary>
        Automatic,

        /// <summary>
        /// Timeout is 1 by position. Put any new mode after it so that Automatic stays 0.
        /// </summary>
        Timeout
    }

    /// <summary>
    /// Specifies the pattern used to fill circles, boxes, pies and polygons.
    /// </summary>
    public enum FillStyle
    {
        /// <summary>
        /// The shape is filled with the fill colour.
        /// </summary>
        Solid = 0,

        /// <summary>
        /// The shape is not filled (the default).
        /// </summary>
        Transparent = 1,

        /// <summary>
        /// Horizontal lines.
        /// </summary>
        HorizontalLine = 2,

        /// <summary>
        /// Vertical lines.
        /// </summary>
        VerticalLine = 3,

        /// <summary>
        /// Lines rising from left to right.
        /// </summary>
        UpwardDiagonal = 4,

        /// <summary>
        /// Lines falling from left to right.
        /// </summary>
        DownwardDiagonal = 5,

        /// <summary>
        /// Horizontal and vertical lines.
        /// </summary>
        Cross = 6,

        /// <summary>
        /// Lines in both diagonal directions.
        /// </summary>
        DiagonalCross = 7
    }

    /// <summary>
    /// Specifies how colors will be rendered, when converting colors in a bitmap.
    /// </summary>
    public enum IcmIntent
    {
        /// <summary>
        /// Maintain saturation while converting colors. Best for business graphics.
        /// </summary>
        Saturation = 1,

        /// <summary>
        /// Maintain contrast while converting colors. Best for images.
        /// </summary>
        Contrast = 2,

        /// <summary>
        /// Maintain an exact color match while converting colors.
        /// </summary>
        ColorMetric = 3
    }

    /// <summary>
    /// Defines how color conversion will be performed.
    /// </summary>
    public enum IcmMethod
    {
        /// <summary>
        /// Numbering starts at 1, so no member has the value 0. default(IcmMethod) is therefore not
        /// a named value, and an unset field will not match Disabled.
        /// </summary>
        Disabled = 1,

        /// <summary>
        /// The members after Disabled count up from 1 by position: System is 2, Driver is 3, Device
        /// is 4 and Profile is 5.
        /// </summary>
        System,

        Driver,

        Device,

        /// <summary>
        /// Profile is 5. Inserting a member before it would renumber it and every member in
        /// between.
        /// </summary>
        Profile
    }

    /// <summary>
    /// Specifies how colors will be rendered in a bitmap.
    /// </summary>
    /// <see cref="PrintBitmap.IcmRenderIntent"/>
    public enum IcmRenderIntent
    {
        /// <summary>
        /// Don't set the Rendering Intent 
        /// </summary>
        None = -1,

        /// <summary>
        /// Default color translation for photographs and images requiring smooth tonal variation.
        /// </summary>
        Images = 0,

        /// <summary>
        /// Used for color translation of business documents slides, and charts 
        /// where a need exists to maintain saturated pure colors in relation to 
        /// each other, rather then for the actual chroma value; Maps to Saturation; This was previously Logo.
        /// </summary>
        Business = 1,
        
        /// <summary>
        /// Used for color translation of graphs and documents containing charts.
        /// </summary>
        Graphics = 2,

        /// <summary>
        /// Used for color translation with color adaptation for logos and icons where 
        /// spot color matching is the priority; Maps to ColorMetric
        /// </summary>
        AbsoluteColormetric = 3
    }

    /// <summary>
    /// Specifies the type of paper the printer is to print on. This property can also 
    /// be used to set a resolution.
    /// </summary>
    /// <remarks>
    /// An application can find out which types of paper a printer supports at run time 
    /// by using the <see cref="PrintDocument.HardwareCaps"/> property.
    /// 
    /// Remarks: Any media type other than Standard is device dependent.
    /// </remarks>
    /// <seealso cref="PrintDocument.MediaType"/>
    public enum MediaType
    {
        /// <summary>
        /// A user defined media type specified by the PrintDocument.PaperResolution property.
        /// </summary>
        UserDefined = -1,

        /// <summary>
        /// The operating system could not identify the media type.
        /// </summary>
        NotSupported = 0,

        /// <summary>
        /// Standard media type.
        /// </summary>
        Standard = 1,

        /// <summary>
        /// Transparent media type. Device Dependent.
        /// </summary>
        Transparency = 2,

        /// <summary>
        /// Glossy media type. Device Dependent.
        /// </summary>
        Glossy = 3
    }

    /// <summary>
    /// Specifies the orientation of the printed page.
    /// </summary>
    /// <remarks>
    /// Setting the PrintDocument.Orientation property determines how the page is printed.
    /// The setting of this property has no effect when printing Microsoft Excel worksheets 
    /// that contain page breaks because these are usually in the incorrect orientation.
    /// </remarks>
    public enum Orientation
    {
        /// <summary>
        /// Use vertical paper orientation.
        /// </summary>
        Portrait = 1,

        /// <summary>
        /// Use horizontal paper orientation.
        /// </summary>
        Landscape = 2,

        /// <summary>
        /// Formats output vertically and auto rotates horizontal images to fit.
        /// </summary>
        Rotate = 3
    }

    /// <summary>
    /// Specifies the output color mode
    /// </summary>
    public enum PrintColorMode
    {
        /// <summary>
        /// No member has the value 0, so default(PrintColorMode) does not match Monochrome or
        /// Color. Code that reads an unset value has to handle that case.
        /// </summary>
        Monochrome = 1,

        /// <summary>
        /// Color is set to 2 explicitly, so reordering the members does not change either value.
        /// </summary>
        Color = 2
    }

    /// <summary>
    /// Specifies how PrintBitmap images are dithered (i.e. converted) when they are
    /// rendered at a lower resolution than the source image or when they are drawn
    /// to a device that's bit-per-pixel is lower than the source image.
    /// </summary>
    /// <see cref="PrintBitmap.DitherType"/>
    public enum PrintDitherType
    {
        /// <summary>
        /// This value is used to specify that DitherType should be ignored.
        /// </summary>
        UserDefined = 256,

        /// <summary>
        /// This value is used to specify that DitherType should not be applied. 
        /// The image will be 'stretched' to fit.
        /// </summary>
        NotSet = -1,

        /// <summary>
        /// This value is used to specify that the device doesn't support dither types; however
        /// it is rarley used because it is more of a system level feature.
        /// </summary>
        NotSupported = 0,

        /// <summary>
        /// The driver has no dither setting; the same value as NotSupported.
        /// </summary>
        None = 0,

        /// <summary>
        /// This dither type is used to display monochrome images using constant gray levels.
        /// </summary>
        NoDither = 1,

        /// <summary>
        /// This dither type is used in 16-color display or printing.
        /// </summary>
        CoarseDither = 2,

        /// <summary>
        /// This dither type is used in 16-color display or printing.
        /// </summary>
        FineDither = 3,

        /// <summary>
        /// This feature of the graphics device interface (GDI) is used not only to preserve solid black and white
        /// images, but also to provide some enhanced gray levels.
        /// </summary>
        LineArtDither = 4,

        /// <summary>
        /// This dither type is used to take a color and diffuse it onto a group of surrounding pixels.
        /// </summary>
        ErrorDiffusion = 5,

        /// <summary>
        /// This image dither type is used to convert Monchrome Tif images that are gray
        /// to a Grayscale image.  ie Grayscale Stretch.  This only works with Monochrome images.
        /// </summary>
        GrayScale = 10
    }

    /// <summary>
    /// Specifies the duplexing option for a printer.
    /// </summary>
    /// <remarks>
    /// An application can find out if the printer supports duplexing at run time 
    /// by using the HardwareCaps property of the PrintDocument object.
    /// </remarks>
    /// <seealso cref="PrintDocument.Duplex"/>
    public enum PrintDuplex
    {
        /// <summary>
        /// Print with a single page per sheet of paper.
        /// </summary>
        Simplex = 1,

        /// <summary>
        /// Print on both sides of the sheet with vertical, or top-to-bottom, printing 
        /// on the page reverse.
        /// </summary>
        Vertical = 2,

        /// <summary>
        /// Print on both sides of the sheet with horizontal, or left-to-right, printing
        /// on the page reverse.
        /// </summary>
        Horizontal = 3
    }


    /// <summary>
    /// Specifies the zoom factor when displaying the print preview.
    /// </summary>
    /// <seealso cref="PrintPreviewControl.Zoom"/>
    public enum PrintPreviewScale
    {
        /// <summary>
        /// Zoom to   1 to 1 of the actual print page.
        /// </summary>
        Scale1to1 = 1,

        /// <summary>
        /// Zoom to a  1 to 2 percentage of the actual print page
        /// </summary>
        Scale1to2 = 2,

        /// <summary>
        /// Zoom to a  1 to 3 percentage of the actual print page
        /// </summary>
        Scale1to3 = 3,

        /// <summary>
        /// Zoom to a  1 to 4 percentage of the actual print page
        /// </summary>
        Scale1to4 = 4,

        /// <summary>
        /// Zoom to a  1 to 5 percentage of the actual print page
        /// </summary>
        Scale1to5 = 5,

        /// <summary>
        /// Zoom to a  1 to 6 percentage of the actual print page
        /// </summary>
        Scale1to6 = 6,

        /// <summary>
        /// Zoom to a  1 to 7 percentage of the actual print page
        /// </summary>
        Scale1to7 = 7,

        /// <summary>
        /// Zoom to a  1 to 8 percentage of the actual print page
        /// </summary>
        Scale1to8 = 8,

        /// <summary>
        /// Zoom to a  1 to 9 percentage of the actual print page
        /// </summary>
        Scale1to9 = 9,

        /// <summary>
        /// Zoom to a  1 to 10 percentage of the actual print page
        /// </summary>
        Scale1to10 = 10
    }


    /// <summary>
    /// Specifies the print range selections that are available in the printer dialog box.
    /// </summary>
    /// <seealso cref="PrintDocument.PrintRangeAvailable"/>
    /// <seealso cref="PrintDocument.ShowPrinter()"/>
    [System.Flags]
    public enum PrintRangeAvailable
    {
        /// <summary>
        /// All print range selections are available, except for Selection range.
        /// </summary>
        All = 0,

        /// <summary>
        /// Only the All and the Pages range selections are available.
        /// </summary>
        Pages = 0x00000001,

        /// <summary>
        /// Only the All and the Selection range selections are available.
        /// </summary>
        Selection = 0x00000002,

        /// <summary>
        /// The range controls are enabled: both the Pages and the Selection range selections
        /// are available.
        /// </summary>
        Enable = Pages | Selection
    }

    /// <summary>
    /// Specifies how the PrintDocument should be printed.
    /// </summary>
    /// <seealso cref="PrintDocument.PrintRange"/>
    public enum PrintRangeSelection
    {
        /// <summary>
        /// The entire file will be printed
        /// </summary>
        NoSelection = 0,

        /// <summary>
        /// The entire file will be printed
        /// </summary>
        All = 1,

        /// <summary>
        /// Only the pages specified by the PrintRangeFromPage and PrintRangeToPage properties will be printed
        /// </summary>
        Pages = 2,

        /// <summary>
        /// Only the currently selected pages will be printed.
        /// </summary>
        Selection = 3
    }

    /// <summary>
    /// Specifies rotation pivot point of a rotated object.
    /// </summary>
    public enum RotationPivotMode
    {
        /// <summary>
        /// The rotated object's pivot point is at the left edge of the object and center of the vertical.
        /// </summary>
        LeftJustified = 0,

        /// <summary>
        /// The rotated object's pivot point is at the right edge of the object, and center of the vertical.
        /// </summary>
        RightJustified = 1,

        /// <summary>
        /// The rotated object's pivot point is in the center of the object.
        /// </summary>
        CenterJustified = 2
    }

    /// <summary>
    /// Specifies the type of file the worker is to save.
    /// </summary>
    public enum SaveFileType
    {
        /// <summary>
        /// Default is the only explicit value. Every later member counts up from 0 by position, so
        /// Tif is 1, TifG3 is 2 and so on up to TifSeqJpeg at 14.
        /// </summary>
        Default = 0,

        /// <summary>
        /// The TIFF variants TifG3, TifG32D and TifG4 are 2, 3 and 4. They come straight after
        /// plain Tif and before Bmp.
        /// </summary>
        Tif,

        TifG3,

        TifG32D,

        TifG4,

        /// <summary>
        /// Bmp is 5 and Emf is 6. Both sit between the TIFF and PDF groups, so the members are not
        /// grouped by number alone.
        /// </summary>
        Bmp,

        Emf,

        /// <summary>
        /// PdfG4 is 7 and comes before PdfDefault (8). Range checks such as "value &gt;= PdfG4"
        /// therefore include all of the PDF members.
        /// </summary>
        PdfG4,

        /// <summary>
        /// PDF using Seqential JPEG compression
        /// </summary>
        PdfDefault,

        /// <summary>
        /// PdfNoCompress is 9, PdfG3 is 10, PdfG32D is 11 and PdfJbig2 is 12.
        /// </summary>
        PdfNoCompress,

        PdfG3,

        PdfG32D,

        /// <summary>
        /// PdfJbig2 is 12. It is followed by PdfSeqJpeg at 13 and TifSeqJpeg at 14. A TIFF member
        /// after the PDF members breaks any "TIFF below Bmp, PDF above Emf" range test.
        /// </summary>
        PdfJbig2,

        /// <summary>
        /// PDF using Seqential JPEG compression
        /// </summary>
        PdfSeqJpeg,

	    /// <summary>
	    /// TIFF using Seqential JPEG compression
	    /// </summary>
	    TifSeqJpeg
    }

    /// <summary>
    /// Indicates to fonts how they should be printed.
    /// </summary>
    /// <remarks>
    /// For PrintText:
    ///   PrintAsGraphics - Print as graphics, no embedding is allowed. Scaling is supported.
    ///   DownloadFonts (Default) - TrueType fonts may be embedded, Type 1 fonts will print as truetype. 
    ///   UseDeviceFonts - Forces the use of a printer's device fonts, scaling is not available.
    ///   DonwloadOutlines - TrueType fonts will print as type1 outline (PS), Type 1 fonts will print as truetype
    /// </remarks>
    public enum TrueTypeOption
    {
        /// <summary>
        /// All fonts are printed as graphics without allowing for font embedding or selection of printer fonts.
        /// </summary>
        PrintAsGraphics = 1,

        /// <summary>
        /// TrueType fonts may be embedded in the PostScript or PDF output.
        /// Type 1 fonts will print as TrueType.
        /// </summary>
        DownloadFonts,

        /// <summary>
        /// Forces the use of a printer's device fonts when possible.
        /// This overrides all font embedding options.
        /// </summary>
        UseDeviceFonts,

        /// <summary>
        /// TrueType fonts will print as type1 outline.
        /// Type 1 fonts will print as TrueType fonts.
        /// </summary>
        DownloadOutline
    }

    /// <summary>
    /// This enum is internal, so code outside this assembly cannot name these units. No member is
    /// 0, so default(WorkerUnits) matches none of them.
    /// </summary>
    internal enum WorkerUnits
    {
        /// <summary>
        /// Value is in Twips.
        /// </summary>
        Twip = 1,

        /// <summary>
        /// Value is in points.
        /// </summary>
        Point = 2,

        /// <summary>
        /// Value is in pixels.
        /// </summary>
        Pixel = 3,

        /// <summary>
        /// Character is 4. Unlike the other members, its size is not a fixed length.
        /// </summary>
        Character = 4,      // Value is in characters.
        /// <summary>
        /// One inch is 1440 twips, 72 points, 25.4 millimeters or 2.54 centimeters.
        /// </summary>
        Inch = 5,           // Value is in inches.
        /// <summary>
        /// One millimeter is one tenth of a centimeter. 10 millimeters equal 1 Centimeter unit, and
        /// 25.4 equal one inch.
        /// </summary>
        Millimeter = 6,     // Value is in millimeters.
        /// <summary>
        /// Centimeter is 7 and is the last member. New units should be added after it so that the
        /// existing values stay the same.
        /// </summary>
        Centimeter = 7	    //Value is in centimeters.
    }
}

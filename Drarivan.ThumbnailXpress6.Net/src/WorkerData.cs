using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace Drarivan.ThumbnailXpressSdk
{
	/*  ================================================
	 * 
	 *	Data shared with the native worker
	 * 
	 *  ================================================
	 */
	// The classes below are passed to the worker as [In, Out] pointers, so they are formatted
	// classes, not structs: the worker writes into them and the caller reads the result back.
	// Their field order, types and sizes are the worker's structure layout; change none of them
	// without the worker. Strings are fixed character arrays that always end in a NUL.

	/// <summary>
	/// The error the worker reports when a call returns 0. ErrorHandler turns it into an exception.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi)]
	internal class ErrorInfo
	{
		public int Number;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=1024)]
		public string Message = String.Empty;

		public ErrorInfo()
		{
		}

		public ErrorInfo(int number, string message)
		{
			Number = number;
			Message = message;
		}
	}

	/// <summary>
	/// One item of the worker's item list. ID 0 means the item is in no collection; the worker
	/// issues IDs from 1 when it adds an item. -1 in PageNum and PageCount means not yet known.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi)]
	internal class ItemInfo
	{
		public int ID = ThumbnailItem.THUMBNAILITEM_NOT_IN_COLLECTION_ID;
		public int OpMask;									// ThumbnailOpBits
		public ThumbnailType Type = ThumbnailType.Unknown;
		public ThumbnailStatus Status = ThumbnailStatus.NotValidated;
		public int PageNum = -1;
		public int PageCount = -1;
		public int CellBackColor;							// COLORREF
		public int CellBorderColor;							// COLORREF
		public int AnnotationDataType = (int)WorkerAnnotationType.ANNOTATION_TYPE_NONE;
		public int ErrorNumber;
		[MarshalAs(UnmanagedType.Bool)]
		public bool PdfRepair;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=WorkerImports.INTERNET_MAX_URL_LENGTH)]
		public string Filename = String.Empty;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=1024)]
		public string Descriptor = String.Empty;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=1024)]
		public string DescriptorExt = String.Empty;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=WorkerImports.MAX_PATH)]
		public string PdfPassword = String.Empty;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=WorkerImports.MAX_PATH)]
		public string AnnotationsFilename = String.Empty;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=1024)]
		public string ErrorDescription = String.Empty;

		public ItemInfo()
		{
		}

		public ItemInfo(ItemInfo itemInfo)
		{
			SetFromItemInfo(itemInfo);
		}

		public ItemInfo(string filename, int page)
		{
			Filename = filename;
			PageNum = page;
		}

		public void SetFromItemInfo(ItemInfo itemInfo)
		{
			ID = itemInfo.ID;
			OpMask = itemInfo.OpMask;
			Type = itemInfo.Type;
			Status = itemInfo.Status;
			PageNum = itemInfo.PageNum;
			PageCount = itemInfo.PageCount;
			CellBackColor = itemInfo.CellBackColor;
			CellBorderColor = itemInfo.CellBorderColor;
			AnnotationDataType = itemInfo.AnnotationDataType;
			ErrorNumber = itemInfo.ErrorNumber;
			PdfRepair = itemInfo.PdfRepair;
			Filename = itemInfo.Filename;
			Descriptor = itemInfo.Descriptor;
			DescriptorExt = itemInfo.DescriptorExt;
			PdfPassword = itemInfo.PdfPassword;
			AnnotationsFilename = itemInfo.AnnotationsFilename;
			ErrorDescription = itemInfo.ErrorDescription;
		}
	}

	/// <summary>
	/// Win32 SYSTEMTIME: the date a FileCreationDate or FileModificationDate filter compares with.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal class SystemTime
	{
		public ushort Year;
		public ushort Month;
		public ushort DayOfWeek;
		public ushort Day;
		public ushort Hour;
		public ushort Minute;
		public ushort Second;
		public ushort Milliseconds;

		public SystemTime()
		{
		}

		public SystemTime(DateTime date)
		{
			Year = (ushort)date.Year;
			Month = (ushort)date.Month;
			DayOfWeek = (ushort)date.DayOfWeek;
			Day = (ushort)date.Day;
			Hour = (ushort)date.Hour;
			Minute = (ushort)date.Minute;
			Second = (ushort)date.Second;
			Milliseconds = (ushort)date.Millisecond;
		}

		public DateTime ToDateTime()
		{
			return new DateTime(Year, Month, Day, Hour, Minute, Second, Milliseconds);
		}
	}

	/// <summary>
	/// One filter of the worker's filter list. The worker keys filters by name. The flags are
	/// Win32 BOOLs.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi)]
	internal class FilterItemInfo
	{
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=WorkerImports.MAX_PATH)]
		public string FilterName = String.Empty;
		public FilterType Type = FilterType.Filename;
		public FilterComparison Comparison = FilterComparison.Equal;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=WorkerImports.MAX_PATH)]
		public string FilenamePattern = String.Empty;
		public SystemTime Date = new SystemTime(DateTime.MinValue);
		public int Size;
		public int CaseSensitive = (int)BOOL.FALSE;
		public int IncludeParentDirectory = (int)BOOL.FALSE;
		public int IncludeSubDirectory = (int)BOOL.FALSE;
		public int IncludeHidden = (int)BOOL.FALSE;
		public int MatchAppliesToDirectory = (int)BOOL.FALSE;
		public int Enabled = (int)BOOL.TRUE;
	}

	/// <summary>
	/// Win32 LOGFONT, filled by Font.ToLogFont and handed to the worker field by field.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Auto)]
	internal class LogFont
	{
		public int lfHeight;
		public int lfWidth;
		public int lfEscapement;
		public int lfOrientation;
		public int lfWeight;
		public byte lfItalic;
		public byte lfUnderline;
		public byte lfStrikeOut;
		public byte lfCharSet;
		public byte lfOutPrecision;
		public byte lfClipPrecision;
		public byte lfQuality;
		public byte lfPitchAndFamily;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=32)]
		public string lfFaceName;
	}

	internal enum BOOL
	{
		FALSE = 0,
		TRUE = 1
	}

	/// <summary>
	/// What a worker call returns. As everywhere in this assembly, 0 is failure.
	/// </summary>
	internal enum LEADTOOLS_TX_RETURN_TYPE
	{
		FAILURE = 0
	}

	/// <summary>
	/// The user tags of the items, by item ID. A ThumbnailItem is a short-lived view of a worker
	/// item, so its tag is kept here while the item is in a collection and attached again to each
	/// new view. Callers lock on typeof(CatchItemObjectTags).
	/// </summary>
	internal class CatchItemObjectTags
	{
		private CatchItemObjectTags()
		{
		}

		internal static Hashtable CacheItemObjectTags = new Hashtable();
	}
}

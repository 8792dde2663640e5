using System;
using System.Text;

namespace Drarivan.ThumbnailXpressSdk
{
	/// <summary>
	/// A filter that selects which files of a directory become items. The worker keys its filters
	/// by name. While the filter is in its collection every property is read from and written to
	/// the worker; otherwise its values are kept here, and the worker receives them all when the
	/// filter is added.
	/// </summary>
	public class Filter
	{
		private IntPtr workerId = IntPtr.Zero;
		private FilterItemInfo filterInfo;
		private FilterCollection owner;

		// The name-keyed worker calls that read and write one value of a filter.
		private delegate int GetFilterValue<T>(IntPtr ID, string FilterName, out T Value, ErrorInfo errorInfo);
		private delegate int SetFilterValue<T>(IntPtr ID, string FilterName, T Value, ErrorInfo errorInfo);

		internal Filter(IntPtr instanceId, FilterItemInfo filterItemInfo, FilterCollection filterCollection)
		{
			workerId = instanceId;
			filterInfo = filterItemInfo;
			owner = filterCollection;
		}

		internal FilterItemInfo GetFilterItemInfo()
		{
			return filterInfo;
		}

		private bool InCollection
		{
			get
			{
				return (-1 != owner.IndexOf(this));
			}
		}

		private T GetValue<T>(GetFilterValue<T> getValue, ref T cachedValue)
		{
			if (InCollection)
			{
				T value;
				ErrorInfo errorInfo = new ErrorInfo();
				ThrowIfFailed(getValue(workerId, filterInfo.FilterName, out value, errorInfo), errorInfo);
				cachedValue = value;
			}
			return cachedValue;
		}

		// The worker is written first; the cache only if that succeeds.
		private void SetValue<T>(SetFilterValue<T> setValue, ref T cachedValue, T value)
		{
			if (InCollection)
			{
				ErrorInfo errorInfo = new ErrorInfo();
				ThrowIfFailed(setValue(workerId, filterInfo.FilterName, value, errorInfo), errorInfo);
			}
			cachedValue = value;
		}

		private static int ToBOOL(bool value)
		{
			return value ? (int)BOOL.TRUE : (int)BOOL.FALSE;
		}

		private void ThrowIfFailed(int iRet, ErrorInfo errorInfo)
		{
			GC.KeepAlive(this);
			if (0 == iRet)
			{
				throw ErrorHandler.HandleLibraryError(errorInfo);
			}
		}

		/// <summary>
		/// The name of the filter, unique in its collection.
		/// </summary>
		public string Name
		{
			get
			{
				return filterInfo.FilterName;
			}
			set
			{
				SetValue<string>(WorkerImports.TN_SetFilterName, ref filterInfo.FilterName, value);
			}
		}

		/// <summary>
		/// What the filter compares: the filename, the attributes, a date, the size, or whether
		/// the file type is supported.
		/// </summary>
		public FilterType Type
		{
			get
			{
				return GetValue<FilterType>(WorkerImports.TN_GetFilterType, ref filterInfo.Type);
			}
			set
			{
				SetValue<FilterType>(WorkerImports.TN_SetFilterType, ref filterInfo.Type, value);
			}
		}

		/// <summary>
		/// How a date or size is compared with the filter's Date or Size.
		/// </summary>
		public FilterComparison Comparison
		{
			get
			{
				return GetValue<FilterComparison>(WorkerImports.TN_GetFilterComparison, ref filterInfo.Comparison);
			}
			set
			{
				SetValue<FilterComparison>(WorkerImports.TN_SetFilterComparison, ref filterInfo.Comparison, value);
			}
		}

		/// <summary>
		/// The filename pattern a Filename filter matches.
		/// </summary>
		public string FilenamePattern
		{
			get
			{
				if (InCollection)
				{
					StringBuilder pattern = new StringBuilder(WorkerImports.MAX_PATH);
					ErrorInfo errorInfo = new ErrorInfo();
					ThrowIfFailed(WorkerImports.TN_GetFilterFilenamePattern(workerId, filterInfo.FilterName, pattern, WorkerImports.MAX_PATH, errorInfo), errorInfo);
					filterInfo.FilenamePattern = pattern.ToString();
				}
				return filterInfo.FilenamePattern;
			}
			set
			{
				SetValue<string>(WorkerImports.TN_SetFilterFilenamePattern, ref filterInfo.FilenamePattern, value);
			}
		}

		/// <summary>
		/// The date a FileCreationDate or FileModificationDate filter compares with.
		/// </summary>
		public DateTime Date
		{
			get
			{
				if (InCollection)
				{
					SystemTime date = new SystemTime();
					ErrorInfo errorInfo = new ErrorInfo();
					ThrowIfFailed(WorkerImports.TN_GetFilterDate(workerId, filterInfo.FilterName, date, errorInfo), errorInfo);
					filterInfo.Date = date;
				}
				return filterInfo.Date.ToDateTime();
			}
			set
			{
				SetValue<SystemTime>(WorkerImports.TN_SetFilterDate, ref filterInfo.Date, new SystemTime(value));
			}
		}

		/// <summary>
		/// The size in bytes a FileSize filter compares with.
		/// </summary>
		public int Size
		{
			get
			{
				return GetValue<int>(WorkerImports.TN_GetFilterSize, ref filterInfo.Size);
			}
			set
			{
				SetValue<int>(WorkerImports.TN_SetFilterSize, ref filterInfo.Size, value);
			}
		}

		/// <summary>
		/// Whether a Filename filter matches case.
		/// </summary>
		public bool CaseSensitive
		{
			get
			{
				return (int)BOOL.FALSE != GetValue<int>(WorkerImports.TN_GetFilterCaseSensitive, ref filterInfo.CaseSensitive);
			}
			set
			{
				SetValue<int>(WorkerImports.TN_SetFilterCaseSensitive, ref filterInfo.CaseSensitive, ToBOOL(value));
			}
		}

		/// <summary>
		/// Whether the parent directory of the directory is added as an item.
		/// </summary>
		public bool IncludeParentDirectory
		{
			get
			{
				return (int)BOOL.FALSE != GetValue<int>(WorkerImports.TN_GetFilterIncludeParentDirectory, ref filterInfo.IncludeParentDirectory);
			}
			set
			{
				SetValue<int>(WorkerImports.TN_SetFilterIncludeParentDirectory, ref filterInfo.IncludeParentDirectory, ToBOOL(value));
			}
		}

		/// <summary>
		/// Whether the sub-directories of the directory are added as items.
		/// </summary>
		public bool IncludeSubDirectory
		{
			get
			{
				return (int)BOOL.FALSE != GetValue<int>(WorkerImports.TN_GetFilterIncludeSubDirectory, ref filterInfo.IncludeSubDirectory);
			}
			set
			{
				SetValue<int>(WorkerImports.TN_SetFilterIncludeSubDirectory, ref filterInfo.IncludeSubDirectory, ToBOOL(value));
			}
		}

		/// <summary>
		/// Whether hidden files are added.
		/// </summary>
		public bool IncludeHidden
		{
			get
			{
				return (int)BOOL.FALSE != GetValue<int>(WorkerImports.TN_GetFilterIncludeHidden, ref filterInfo.IncludeHidden);
			}
			set
			{
				SetValue<int>(WorkerImports.TN_SetFilterIncludeHidden, ref filterInfo.IncludeHidden, ToBOOL(value));
			}
		}

		/// <summary>
		/// Whether the filter also applies to directories.
		/// </summary>
		public bool MatchAppliesToDirectory
		{
			get
			{
				return (int)BOOL.FALSE != GetValue<int>(WorkerImports.TN_GetFilterMatchAppliesToDirectory, ref filterInfo.MatchAppliesToDirectory);
			}
			set
			{
				SetValue<int>(WorkerImports.TN_SetFilterMatchAppliesToDirectory, ref filterInfo.MatchAppliesToDirectory, ToBOOL(value));
			}
		}

		/// <summary>
		/// Whether the filter is applied.
		/// </summary>
		public bool Enabled
		{
			get
			{
				return (int)BOOL.FALSE != GetValue<int>(WorkerImports.TN_GetFilterEnabled, ref filterInfo.Enabled);
			}
			set
			{
				SetValue<int>(WorkerImports.TN_SetFilterEnabled, ref filterInfo.Enabled, ToBOOL(value));
			}
		}
	}
}

using System;

namespace Drarivan.ThumbnailXpressSdk
{
	/// <summary>
	/// The version of the native worker this assembly is built for. It is part of the worker's
	/// file name and of its resource names, and must match the name in the DllImports.
	/// </summary>
	internal class ThumbnailImaging
	{
		private ThumbnailImaging()
		{
		}

		internal const String TNVersion = "5.0.1.17";
	}
}

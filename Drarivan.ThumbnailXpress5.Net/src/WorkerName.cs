using System;
using Drarivan.ThumbnailXpressSdk;

namespace Drarivan.Common
{
  /// <summary>
  /// File names of the native worker libraries.
  /// </summary>
  internal class WorkerName
  {
    /// <summary>
    /// The two names differ only by the 64 suffix; the version is part of the file name.
    /// </summary>
    public const String workerDLL = "Drarivan.ThumbnailXpress5.Common." + ThumbnailImaging.TNVersion + ".ssm";

    public const String worker64DLL = "Drarivan.ThumbnailXpress5.Common64." + ThumbnailImaging.TNVersion + ".ssm";
  }
}

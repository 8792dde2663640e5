using System;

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
    public const String workerDLL = "Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm";

    public const String worker64DLL = "Drarivan.ThumbnailXpress6.Common64.6.5.0.10.ssm";
  }
}

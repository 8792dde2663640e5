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
    public const String workerDLL = "Drarivan.PrintPro8.Common.8.4.0.29.ssm";

    public const String worker64DLL = "Drarivan.PrintPro8.Common64.8.4.0.29.ssm";
  }
}

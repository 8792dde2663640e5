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
    public const String workerDLL = "Drarivan.PrintPro7.Common.7.0.1.6.ssm";

    public const String worker64DLL = "Drarivan.PrintPro7.Common64.7.0.1.6.ssm";
  }
}

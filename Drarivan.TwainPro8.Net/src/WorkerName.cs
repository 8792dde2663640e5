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
    public const String workerDLL = "Drarivan.TwainPro8.Common.8.0.1.6.ssm";

    public const String worker64DLL = "Drarivan.TwainPro8.Common64.8.0.1.6.ssm";
  }
}

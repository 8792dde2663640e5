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
    public const String workerDLL = "Drarivan.TwainPRO9.Common.9.4.0.5.ssm";

    public const String worker64DLL = "Drarivan.TwainPRO9.Common64.9.4.0.5.ssm";
  }
}

using System;

namespace Drarivan.Common
{
  /// <summary>
  /// File names of the native worker libraries.
  /// </summary>
  internal class WorkerName
  {
    /// <summary>
    /// The worker is 32-bit only; the version is part of the file name.
    /// </summary>
    public const String workerDLL = "Drarivan.ISISXpress6.Common.6.0.1.15.ssm";
  }
}

/*
 * Lists the manager's operation modes, including evaluation-only and canceled.
 */
namespace Drarivan.ULF.LicenseManager
{
    enum OperationMode
    {
        Normal,
        Manual,
        EvaluationOnly,
        Canceled
    }
}

/*
 * Process exit codes: 0 success, 1 cancel, 2 error.
 */
namespace Drarivan.ULF.LicenseManager.Utilities
{
    public enum ExitCodes
    {
        Success = 0,
        Cancel = 1,
        Error = 2
    }
}

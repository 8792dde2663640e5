/*
 * Declares public enums for a license's installation state and for how the user is notified.
 */
using System.ComponentModel;
using Drarivan.ULF.LicenseManager.licensing.drarivan.com;
using DrariVan.Lic;

namespace Drarivan.ULF.LicenseManager
{
    public enum LicenseState
    {
        None,
        NotInstalled,
        Installed,
        PartiallyInstalled,
        Error,
        Exhausted,
        ExhaustedWithGrace
    }

    public enum NotificationType
    {
        Silent,
        Inform,
        Ask
    }
}

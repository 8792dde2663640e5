/*
 * Defines whether the manager is working online or offline.
 */
namespace Drarivan.ULF.LicenseManager
{
    enum ConnectionStatus
    {
        Online,
        Offline
    }
}

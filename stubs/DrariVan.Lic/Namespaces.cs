// Stand-in for the licensing client library: namespaces that the licence manager imports but whose
// members it does not use. A namespace of a referenced assembly exists only through a type in it.
namespace DrariVan
{
    internal static class Namespace
    {
    }
}

namespace DrariVan.LicenseUtilities
{
    internal static class Namespace
    {
    }
}

namespace DrarivanLic.Shared
{
    internal static class Namespace
    {
    }
}

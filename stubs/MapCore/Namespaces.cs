// Stand-in for the MapCore renderer: its helper namespaces, which the map model imports but takes nothing from.
namespace MapCore.Utility
{
    internal static class NamespaceMarker
    {
    }
}

namespace MapCore.Method
{
    internal static class NamespaceMarker
    {
    }
}

namespace MapInterface
{
    internal static class NamespaceMarker
    {
    }
}

namespace Common.Component
{
    internal static class NamespaceMarker
    {
    }
}

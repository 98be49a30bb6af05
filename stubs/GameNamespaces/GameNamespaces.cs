// Stand-in for the game's own namespaces UI, Boxing, Localization and Stores: imported, none of their types used; placeholders only.
namespace UI
{
    internal static class Placeholder
    {
    }
}

namespace Boxing
{
    internal static class Placeholder
    {
    }
}

namespace Localization
{
    internal static class Placeholder
    {
    }
}

namespace Stores
{
    internal static class Placeholder
    {
    }
}

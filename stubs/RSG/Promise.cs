// Stand-in for RSG C-Sharp-Promise: the namespace the game imports without using any of its types.
namespace RSG
{
    internal static class Placeholder
    {
    }
}

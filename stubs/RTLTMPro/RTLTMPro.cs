// Stand-in for RTLTMPro (right-to-left TextMeshPro): the namespace the game imports without using any of its types.
namespace RTLTMPro
{
    internal static class Placeholder
    {
    }
}

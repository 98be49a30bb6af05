// Stand-in for Demigiant DOTween: the namespace the game imports without using any of its types.
namespace DG.Tweening
{
    internal static class Placeholder
    {
    }
}

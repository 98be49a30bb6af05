/*
 * Enumerates five bookmark kinds; with no explicit values, FortuneWheel is 0 and Shop is 4.
 */
using IdleCore;
using Sirenix.Utilities;
using UnityEngine;
using UnityEngine.UI;

namespace IdleSpaceUI
{
    public enum BookmarkType
    {
        FortuneWheel,
        Buildings,
        Engineers,
        Upgrades,
        Shop,
    }
}

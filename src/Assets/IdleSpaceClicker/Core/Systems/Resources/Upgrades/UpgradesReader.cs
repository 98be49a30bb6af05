/*
 * Declares an interface whose single method returns a list of Upgrade objects.
 */
using System.Collections.Generic;

namespace IdleCore
{
    interface UpgradesReader
    {
        List<Upgrade> GetNextNotUnlockedUpgrades();
    }
}

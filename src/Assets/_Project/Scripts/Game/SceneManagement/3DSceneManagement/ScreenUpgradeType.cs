// Which upgrade a ScreenUpgrade shows: its object name without the world name (e.g. "PioneerUpgrade5" -> Upgrade5, the all-buildings upgrade).
public enum ScreenUpgradeType
{
    Upgrade0,
    Upgrade1,
    Upgrade2,
    Upgrade3,
    Upgrade4,
    Upgrade5
}

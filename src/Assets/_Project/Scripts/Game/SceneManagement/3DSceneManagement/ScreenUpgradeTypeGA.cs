// Which upgrade a ScreenUpgradeGA shows: its object name without "GoldenAge" (e.g. "GoldenAgeUpgrade5" -> Upgrade5).
public enum ScreenUpgradeTypeGA
{
    Upgrade0,
    Upgrade1,
    Upgrade2,
    Upgrade3,
    Upgrade4,
    Upgrade5
}

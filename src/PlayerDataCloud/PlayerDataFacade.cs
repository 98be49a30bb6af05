using IdleCore;

/// <summary>
/// The top-level objects of the saved game, each stored under its key in the player data document.
/// </summary>
public class PlayerDataFacade
{
    private const string KEY_COMMON_VARIABLES = "COMMON_VARIABLES";
    private const string KEY_BUILDINGS_PROGRESS_DATA = "BUILDINGS_PROGRESS_DATA";
    private const string KEY_UPGRADES_PROGRESS_DATA = "UPGRADES_PROGRESS_DATA";
    private const string KEY_IN_APP_PURCHASES_DATA = "IN_APP_PURCHASES_DATA";
    private const string KEY_PREMIUM_CURRENCY_TRANSACTIONS = "PREMIUM_CURRENCY_TRANSACTIONS";

    protected PlayerData playerData;

    private CommonVariables commonVariables;
    private PlayerDataList<BuildingProgressData> buildingsProgressData;
    private PlayerDataList<UpgradeProgressData> upgradesProgressData;
    private PlayerDataList<int> inAppPurchasesData;
    private PlayerDataList<PremiumCurrencyTransaction> premiumCurrencyTransactions;

    public PlayerDataFacade(PlayerData playerData)
    {
        this.playerData = playerData;
    }

    public ISaveable PlayerData => playerData;

    public CommonVariables CommonVariables => commonVariables ?? (commonVariables = playerData.GetValue(KEY_COMMON_VARIABLES, new CommonVariables()));

    /// <summary>
    /// One entry per building, indexed by building ID
    /// </summary>
    public PlayerDataList<BuildingProgressData> BuildingsProgressData =>
        buildingsProgressData ?? (buildingsProgressData = playerData.GetValue(KEY_BUILDINGS_PROGRESS_DATA, new PlayerDataList<BuildingProgressData>()));

    public PlayerDataList<UpgradeProgressData> UpgradesProgressData =>
        upgradesProgressData ?? (upgradesProgressData = playerData.GetValue(KEY_UPGRADES_PROGRESS_DATA, new PlayerDataList<UpgradeProgressData>()));

    public PlayerDataList<int> InAppPurchasesData =>
        inAppPurchasesData ?? (inAppPurchasesData = playerData.GetValue(KEY_IN_APP_PURCHASES_DATA, new PlayerDataList<int>()));

    /// <summary>
    /// The premium currency (gems) earned and spent; the balance is their sum
    /// </summary>
    public PlayerDataList<PremiumCurrencyTransaction> PremiumCurrencyTransactions =>
        premiumCurrencyTransactions ?? (premiumCurrencyTransactions = playerData.GetValue(KEY_PREMIUM_CURRENCY_TRANSACTIONS, new PlayerDataList<PremiumCurrencyTransaction>()));

    /// <summary>
    /// Loads the saved objects and adds the entries a new game needs: a progress entry per building and one per temporary boost
    /// </summary>
    public void Init()
    {
        for (int id = BuildingsProgressData.Count; id < DBs.CommonSettings.BuildingsAmount; id++)
        {
            var building = new BuildingProgressData();
            BuildingsProgressData.Add(building);
            building.ID = id;
        }

        var boosts = CommonVariables.TemporaryBoostsData;
        for (int i = boosts.Count; i < CoreConstants.TEMPORARY_BOOSTS_COUNT; i++)
        {
            boosts.Add(new TemporaryBoostData(i));
        }
    }

    /// <summary>
    /// Replaces the saved objects with those of another state (a cloud snapshot or a new game), completed as a new game's
    /// </summary>
    public void SetNewData(PlayerDataFacade newData)
    {
        playerData.SetValue(KEY_COMMON_VARIABLES, commonVariables = newData.CommonVariables);
        playerData.SetValue(KEY_BUILDINGS_PROGRESS_DATA, buildingsProgressData = newData.BuildingsProgressData);
        playerData.SetValue(KEY_UPGRADES_PROGRESS_DATA, upgradesProgressData = newData.UpgradesProgressData);
        playerData.SetValue(KEY_IN_APP_PURCHASES_DATA, inAppPurchasesData = newData.InAppPurchasesData);
        playerData.SetValue(KEY_PREMIUM_CURRENCY_TRANSACTIONS, premiumCurrencyTransactions = newData.PremiumCurrencyTransactions);
        Init();
    }
}

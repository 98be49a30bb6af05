using IdleCore;

/// <summary>
/// The game's economy core: builds its parts over the saved data, loads the world when it wakes (before
/// the UI is built on it) and pays the buildings' income every frame
/// </summary>
public class IdleCoreManager : Singleton<IdleCoreManager>
{
    private IncomeCalculatorTimeInvoker incomeCalculator;
    private CoreEventsUnityImpl coreEvents;

    public UIReader UIReader { get; private set; }
    public UIWriter UIWriter { get; private set; }

    protected override void Awakened()
    {
        var progress = new CurrentCycleProgress();
        var buildingsEconomy = new BuildingsEconomy(progress, progress);
        var upgradesManager = new UpgradesManager(progress, progress, buildingsEconomy, progress);
        coreEvents = new CoreEventsUnityImpl();

        UIReader = new UIReaderImpl(progress, buildingsEconomy, upgradesManager);
        UIWriter = new UIWriterImpl(progress, progress, buildingsEconomy, coreEvents);
        incomeCalculator = new IncomeCalculator(progress, buildingsEconomy);
        coreEvents.OnWorldReloaded(true, CachedPlayerData.WorldID);
    }

    private void Update()
    {
        incomeCalculator.CalculationChooser(LandaTia.UtcNow);
    }
}

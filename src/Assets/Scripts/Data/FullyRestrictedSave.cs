/*
 * Calls the save callback on every Update while the player data reports NeedSave as true.
 */
namespace Data
{
    public class FullyRestrictedSave : NeedSaveDetector
    {
        public FullyRestrictedSave(ISaveable playerData, System.Action trySave) : base(playerData, trySave)
        {
        }

        public override void Update()
        {
            if (playerData.NeedSave)
                TrySave();
        }
    }
}

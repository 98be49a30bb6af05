/*
 * Base for save policies: stores the player data and a save callback, and offers no-op hooks that
 * subclasses override to decide when TrySave runs.
 */
namespace Data
{
    public abstract class NeedSaveDetector
    {
        protected ISaveable playerData;

        private System.Action trySave;

        public NeedSaveDetector(ISaveable playerData, System.Action trySave)
        {
            this.playerData = playerData;
            this.trySave = trySave;
        }

        public virtual void Update()
        {
            
        }
        
        public virtual void OnApplicationFocus(bool focus)
        {
            
        }

        public virtual void OnApplicationPause(bool pause)
        {
            
        }

        protected void TrySave()
        {
            // Throws NullReferenceException if a null callback was passed to the constructor.
            trySave.Invoke();
        }
    }
}

using UnityEngine;

namespace FenleZa {
    public class ExperimentManager : Singleton<ExperimentManager> {
        
    }
}

using UnityEngine;

namespace RV
{
    /// Класс для работы с записями RemoteValue
    /// Использовать RVAccess.GetValue в случае невозможности сразу обратиться к полю RV
    public class RVAccess
    {
        /// Способ получения значений, используемый по умолчанию.
        /// Если удаленный конфиг недоступен или не инициализирован,
        /// возвращает значение по умолчанию.
        public static RVData GetValue(string key, string defaultValue)
        {
            if (Singleton<RVPlugin>.Instance.IsInitialized)
            {
                if (Singleton<RVPlugin>.Instance.IsAnyRemoteConfigAvailable) {
                    string value = RVConfig.GetValue(key);
                    return new RVData(value, defaultValue);
                }

                return new RVData(defaultValue);
            }

            Debug.LogError("RVAccess. Value reading before RV initialized. Fix request order!");
            return new RVData(defaultValue);
        }
    }
}

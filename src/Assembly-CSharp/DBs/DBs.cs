/*
 * Loads ScriptableObject databases from the Resources folder under "DBs/" on first use and keeps
 * them in static caches, so later calls return the same object. SingleCachedDB holds one asset per
 * type, found by the type's name. MultiCachedDB and its subclasses hold one asset per key suffix,
 * which is appended to the type name, and the subclasses load from their own subfolders. The
 * static properties and world-ID methods at the bottom are the entry points: they build the suffix
 * from Names.DBSuffix and pass it down to the caches.
 */
using System.Collections.Generic;
using UnityEngine;


public class DBs : MonoBehaviour
{

    /// <summary>
    /// Static fields of a generic class exist once per closed type, so each T has its own
    /// dbInstance. The path is "DBs/" plus the type's full name, so ShopPrices loads from
    /// "DBs/ShopPrices".
    /// </summary>
    public static class SingleCachedDB<T> where T : ScriptableObject
    {
        static T dbInstance;

        public static T Get
        {
            get
            {
                // Unity's overloaded == also treats a destroyed asset as null. When Load returns
                // null, nothing is cached, so the next call tries the load again.
                if(dbInstance == null)
                {
                    dbInstance = Resources.Load<T>("DBs/" + typeof(T).ToString());
                }

                return dbInstance;
            }
        }

     
    }

    /// <summary>
    /// Each T gets one dictionary, and every subclass deriving from MultiCachedDB&lt;T&gt; uses
    /// that same dictionary, so the subclass Get methods below fill the same map as this base Get.
    /// </summary>
    public class MultiCachedDB<T> where T : ScriptableObject
    {
        protected static Dictionary<string, T> dbInstances = new Dictionary<string, T>();

        public static T Get(string keySuffix)
        {
            // A failed load still adds the key, with a null value, so a missing asset is looked up
            // once and null is returned from then on. For example, with T = ShopPrices and
            // keySuffix "A", the path is "DBs/ShopPricesA".
            if(!dbInstances.ContainsKey(keySuffix))
            {
                dbInstances.Add(keySuffix, Resources.Load<T>("DBs/" + typeof(T).ToString() + keySuffix));
            }

            return dbInstances[keySuffix];
        }
    }

    /// <summary>
    /// Hides the base Get so assets come from "DBs/BuildingsEconomyDBs/v1/". The callers below pass
    /// a suffix already built from world and variant parts.
    /// </summary>
    public class BuildingsEconomyMultiCachedDB : MultiCachedDB<BuildingsEconomyDB>
    {
        /// <summary>
        /// Because this static member is hidden with new, a call to
        /// MultiCachedDB&lt;BuildingsEconomyDB&gt;.Get still runs the base method with its plain
        /// "DBs/" path, while filling this same dictionary.
        /// </summary>
        public static new BuildingsEconomyDB Get(string keySuffix, int economyVariant = 1, bool dbInit = false)
        {
            if (!dbInstances.ContainsKey(keySuffix))
            {
                if (!dbInit)
                {
                    dbInstances.Add(keySuffix, Resources.Load<BuildingsEconomyDB>("DBs/BuildingsEconomyDBs/v1/" + typeof(BuildingsEconomyDB).ToString() + keySuffix));

                }
                else
                {
                    dbInstances.Add(keySuffix, Resources.Load<BuildingsEconomyDB>("DBs/BuildingsEconomyDBs/v1/" + typeof(BuildingsEconomyDB).ToString() + keySuffix));
                }
            }

            return dbInstances[keySuffix];
        }
    }

    /// <summary>
    /// Same caching as the buildings economy cache, but assets load from
    /// "DBs/UpgradesEconomyDBs/v1/".
    /// </summary>
    public class UpgradesEconomyMultiCachedDB : MultiCachedDB<UpgradesEconomyDB>
    {
        public static new UpgradesEconomyDB Get(string keySuffix, int economyVariant = 1, bool dbInit = false)
        {
            if (!dbInstances.ContainsKey(keySuffix))
            {
                if (!dbInit)
                {
                    dbInstances.Add(keySuffix, Resources.Load<UpgradesEconomyDB>("DBs/UpgradesEconomyDBs/v1/" + typeof(UpgradesEconomyDB).ToString() + keySuffix));
                }
                else
                {
                    dbInstances.Add(keySuffix, Resources.Load<UpgradesEconomyDB>("DBs/UpgradesEconomyDBs/v1/" + typeof(UpgradesEconomyDB).ToString() + keySuffix));
                }
            }

            return dbInstances[keySuffix];
        }
    }



    /// <summary>
    /// The three visual-info caches differ only in asset type. Each loads from "DBs/VisualInfos/"
    /// plus the type name plus the world suffix.
    /// </summary>
    public class ShopVisualInfoMultiCachedDB : MultiCachedDB<ShopVisualInfoDB>
    {
        public static new ShopVisualInfoDB Get(string keySuffix)
        {
            if (!dbInstances.ContainsKey(keySuffix))
            {
                dbInstances.Add(keySuffix, Resources.Load<ShopVisualInfoDB>("DBs/VisualInfos/" + typeof(ShopVisualInfoDB).ToString() + keySuffix));
            }

            return dbInstances[keySuffix];
        }
    }

    public class BuildingsVisualInfoMultiCachedDB : MultiCachedDB<BuildingsVisualInfoDB>
    {
        public static new BuildingsVisualInfoDB Get(string keySuffix)
        {
            if (!dbInstances.ContainsKey(keySuffix))
            {
                dbInstances.Add(keySuffix, Resources.Load<BuildingsVisualInfoDB>("DBs/VisualInfos/" + typeof(BuildingsVisualInfoDB).ToString() + keySuffix));
            }

            return dbInstances[keySuffix];
        }
    }

    public class UpgradesVisualInfoMultiCachedDB : MultiCachedDB<UpgradesVisualInfoDB>
    {
        public static new UpgradesVisualInfoDB Get(string keySuffix)
        {
            if (!dbInstances.ContainsKey(keySuffix))
            {
                dbInstances.Add(keySuffix, Resources.Load<UpgradesVisualInfoDB>("DBs/VisualInfos/" + typeof(UpgradesVisualInfoDB).ToString() + keySuffix));
            }

            return dbInstances[keySuffix];
        }
    }


    /// <summary>
    /// Each property forwards to SingleCachedDB, so the first read triggers the load and later
    /// reads return the cached asset.
    /// </summary>
    public static SoundsDB SoundsDB
    {
        get
        {
            return SingleCachedDB<SoundsDB>.Get;
        }
    }
    public static ShopPrices ShopPrices
    {
        get
        {
            return SingleCachedDB<ShopPrices>.Get;
        }
    }
    public static CommonVisuals CommonVisuals
    {
        get
        {
            return SingleCachedDB<CommonVisuals>.Get;
        }
    }
    public static CommonSettings CommonSettings
    {
        get
        {
            return SingleCachedDB<CommonSettings>.Get;
        }
    }
    public static UIVisuals UIVisuals
    {
        get
        {
            return SingleCachedDB<UIVisuals>.Get;
        }
    }
     public static UIThemeDB UIThemeDB
    {
        get
        {
            return SingleCachedDB<UIThemeDB>.Get;
        }
    }


    public static CommonWorldSettings CommonWorldSettings
    {
        get
        {
            return SingleCachedDB<CommonWorldSettings>.Get;
        }
    }

    public static BuildSettingsDB BuildSettingsDB
    {
        get
        {
            return SingleCachedDB<BuildSettingsDB>.Get;
        }
    }

    public static MoneyInfoDB MoneyInfoDB
    {
        get
        {
            return SingleCachedDB<MoneyInfoDB>.Get;
        }
    }
    
    public static InAppDB InAppDB
    {
        get
        {
            return SingleCachedDB<InAppDB>.Get;
        }
    }
    


    /// <summary>
    /// The key is the world's suffix from Names.DBSuffix, so each world ID maps to its own cached
    /// asset.
    /// </summary>
    public static ShopVisualInfoDB ShopVisualInfoDB(int worldID)
    {
        return ShopVisualInfoMultiCachedDB.Get(Names.DBSuffix.GetWorldDBSuffix(worldID));
    }

    public static BuildingsVisualInfoDB BuildingsVisualInfoDB(int worldID)
    {
        return BuildingsVisualInfoMultiCachedDB.Get(Names.DBSuffix.GetWorldDBSuffix(worldID));
    }
    public static UpgradesVisualInfoDB UpgradesVisualInfoDB(int worldID)
    {
        return UpgradesVisualInfoMultiCachedDB.Get(Names.DBSuffix.GetWorldDBSuffix(worldID));
    }
    /// <summary>
    /// These hold the last world and variant seen by RefreshCachedKeySuffixIfNeeded and the suffix
    /// built for them. The IDs start at -1, so the first call with any other world ID builds the
    /// suffix.
    /// </summary>
    private static string cachedKeySuffix = "Not initialized";
    private static int cachedWorldID = -1;
    private static int cachedEconomyVariant = -1;

    public static BuildingsEconomyDB BuildingsEconomyDB(int worldID, int economyVariant = 1, bool dbInit = false)
    {
        // With dbInit set, the suffix is built fresh from the world and the given variant, and the
        // cached suffix is skipped.
        if (dbInit)
        {
            return BuildingsEconomyMultiCachedDB.Get(Names.DBSuffix.GetWorldDBSuffix(worldID) + Names.DBSuffix.GetEconomyExperimentVariantDBSuffix(economyVariant, dbInit), economyVariant, dbInit);
        }

        // Otherwise the key comes from cachedKeySuffix, which is rebuilt only when the world or
        // variant differs from the previous call.
        RefreshCachedKeySuffixIfNeeded(worldID, economyVariant);

        return BuildingsEconomyMultiCachedDB.Get(cachedKeySuffix, 1, false);
    }
    public static UpgradesEconomyDB UpgradesEconomyDB(int worldID, int economyVariant = 1, bool dbInit = false)
    {
        if (dbInit)
        {
            return UpgradesEconomyMultiCachedDB.Get(Names.DBSuffix.GetWorldDBSuffix(worldID) + Names.DBSuffix.GetEconomyExperimentVariantDBSuffix(economyVariant, dbInit), economyVariant, dbInit);
        }

        // This updates the shared cached fields, but the key on the return line is built directly
        // rather than read from cachedKeySuffix.
        RefreshCachedKeySuffixIfNeeded(worldID, economyVariant);

        return UpgradesEconomyMultiCachedDB.Get(Names.DBSuffix.GetWorldDBSuffix(worldID) + Names.DBSuffix.GetEconomyExperimentVariantDBSuffix(1, false), 1, false);
    }

    /// <summary>
    /// Comparing against both cached values means a change in either one rebuilds the suffix, and
    /// repeated calls with the same pair do no string work.
    /// </summary>
    private static void RefreshCachedKeySuffixIfNeeded(int worldID, int economyVariant = 1)
    {
        if (cachedWorldID != worldID || cachedEconomyVariant != economyVariant)
        {
            cachedWorldID = worldID;
            cachedEconomyVariant = economyVariant;

            // The world suffix comes before the variant suffix. Asset names must follow that
            // order, since the result is appended directly to the type name in the load path.
            cachedKeySuffix = Names.DBSuffix.GetWorldDBSuffix(worldID) + Names.DBSuffix.GetEconomyExperimentVariantDBSuffix(1, false);
        }
    }
}

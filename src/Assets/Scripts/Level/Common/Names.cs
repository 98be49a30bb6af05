/*
 * Holds string constants for button labels and scene names, and builds the suffixes appended to
 * database keys for worlds and for economy experiment variants.
 */
using UnityEngine;

public class Names
{
    public class Buttons
    {
        public const string UPGRADE = "UPGRADE";
        public const string BUY = "BUY";
    }

    public class Scenes
    {
        public const string GDPR_SCENE = "GDPR";
        public const string GAME_SCENE = "GameScene";
        public const string DIRECTOR_SCENE = "DirectorScene";
        public const string LIGHTS_SCENE = "LightsScene";
    }
    
    public class DBSuffix
    {
        /// <summary>
        /// The number is appended directly, so worldID 2 gives "_World2".
        /// </summary>
        public static string GetWorldDBSuffix(int worldID)
        {
            return "_World" + worldID;
        }

        /// <summary>
        /// When dbInit is false the variant is ignored and "_v1" comes back, so (3, false) gives
        /// "_v1" and (3, true) gives "_v3".
        /// </summary>
        public static string GetEconomyExperimentVariantDBSuffix(int economyVariant = 1, bool dbInit = false)
        {
            if (dbInit == false)
            {
                return "_v1";
            }
            else
            {
                return "_v" + economyVariant;
            }
        }
    }
}

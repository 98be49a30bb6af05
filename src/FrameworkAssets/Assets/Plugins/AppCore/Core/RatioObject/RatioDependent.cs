/*
 * Base for components that blend between a default setting and an inspector-set squared or
 * panoramic setting according to the screen's height-to-width ratio. Awake calls ForceRefresh,
 * which runs Initialize: subclasses capture their current state there, then the base picks the
 * target data, computes a 0..1 factor and stores the blend, after which RefreshVisuals applies it.
 * Subclasses supply the default through GetDefaultData and read the blend through
 * GetInterpolatedData.
 */
using UnityEngine;
using UnityEngine.Serialization;

/// <summary>
/// This class should be used to create components whose visuals depends on screen dimensions ratio
/// </summary>
public abstract class RatioDependent<TData> : MonoBehaviour where TData : RatioInterpolable<TData>
{
    protected enum RatioType
    {
        Squared,
        Panoramic,
    }

    [SerializeField]
    private TData squaredData;
    [SerializeField]
    private bool supportSquared = true;

    [SerializeField]
    private bool supportPanoramic;
    [SerializeField]
    private TData panoramicData;

    TData defaultData;

    private RatioInfo ratioInfo;

    protected class RatioInfo
    {
        RatioType ratioType;
        float factor;

        public RatioInfo(RatioType ratioType, float factor)
        {
            this.ratioType = ratioType;
            this.factor = factor;
        }

        public RatioType RatioType
        {
            get
            {
                return ratioType;
            }
        }

        public float Factor
        {
            get
            {
                return factor;
            }
        }
    }

    void Awake()
    {
        ForceRefresh();
    }

    /// <summary>
    /// Done on Awake before RefreshVisuals
    /// </summary>
    protected virtual void Initialize()
    {
        defaultData = GetDefaultData();
        ratioInfo = GetRatioInfo();

        // An unsupported ratio type falls back to the default, and blending the default with
        // itself leaves it unchanged, so the factor then has no effect.
        TData targetData = ratioInfo.RatioType == RatioType.Squared ? squaredData : panoramicData;
        if (ratioInfo.RatioType == RatioType.Squared)
        {
            if (supportSquared)
                targetData = squaredData;
            else
                targetData = defaultData;
        }
        else if (ratioInfo.RatioType == RatioType.Panoramic)
        {
            if (supportPanoramic)
                targetData = panoramicData;
            else
                targetData = defaultData;
        }
        else
        {
            UnityEngine.Debug.LogError("NotDefinedBehaviour");
        }


        interpolatedData = targetData.GetInterpolated(defaultData, targetData, ratioInfo.Factor);
    }



    /// <summary>
    /// Measures how far the screen is from the 16:9 reference toward 4:3 (Squared) or toward 2:1
    /// (Panoramic). Portrait examples: 1536x2048 gives 1.333, below 1.778, so Squared with factor
    /// 1; 1080x1920 gives 1.778, Panoramic with factor 0; 1080x2160 gives 2, Panoramic with factor
    /// 1. Landscape uses the inverted ratios.
    /// </summary>
    RatioInfo GetRatioInfo()
    {
        float dataRatioForDefault;
        float portraitToLandsapeThreshold;
        float landscapeHeightRatioMax;


        // A square screen counts as landscape.
        if (IsPortrait())
        {
            // Data
            dataRatioForDefault = (16f/9f);
            portraitToLandsapeThreshold = (4f/3f); // threshold : (ratio 4/3) == 1

            //Ratio
            landscapeHeightRatioMax = 2;// 1 / 0.5, max possible landscape height  ratio
        }
        else
        {
            // Data
            dataRatioForDefault = (9f/16f);
            portraitToLandsapeThreshold = (3f / 4f); // threshold : (ratio 4/3) == 1

            //Ratio
            landscapeHeightRatioMax = 0.5f; // 1 / 0.5, max possible landscape height  ratio
        }

        float currentRatios = (float)Screen.height / (float)Screen.width;
        bool isPortraitToLandscapeTransition;

        if (IsPortrait())
        {
            isPortraitToLandscapeTransition = currentRatios < dataRatioForDefault;
        }
        else
        {
            isPortraitToLandscapeTransition = currentRatios > dataRatioForDefault;
        }

        float currentThreshold;

        if (isPortraitToLandscapeTransition)
        {
            currentThreshold = portraitToLandsapeThreshold;
        }
        else
        {
            currentThreshold = landscapeHeightRatioMax;
        }


        // InverseLerp clamps, so screens past the threshold still give 1.
        float factor = Mathf.InverseLerp(dataRatioForDefault, currentThreshold, currentRatios);


        RatioInfo retVal = new RatioInfo(isPortraitToLandscapeTransition ? RatioType.Squared : RatioType.Panoramic, factor);

        return retVal;
    }

    /// <summary>
    /// Done on each initialization, before refresh visuals
    /// </summary>
    protected virtual TData GetDefaultData()
    {
        var defaultData = default(TData);
        return defaultData;
    }

    /// <summary>
    /// Done on awake and when forced
    /// </summary>
    protected virtual void RefreshVisuals()
    {

    }

    protected TData GetInterpolatedData()
    {
        return interpolatedData;
    }

    bool IsPortrait()
    {
        return Screen.height > Screen.width;
    }

    TData interpolatedData;

    /// <summary>
    /// Use this if you add the component or change the screen rotation
    /// </summary>
    public void ForceRefresh()
    {
        // On later calls this first reapplies the default, so subclasses that capture current
        // state in Initialize read the unblended values rather than the previous blend. While
        // defaultData is still null, as before the first Initialize, this step is skipped.
        if (defaultData != null)
        {
            interpolatedData = defaultData;
            RefreshVisuals();
        }
        Initialize();
        RefreshVisuals();
    }
}

/*
 * Holds serialized per-scroll-area input settings. Odin ShowIf attributes name the boolean members
 * that decide which fields the inspector shows. The scroll rect field needs both isSupported and
 * hasDefaultInputLogic, and the custom rect needs isSupported with hasCustomInputRect.
 * rememberPosition depends only on hasDefaultInputLogic.
 */
using System;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class UIScrollRectInputInfo
{
    [SerializeField] private bool isSupported;

    [ShowIf("neededScrollRect")]
    [SerializeField] private UIScrollRectDisabledUnityInput scrollRect;

    [ShowIf("isSupported")]
    [SerializeField] private bool hasCustomInputRect = false;
    [ShowIf("neededCustomInputRT")]
    [SerializeField] private RectTransform customInputRT;

    [ShowIf("isSupported")]
    [SerializeField] private bool hasDefaultInputLogic = true;
    
    
    [ShowIf("hasDefaultInputLogic")]
    [SerializeField] private bool rememberPosition = true;

    private bool neededCustomInputRT => isSupported && hasCustomInputRect;
    private bool neededScrollRect => isSupported && hasDefaultInputLogic;
    
    public bool IsSupported => isSupported;
    public bool HasCustomInputRect => hasCustomInputRect;
    public RectTransform CustomInputRT => customInputRT;
    public bool HasDefaultInputLogic => hasDefaultInputLogic;
    public UIScrollRectDisabledUnityInput ScrollRect => scrollRect;

    public bool RememberPosition => rememberPosition;
}

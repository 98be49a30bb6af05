/*
 * Drives a HorizontalLayoutGroup's spacing from interpolated ratio data: Initialize captures the
 * spacing set in the editor, GetDefaultData offers it as the fallback, and RefreshVisuals writes
 * the interpolated value back.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(HorizontalLayoutGroup))]
public class RatioSpacing : RatioDependent<RatioSpacingData>
{
	//  VARIABLES  //
	private HorizontalLayoutGroup horLayoutGroup;
	private float startSpacing;


	////////////////////////
	//  INIT & TERMINATE  //
	////////////////////////
	protected override void Initialize()
	{
		horLayoutGroup = GetComponent<HorizontalLayoutGroup>();
		// Must run before base.Initialize so any default data requested from there already sees
		// the editor spacing.
		startSpacing = horLayoutGroup.spacing;

		base.Initialize();
	}


	/////////////
	//  PUBLIC  //
	/////////////
	protected override RatioSpacingData GetDefaultData()
	{
		return new RatioSpacingData
		{
			uniformSpacing = startSpacing
		};
	}


	/////////////
	//  VISUAL  //
	/////////////
	protected override void RefreshVisuals()
	{
		RatioSpacingData data = GetInterpolatedData();
		horLayoutGroup.spacing = data.uniformSpacing;
	}
}

/*
 * Specializes the generic scene initializer with the cross-promotion director and manager types.
 */
using UnityEngine;

public class CrossPromotionSceneInitializer : GenericSceneInitializer<CrossPromotionSceneInitializer, ICrossPromotionSceneDirector, CrossPromotionSceneManager>
{
    public void Init(ICrossPromotionSceneDirector director)
    {

    }
}

// What a cross-promotion scene is handed when it opens.
public interface ICrossPromotionSceneDirector
{
}

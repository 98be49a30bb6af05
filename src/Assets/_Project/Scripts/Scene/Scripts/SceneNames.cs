// The scenes SceneLoader opens by name; each name is the scene's name.
public enum SceneNames
{
	GameplayScene
}

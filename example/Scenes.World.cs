// The 3D world's scene data: the roots that spawn each era's 3D objects and light, serve the building
// planes' and upgrades' cameras and the render textures they draw into, and play the banner animations;
// the era prefabs (planes and upgrades under their holders), the era lights and the banner items.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

static partial class Scenes
{
    private static readonly string[] WorldNames = { "Pioneer", "Jet", "Space", "Moon", "Mars", "Galaxy" };

    // After the player data and the sound manager; the spawner before ScreenElementsController, which
    // reads the spawned world on the same event.
    static partial void WorldRoots()
    {
        Root("GameScene3DObjectsSpawner", typeof(GameScene3DObjectsSpawner));
        Root("ScreenElementsController", typeof(ScreenElementsController));
        Root("LightSceneController", typeof(LightSceneController));
        Root("RenderTexturesPool", typeof(RenderTexturesPool));
        Root("BannerAnimationController", typeof(BannerAnimationController));
    }

    static partial void FillWorld(Scene scene)
    {
        var worlds = new List<GameScene3DObjects>();
        var lights = new List<WorldLight>();
        for (int w = 0; w < WorldNames.Length; w++)
        {
            string name = WorldNames[w];
            var world = Prefab("GameScene3DObjects" + name, typeof(GameScene3DObjects)).GetComponent<GameScene3DObjects>();
            Set(world, "worldID", w);
            var planes = Child(world.gameObject, "Planes");
            var upgrades = Child(world.gameObject, "Upgrades");
            Set(world, "planesHolder", planes.transform);
            Set(world, "upgradesHolder", upgrades.transform);
            for (int i = 0; i < 10; i++)
                Set(Child(planes, name + "Plane" + i, typeof(ScreenPlane)).GetComponent<ScreenPlane>(), "type", (ScreenPlaneType)i);
            for (int i = 0; i < 6; i++)
                Set(Child(upgrades, name + "Upgrade" + i, typeof(ScreenUpgrade)).GetComponent<ScreenUpgrade>(), "type", (ScreenUpgradeType)i);
            worlds.Add(world);

            var light = Prefab("WorldLight" + name, typeof(WorldLight), typeof(Light)).GetComponent<WorldLight>();
            Set(light, "worldID", w);
            lights.Add(light);
        }
        Set(Get<GameScene3DObjectsSpawner>(scene), "gameScene3dObjects", worlds);
        Set(Get<LightSceneController>(scene), "worldLights", lights);

        var banner = Get<BannerAnimationController>(scene);
        var particleItem = new BannerAnimationParticleItem();
        Set(particleItem, "particleSystem", Child(banner.gameObject, "BannerParticles", typeof(ParticleSystem)).GetComponent<ParticleSystem>());
        var staticItem = new BannerAnimationStaticItem();
        Set(staticItem, "animator", Child(banner.gameObject, "BannerStatic", typeof(Animator)).GetComponent<Animator>());
        var spawnableItem = new BannerAnimationSpawnableItem();
        Set(spawnableItem, "prefab", Prefab("BannerFlyby", typeof(Animator)));
        Set(banner, "particleItems", new List<BannerAnimationParticleItem> { particleItem });
        Set(banner, "staticItems", new List<BannerAnimationStaticItem> { staticItem });
        Set(banner, "spawnableItems", new List<BannerAnimationSpawnableItem> { spawnableItem });
    }
}

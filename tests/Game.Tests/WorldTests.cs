/*
 * Checks world and UI behaviour in two ways: by playing a scripted run through GameRun, and by
 * building Unity components by hand. The hand-built tests create objects inactive, set their
 * fields by name through Set, and only then activate them. They step time with Player.Frame while
 * faking Screen size and the Input pointer. Every test restores what it changed and destroys its
 * objects in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;
using static Scenes;

namespace Game.Tests
{
    public class WorldTests
    {
        [Fact]
        public void TheSavedErasWorldIsSpawnedAndFollowsAnEraChange()
        {
            using var run = new GameRun();
            // a new game wakes in the first era; the later cloud snapshot, loaded on the first frame, moves it to the second
            run.PutCloudSnapshot("{\"COMMON_VARIABLES\":{\"WORLD_ID\":\"1\"}}", DateTime.UtcNow.AddMinutes(1));
            string output = run.Play("wait 1",
                "call GameScene3DObjectsSpawner/GameScene3DObjectsJet(Clone) get_WorldID",
                "call GameScene3DObjectsSpawner/GameScene3DObjectsPioneer(Clone) get_WorldID",
                "call LightSceneController/WorldLightJet(Clone) get_WorldID");
            // Only error lines survive Errors, so this exact list means the Jet spawner and light
            // calls succeeded and only the Pioneer clone was missing.
            Assert.Equal(new[] { "error: no object GameScene3DObjectsSpawner/GameScene3DObjectsPioneer(Clone)" }, Errors(output));

            // the restart wakes in the saved era
            output = run.Play("wait 1",
                "call GameScene3DObjectsSpawner/GameScene3DObjectsJet(Clone) get_WorldID",
                "call LightSceneController/WorldLightJet(Clone) get_WorldID");
            Assert.Empty(Errors(output));
        }

        private static string[] Errors(string output)
        {
            // TrimEnd strips a trailing '\r', so CRLF output still compares equal.
            return output.Split('\n').Where(l => l.StartsWith("error: ")).Select(l => l.TrimEnd()).ToArray();
        }
    }

    /// <summary>
    /// xUnit runs tests in one collection one after another, which matters because these tests
    /// change static Screen and Input state.
    /// </summary>
    [Collection("Game state")]
    public class WorldRulesTests
    {
        [Fact]
        public void RatioRectSizeBlendsTowardsTheSquaredOrPanoramicSizeOnceEvenWhenRefreshed()
        {
            int width = Screen.width, height = Screen.height;
            var go = new GameObject("Rect", typeof(RectTransform));
            // Kept inactive so the fields below are set before the component's activation
            // callbacks read them.
            go.SetActive(false);
            var rect = (RectTransform)go.transform;
            rect.sizeDelta = new Vector2(100, 100);
            var ratio = go.AddComponent<RatioRectSize>();
            Set(ratio, "squaredData", new RatioRectSizeData { size = new Vector2(200, 100) });
            Set(ratio, "supportPanoramic", true);
            Set(ratio, "panoramicData", new RatioRectSizeData { size = new Vector2(100, 300) });
            try
            {
                (Screen.width, Screen.height) = (1800, 2800); // 14:9, halfway from 16:9 to the squared 4:3
                go.SetActive(true);
                // At 14:9, halfway from the base 100x100 to the squared 200x100, the blend gives
                // 150x100.
                AssertSize(150, 100, rect);
                ratio.ForceRefresh();
                // Refreshing leaves 150x100, so the blend starts from the 100x100 size rather than
                // compounding to 175.
                AssertSize(150, 100, rect);

                (Screen.width, Screen.height) = (900, 1700); // 17:9, halfway from 16:9 to the panoramic 2:1
                ratio.ForceRefresh();
                // Halfway from 100x100 to the panoramic 100x300 gives 100x200, again measured from
                // the base size.
                AssertSize(100, 200, rect);
            }
            finally
            {
                (Screen.width, Screen.height) = (width, height);
                UnityEngine.Object.DestroyImmediate(go);
            }
        }

        private static void AssertSize(float width, float height, RectTransform rect)
        {
            // Compared to three decimal places to absorb float rounding.
            Assert.Equal(width, rect.sizeDelta.x, 3);
            Assert.Equal(height, rect.sizeDelta.y, 3);
        }

        [Fact]
        public void AHorizontalDragMovesOnlyTheHorizontalPositionWhichIsRememberedOnTheNextStart()
        {
            using var data = new GameData();
            var canvas = new GameObject("Canvas", typeof(RectTransform), typeof(Canvas));
            ((RectTransform)canvas.transform).sizeDelta = new Vector2(1080, 1920);
            try
            {
                var scroll = Scroll(canvas);
                // 0.999 is the starting position before any remembered value exists.
                Assert.Equal(0.999f, scroll.horizontalNormalizedPosition);
                // pressed at x 200, dragged to 500 (recognised as horizontal), on to 800, held still, let go
                foreach (float x in new[] { 200f, 500f, 800f, 800f, 800f, 800f })
                    Frame(true, x);
                Frame(false, 800);
                Frame(false, 800);
                // 300 of the 2160 hidden pixels: content dragged rightwards shows more of its left
                Assert.Equal(0.999f - 300f / 2160f, scroll.horizontalNormalizedPosition, 4);
                // The vertical info never has isSupported set, so the vertical position stays at
                // 1.
                Assert.Equal(1f, scroll.verticalNormalizedPosition);

                UnityEngine.Object.DestroyImmediate(scroll.gameObject);
                // The recreated scroll uses the same Init keys, so one idle frame brings back the
                // dragged position.
                scroll = Scroll(canvas);
                Frame(false, 800);
                Assert.Equal(0.999f - 300f / 2160f, scroll.horizontalNormalizedPosition, 4);
            }
            finally
            {
                // Releases the pointer so later tests don't start with a press.
                Input.SetPointer(false, Vector2.zero);
                UnityEngine.Object.DestroyImmediate(canvas);
            }
        }

        // A screen-sized horizontal scroll whose content is three screens wide, remembering its position.
        private static UIScrollRectDisabledUnityInput Scroll(GameObject canvas)
        {
            var go = new GameObject("Scroll", typeof(RectTransform));
            go.SetActive(false);
            go.transform.SetParent(canvas.transform, false);
            var rect = (RectTransform)go.transform;
            // With a zero pivot the rect's bottom-left sits at the canvas origin.
            rect.pivot = Vector2.zero;
            rect.sizeDelta = new Vector2(1080, 1920);
            var scroll = go.AddComponent<UIScrollRectDisabledUnityInput>();
            scroll.content = (RectTransform)new GameObject("Content", typeof(RectTransform)).transform;
            scroll.content.SetParent(go.transform, false);
            scroll.content.sizeDelta = new Vector2(3240, 1920);
            var horizontal = new UIScrollRectInputInfo();
            Set(horizontal, "isSupported", true);
            Set(horizontal, "scrollRect", scroll);
            var input = go.AddComponent<UIScrollRectInput>();
            Set(input, "horizontalInfo", horizontal);
            // Default info, leaving vertical input unsupported.
            Set(input, "verticalInfo", new UIScrollRectInputInfo());
            go.SetActive(true);
            // Init runs after activation, with the same two strings on every call, which lets a
            // new scroll find the remembered position.
            input.Init("WorldRulesTests", "WorldRulesTests");
            // A pointer-up frame lets the starting position settle before the caller reads it.
            Frame(false, 0);
            return scroll;
        }

        private static void Frame(bool pointerDown, float x)
        {
            // y 960 is mid-height on the 1920-tall canvas.
            Input.SetPointer(pointerDown, new Vector2(x, 960));
            // Sleeping makes real time pass between frames.
            Thread.Sleep(20);
            Player.Frame();
        }

        [Fact]
        public void BannerItemsArePlayedOneAfterAnotherWithoutRepeats()
        {
            var sound = new GameObject("SoundManager", typeof(SoundManager));
            var go = new GameObject("Banner");
            go.SetActive(false);
            var banner = go.AddComponent<BannerAnimationController>();
            var particles = new[] { Particles(go, "A"), Particles(go, "B") };
            Set(banner, "particleItems", particles.Select(p =>
            {
                var item = new BannerAnimationParticleItem();
                Set(item, "particleSystem", p);
                return item;
            }).ToList());
            Set(banner, "staticItems", new List<BannerAnimationStaticItem>());
            Set(banner, "spawnableItems", new List<BannerAnimationSpawnableItem>());
            Set(banner, "waterfall", go.transform);
            // Zero delays let each item start as soon as the previous one is free.
            Set(banner, "delayAfterStart", 0f);
            Set(banner, "delayBetween", 0f);
            try
            {
                go.SetActive(true);
                var played = new List<int>();
                // Capped at 400 frames so the loop ends even if fewer than eight plays appear.
                for (int frame = 0; frame < 400 && played.Count < 8; frame++)
                {
                    Thread.Sleep(10);
                    Player.Frame();
                    for (int i = 0; i < particles.Length; i++)
                    {
                        if (particles[i].isPlaying)
                        {
                            played.Add(i);
                            // Stopping the system means the next isPlaying seen is a new start.
                            particles[i].Stop();
                        }
                    }
                }
                // The expected list alternates from whichever item played first; for example,
                // played[0] = 1 expects 1,0,1,0,1,0,1,0, so any repeat breaks the match.
                Assert.Equal(new[] { 0, 1, 0, 1, 0, 1, 0, 1 }.Select(i => (i + played[0]) % 2), played);
            }
            finally
            {
                UnityEngine.Object.DestroyImmediate(go);
                UnityEngine.Object.DestroyImmediate(sound);
            }
        }

        // A particle banner item's effect, lasting 0.1 s.
        private static ParticleSystem Particles(GameObject banner, string name)
        {
            var particles = new GameObject(name, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
            particles.transform.SetParent(banner.transform, false);
            var main = particles.main;
            // A 0.1 s start lifetime keeps each effect short.
            main.startLifetime = 0.1f;
            return particles;
        }
    }
}

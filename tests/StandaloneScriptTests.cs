/*
 * Builds small hierarchies by hand under an inactive root and then activates it, so the scripts
 * wake as in a loaded scene, and drives them with the player loop. Screen sets the screen size and
 * resets the static PixelWidth to 0 before each case, so the camera edges can be computed again.
 * The tests cover the camera fit and its static edges, placing an object at those edges, pooled
 * tap and dust effects, and the title's tweens.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The camera, edge, effects and title scripts on the stand-ins alone, each woken and
/// run by the player loop.
/// </summary>
public class StandaloneScriptTests {
    /// <summary>Makes objects under an inactive root, then activates it, as a scene loads.</summary>
    static void Load(Action<GameObject> build) {
        PlayerLoop.Reset();
        GameObject root = new GameObject("Root");
        // Every component is added while the root is inactive, so none of them wakes before the
        // whole hierarchy is built.
        root.SetActive(false);
        build(root);
        root.SetActive(true);
    }

    static GameObject Child(string name, GameObject parent, params Type[] components) {
        // RectTransform has to be passed at construction to replace the plain Transform; all other
        // types are added afterwards, in the order given.
        GameObject child = new GameObject(name, components.Where(t => t == typeof(RectTransform)).ToArray());
        child.transform.SetParent(parent.transform);
        foreach (Type type in components.Where(t => t != typeof(RectTransform))) {
            child.AddComponent(type);
        }
        return child;
    }

    static void Screen(int width, int height) {
        UnityEngine.Screen.width = width;
        UnityEngine.Screen.height = height;
        CameraController2D.PixelWidth = 0;
    }

    [Fact]
    public void CameraFitTakesPhoneOrTabletSizeAndTransform() {
        // Each case gives the screen, the expected orthographic size and the expected z: 1920 by
        // 1080 uses the phone position at z -10, and 2048 by 1536 uses the tablet one at z -12.
        foreach ((int width, int height, float size, float z) in new[] { (1920, 1080, 6.4f, -10f), (2048, 1536, 7.68f, -12f) }) {
            Screen(width, height);
            Camera orthographic = null, perspective = null;
            Load(root => {
                orthographic = Child("Ortho", root, typeof(Camera)).GetComponent<Camera>();
                orthographic.orthographic = true;
                orthographic.gameObject.AddComponent<CameraController2D>();
                perspective = Child("Perspective", root, typeof(Camera), typeof(CameraController2D)).GetComponent<Camera>();
                CameraController2D fit = perspective.GetComponent<CameraController2D>();
                fit.CameraPosition_Phone = new Vector3(0, 1, -10);
                fit.CameraRotation_Phone = new Vector3(10, 0, 0);
                fit.CameraPosition_Tablet = new Vector3(0, 1, -12);
                fit.CameraRotation_Tablet = new Vector3(15, 0, 0);
            });
            Assert.Equal(size, orthographic.orthographicSize);
            // The edges scale the size by the aspect ratio: for 1920 by 1080, top left is (-6.4 *
            // 1920 / 1080, 6.4), about (-11.38, 6.4).
            Assert.Equal(new Vector2(-size * width / height, size), CameraController2D.TopLeft);
            Assert.Equal(new Vector2(size * width / height, -size), CameraController2D.BottomRight);
            Assert.Equal(new Vector3(0, 1, z), perspective.transform.localPosition);
            // Unity's Quaternion == compares with a small tolerance, so float error in the
            // rotation does not fail the check.
            Assert.True(Quaternion.Euler(z == -10f ? 10 : 15, 0, 0) == perspective.transform.localRotation);
        }

        // The first orthographic camera set the edges; a later one leaves them.
        Vector2 topLeft = CameraController2D.TopLeft;
        // PixelWidth is not reset here, unlike in Screen.
        UnityEngine.Screen.width = 1000;
        GameObject late = new GameObject("Late");
        // Kept inactive until both components are on, so the controller wakes with the camera
        // already orthographic.
        late.SetActive(false);
        late.AddComponent<Camera>().orthographic = true;
        late.AddComponent<CameraController2D>();
        late.SetActive(true);
        Assert.Equal(topLeft, CameraController2D.TopLeft);
    }

    [Fact]
    public void EdgePlacementMovesToTheEdgesPlusOffsets() {
        Screen(1920, 1080);
        Transform placed = null;
        Load(root => {
            GameObject camera = Child("Camera", root, typeof(Camera));
            camera.GetComponent<Camera>().orthographic = true;
            camera.AddComponent<CameraController2D>();
            placed = Child("Placed", root).transform;
            placed.localPosition = new Vector3(5, 5, 3);
            placed.gameObject.AddComponent<LocateInEdge2D>().AdjustProperties = new[] {
                new LocateInEdge2D.EdgesToLocate { ToEdge = LocateInEdge2D.Edges.Right, Desviation = -1.5f },
                new LocateInEdge2D.EdgesToLocate { ToEdge = LocateInEdge2D.Edges.Bottom, Desviation = 2f }
            };
        });
        // The move happens on the first frame rather than at wake, so before the loop runs the
        // position is unchanged.
        Assert.Equal(new Vector3(5, 5, 3), placed.localPosition);
        PlayerLoop.Run(1f / 60f);
        // Right edge about 11.38 minus 1.5 gives x of about 9.88, bottom edge -6.4 plus 2 gives y
        // -4.4, and z keeps 3.
        Assert.Equal(new Vector3(6.4f * 1920 / 1080 - 1.5f, -6.4f + 2f, 3), placed.localPosition);
    }

    [Fact]
    public void EffectsRestartTheNextPooledParticleTwelveUnitsAlongTheRay() {
        Screen(1920, 1080);
        EffectsController effects = null;
        Load(root => {
            GameObject camera = Child("Camera", root, typeof(Camera));
            camera.transform.localPosition = new Vector3(0, 2, -10);
            // The camera keeps identity rotation, so it looks along +z from 10 units back and 2
            // up.
            Camera.main = camera.GetComponent<Camera>();
            effects = Child("Effects", root).AddComponent<EffectsController>();
            effects.TapParticles = Child("Tap", root);
            effects.DustParticles = Child("Dust", root);
            for (int i = 0; i < 2; i++) {
                Child("Tap" + i, effects.TapParticles);
                Child("Dust" + i, effects.DustParticles);
            }
        });
        // Three taps cycle through a pool of two: the centre tap uses child 0, the right edge
        // child 1, and the left edge reuses child 0, which ends mirrored from child 1. The one
        // smoke call takes dust child 0, 12 units along the centre ray: (0, 2, -10) plus 12
        // forward gives (0, 2, 2), while dust child 1 is never moved.
        EffectsController.instance.ShowTapParticles(new Vector3(960, 540, 0));
        EffectsController.instance.ShowSmokeParticles(new Vector3(960, 540, 0));
        EffectsController.instance.ShowTapParticles(new Vector3(1920, 540, 0));
        EffectsController.instance.ShowTapParticles(new Vector3(0, 540, 0));

        Transform[] tap = { effects.TapParticles.transform.GetChild(0), effects.TapParticles.transform.GetChild(1) };
        Assert.Equal(new Vector3(0, 2, 2), effects.DustParticles.transform.GetChild(0).position);
        Assert.Equal(Vector3.zero, effects.DustParticles.transform.GetChild(1).position);
        // Compared to four decimals, since the off-centre point comes from float ray maths.
        Assert.Equal(12f, Vector3.Distance(tap[1].position, new Vector3(0, 2, -10)), 4);
        Assert.True(tap[1].position.x > 0);
        Assert.Equal(new Vector3(-tap[1].position.x, tap[1].position.y, tap[1].position.z), tap[0].position);
    }

    [Fact]
    public void TitleTweensReachTheirTargetsAndTheSmokesLoop() {
        GameTitleController title = null;
        Load(root => {
            title = Child("Title", root, typeof(RectTransform)).AddComponent<GameTitleController>();
            Image Picture(string name) => Child(name, title.gameObject, typeof(RectTransform), typeof(Image)).GetComponent<Image>();
            title.Smoke1Image = Picture("Smoke1");
            title.Smoke2Image = Picture("Smoke2");
            title.StoriesImage = Picture("Stories");
            title.ButtonPlayImage = Picture("Play");
            title.Smoke1Transform = (RectTransform)title.Smoke1Image.transform;
            title.Smoke2Transform = (RectTransform)title.Smoke2Image.transform;
            title.StoriesTransform = (RectTransform)title.StoriesImage.transform;
            title.ButtonPlayTransform = (RectTransform)title.ButtonPlayImage.transform;
            title.SweetTransform = (RectTransform)Picture("Sweet").transform;
            title.HomeTransform = (RectTransform)Picture("Home").transform;
        });
        // Show is called on an inactive title and has to activate it itself, with Sweet starting
        // from zero scale.
        title.gameObject.SetActive(false);
        title.Show();
        Assert.True(title.gameObject.activeSelf);
        Assert.Equal(Vector3.zero, title.SweetTransform.localScale);

        // 1.5 seconds covers every entrance tween: scales reach one, Stories settles at (0, -90)
        // and both images are fully opaque.
        PlayerLoop.Run(1.5f);
        Assert.Equal(Vector3.one, title.SweetTransform.localScale);
        Assert.Equal(Vector3.one, title.HomeTransform.localScale);
        Assert.Equal(Vector3.one, title.StoriesTransform.localScale);
        Assert.Equal(new Vector3(0, -90, 0), title.StoriesTransform.localPosition);
        Assert.Equal(1f, title.StoriesImage.color.a);
        Assert.Equal(1f, title.ButtonPlayImage.color.a);

        // Each smoke restarts from (100, 500) when its two-second loop ends; the second runs a second later.
        PlayerLoop.Run(0.55f);
        // About 2.05 seconds after Show, smoke 1 has just restarted near x 100, while smoke 2, one
        // second into its loop, is below x 90; a second later smoke 2 restarts too.
        Assert.True(title.Smoke1Transform.localPosition.x > 99f && title.Smoke1Image.color.a == 1f);
        Assert.True(title.Smoke2Transform.localPosition.x < 90f);
        PlayerLoop.Run(1f);
        Assert.True(title.Smoke2Transform.localPosition.x > 99f && title.Smoke2Image.color.a == 1f);
    }
}

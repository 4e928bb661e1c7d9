/*
 * Checks the more-apps button, the popup and the failure cases by starting the game for a platform
 * and running the player loop so the bundle can load and the button's tweens can play. Asserts
 * read active flags, sprite names, local positions and the printed open-url lines. The popup test
 * repeats for Android and iPhone, which hide different slots and open different store links.
 */
using System.IO;
using Services;
using UnityEngine;
using Xunit;
using ZenraNia;

/// <summary>
/// The more-apps button on the title and the popup, from the ad server's bundle.
/// </summary>
public class MoreAppsTests {
    [Fact]
    public void ButtonShowsOnTheTitleOnceTheBundleHasLoaded() {
        Game.Start(seconds: 0.2f);
        Assert.False(Game.Find("MoreAppsCanvas").activeSelf);
        // Once the bundle has loaded, the canvas shows the farm icon, with the group raised at y
        // 480 and sliding down to 0 over the next two seconds.
        PlayerLoop.Run(0.4f);
        Assert.True(Game.Find("MoreAppsCanvas").activeSelf);
        Assert.Equal("farm_icon", Game.Get<UnityEngine.UI.Image>("MoreAppsIcon").sprite.name);
        Assert.Equal(480f, Game.Local("MoreAppsGroup").y);
        PlayerLoop.Run(2f);
        Assert.Equal(0f, Game.Local("MoreAppsGroup").y);
        // Once the group is in place, the icon's local rotation moves away from identity.
        PlayerLoop.Run(1.4f);
        Assert.NotEqual(Quaternion.identity, Game.Find("MoreAppsIcon").transform.localRotation);

        Game.Play();
        Assert.False(Game.Find("MoreAppsButton").activeSelf);
        // Back on the title, the group starts again at 480 but now reaches 0 within half a second.
        Player.Click("HomeButton");
        PlayerLoop.Run(0.1f);
        Assert.Equal(480f, Game.Local("MoreAppsGroup").y);
        PlayerLoop.Run(0.5f);
        Assert.Equal(0f, Game.Local("MoreAppsGroup").y);
    }

    [Fact]
    public void PopupListsTheOtherAppsOfThePlatform() {
        foreach ((RuntimePlatform platform, int hidden, string link) in new[] {
            (RuntimePlatform.Android, 2, "market://details?id=com.kidgames.zoo"),
            (RuntimePlatform.IPhonePlayer, 3, "itms-apps://itunes.apple.com/WebObjects/MZStore.woa/wa/viewSoftware?pt=PROVIDER_TOKEN&ct=MoreAppsPopup-dollhouse&id=1100000005&mt=8") }) {
            Game.Start(platform);
            // One toggle from the default language gives Spanish, which the first app's title
            // reflects.
            GameManager.instance.languageKit.ToggleLanguage();
            Player.Click("MoreAppsIcon");
            Assert.True(Game.Find("MoreAppsPopup").activeSelf);
            // Slot 1 and the slot given by hidden stay inactive; the click on the following slot
            // opens that app's store link for the platform.
            Assert.False(Game.Find("App1").activeSelf || Game.Find("App" + hidden).activeSelf);
            Assert.Equal("Pequeña Granja", Game.Get<MoreAppsAd>("App0").title.text);
            Assert.True(Game.Find("NewBadge0").activeSelf);
            Assert.False(Game.Find("NewBadge4").activeSelf);
            Assert.Equal(new Vector2(1900, 1680), Game.Get<RectTransform>("AdsGroup").sizeDelta);
            Player.Click("App" + (hidden + 1));
            Assert.Contains("[open url] " + link, Game.Printed());
        }
    }

    [Fact]
    public void MissingOrBrokenBundleShowsNothing() {
        // A truncated JSON file on the local server lets the broken address load but fail to
        // parse.
        File.WriteAllText(Path.Combine(AdServer.root, "broken.json"), "{ \"moreAppsUnits\": [ {");
        foreach (string address in new[] { "http://localhost/missing.json", "http://localhost/broken.json" }) {
            Game.Start(seconds: 0);
            GameManager.instance.appDefinition.moreAppsBundleURL = address;
            PlayerLoop.Run(3f);
            Assert.Contains("More apps bundle not loaded", Game.Printed());
            Assert.False(GameManager.instance.adBundleLoader.isAdBundleLoaded || Game.Find("MoreAppsCanvas").activeSelf);
            // Invoking onClick reaches the handler even though the canvas is inactive, and without
            // a loaded bundle no popup opens.
            Game.Find("MoreAppsIcon").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            Assert.False(Game.Find("MoreAppsPopup").activeSelf);
        }
    }
}

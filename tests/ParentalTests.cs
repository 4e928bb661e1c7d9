/*
 * Passes or fails the parental gate through a helper, then clicks the panel's buttons and reads
 * the printed sound, analytics and open-url lines along with knob positions and colours. The links
 * test loops over platforms, then cycles the language with the panel's language button to check
 * the query on each contact link.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The parental gate, the panel's settings and its links.
/// </summary>
public class ParentalTests {
    [Fact]
    public void OnlyTheRightAnswerOpensThePanelWithItsKnobsSynced() {
        Game.Start();
        // A wrong answer plays the wrong-button sound and leaves both the gate and the panel
        // closed.
        Game.AnswerGate(false);
        Assert.Contains("[sound] ParentalGateWrongButton", Game.Printed());
        Assert.False(Game.Find("ParentalGate").activeSelf || Game.Find("ParentalControl").activeSelf);

        // Sound is switched off before the gate, so the panel opens with the sound knob at the off
        // side, -25, while music, still on, sits at 25 on a green background.
        GameManager.instance.soundKit.ToggleSoundPreference();
        Game.AnswerGate(true);
        Assert.Contains("[analytics] ParentalControl_ParentalGatePassed", Game.Printed());
        Assert.False(Game.Find("ParentalGate").activeSelf);
        Assert.True(UIController.instance.parentalControl.isTapAllowed);
        Assert.Equal(-25f, Game.Local("SoundKnob").x);
        Assert.Equal(25f, Game.Local("MusicKnob").x);
        Assert.Equal(new Color(0.404f, 0.898f, 0.270f, 1f), Game.Get<UnityEngine.UI.Image>("MusicKnobBackground").color);
    }

    [Fact]
    public void SoundToggleSilencesTheClipsThatFollowAndClosedPanelIgnoresTaps() {
        Game.Start();
        Game.AnswerGate(true);
        Game.Printed();
        Player.Click("SoundButton");
        Assert.Equal(0, PlayerPrefs.GetInt("SoundPreference", 1));
        // With sound off, another panel button prints no sound line; the next Sound click turns
        // sound back on, and its own generic button sound is already heard.
        Player.Click("TwitterButton");
        Assert.DoesNotContain("[sound]", Game.Printed());
        Player.Click("SoundButton");
        Assert.Contains("[sound] genericButton", Game.Printed());
        PlayerLoop.Run(0.3f);
        Assert.Equal(25f, Game.Local("SoundKnob").x);

        // While the panel fades out after Close, its buttons are ignored.
        Player.Click("CloseButton");
        Player.Click("TwitterButton");
        Assert.Equal("", Game.Printed());
    }

    [Fact]
    public void LinksFollowTheLanguageAndThePlatform() {
        foreach ((RuntimePlatform platform, string rate) in new[] {
            (RuntimePlatform.Android, "market://details?id=com.kidgames.dollhouse\n"),
            (RuntimePlatform.IPhonePlayer, "https://itunes.apple.com/app/apple-store/idcom.kidgames.dollhouse\n"),
            (RuntimePlatform.LinuxPlayer, "") }) {
            Game.Start(platform);
            Game.AnswerGate(true);
            Game.Printed();
            Player.Click("RateButton");
            // Linux opens no store link, so the output ends with the button sound alone.
            Assert.EndsWith("[sound] genericButton\n" + (rate == "" ? "" : "[open url] " + rate), Game.Printed());
        }
        // Starting from the default language, each language click moves the contact link's query
        // through none, es, br and back to none.
        foreach (string suffix in new[] { "", "?lang=es", "?lang=br", "" }) {
            Player.Click("ContactButton");
            Assert.EndsWith("[open url] https://www.kidgames.example/support" + suffix + "\n", Game.Printed());
            Player.Click("LanguageButton");
        }
    }
}

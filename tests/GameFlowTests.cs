/*
 * Drives the scene with simulated clicks and advances the player loop by set seconds, so tweens
 * and timed switches finish before each assert. Every test starts a fresh game, then reads the
 * game manager's gameState, which objects are active, scales and local positions, and the tagged
 * sound lines the game prints. The introduction runs only on the first Play of a game; a Play
 * after Home goes straight to Playing.
 */
using UnityEngine;
using Xunit;
using ZenraNia;

/// <summary>
/// On the example's scene: the title, Play with its introduction, Home and the rooms.
/// </summary>
public class GameFlowTests {
    static bool Active(string name) => Game.Find(name).activeSelf;

    [Fact]
    public void GameStartsOnTheTitle() {
        Game.Start();
        Assert.Equal(GameState.GameTitle, GameManager.instance.gameState);
        Assert.True(Active("GameTitleGroup"));
        Assert.False(Active("HomeButton") || Active("LeftArrow") || Active("RightArrow"));
        // After one second the home title has reached full scale while the play button is still
        // away from scale one.
        PlayerLoop.Run(1f);
        Assert.Equal(Vector3.one, Game.Find("HomeTitle").transform.localScale);
        Assert.NotEqual(Vector3.one, Game.Find("PlayButton").transform.localScale);
    }

    [Fact]
    public void FirstPlayRunsTheIntroductionAndLaterPlaysGoStraightToPlaying() {
        Game.Start();
        // Called only to discard earlier output, so the later check sees just what the first Play
        // and the introduction print, which is no sound line.
        Game.Printed();
        Player.Click("PlayButton");
        Assert.Equal(GameState.Intro, GameManager.instance.gameState);
        // The dock panel sits at y -0.5 on entering Intro and is back at 0 only after Playing has
        // run another second.
        Assert.Equal(-0.5f, Game.Local("DockPanel").y);
        PlayerLoop.Run(0.6f);
        Assert.True(Active("GameIntroGroup"));
        Assert.Equal(Vector3.one, Game.Find("IntroUpperBar").transform.localScale);
        Assert.False(Active("HomeButton"));

        PlayerLoop.Run(2.5f);
        Assert.Equal(GameState.Playing, GameManager.instance.gameState);
        Assert.False(Active("GameIntroGroup") || Active("GameTitleGroup") || Active("LeftArrow"));
        Assert.True(Active("HomeButton") && Active("RightArrow"));
        PlayerLoop.Run(1f);
        Assert.Equal(0f, Game.Local("DockPanel").y);
        Assert.DoesNotContain("[sound]", Game.Printed());

        Player.Click("HomeButton");
        // This Play prints the generic button sound and skips the introduction, because it already
        // ran in this game.
        Player.Click("PlayButton");
        Assert.Contains("[sound] GenericButton", Game.Printed());
        Assert.Equal(GameState.Playing, GameManager.instance.gameState);
        Assert.False(Active("GameIntroGroup"));
        Assert.True(Active("HomeButton"));
    }

    [Fact]
    public void HomeGoesBackToTheTitle() {
        Game.Start();
        Game.Play();
        Player.Click("HomeButton");
        Assert.Contains("[sound] CloseWindow", Game.Printed());
        Assert.Equal(GameState.GameTitle, GameManager.instance.gameState);
        Assert.True(Active("GameTitleGroup"));
        Assert.False(Active("HomeButton") || Active("RightArrow"));
        Assert.Equal(Vector3.zero, Game.Find("Sweet").transform.localScale);
    }

    [Fact]
    public void ArrowsChangeTheRoomWithinZeroToSixOnceASecond() {
        Game.Start();
        Game.Play();
        Game.Printed();
        // The second click comes within the one-second limit, so only the first counts: room 1 and
        // a single change-room sound.
        Player.Click("RightArrow");
        Player.Click("RightArrow");
        Assert.Equal(1, SceneController.instance.GetActualRoomNumber());
        Assert.Equal(1, Game.Count("[sound] ChangeRoom"));
        PlayerLoop.Run(1f);
        Assert.Equal(-20f, Game.Local("Rooms").x);
        Assert.True(Active("LeftArrow"));

        Game.ChangeRoom("RightArrow", 5);
        Assert.False(Active("RightArrow"));
        // Called directly past either end, ChangeRoom keeps the room number at 6 or at 0, the same
        // limits at which the arrows hide.
        SceneController.instance.ChangeRoom(1);
        Assert.Equal(6, SceneController.instance.GetActualRoomNumber());
        Game.ChangeRoom("LeftArrow", 6);
        Assert.False(Active("LeftArrow"));
        SceneController.instance.ChangeRoom(-1);
        Assert.Equal(0, SceneController.instance.GetActualRoomNumber());
    }

    [Fact]
    public void SoundsPlayOnlyWhileTheirPreferenceIsOn() {
        Game.Start();
        SoundKit sound = GameManager.instance.soundKit;
        AudioSource music = sound.GetComponents<AudioSource>()[(int)SoundKitChannel.MUSIC_CHANNEL];
        AudioClip song = new AudioClip("Song");
        Game.Printed();
        // With sound off, the effect and voice channels are silent but music still plays, so only
        // one of the three plays prints, and the stored SoundPreference reads 0.
        sound.ToggleSoundPreference();
        sound.PlayClip(song, SoundKitChannel.SFX_CHANNEL);
        sound.PlayClip(song, SoundKitChannel.VOICE_CHANNEL);
        sound.PlayClip(song, SoundKitChannel.MUSIC_CHANNEL);
        Assert.Equal(1, Game.Count("[sound] Song"));
        Assert.Equal(0, PlayerPrefs.GetInt("SoundPreference", 1));

        // Music off stops the music source at once; after sound is back on, the music play stays
        // silent and only the effect play prints, and music on restarts the source.
        sound.ToggleMusicPreference();
        Assert.False(music.isPlaying);
        sound.ToggleSoundPreference();
        sound.PlayClip(song, SoundKitChannel.MUSIC_CHANNEL);
        sound.PlayClip(song, SoundKitChannel.SFX_CHANNEL);
        Assert.Equal(1, Game.Count("[sound] Song"));
        sound.ToggleMusicPreference();
        Assert.True(music.isPlaying);
    }
}

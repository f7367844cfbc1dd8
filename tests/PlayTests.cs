using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>Play time, pickups, the menu, volume, music, areas, map and camera.</summary>
public class PlayTests
{
    [Fact]
    public void PlayTimeCountsWholeSecondsInMainAndKeepsTheFraction()
    {
        Play.NewGame().Do("wait 2.5");
        Assert.Equal(2, Play.Save.PlayTime);
        Play.NewGame().Do("wait 0.5", "wait 0.5", "wait 0.5");
        Assert.Equal(1, Play.Save.PlayTime);
    }

    [Fact]
    public void PickingUpSavesTheItemAndAFifthStaysOnTheGround()
    {
        var play = Play.NewGame().Do("walk Firstaid");
        Assert.True(play.Saw("You gained Firstaid."));
        string saved = ES2.Load<string>(GameController.USER_SAVE_DATA + "?encrypt=true&password=" + GameController.USER_SAVE_PASS);
        Assert.Contains("\"Items\":[\"Firstaid\"]", saved);
        Assert.Contains("\"GainedFirstaid\"", saved);

        play.Do("walk Statue", "walk RedWater", "walk Key2", "walk Box", "wait 1");
        Assert.Equal(1, play.Count("You can't carry any more."));
        Assert.NotNull(Play.Find("Box"));
        Assert.Equal(4, Play.Save.Items.Count);
        play.Do("walk RestartPos", "walk Box");
        Assert.Equal(2, play.Count("You can't carry any more."));
    }

    [Fact]
    public void RandomOneEnablerLeavesOneOfItsPickups()
    {
        Play.NewGame().Do("wait 0.1");
        Assert.Single(new[] { "Memo1", "Memo2" }, m => Play.Find(m) != null);
    }

    [Fact]
    public void KeysOpenAndCloseTheMenuAndFreeTheCursor()
    {
        var play = Play.NewGame().Do("key Escape", "wait 0.1");
        Assert.NotNull(Object.FindObjectOfType<MenuPanel>());
        Assert.True(Cursor.visible);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        play.Do("key Space", "wait 0.1");
        Assert.Null(Object.FindObjectOfType<MenuPanel>());
        Assert.False(Cursor.visible);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        play.Do("key Tab");
        Assert.NotNull(Object.FindObjectOfType<MenuPanel>());
    }

    [Fact]
    public void MenuShowsAnIconPerKnownItemAndHeartsFromHp()
    {
        var play = Play.NewGame().Do("walk Box", "walk Key2");
        Play.Save.Items.Add("Lantern");
        Play.Save.HP = 2;
        play.Do("key Escape");
        Assert.Equal("[menu] items: Box Key2 | hearts: Damaged Damaged Empty", play.Lines.Last());
        Play.Save.HP = 0;
        play.Do("key Escape", "key Escape");
        Assert.Equal("[menu] items: Box Key2 | hearts: Empty Empty Empty", play.Lines.Last());
    }

    [Fact]
    public void VolumeSliderShowsTheSavedVolumeAndSetsTheListener()
    {
        var play = Play.NewGame();
        Play.Save.SoundVolume = 70;
        play.Do("key Escape");
        Assert.Equal(70f, Play.Find("SoundVolume").GetComponent<Slider>().value);
        play.Do("slide SoundVolume 40");
        Assert.Equal(40, Play.Save.SoundVolume);
        Assert.Equal(0.4f, AudioListener.volume, 3);
    }

    [Fact]
    public void MusicFadesANewClipInAndTheOldOut()
    {
        var play = Play.NewGame().Do("wait 1.5");
        var mind = Object.FindObjectOfType<MindSound>();
        var forest = mind.GetComponent<AudioSource>();
        Assert.True(forest.loop);
        Assert.True(forest.volume >= 1f);

        mind.PlayMusic(new AudioClip { name = "Forest" });
        Assert.Single(mind.GetComponents<AudioSource>());
        mind.PlayMusic(new AudioClip { name = "Rain" });
        play.Do("wait 1.5");
        var rain = Assert.Single(mind.GetComponents<AudioSource>());
        Assert.Equal("Rain", rain.clip.name);
        Assert.True(rain.loop && rain.volume >= 1f);

        // Back to a clip still fading out, while the one before it is still fading in.
        mind.PlayMusic(new AudioClip { name = "Forest" });
        play.Do("wait 0.2");
        mind.PlayMusic(new AudioClip { name = "Rain" });
        play.Do("wait 1.5");
        rain = Assert.Single(mind.GetComponents<AudioSource>());
        Assert.True(rain.clip.name == "Rain" && rain.volume >= 1f);
    }

    [Fact]
    public void NearMessageShowsWithinFiveAndRearmsBeyondTen()
    {
        var play = Play.NewGame().Do("walk NearMessage", "wait 6");
        Assert.Equal(1, play.Count("Something is watching you..."));
        var near = Play.Find("NearMessage").transform.position;
        Play.Player.position = near + new Vector3(7f, 0f, 0f);
        play.Do("wait 0.1", "walk NearMessage");
        Assert.Equal(1, play.Count("Something is watching you..."));
        Play.Player.position = near + new Vector3(11f, 0f, 0f);
        play.Do("wait 0.1", "walk NearMessage");
        Assert.Equal(2, play.Count("Something is watching you..."));

        Play.Find("NearMessage").GetComponent<NearMessage>().OnceOnly = true;
        Play.Player.position = near + new Vector3(11f, 0f, 0f);
        play.Do("wait 0.1", "walk NearMessage", "wait 0.1");
        Play.Player.position = near + new Vector3(11f, 0f, 0f);
        play.Do("wait 0.1", "walk NearMessage");
        Assert.Equal(3, play.Count("Something is watching you..."));
    }

    [Fact]
    public void EnteringAFlagAreaSetsTheFlagThatEnableByFlgReads()
    {
        var play = Play.NewGame();
        var byFlag = Object.FindObjectOfType<EnableByFlg>().gameObject;
        byFlag.SetActive(false);
        byFlag.SetActive(true);
        Assert.False(byFlag.GetComponent<EnableByFlg>().Target.activeSelf);

        play.Do("walk FlagArea");
        Assert.Contains("VisitedShrine", Play.Save.FlgList);
        byFlag.SetActive(false);
        byFlag.SetActive(true);
        Assert.True(byFlag.GetComponent<EnableByFlg>().Target.activeSelf);
    }

    [Fact]
    public void MapMarkerStandsAtTwiceThePlayersGroundPosition()
    {
        Play.NewGame().Do("walk Key2", "key Escape");
        var player = Play.Player.position;
        var marker = Play.Find("MapMarker").GetComponent<RectTransform>().anchoredPosition;
        Assert.Equal(player.x * 2f, marker.x, 3);
        Assert.Equal(player.z * 2f, marker.y, 3);
    }

    [Fact]
    public void CameraHelpersFollowTheirTargetsEveryFrame()
    {
        var play = Play.NewGame();
        var camera = Camera.main.transform;
        camera.localRotation = new Quaternion(0.3f, 0f, 0f, 0.954f);
        play.Do("wait 0.1");
        Assert.Equal(0.3f, Play.Find("Direction").transform.localRotation.x);

        var look = Play.Find("LookToTransform").transform;
        Assert.Equal(0f, look.localRotation.x);
        var toPlayer = (Play.Player.position - look.position).normalized;
        Assert.Equal(toPlayer.ToString(), (look.rotation * new Vector3(0f, 0f, 1f)).ToString());
    }
}

/*
 * Covers zombie spawning, the zombie cap, footstep alerts, capture, game over, water damage and
 * sky removal. Each test starts a new game and drives it with Play. Zombies are counted as
 * children of the ZombieLayer object, and Enter makes one fresh entry into the spawn area.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>Zombies, capture, game over, the water and the sky.</summary>
public class ZombieTests
{
    /// <summary>
    /// Spawned zombies are parented here, so the child count is the number of live zombies.
    /// </summary>
    static Transform Layer { get { return Object.FindObjectOfType<ZombieLayer>().transform; } }

    /// <summary>Steps out of the zombie area and walks back in.</summary>
    static Play Enter(Play play)
    {
        // Scaling the area's position by 0.95 moves the player off the area toward the world
        // origin, and the short wait lets that exit register before walking back in.
        Play.Player.position = Play.Find("ZombieArea").transform.position * 0.95f;
        return play.Do("wait 0.1", "walk ZombieArea");
    }

    [Fact]
    public void EverySecondEntrySpawnsAZombieThatWalksItsRoute()
    {
        var play = Play.NewGame();
        // With sound lost, footsteps don't redirect zombies, so the spawned zombie keeps to its
        // route.
        UserData.Instance.LoseYourSound = true;
        Enter(play);
        // At the default rate the first entry spawns nothing and the second one spawns.
        Assert.Equal(0, Layer.childCount);
        Enter(play);
        var zombie = Assert.IsType<AutoWalk>(Layer.GetChild(0).GetComponent<AutoWalk>());
        Assert.Equal(1f, zombie.agent.speed);
        Assert.Equal(2, zombie.Targets.Length);
        Assert.Equal("ZombieRoute", zombie.Targets[0].name);
        Assert.StartsWith("ZombieRouteEnd", zombie.Targets[1].name);
        play.Do("wait 20");
        // At speed 1, twenty seconds is enough to reach the route's last target.
        Assert.Equal(zombie.Targets[1].position.ToString(), zombie.transform.position.ToString());

        Play.Find("ZombieArea").GetComponent<ZombieAppearArea>().OnceOnly = true;
        Enter(play);
        Assert.NotNull(Play.Find("ZombieArea"));
        Enter(play);
        // With OnceOnly set, the area is removed as soon as it has spawned, here on the fourth
        // entry, leaving two zombies.
        Assert.Null(Play.Find("ZombieArea"));
        Assert.Equal(2, Layer.childCount);
    }

    [Fact]
    public void NeverMoreThanFiveZombies()
    {
        var play = Play.NewGame();
        UserData.Instance.LoseYourSound = true;
        Play.Find("ZombieArea").GetComponent<ZombieAppearArea>().AppearRate = 1;
        for (int i = 0; i < 6; i++) Enter(play);
        // At rate 1 every entry spawns, yet six entries leave five zombies, because spawning stops
        // at five.
        Assert.Equal(5, Layer.childCount);
    }

    [Fact]
    public void FootstepsWithinSixteenUnitsAlertZombiesUnlessSoundIsLost()
    {
        var play = Play.NewGame();
        UserData.Instance.LoseYourSound = true;
        Enter(Enter(play));
        var zombie = Layer.GetChild(0).GetComponent<AutoWalk>();
        Play.Player.SendMessage("PlayedFootstep");
        // While sound is lost, a footstep leaves the zombie's destination unchanged.
        Assert.NotEqual(Play.Player.position.ToString(), zombie.agent.destination.ToString());

        UserData.Instance.LoseYourSound = false;
        Play.Player.SendMessage("PlayedFootstep");
        // With sound on, a footstep sends the zombie to the player's current position.
        Assert.Equal(Play.Player.position.ToString(), zombie.agent.destination.ToString());
        play.Do("wait 16");
        // Sixteen seconds later the zombie has caught the player, and first-person control is
        // switched off.
        Assert.False(Object.FindObjectOfType<FirstPersonController>().enabled);
    }

    [Fact]
    public void CaptureCostsHealthAndSanityOrAStatueThenRespawns()
    {
        var play = Play.NewGame().Do("walk Box");
        UserData.Instance.LoseYourSound = true;
        Enter(Enter(play)).Do("walk Zombie");
        Assert.True(Object.FindObjectOfType<KillingCameraWork>().StartingKillCam);
        Assert.False(Object.FindObjectOfType<CharacterController>().enabled);
        // The cost is not paid at once: hit points stay at 3 until the delayed capture step.
        Assert.Equal(3, Play.Save.HP);
        play.Do("wait 0.6");
        // After 0.6 seconds a capture costs one hit point, adds one lost sanity and one capture,
        // drops every item and removes all zombies.
        Assert.Equal(new[] { 2, 1, 1 }, new[] { Play.Save.HP, Play.Save.LOSTSAN, Play.Save.CapturedCnt });
        Assert.Empty(Play.Save.Items);
        Assert.Equal(0, Layer.childCount);
        Assert.True(play.Saw("[blackout shown]"));
        play.Do("wait 3");
        // Three seconds after the capture, the player is back at RestartPos with both controllers
        // on.
        Assert.Equal(Play.Find("RestartPos").transform.position.ToString(), Play.Player.position.ToString());
        Assert.True(Object.FindObjectOfType<FirstPersonController>().enabled && Object.FindObjectOfType<CharacterController>().enabled);
        Assert.True(play.Saw("[blackout hidden]"));

        play.Do("walk Statue");
        Enter(Enter(play)).Do("walk Zombie", "wait 0.6");
        // Holding the statue, the second capture leaves hit points and sanity unchanged, and the
        // statue is used up along with the other items.
        Assert.Equal(new[] { 2, 1, 2 }, new[] { Play.Save.HP, Play.Save.LOSTSAN, Play.Save.CapturedCnt });
        Assert.Empty(Play.Save.Items);
    }

    [Fact]
    public void GameOverAtZeroHealthDeletesTheSaveAndStartsANewGame()
    {
        var play = Play.NewGame().Do("walk Firstaid");
        // Firstaid is picked up first so the test can check that the new game starts without it.
        Play.Save.HP = 1;
        play.Do("walk Water");
        Assert.True(play.Saw("[game over shown]"));
        // Reaching zero hit points deletes the stored save.
        Assert.False(ES2.Exists(GameController.USER_SAVE_DATA));
        play.Do("wait 5");
        Assert.Equal(0f, Play.Find("BlackFilter").GetComponent<Image>().color.a, 3);
        play.Do("wait 9.9");
        // A second loading appears between 14.9 and 15.1 seconds after game over, and it leads
        // into a fresh opening.
        Assert.Equal(1, play.Count("[scene loading]"));
        play.Do("wait 0.2");
        Assert.Equal(2, play.Count("[scene loading]"));
        Assert.Equal("[scene opening]", play.Lines[play.Lines.Count - 1]);
        Assert.Empty(Play.Save.Items);
    }

    [Fact]
    public void WaterCostsHealthButNoSanityAndIsNoCapture()
    {
        var play = Play.NewGame().Do("walk Water");
        // Water takes one hit point but counts as neither sanity loss nor capture.
        Assert.Equal(new[] { 2, 0, 0 }, new[] { Play.Save.HP, Play.Save.LOSTSAN, Play.Save.CapturedCnt });
        play.Do("wait 3");
        Assert.Equal(Play.Find("RestartPos").transform.position.ToString(), Play.Player.position.ToString());
        Assert.False(play.Saw("If you encounter \"them\""));
        // The capture hint shows up between three and six seconds after the water respawn.
        Assert.True(play.Do("wait 3").Saw("If you encounter \"them\""));
    }

    [Fact]
    public void SkyIsRemovedOnceSanityIsLost()
    {
        var play = Play.NewGame().Do("wait 1");
        Assert.NotNull(Object.FindObjectOfType<Skybox>());
        UserData.Instance.GainSAN(1);
        play.Do("wait 0.1");
        // Gaining one sanity loss removes the Skybox within 0.1 seconds.
        Assert.Null(Object.FindObjectOfType<Skybox>());
    }
}

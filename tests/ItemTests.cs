using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>Using the items from the menu through the confirm dialog.</summary>
public class ItemTests
{
    [Fact]
    public void DiscardingRemovesTheIconAndCancelKeepsIt()
    {
        var play = Play.NewGame().Do("wait 0.1");
        var memo = Play.Find("Memo1") != null ? "Memo1" : "Memo2";
        play.Do("walk Box", "walk Statue", "walk " + memo).Use("Box", "BtnCancel");
        Assert.Equal(new[] { "Box", "Statue", memo }, Play.Save.Items);

        play.Use("Box").Use("Statue").Use(memo);
        Assert.True(play.Saw("You discard the Box."));
        Assert.True(play.Saw("You discard Eldrich Statue."));
        Assert.True(play.Saw("You discard Memo " + memo[4] + "."));
        Assert.Empty(Play.Save.Items);
        Assert.Equal("[menu] items:  | hearts: Max Max Max", play.Lines.Last());
    }

    [Fact]
    public void FirstAidRestoresHealthUpToThree()
    {
        var play = Play.NewGame().Do("walk Firstaid");
        Play.Save.HP = 1;
        play.Use("Firstaid");
        Assert.Equal(3, Play.Save.HP);
        Assert.Equal(1, Play.Save.HealCnt);
        Assert.Equal("[menu] items:  | hearts: Max Max Max", play.Lines.Last());
        Assert.True(play.Saw("Your Health has been restored."));
    }

    [Fact]
    public void BooksTakeSoundHealthAndSanityOrShowThePhantom()
    {
        var play = Play.NewGame().Do("walk Eibon", "walk Worm", "walk Nameless").Use("Eibon");
        Assert.True(UserData.Instance.LoseYourSound && AudioListener.pause);
        Assert.Equal(1, Play.Save.LOSTSAN);
        Assert.False(play.Saw("No longer hear anything..."));
        Assert.True(play.Do("wait 0.5").Saw("No longer hear anything..."));

        play.Use("Worm").Do("wait 0.5");
        Assert.Equal(new[] { 1, 0 }, new[] { Play.Save.HP, Play.Save.LOSTSAN });
        Assert.True(play.Saw("Severe headache..."));

        play.Use("Nameless").Do("wait 0.5");
        Assert.True(play.Saw("[phantom vision shown]") && play.Saw("Be sick..."));
        play.Do("wait 29");
        Assert.False(play.Saw("[phantom vision hidden]"));
        Assert.True(play.Do("wait 1").Saw("[phantom vision hidden]"));
        Assert.Equal(new[] { "Eibon", "Worm", "Nameless" }, Play.Save.Items);
    }

    [Fact]
    public void RedWaterIsDrunkAndRestoresSanity()
    {
        var play = Play.NewGame().Do("walk RedWater");
        Play.Save.LOSTSAN = 2;
        play.Use("RedWater");
        Assert.Equal(0, Play.Save.LOSTSAN);
        Assert.Empty(Play.Save.Items);
        Assert.True(play.Saw("...? What happened?"));
    }

    [Fact]
    public void KeysOpenTheirGateOnlyNearTheLock()
    {
        var play = Play.NewGame().Do("walk Key1").Use("Key1");
        Assert.True(play.Saw("There is no meaning here."));
        Assert.Contains("Key1", Play.Save.Items);

        play.Do("key Escape", "walk LockKey1").Use("Key1");
        Assert.True(play.Saw("[blackout shown]") && play.Saw("You opened the gate."));
        Assert.NotNull(Play.Find("Gate1"));
        play.Do("wait 0.5");
        Assert.True(play.Saw("[blackout hidden]"));
        Assert.Null(Play.Find("Gate1"));
        Assert.Null(Play.Find("LockKey1"));
        Assert.NotNull(Play.Find("OpenGate1"));
        Assert.Contains("Open1", Play.Save.FlgList);
        Assert.Empty(Play.Save.Items);

        play.Do("key Escape", "walk Key2", "walk LockKey2").Use("Key2").Do("wait 0.5");
        Assert.Contains("Open2", Play.Save.FlgList);
        Assert.NotNull(Play.Find("OpenGate2"));
    }

    [Fact]
    public void ShovelDigsUpTheNamelessCult()
    {
        var play = Play.NewGame().Do("walk Shovel", "walk LockShovel").Use("Shovel").Do("wait 0.1");
        Assert.Equal(new[] { "Nameless" }, Play.Save.Items);
        Assert.True(play.Saw("You gained Nameless Cult."));
        Assert.Null(Play.Find("LockShovel"));
    }

    [Fact]
    public void BackGateKeyEndsTheGameWithTheEndingItsStateEarns()
    {
        var play = Play.NewGame().Do("walk Key3", "walk LockKey3").Use("Key3").Do("wait 0.1");
        Assert.True(play.Saw("[scene ending: ending 2, play time"));
        Assert.Equal(new[] { "Key3" }, Play.Save.Items);

        foreach (var (items, lostSan, ending) in new[] { ("Box", 0, 3), ("", 1, 1), ("RedWater", 1, 2), ("Worm Box", 1, 3) })
        {
            Play.Save.Items = items.Split(' ').ToList();
            Play.Save.LOSTSAN = lostSan;
            GameController.Instance.GoodEndEventControl();
            Assert.Equal(ending, GameController.Instance.EndingNo);
        }
    }

    [Fact]
    public void NamelessCultAtItsLockPlaysTheBadEnd()
    {
        var play = Play.NewGame().Do("walk Nameless", "walk LockNamelessCult").Use("Nameless");
        var lockAt = Play.Find("LockNamelessCult").transform.position;
        Assert.Null(Object.FindObjectOfType<MenuPanel>());
        play.Do("wait 0.5");
        Assert.Equal(lockAt.ToString(), Camera.main.transform.position.ToString());
        var turnedTo = Camera.main.transform.rotation;
        play.Do("wait 4");
        Assert.NotEqual(turnedTo.y, Camera.main.transform.rotation.y);
        Assert.True(Play.Find("Tentacle") != null && Play.Find("Tentacle2") == null);
        play.Do("wait 2");
        Assert.True(play.Saw("[bad end shown]"));
        AudioListener.pause = true;
        play.Do("wait 3");
        Assert.NotNull(Play.Find("Tentacle2"));
        play.Do("wait 8.9");
        Assert.False(play.Saw("[scene ending"));
        play.Do("wait 0.1");
        Assert.True(play.Saw("[scene ending") && !AudioListener.pause);

        // The same with the menu closed before the answer.
        play = Play.NewGame().Do("walk Nameless", "walk LockNamelessCult", "key Escape", "click ItemIconNameless", "key Escape", "click BtnOK", "wait 6.5");
        Assert.True(play.Saw("[bad end shown]"));
    }
}

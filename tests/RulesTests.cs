/*
 * Exercises shared helpers outside the scene flow: hit point capping, the item limit, flag
 * uniqueness, zombie appearance counting, child removal, UI copying, singleton adoption, the
 * stored user's JSON round trip and the play time format. Tests build their state through
 * UserData, GOHelper, GameController and StoredData, and advance frames only through Engine.
 */
using System.Linq;
using LitJson;
using UnityEngine;
using Xunit;

/// <summary>The public helpers and the play time format.</summary>
public class RulesTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this reset runs before every test and no
    /// singleton or scene object leaks between them.
    /// </summary>
    public RulesTests() { Engine.Reset(); }

    [Fact]
    public void UserDataCapsHpLimitsItemsKeepsFlagsUniqueAndCountsAppearances()
    {
        Play.NewGame();
        var user = UserData.Instance;
        user.Damaged(2);
        user.Healed(5);
        // Damage 2 then heal 5 ends at 3, so healing stops at the hit point cap.
        Assert.Equal(3, user.SaveData.HP);

        foreach (var key in new[] { "Box", "Memo1", "Key1", "Key2" }) user.AddNewItem(key);
        // Four items fill the inventory, so no further item can be gained.
        Assert.False(user.CanGainItem());
        user.AddFlg("Key1");
        // Assert.Single with a value checks that the flag list holds Key1 exactly once.
        Assert.Single(user.SaveData.FlgList, "Key1");

        user.EnemyAppearRate = 0;
        // With the rate at 0, AppearCheck(3) is true on the third and sixth calls only: every
        // third call passes.
        Assert.Equal(new[] { false, false, true, false, false, true }, Enumerable.Range(0, 6).Select(i => user.AppearCheck(3)));
        Assert.True(user.AppearCheck(1));
    }

    [Fact]
    public void GOHelperRemovesChildrenAtFrameEndAndCopiesUiAtScaleOne()
    {
        var parent = new GameObject("Parent");
        for (int i = 0; i < 3; i++) GOHelper.SetParent(new GameObject("Child" + i), parent);
        GOHelper.InactiveAllChildren(parent);
        Assert.False(parent.transform.GetChild(2).gameObject.activeSelf);
        parent.RemoveAllChildren();
        // RemoveAllChildren leaves the children in place until the frame ends, as Unity's Destroy
        // does.
        Assert.Equal(3, parent.transform.childCount);
        Engine.Frame(0.02f);
        Assert.Equal(0, parent.transform.childCount);

        var prefab = new GameObject("Icon", typeof(RectTransform));
        prefab.GetComponent<RectTransform>().anchoredPosition = new Vector2(4f, 5f);
        prefab.transform.localScale = new Vector3(2f, 2f, 2f);
        var ui = GOHelper.AddLoadedUI(prefab, parent.transform);
        Assert.Equal("Icon(Clone)", ui.name);
        Assert.Same(parent.transform, ui.transform.parent);
        // The copy is reset to scale one although the prefab was scaled by 2, while its anchored
        // position of 4 is kept.
        Assert.Equal(Vector3.one.x, ui.transform.localScale.x);
        Assert.Equal(4f, ui.GetComponent<RectTransform>().anchoredPosition.x);
    }

    [Fact]
    public void SingletonAdoptsTheOnlyInstanceOrReplacesSeveral()
    {
        var only = new GameObject("Holder", typeof(UserData)).GetComponent<UserData>();
        // A lone UserData in the scene is adopted as the instance and renamed to match the class.
        Assert.Same(only, UserData.Instance);
        Assert.Equal("UserData", only.name);

        UserData.Instance = null;
        new GameObject("Second", typeof(UserData));
        // With two instances present, reading Instance yields a new object, and the extra ones are
        // destroyed at the end of the frame.
        var made = UserData.Instance;
        Assert.NotSame(only, made);
        Engine.Frame(0.02f);
        // Unity's overloaded equality reports a destroyed object as null.
        Assert.True(only == null);
        Assert.Single(Object.FindObjectsOfType<UserData>());
    }

    [Fact]
    public void StoredUserSurvivesAJsonRoundTrip()
    {
        var user = new StoredUser { HP = 1, LOSTSAN = 2, PlayTime = 12.5 };
        user.Items.Add("Box");
        var back = StoredData.LoadJson<StoredUser>(user.StoredJson());
        Assert.Equal(user.UniqueID, back.UniqueID);
        Assert.Equal(new[] { 1, 2 }, new[] { back.HP, back.LOSTSAN });
        Assert.Equal(12.5, back.PlayTime);
        Assert.Equal(new[] { "Box" }, back.Items);
        // CreatedAt is compared as text, so only the precision the JSON keeps has to match.
        Assert.Equal(user.CreatedAt.ToString(), back.CreatedAt.ToString());
        Assert.Equal(JsonMapper.ToJson(user), back.StoredJson());
    }

    [Fact]
    public void PlayTimeIsShownAsHoursMinutesSeconds()
    {
        Play.NewGame();
        Play.Save.PlayTime = 3725;
        // 3725 seconds is 3600 + 120 + 5, giving 1 hour, 2 minutes and 5 seconds.
        Assert.Equal("01:02:05", GameController.Instance.PlayTimeString());
    }
}

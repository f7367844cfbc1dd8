// The scene layouts in code: the objects and components of each scene, wired as the engine's
// inspector would. Prefabs wait under the inactive "Assets" holder.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

/// <summary>
/// Each build action here runs inside Engine.Load while its building flag is set, so objects are
/// not woken until the whole layout exists and their references are wired.
/// </summary>
public static class Scenes
{
    /// <summary>The items, in the order their pickups stand around the start, 60 units out.</summary>
    public static readonly string[] Items = { "Key1", "Firstaid", "Statue", "RedWater", "Key2", "Box", "Key3", "Memo1", "Memo2", "Shovel", "Eibon", "Worm", "Nameless" };

    /// <summary>
    /// Must run after Engine.Reset, which empties the scene list; the names must match the names
    /// passed to Engine.Load, and "ending" builds nothing.
    /// </summary>
    public static void Register()
    {
        Engine.AddScene("title", () => New("Title", typeof(TitleController)));
        Engine.AddScene("loading", () =>
        {
            var go = New("GameController", typeof(UserData), typeof(GameController));
            // GameController gets the UserData on its own object.
            go.GetComponent<GameController>().User = go.GetComponent<UserData>();
        });
        Engine.AddScene("opening", () => New("Opening", typeof(OpeningController)));
        Engine.AddScene("Main", MainScene);
        Engine.AddScene("ending", () => { });
    }

    /// <summary>A point k thirteenths of a turn round the start, radius units out.</summary>
    public static Vector3 Ring(float k, float radius)
    {
        // The angle is k / 13 of a full turn, so Ring(0, 60) is (60, 0, 0), and a fractional k
        // such as 3.5 falls halfway between the pickups of items 3 and 4.
        float a = k * 2f * MathF.PI / 13f;
        return new Vector3(radius * MathF.Cos(a), 0f, radius * MathF.Sin(a));
    }

    static void MainScene()
    {
        // Prefabs are parked under this inactive holder, so the engine neither wakes nor updates
        // them; only their copies take part in play.
        var assets = Hidden("Assets", null);

        // The player carries the CharacterController, which the engine uses as the body that
        // enters triggers.
        var player = New("Player", typeof(CharacterController), typeof(FirstPersonController), typeof(KillCamControll), typeof(FootstepCaller));
        // The camera is a child of the player at eye height 1.6, so it moves with the player.
        var cam = At(New("Camera", typeof(Camera), typeof(KillingCameraWork), typeof(Skybox), typeof(MindSound)), new Vector3(0f, 1.6f, 0f), player);
        At(New("Direction", typeof(Direction)), new Vector3(0f, 1.4f, 0f), player).GetComponent<Direction>().XTarget = cam.transform;
        // Stands halfway between the pickups of items 3 and 4, 30 units out, and is given the
        // player as its target.
        At(New("LookToTransform", typeof(LookToTransform)), Ring(3.5f, 30f)).GetComponent<LookToTransform>().Target = player.transform;
        At(New("RestartPos", typeof(RestartPos)), new Vector3(0f, 0f, -5f));
        New("ZombieLayer", typeof(ZombieLayer));

        var message = New("MessagePanel").AddComponent<MessagePanel>();
        // The message text sits under a hidden child, so no message shows until the panel's target
        // is activated.
        message.Target = Hidden("Message", message.gameObject);
        message.Lbl = At(New("MessageText", typeof(Text)), Vector3.zero, message.Target).GetComponent<Text>();

        var confirm = New("ConfirmPanel").AddComponent<ConfirmPanel>();
        confirm.Panel = Hidden("ConfirmDialog", confirm.gameObject);
        confirm.LblBody = At(New("ConfirmText", typeof(Text)), Vector3.zero, confirm.Panel).GetComponent<Text>();
        // Both answer buttons sit inside the hidden dialog and return their Text labels for the
        // panel.
        confirm.LblOK = Answer("BtnOK", confirm, true);
        confirm.LblCancel = Answer("BtnCancel", confirm, false);

        var blackout = New("BlackoutFilm").AddComponent<BlackoutFilm>();
        // Each film keeps its visual in a hidden child; Host reads these same fields to print the
        // blackout, game over, bad end and phantom vision lines.
        blackout.Target = Hidden("Blackout", blackout.gameObject);
        var gameOver = New("GameOverFilm").AddComponent<GameOverFilm>();
        gameOver.Panel = Hidden("GameOverPanel", gameOver.gameObject);
        gameOver.BlackFilter = At(New("BlackFilter", typeof(Image)), Vector3.zero, gameOver.Panel).GetComponent<Image>();
        gameOver.BadEndPanel = Hidden("BadEndPanel", gameOver.gameObject);
        var phantom = New("PhantomVision").AddComponent<PhantomVision>();
        phantom.Target = Hidden("Phantom", phantom.gameObject);

        // The menu starts hidden, and the item list, hearts, volume slider, map marker and close
        // button live inside it.
        var menu = Hidden("Menu", null);
        menu.AddComponent<MenuPanel>();
        var items = At(New("ItemList", typeof(RectTransform), typeof(ItemListPanel)), Vector3.zero, menu).GetComponent<ItemListPanel>();
        // One icon prefab per item, in Items order, named "ItemIcon" plus the key, which Host
        // strips back to the key when listing the menu.
        items.IconPrefab = Items.Select(key =>
        {
            var icon = At(New("ItemIcon" + key, typeof(RectTransform), typeof(ClickableItemIcon)), Vector3.zero, assets);
            icon.GetComponent<ClickableItemIcon>().ItemKey = key;
            return icon;
        }).ToArray();
        var hearts = At(New("HeartList", typeof(RectTransform), typeof(HeartList)), Vector3.zero, menu).GetComponent<HeartList>();
        // The heart prefab names start with "Heart", so Host lists them as Max, Damaged, Risky and
        // Empty.
        hearts.MaxPrefab = At(New("HeartMax", typeof(RectTransform)), Vector3.zero, assets);
        hearts.DamagedPrefab = At(New("HeartDamaged", typeof(RectTransform)), Vector3.zero, assets);
        hearts.RiskyPrefab = At(New("HeartRisky", typeof(RectTransform)), Vector3.zero, assets);
        hearts.EmptyPrefab = At(New("HeartEmpty", typeof(RectTransform)), Vector3.zero, assets);
        var volume = At(New("SoundVolume", typeof(Slider), typeof(SoundVolumeSlider)), Vector3.zero, menu).GetComponent<SoundVolumeSlider>();
        volume.TargetSlider = volume.GetComponent<Slider>();
        // Each change of the slider's value calls SetVolume.
        volume.TargetSlider.onValueChanged.AddListener(v => volume.SetVolume());
        At(New("MapMarker", typeof(RectTransform), typeof(PlayerCurrentPoisition)), Vector3.zero, menu);
        var keys = New("KeyBindUIClicker").AddComponent<KeyBindUIClicker>();
        keys.Menu = menu;
        // BtnMenu stays outside the menu, so it can open it while the menu is hidden; BtnClose is
        // inside the menu and hides it again.
        keys.BtnMenu = New("BtnMenu", typeof(Button)).GetComponent<Button>();
        keys.BtnMenu.onClick.AddListener(() => menu.SetActive(true));
        keys.BtnClose = At(New("BtnClose", typeof(Button)), Vector3.zero, menu).GetComponent<Button>();
        keys.BtnClose.onClick.AddListener(() => menu.SetActive(false));

        var memos = New("RandomOneEnabler", typeof(RandomOneEnabler));
        for (int k = 0; k < Items.Length; k++)
        {
            // Each pickup is named after its item; the two memo pickups are put under
            // RandomOneEnabler and the others stay at the top level.
            var pickup = At(New(Items[k], typeof(PickUpItem)), Ring(k, 60f), Items[k].StartsWith("Memo") ? memos : null).GetComponent<PickUpItem>();
            pickup.ItemKey = Items[k];
            // The gained flag is "Gained" plus the key, such as "GainedKey1".
            pickup.GainedFlg = "Gained" + Items[k];
        }

        for (int n = 1; n <= 2; n++)
        {
            // Key1 and Key2 each open a gate: the lock lists a Gate at its own position to destroy
            // and a hidden OpenGate to enable.
            var gate = Lock("Key" + n);
            gate.DestroyList = new[] { At(New("Gate" + n), gate.transform.position) };
            gate.EnableList = new[] { Hidden("OpenGate" + n, null) };
        }
        Lock("Key3");
        Lock("Shovel");
        // NamelessCult takes the ring position of the Nameless item, index 12; the bad-end look-at
        // points and tentacles are placed around that lock.
        var nameless = Lock("NamelessCult").transform.position;
        At(New("BadEndLookAt1", typeof(BadEndLookAt1)), nameless + new Vector3(5f, 2f, 0f));
        At(New("BadEndLookAt2", typeof(BadEndLookAt2)), nameless + new Vector3(0f, 2f, 5f));
        At(New("BadEndLookAt3", typeof(BadEndLookAt3)), nameless + new Vector3(-5f, 8f, 0f));
        var tentacle = At(New("BadEndTentacle"), nameless + new Vector3(3f, 0f, 3f)).AddComponent<BadEndTentacle>();
        // Each tentacle's visual starts hidden; GoAction shows it.
        tentacle.Target = Hidden("Tentacle", tentacle.gameObject);
        var tentacle2 = At(New("BadEndTentacle2"), nameless + new Vector3(-3f, 0f, 3f)).AddComponent<BadEndTentacle2>();
        tentacle2.Target = Hidden("Tentacle2", tentacle2.gameObject);

        // The zombie area stands at Ring(8.5, 100), between the Memo2 and Shovel directions.
        var area = Trigger("ZombieArea", 8.5f).AddComponent<ZombieAppearArea>();
        // The zombie prefab, with its agent and route walker, is parked under the inactive Assets
        // holder.
        area.ZombiePrefab = At(New("Zombie", typeof(NavMeshAgent), typeof(AutoWalk)), Vector3.zero, assets);
        area.AppearPoint = At(New("ZombieAppearPoint"), Ring(8.5f, 115f)).transform;
        area.TraceRouteList = new[] { At(New("ZombieRoute"), Ring(8.5f, 120f)).transform };
        // The zombie appears at 115 units out, passes a point at 120 and ends at one of two points
        // at 125, one on each side of its line.
        area.RouteLastList = new[] { At(New("ZombieRouteEndA"), Ring(8.3f, 125f)).transform, At(New("ZombieRouteEndB"), Ring(8.7f, 125f)).transform };
        area.AppearRate = 2;

        // The water trigger lies between the Statue and RedWater directions.
        Trigger("Water", 2.5f).AddComponent<WaterFallout>();
        var near = At(New("NearMessage", typeof(NearMessage)), Ring(4.5f, 100f)).GetComponent<NearMessage>();
        // The same warning in two languages.
        near.Body = "何かがこちらを見ている…";
        near.BodyEn = "Something is watching you...";
        // The flag area and EnableByFlg use the same key, "VisitedShrine", which links the area to
        // the hidden Shrine object.
        Trigger("FlagArea", 6.5f).AddComponent<EnterFlgOn>().key = "VisitedShrine";
        var byFlag = New("EnableByFlg").AddComponent<EnableByFlg>();
        byFlag.key = "VisitedShrine";
        byFlag.Target = Hidden("Shrine", null);
        New("OnEnableMindSound").AddComponent<OnEnableMindSound>().clip = new AudioClip { name = "Forest" };
    }

    /// <summary>
    /// Creates the object with the given components already added.
    /// </summary>
    static GameObject New(string name, params Type[] components) { return new GameObject(name, components); }

    /// <summary>
    /// Sets the parent, then the position, and returns the same object so calls can be chained.
    /// </summary>
    static GameObject At(GameObject go, Vector3 position, GameObject parent = null)
    {
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.position = position;
        return go;
    }

    /// <summary>
    /// An inactive empty object at the origin, used as a hidden target that a component activates
    /// later.
    /// </summary>
    static GameObject Hidden(string name, GameObject parent)
    {
        var go = At(New(name), Vector3.zero, parent);
        go.SetActive(false);
        return go;
    }

    /// <summary>A lock for the item key, 100 units out beyond the item's pickup.</summary>
    static OpenLock Lock(string key)
    {
        // NamelessCult maps to the Nameless item; any other key must be an entry of Items, since
        // an unknown key gives index -1, one step before Key1.
        var item = Array.IndexOf(Items, key == "NamelessCult" ? "Nameless" : key);
        // The lock sits at the same angle as its item's pickup, 100 units out instead of 60.
        var ol = At(New("Lock" + key), Ring(item, 100f)).AddComponent<OpenLock>();
        ol.ItemKey = key;
        return ol;
    }

    /// <summary>A trigger of reach 3, 100 units out between two pickups.</summary>
    static GameObject Trigger(string name, float k)
    {
        var go = At(New(name, typeof(Collider)), Ring(k, 100f));
        // With radius 3, the engine sends OnTriggerEnter once the player comes within 3 units of
        // the trigger.
        go.GetComponent<Collider>().radius = 3f;
        return go;
    }

    static Text Answer(string name, ConfirmPanel confirm, bool result)
    {
        var button = At(New(name, typeof(Button), typeof(Text)), Vector3.zero, confirm.Panel);
        // The dialog is hidden before the result is passed to ClickButton, so if ClickButton opens
        // a new question, the dialog stays shown.
        button.GetComponent<Button>().onClick.AddListener(() =>
        {
            confirm.Panel.SetActive(false);
            confirm.ClickButton(result);
        });
        return button.GetComponent<Text>();
    }
}

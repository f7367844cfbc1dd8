/*
 * Turns a click on an inventory icon into an item action chosen by ItemKey. Each case builds a
 * description and two button labels, in Japanese when the system language is Japanese and in
 * English otherwise, and passes them to ConfirmPanel.OpenConfirm with a callback; nothing changes
 * until that callback receives true. Accepted actions change UserData (items, flags, HP, SAN),
 * sometimes open or destroy an OpenLock near the main camera, and report the result through
 * MessagePanel's PlayMessage. ItemListPanel and HeartList are looked up once per click and
 * captured by the callbacks, which switch them off and on again around inventory or health
 * changes.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ClickableItemIcon : MonoBehaviour, IPointerClickHandler 
{
    /// <summary>
    /// Picks the switch case below; a value that matches no case makes the click do nothing. The
    /// callbacks read this field when the player answers, not when the icon was clicked.
    /// </summary>
    public string ItemKey;
    /// <summary>
    /// Called by the EventSystem on a pointer click. It only opens the dialog; every game effect
    /// waits for the dialog callback.
    /// </summary>
    public void OnPointerClick(PointerEventData e)
    {
        // Both lookups happen at click time and are captured by the lambdas, so the callbacks use
        // these same objects rather than searching again.
        var ilp = FindObjectOfType<ItemListPanel>();
        var hl = FindObjectOfType<HeartList>();
        // Matching is exact and case-sensitive, e.g. "box" reaches no case and nothing opens.
        switch(ItemKey)
        {
        case "Box":
            // The <color> rich-text tags colour only the item name in the dialog label; the rest
            // of the text keeps the label's own colour.
            var message1 = Application.systemLanguage == SystemLanguage.Japanese ?
                "<color=#F70>箱</color>\n中身がわからない箱。振るとカラカラと音が鳴るが、開け方はわからない。" :
                "<color=#F70>Box</color>\nBox you can not know the contents.\nIt clatter when you shake, but you have no idea how to open it." ;

            // Any system language other than Japanese gets the English labels.
            var ok1 = Application.systemLanguage == SystemLanguage.Japanese ?"捨てる" :"Discard" ;
            var no1 = Application.systemLanguage == SystemLanguage.Japanese ? "やめる" : "Cancel";
            // The callback's bool is the button result; false (Cancel) skips the whole block, so
            // the Box stays in the inventory.
            FindObjectOfType<ConfirmPanel>().OpenConfirm(
                message1,
                ok1,
                no1,
                (r)=>
                {
                    if(r)
                    {
                        // The list is deactivated, the item removed, then reactivated, so its
                        // OnDisable/OnEnable handlers run again against the inventory without the
                        // item. The same pattern is used by every case that changes items.
                        ilp.gameObject.SetActive(false);
                        UserData.Instance.RemoveItem(ItemKey);
                        ilp.gameObject.SetActive(true);
                        // SendMessage finds PlayMessage by name at run time, so renaming that
                        // method on MessagePanel is not caught by the compiler.
                        FindObjectOfType<MessagePanel>().SendMessage("PlayMessage", 
                            Application.systemLanguage ==  SystemLanguage.Japanese? 
                            "箱を捨てました。" : 
                            "You discard the Box.");
                    }
                });
            break;
        // Reading Eibon leaves the book in the inventory, so it can be read again from the same
        // icon.
        case "Eibon":
            var message2 =  Application.systemLanguage == SystemLanguage.Japanese?
                "<color=#F70>象牙の書</color>\n読めないが、ページをめくっただけでもめまいがする…\nメモがはさまれている。\n<color=BBB>おと を うしなえ</color>" : 
                "<color=#F70>The Book of Eibon</color>\nYou can not read, but you feel dizzy when you turn pages.\nIt has memo inside.It says...\n<color=BBB>L O S E Y O U R S O U N D</color>";
            var ok2 = Application.systemLanguage == SystemLanguage.Japanese? "読む" : "Read";
            var no2 = Application.systemLanguage == SystemLanguage.Japanese? "やめる" : "Cancel";
            FindObjectOfType<ConfirmPanel>().OpenConfirm(message2, ok2,no2,
                (r)=>
                {
                    if(r)
                    {
                        // The screen goes black for 0.5 seconds while the sound state and SAN are
                        // changed.
                        FindObjectOfType<BlackoutFilm>().SetVisible(true);
                        // This flag also makes FootstepCaller return early, so footsteps stop
                        // alerting AutoWalk objects.
                        UserData.Instance.LoseYourSound = true;
                        // Pausing the AudioListener silences all scene audio; nothing in this
                        // class unpauses it.
                        AudioListener.pause = true;
                        // Adds one SAN step on every read, e.g. reading three times calls
                        // GainSAN(1) three times.
                        UserData.Instance.GainSAN(1);
                        // The delayed action first removes the blackout and then queues the
                        // message, so the text appears only after the screen is visible again.
                        AsyncManager.AddDelayedAction(0.5f, 
                            ()=>{
                                FindObjectOfType<BlackoutFilm>().SetVisible(false);
                                FindObjectOfType<MessagePanel>().SendMessage("PlayMessage", Application.systemLanguage == SystemLanguage.Japanese? 
                                    "何も聞こえなくなった…" : 
                                    "No longer hear anything...");
                            });
                    }
                });
            break;
        // Firstaid is used up and heals; its description promises 2 Health, matching the Healed(2)
        // call below.
        case "Firstaid":
            var message3 = Application.systemLanguage == SystemLanguage.Japanese? 
                "<color=#F70>回復キット</color>\n救急用具が入った箱。使うと体力を2回復できる。" : 
                "<color=#F70>Firstaid</color>\nYou can earn 2 Health when you use it.";
            var ok3 =  Application.systemLanguage == SystemLanguage.Japanese? "使う" : "Use";
            var no3 = Application.systemLanguage == SystemLanguage.Japanese?  "やめる" : "Cancel";
            FindObjectOfType<ConfirmPanel>().OpenConfirm(message3, ok3,no3,
                (r)=>
                {
                    if(r)
                    {
                        // Both panels are cycled here because the inventory and the health shown
                        // by HeartList change together.
                        ilp.gameObject.SetActive(false);
                        hl.gameObject.SetActive(false);
                        UserData.Instance.RemoveItem(ItemKey);
                        UserData.Instance.Healed(2);
                        // HealCnt is incremented once per kit used, after the healing, and is kept
                        // in the save data.
                        UserData.Instance.SaveData.HealCnt++;
                        ilp.gameObject.SetActive(true);
                        hl.gameObject.SetActive(true);
                        FindObjectOfType<MessagePanel>().SendMessage("PlayMessage", Application.systemLanguage == SystemLanguage.Japanese? 
                            "体力が回復した。" : 
                            "Your Health has been restored.");
                    }
                });
            break;
        // Key1 and Key2 follow the same flow: find a matching lock in range, consume the key, set
        // a flag, open the door.
        case "Key1":
            var message4 = Application.systemLanguage == SystemLanguage.Japanese? 
                "<color=#F70>門の鍵</color>\nどこかの門を開けられるようだ。" : 
                "<color=#F70>Gate Key</color>\nIt seems you can open the gate anywhere by this.";
            var ok4 =  Application.systemLanguage == SystemLanguage.Japanese? "使う" : "Use";
            var no4 =  Application.systemLanguage == SystemLanguage.Japanese? "やめる" : "Cancel";
            FindObjectOfType<ConfirmPanel>().OpenConfirm(message4, ok4,no4,
                (r)=>
                {
                    if(r)
                    {
                        // Checks every OpenLock in the scene. The first one whose ItemKey is
                        // "Key1" and whose distance from the main camera is under 10 units is
                        // used, e.g. a lock 9.5 units away qualifies but one at 10 does not.
                        var locks = FindObjectsOfType<OpenLock>();
                        foreach(var ol in locks)
                        {
                            if(ol.ItemKey == "Key1" && Vector3.Distance(Camera.main.transform.position,  ol.transform.position) < 10)
                            {
                                ilp.gameObject.SetActive(false);
                                UserData.Instance.RemoveItem(ItemKey);
                                // Records the opened gate in the save flags, where EnableByFlg
                                // components read it the next time they are enabled.
                                UserData.Instance.AddFlg("Open1");
                                ilp.gameObject.SetActive(true);
                                ol.OpenDoor();
                                SayOpenLock();
                                // Returning stops after the first matching lock and skips the "no
                                // meaning" message below.
                                return;
                            }
                        }
                        // Reached only when no matching lock is in range; the key stays in the
                        // inventory.
                        FindObjectOfType<MessagePanel>().SendMessage("PlayMessage",  Application.systemLanguage == SystemLanguage.Japanese?
                            "ここでは意味がない。" : "There is no meaning here.");
                    }
                });
            break;
        case "Key2":
            var message5 = Application.systemLanguage == SystemLanguage.Japanese? 
                "<color=#F70>湖の鍵</color>\nどこかの門を開けられるようだ。" : 
                "<color=#F70>Lake Key</color>\nIt seems you can open the gate anywhere by this.";
            var ok5 =  Application.systemLanguage == SystemLanguage.Japanese? "使う" : "Use";
            var no5 =  Application.systemLanguage == SystemLanguage.Japanese? "やめる" : "Cancel";
            FindObjectOfType<ConfirmPanel>().OpenConfirm(message5, ok5,no5,
                (r)=>
                {
                    if(r)
                    {
                        var locks = FindObjectsOfType<OpenLock>();
                        foreach(var ol in locks)
                        {
                            // Same 10-unit test against the main camera as Key1, but only locks
                            // keyed "Key2" match.
                            if(ol.ItemKey == "Key2" && Vector3.Distance(Camera.main.transform.position,  ol.transform.position) < 10)
                            {
                                ilp.gameObject.SetActive(false);
                                UserData.Instance.RemoveItem(ItemKey);
                                // Uses a different flag ("Open2") from Key1, so each gate's state
                                // is saved separately.
                                UserData.Instance.AddFlg("Open2");
                                ilp.gameObject.SetActive(true);
                                ol.OpenDoor();
                                SayOpenLock();
                                return;
                            }
                        }
                        FindObjectOfType<MessagePanel>().SendMessage("PlayMessage",  Application.systemLanguage == SystemLanguage.Japanese?
                            "ここでは意味がない。" : "There is no meaning here.");
                    }
                });
            break;
        // Unlike Key1 and Key2, this key is not removed and sets no flag; a nearby matching lock
        // hands control straight to GameController.GoodEndEventControl.
        case "Key3":
            var message6 = Application.systemLanguage == SystemLanguage.Japanese? 
                "<color=#F70>裏門の鍵</color>\nどこかの門を開けられるようだ。" : 
                "<color=#F70>Back Gate Key</color>\nIt seems you can open the gate anywhere by this.";
            var ok6 =  Application.systemLanguage == SystemLanguage.Japanese? "使う" : "Use";
            var no6 =  Application.systemLanguage == SystemLanguage.Japanese? "やめる" : "Cancel";

            FindObjectOfType<ConfirmPanel>().OpenConfirm(message6, ok6,no6,
                (r)=>
                {
                    if(r)
                    {
                        var locks = FindObjectsOfType<OpenLock>();
                        foreach(var ol in locks)
                        {
                            // A lock keyed "Key3" within 10 units of the main camera is required,
                            // the same range the other keys use.
                            if(ol.ItemKey == "Key3" && Vector3.Distance(Camera.main.transform.position,  ol.transform.position) < 10)
                            {
                                GameController.Instance.GoodEndEventControl();
                                return;
                            }
                        }
                        FindObjectOfType<MessagePanel>().SendMessage("PlayMessage",  Application.systemLanguage == SystemLanguage.Japanese?
                            "ここでは意味がない。" : "There is no meaning here.");
                    }
                });
            break;
        // The memo cases only offer discarding; their content is just the dialog text.
        case "Memo1":
            var message7 = Application.systemLanguage == SystemLanguage.Japanese? 
                "<color=#F70>メモ1</color>\n<color=BBB>あ の む す め に は り よ う か ち が あ る お よ が せ て き た い で き な い な ら こ ろ せ ほ し の め を ほ ら せ て ほ ん を て に い れ さ せ ろ</color>" :
                "<color=#F70>Memo 1</color>\n<color=BBB>L E T T H A T G I R L D I G E Y E O F S T A R A N D T A K E T H E B O O K O R K I L L H E R</color>";
            var ok7 =  Application.systemLanguage == SystemLanguage.Japanese? "捨てる" : "Discard";
            var no7 =  Application.systemLanguage == SystemLanguage.Japanese? "やめる" : "Cancel";
            FindObjectOfType<ConfirmPanel>().OpenConfirm(message7, ok7,no7,
                (r)=>
                {
                    if(r)
                    {
                        ilp.gameObject.SetActive(false);
                        // Removes only this icon's item; the other memo is unaffected.
                        UserData.Instance.RemoveItem(ItemKey);
                        ilp.gameObject.SetActive(true);
                        FindObjectOfType<MessagePanel>().SendMessage("PlayMessage", 
                            Application.systemLanguage == SystemLanguage.Japanese? 
                            "メモ1を捨てました。" : 
                            "You discard Memo 1.");
                    }
                });
            break;
        case "Memo2":
            var message8 = Application.systemLanguage == SystemLanguage.Japanese? 
                "<color=#F70>メモ2</color>\n<color=BBB>み ず う み で く ろ き ほ ん を よ め ば か の か み は よ み が え る は こ を け っ し て も ち だ さ せ る な</color>" : 
                "<color=#F70>Memo 2</color>\n<color=BBB>O L D G O D W I L L R E V I V E W H E N S H E R E A D S B O O K I N F R O N T O F T H E L A K E D O N T L E T T A K E T H E B O X O U T</color>";
            var ok8 =  Application.systemLanguage == SystemLanguage.Japanese? "捨てる" : "Discard";
            var no8 =  Application.systemLanguage == SystemLanguage.Japanese? "やめる" : "Cancel";
            // Same discard-only flow as Memo1, with its own confirmation text.
            FindObjectOfType<ConfirmPanel>().OpenConfirm(message8, ok8,no8,
                (r)=>
                {
                    if(r)
                    {
                        ilp.gameObject.SetActive(false);
                        UserData.Instance.RemoveItem(ItemKey);
                        ilp.gameObject.SetActive(true);
                        FindObjectOfType<MessagePanel>().SendMessage("PlayMessage", 
                            Application.systemLanguage == SystemLanguage.Japanese? 
                            "メモ2を捨てました。" : 
                            "You discard Memo 2.");
                    }
                });
            break;
        // The Nameless book has two outcomes, depending on whether an OpenLock keyed
        // "NamelessCult" (not "Nameless") is within 10 units of the main camera.
        case "Nameless":
            var message9 = Application.systemLanguage == SystemLanguage.Japanese? 
                "<color=#F70>黒の書</color>\n読めないが、ページをめくっただけでもめまいがする…\nメモがはさまれている。\n<color=BBB>しんじつ を その め に うつせ</color>" : 
                "<color=#F70>Nameless Cult</color>\nYou can not read, but you feel dizzy when you turn pages.\nIt has memo inside.It says...\n<color=BBB>L O O K T R U T H</color>";
            var ok9 =  Application.systemLanguage == SystemLanguage.Japanese? "読む" : "Read";
            var no9 =  Application.systemLanguage == SystemLanguage.Japanese? "やめる" : "Cancel";
            FindObjectOfType<ConfirmPanel>().OpenConfirm(message9, ok9, no9,
                (r)=>
                {
                    if(r)
                    {
                        var locks = FindObjectsOfType<OpenLock>();
                        foreach(var ol in locks)
                        {
                            if(ol.ItemKey == "NamelessCult" && Vector3.Distance(Camera.main.transform.position,  ol.transform.position) < 10)
                            {
                                // Near that lock the bad ending starts with the lock's transform;
                                // the item, SAN and vision timer are left unchanged on this path.
                                GameController.Instance.BadEndEventControll(ol.transform);
                                return;
                            }
                        }
                        // Away from the lock the book behaves like Eibon: blackout, one SAN step,
                        // then a message after 0.5 seconds; the book is kept.
                        FindObjectOfType<BlackoutFilm>().SetVisible(true);
                        // Counts down in UserData; PhantomVision shows while it is above zero.
                        UserData.Instance.NamelessCultEye = 30f;
                        UserData.Instance.GainSAN(1);
                        AsyncManager.AddDelayedAction(0.5f, 
                            ()=>
                            {
                                FindObjectOfType<BlackoutFilm>().SetVisible(false);
                                FindObjectOfType<MessagePanel>().SendMessage("PlayMessage", Application.systemLanguage == SystemLanguage.Japanese? 
                                    "吐き気がする…" : 
                                    "Be sick...");
                            });
                    }
                });
            break;
        // Red Water is consumed and calls RecoverSAN, which takes no amount.
        case "RedWater":
            var message10 = Application.systemLanguage == SystemLanguage.Japanese? 
                "<color=#F70>赤い水</color>\n成分のわからない、赤い水。とろみがあり、無臭。" : 
                "<color=#F70>Red Water</color>\nYou can not recognize components. It has thickened and odorless.";
            var ok10 =  Application.systemLanguage == SystemLanguage.Japanese? "飲む" : "Drink";
            var no10 =  Application.systemLanguage == SystemLanguage.Japanese? "やめる" : "Cancel";
            FindObjectOfType<ConfirmPanel>().OpenConfirm(message10, ok10,no10,
                (r)=>
                {
                    if(r)
                    {
                        ilp.gameObject.SetActive(false);
                        UserData.Instance.RemoveItem(ItemKey);
                        // The item is removed before RecoverSAN is called, and the list is
                        // reactivated after both changes.
                        UserData.Instance.RecoverSAN();
                        ilp.gameObject.SetActive(true);
                        FindObjectOfType<MessagePanel>().SendMessage("PlayMessage",  Application.systemLanguage == SystemLanguage.Japanese? 
                            "…？" : 
                            "...? What happened?");
                    }
                });
            break;
        // The Shovel is only useful at a dig spot, an OpenLock keyed "Shovel"; elsewhere the "no
        // meaning" message is shown and the Shovel is kept.
        case "Shovel":
            var message11 = Application.systemLanguage == SystemLanguage.Japanese? 
                "<color=#F70>シャベル</color>\n地面を掘り返す事ができる。" : 
                "<color=#F70>Shovel</color>\nIt seems you can dig the ground.";
            var ok11 =  Application.systemLanguage == SystemLanguage.Japanese? "使う" : "Use";
            var no11 = Application.systemLanguage == SystemLanguage.Japanese? "やめる" : "Cancel";
            FindObjectOfType<ConfirmPanel>().OpenConfirm(message11, ok11,no11,
                (r)=>
                {
                    if(r)
                    {
                        var locks = FindObjectsOfType<OpenLock>();
                        foreach(var ol in locks)
                        {
                            // A dig spot must be under 10 units from the main camera, the same
                            // range the keys use.
                            if(ol.ItemKey == "Shovel" && Vector3.Distance(Camera.main.transform.position,  ol.transform.position) < 10)
                            {
                                ilp.gameObject.SetActive(false);
                                UserData.Instance.RemoveItem(ItemKey);
                                // Success swaps the Shovel for the Nameless book within one list
                                // refresh.
                                UserData.Instance.AddNewItem("Nameless");
                                ilp.gameObject.SetActive(true);
                                FindObjectOfType<MessagePanel>().SendMessage("PlayMessage", Application.systemLanguage == SystemLanguage.Japanese? 
                                    "黒の書を手に入れた。" : 
                                    "You gained Nameless Cult.");
                                // Destroying the dig spot keeps later OpenLock scans from finding
                                // it, so the book can be dug up only once.
                                Destroy(ol.gameObject);
                                return;
                            }
                        }
                        FindObjectOfType<MessagePanel>().SendMessage("PlayMessage",  Application.systemLanguage == SystemLanguage.Japanese?
                            "ここでは意味がない。" : "There is no meaning here.");
                    }
                });
            break;
        // The Statue can only be discarded; no other effect is attached to it.
        case "Statue":
            var message12 =  Application.systemLanguage == SystemLanguage.Japanese?
                "<color=#F70>奇妙な像</color>\n人の形をした像。何に使うのか、よくわからない。" : 
                "<color=#F70>Eldrich Statue</color>\nThe statue that looks like human. I have no idea about it.";
            var ok12 =  Application.systemLanguage == SystemLanguage.Japanese? "捨てる" : "Discard";
            var no12 =  Application.systemLanguage == SystemLanguage.Japanese? "やめる" : "Cancel";
            FindObjectOfType<ConfirmPanel>().OpenConfirm(message12, ok12,no12,
                (r)=>
                {
                    if(r)
                    {
                        ilp.gameObject.SetActive(false);
                        // Removing the item between the two SetActive calls refreshes the list the
                        // same way the other discard cases do.
                        UserData.Instance.RemoveItem(ItemKey);
                        ilp.gameObject.SetActive(true);
                        FindObjectOfType<MessagePanel>().SendMessage("PlayMessage", 
                            Application.systemLanguage == SystemLanguage.Japanese? 
                            "奇妙な像を捨てました。" : 
                            "You discard Eldrich Statue.");
                    }
                });                
            break;
        // Reading Worm keeps the book, drops HP to 1 and calls RecoverSAN, so it trades health for
        // sanity.
        case "Worm":
            var message13 = Application.systemLanguage == SystemLanguage.Japanese? 
                "<color=#F70>虫の書</color>\n読めないが、ページをめくっただけでもめまいがする…\nメモがはさまれている。\n<color=BBB>ち を きよめよ</color>" : 
                "<color=#F70>The Secret of Worm</color>\nYou can not read, but you feel dizzy when you turn pages.\nIt has memo inside.It says...\n<color=BBB>C L E A N S E Y O U R B L O O D</color>";
            var ok13 =  Application.systemLanguage == SystemLanguage.Japanese? "読む" : "Read";
            var no13 =  Application.systemLanguage == SystemLanguage.Japanese? "やめる" : "Cancel";
            FindObjectOfType<ConfirmPanel>().OpenConfirm(message13, ok13, no13,
                (r)=>
                {
                    if(r)
                    {
                        FindObjectOfType<BlackoutFilm>().SetVisible(true);
                        // HeartList is cycled around the HP change so it shows the new value.
                        hl.gameObject.SetActive(false);
                        // HP is set to exactly 1 whatever it was before, e.g. 5 becomes 1 and 1
                        // stays 1.
                        UserData.Instance.SaveData.HP = 1;
                        UserData.Instance.RecoverSAN();
                        hl.gameObject.SetActive(true);
                        // As with the other books, the message is shown only after the 0.5-second
                        // blackout ends.
                        AsyncManager.AddDelayedAction(0.5f, 
                            ()=>{
                                FindObjectOfType<BlackoutFilm>().SetVisible(false);
                                FindObjectOfType<MessagePanel>().SendMessage("PlayMessage", Application.systemLanguage == SystemLanguage.Japanese? 
                                    "ひどい頭痛がする…" : 
                                    "Severe headache...");
                            });
                    }
                });
            break;
        }
    }

    /// <summary>
    /// Shared success message for Key1 and Key2; Key3 and the Shovel show none or their own text.
    /// </summary>
    void SayOpenLock()
    {
        FindObjectOfType<MessagePanel>().SendMessage("PlayMessage", Application.systemLanguage == SystemLanguage.Japanese? 
            "鍵を開けた。" : 
            "You opened the gate."); 
    }
}

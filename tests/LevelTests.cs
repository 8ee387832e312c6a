// The screens of the first level (inventory, item shop, skill shop, power bar),
// the chest, the follow camera, and the shooting manager.
using System;
using UnityEngine;
using Xunit;

public class LevelTests
{
    // A run into the level with these saved values (a character saved before).
    static void Level(params (string key, int value)[] prefs)
    {
        Play.Start("Scena_enter");
        // Play.Start resets the engine, which clears PlayerPrefs, and then runs the title. So the
        // saved values can go in only after it, and they must go in before Scena01 is built for
        // the level to pick them up.
        foreach (var p in prefs) PlayerPrefs.SetInt(p.key, p.value);
        Play.Load("Scena01");
    }

    // As the host's `cam N`: camN alone, then a frame.
    static void Cam(int n)
    {
        // Each of cam1 to cam5 must exist, because camera is read on every one of them. The frame
        // after the switch refills Engine.drawn: in these tests cam3 brings up the inventory, cam4
        // the item shop and cam5 the skill shop.
        for (int i = 1; i <= 5; i++) GameObject.Find("cam" + i).camera.enabled = i == n;
        Engine.Frame();
    }

    static bool On(int n) { return GameObject.Find("cam" + n).camera.enabled; }

    static TInventario Inv { get { return (TInventario)GameObject.Find("Player").GetComponent(typeof(TInventario)); } }

    /// <summary>
    /// Only elements drawn by the last frame count, and the text must match exactly.
    /// </summary>
    static int Count(string text) { return Engine.drawn.FindAll(e => e.text == text).Count; }

    // The inventory's grids: carried at the upper right, worn at the lower left.
    static bool Carried(string icon) { GuiElement e = Play.Find(icon); return e != null && e.rect.x >= 1024 * 0.55f - 1 && e.rect.y < 768 * 0.7f; }
    /// <summary>
    /// On the 1024 x 768 screen that Engine.Reset sets, an icon counts as carried when x ≥ 562.2
    /// (1024 × 0.55 − 1) and y &lt; 537.6 (768 × 0.7). It counts as worn when x &lt; 512 and y ≥
    /// 575 (768 × 0.75 − 1).
    /// </summary>
    static bool Worn(string icon) { GuiElement e = Play.Find(icon); return e != null && e.rect.x < 512 && e.rect.y >= 768 * 0.75f - 1; }

    static void Shown(params string[] texts) { foreach (string t in texts) Assert.True(Play.Find(t) != null, "not drawn: " + t); }

    [Fact]
    public void Inventory_EquipWearsTheItemAndRaisesTheStatus()
    {
        Level(("item1qtd", 1));
        Cam(3);
        Rect tabs = Play.Find("tab1").rect;
        // The click lands five sixths of the way down tab1's rect, not at its centre, and the test
        // expects tab3 to come up. The starting stats are 10, 10 and 10.
        Play.ClickAt(tabs.x + tabs.width / 2, tabs.y + tabs.height * 5 / 6);
        Shown("tab3", "HP :10", "Damage:10", "Armor:10");
        Assert.True(Carried("item01"));

        Play.Click("item01");
        Shown("Sword", "Equip", "Close");
        // The popup covers the help icon: a tap there opens no help page.
        Rect help = Play.Find("help").rect;
        // Only a point is clicked, not a drawn text, because the popup's own elements lie over the
        // same spot.
        Play.ClickAt(help.x + help.width / 2, help.y + help.height / 2);
        Assert.Null(Play.Find("Compositions"));
        Play.Click("Equip");
        Assert.True(Worn("item01"));
        Assert.Null(Play.Find("Equip"));
        // Wearing the sword raises HP from 10 to 13, Damage from 10 to 12 and Armor from 10 to 13,
        // and it saves item1uso as 1.
        Shown("HP :13", "Damage:12", "Armor:13");
        Assert.Equal(1, PlayerPrefs.GetInt("item1uso"));

        Play.Click("help");
        Shown("Compositions", "HP:", "Strength (70%) and vitality (30%).");
        // The help page has no OK button, so leaving it needs a second tap on the help icon's
        // spot.
        Assert.Null(Play.Find("OK"));
        Play.ClickAt(help.x + help.width / 2, help.y + help.height / 2);
        Assert.Null(Play.Find("Compositions"));

        // OK leaves the inventory: cam2 comes on, cam3 goes off, and the tabs are no longer drawn.
        Play.Click("OK");
        Assert.True(On(2));
        Assert.False(On(3));
        Assert.Null(Play.Find("tab3"));
    }

    [Fact]
    public void Inventory_OnlyOtherClassesComeOffAndEquippingReplacesTheSameClass()
    {
        // item01 to item03 are worn and item06 is only carried, so each item's popup can be
        // checked against its state.
        Level(("item1qtd", 1), ("item1uso", 1), ("item2qtd", 1), ("item2uso", 1), ("item3qtd", 1), ("item3uso", 1), ("item6qtd", 1));
        Cam(3);
        Assert.True(Worn("item01") && Worn("item02") && Worn("item03") && Carried("item06"));
        // Worn item01 and item02 offer neither Unequip nor Equip, only Close.
        foreach (string worn in new[] { "item01", "item02" })
        {
            Play.Click(worn);
            Shown("Close");
            Assert.Null(Play.Find("Unequip"));
            Assert.Null(Play.Find("Equip"));
        }
        // Close's lower edge lies over the worn item03: the tap closes the popup and opens no other.
        Rect close = Play.Find("Close").rect;
        // The tap falls 2 px above Close's lower edge, inside Close but over item03, so it tests
        // which of the two wins.
        Play.ClickAt(close.x + close.width / 2, close.y + close.height - 2);
        Assert.Null(Play.Find("Close"));

        Play.Click("item03");
        Play.Click("Unequip");
        Assert.True(Carried("item03"));
        Assert.Equal(0, PlayerPrefs.GetInt("item3uso"));

        // item06 replaces item01, which goes back to the carried grid. The saved flags change to
        // item1uso 0 and item6uso 1.
        Play.Click("item06");
        Play.Click("Equip");
        Assert.True(Worn("item06"));
        Assert.True(Carried("item01"));
        Assert.Equal(0, PlayerPrefs.GetInt("item1uso"));
        Assert.Equal(1, PlayerPrefs.GetInt("item6uso"));
    }

    [Fact]
    public void Inventory_ResetCharGivesANewCharacterInTheLevel()
    {
        // A rich saved character is loaded first, so that the reset below has something to wipe.
        Level(("grana", 500), ("item3qtd", 1), ("item3uso", 1), ("item4qtd", 3), ("poder2", 1));
        Cam(3);
        Assert.Equal(500, Inv.grana);
        Assert.True(Worn("item03") && Carried("item04"));
        Shown("poder02");

        // Clearing the prefs and loading Scena01 again, without the title, must give a fresh
        // character. That means 50 coins, no items, the catalog's item 4 back to a quantity of 0,
        // only poder01 selected and five empty power slots.
        PlayerPrefs.DeleteAll();
        Play.Load("Scena01");
        Cam(3);
        Assert.Equal(50, Inv.grana);
        Assert.Null(Play.Find("item03"));
        Assert.Null(Play.Find("item04"));
        // 24 elements drawn as pw00 are expected in the fresh state.
        Assert.Equal(24, Count("pw00"));
        Assert.Equal(0, TGameManager.instance.GetItemById(4).qtd);
        Shown("poder01sel");
        Assert.Equal(5, Count("PlayerPoder.slotEmpty"));
    }

    [Fact]
    public void ItemShop_BuyTakesThePriceAndTheItemLeavesTheOffer()
    {
        Level();
        Cam(4);
        Play.Click("item02");
        // A new character has 50 coins, so buying the $40 Armor leaves 10, and that value is saved
        // to grana as well.
        Shown("Armor", "Price: $40");
        Play.Click("Buy");
        Assert.Equal(10, Inv.grana);
        Assert.Equal(10, PlayerPrefs.GetInt("grana"));
        // A bought item leaves the offer while the rest (item01, item04) stay on show.
        Assert.Null(Play.Find("item02"));
        Shown("item01", "item04");

        Play.Click("OK");
        Assert.True(On(2));
        Assert.False(On(4));
        Assert.Null(Play.Find("Buy"));
        // The purchase shows up in the inventory, in its carried grid.
        Cam(3);
        Assert.True(Carried("item02"));
    }

    [Fact]
    public void ItemShop_RefusesWithTheReasonAndPricesTheAmuletByLevel()
    {
        // The saved values are 35 coins, 9 of item04 and level 3, chosen to hit each refusal in
        // turn.
        Level(("grana", 35), ("item4qtd", 9), ("level", 3));
        Cam(4);
        Play.Click("item06");
        Shown("Great Sword", "Required level: 5");
        Play.Click("Buy");
        // The refusal keeps the popup and the item on show.
        Shown("You need level 5", "item06");

        Play.Click("item02");
        Play.Click("Buy");
        Shown("Not enough coins", "item02");
        // A refused buy must not touch the coins.
        Assert.Equal(35, Inv.grana);

        Play.Click("item04");
        Play.Click("Buy");
        // item04 costs 5 here: 35 − 5 = 30, and its quantity goes from 9 to 10.
        Assert.Equal(30, Inv.grana);
        Assert.Equal(10, PlayerPrefs.GetInt("item4qtd"));
        Play.Click("item04");
        Play.Click("Buy");
        // At 10 the buy is refused with the cap named. Neither the coins nor the quantity change.
        Shown("Max amount is 10");
        Assert.Equal(30, Inv.grana);
        Assert.Equal(10, PlayerPrefs.GetInt("item4qtd"));

        Play.Click("item05");
        // At level 3 the Amulet is expected at $75.
        Shown("Amulet", "Price: $75");
    }

    [Fact]
    public void SkillShop_LearnMakesThePowerLearnedAndThePowerBarShowsIt()
    {
        Level();
        Cam(5);
        Play.Click("poder02");
        // Picking a power also draws its selected icon, poder02sel.
        Shown("Ice Shard", "Price: $40", "poder02sel");
        Play.Click("Learn");
        // The new character's 50 coins less the $40 price leave 10, and poder2 is saved as
        // learned.
        Assert.Equal(10, Inv.grana);
        Assert.Equal(1, PlayerPrefs.GetInt("poder2"));
        Assert.Null(Play.Find("Learn"));

        // OK from the skill shop goes to cam1, unlike the other two screens, whose OK goes to
        // cam2.
        Play.Click("OK");
        Assert.True(On(1));
        Assert.False(On(5));
        Assert.Equal(1, Count("poder02"));
        // The learned power sits in the power bar, below 537.6 (768 × 0.7), and it takes one of
        // the five empty slots, which leaves 4.
        Assert.True(Play.Find("poder02").rect.y > 768 * 0.7f);
        Assert.Equal(4, Count("PlayerPoder.slotEmpty"));
    }

    [Fact]
    public void SkillShop_RefusesALearnedPowerAndTellsWhyNot()
    {
        Level();
        Cam(5);
        Play.Click("poder01");
        // The expected message has two spaces after "already", and it must match as drawn.
        Shown("Fireball", "You already  have learned this skill");
        Assert.Null(Play.Find("Learn"));

        Play.Click("poder04");
        Play.Click("Learn");
        // poder04 costs more than the 50 coins a new character has.
        Shown("Not enough coins");

        Play.Click("poder06");
        Shown("Meteor", "Required level: 5");
        Play.Click("Learn");
        Shown("You need level 5");

        // None of the three refusals costs coins or fills a slot.
        Assert.Equal(50, Inv.grana);
        Assert.Equal(5, Count("PlayerPoder.slotEmpty"));
    }

    [Fact]
    public void PowerBar_SixSlotsShowTheLearnedPowersAndLogAClick()
    {
        Level(("poder3", 1));
        // Right after Scena01 loads, the last frame drew exactly these six elements in this order
        // and nothing else. Slot 0 shows the selected poder01, and slot 2 shows the learned
        // poder03.
        Assert.Equal(new[] { "poder01sel", "PlayerPoder.slotEmpty", "poder03", "PlayerPoder.slotEmpty", "PlayerPoder.slotEmpty", "PlayerPoder.slotEmpty" },
            Engine.drawn.ConvertAll(e => e.text).ToArray());
        Rect[] r = Engine.drawn.ConvertAll(e => e.rect).ToArray();
        // Slots i and i + 3 share a column, giving two rows of three. The second row has the
        // greater y, so it lies lower on the GUI, whose origin is at the top left.
        for (int i = 0; i < 6; i++) Assert.Equal(r[i % 3].x, r[i].x);
        Assert.True(r[0].y == r[2].y && r[3].y == r[5].y && r[3].y > r[0].y);

        Play.Click("poder03");
        // The test expects a click on a learned slot to log a line starting with " clicou" and the
        // exact line " contem".
        Assert.Contains(Engine.log, l => l.StartsWith(" clicou"));
        Assert.Contains(" contem", Engine.log);

        Engine.log.Clear();
        // The log is cleared first so that only this click's lines count. The point lies 1 px
        // right of slot 0's left edge and 1 px above its top, just outside the slot, so " clicou"
        // is logged but " contem" is not.
        Play.ClickAt(r[0].x + 1, r[0].y - 1);
        Assert.Contains(Engine.log, l => l.StartsWith(" clicou"));
        Assert.DoesNotContain(" contem", Engine.log);
    }

    [Fact]
    public void Chest_PaysItsCoinsOnceSavesThemAndGoes()
    {
        Level();
        GameObject bau = GameObject.Find("chest");
        Collider player = (Collider)GameObject.Find("Player").GetComponent(typeof(Collider));
        // The Player's collider is reported in the chest's trigger for one frame only, because
        // Engine.Frame clears the list.
        Engine.Trigger(bau, player);
        Engine.Frame();
        GuiElement label = Engine.drawn.Find(e => e.kind == "Label" && e.text.EndsWith(" coins"));
        Assert.NotNull(label);
        // The label is cut between the "+" and the 6 characters of " coins": "+37 coins" has
        // length 9, so Substring(1, 2) gives "37". The next line checks the format.
        int n = int.Parse(label.text.Substring(1, label.text.Length - 7));
        Assert.Equal("+" + n + " coins", label.text);
        Assert.InRange(n, 25, 49);
        // The coins are the new character's 50 plus the chest's amount, both in the inventory and
        // in the saved grana.
        Assert.Equal(50 + n, Inv.grana);
        Assert.Equal(50 + n, PlayerPrefs.GetInt("grana"));
        Assert.Contains("AudioSource plays Bau", Engine.log);

        // A second stay in the trigger pays nothing and plays no second sound.
        Engine.Trigger(bau, player);
        Engine.Frame();
        Assert.Equal(50 + n, PlayerPrefs.GetInt("grana"));
        Assert.Single(Engine.log.FindAll(l => l == "AudioSource plays Bau"));

        // The chest is still there 2.5 s after the second trigger frame and gone 0.6 s later.
        Engine.Run(2.5f);
        Assert.NotNull(GameObject.Find("chest"));
        Engine.Run(0.6f);
        Assert.Null(GameObject.Find("chest"));
    }

    [Fact]
    public void FollowCamera_SettlesBehindAndAboveThePlayerLookingAtIt()
    {
        Level();
        Transform player = GameObject.Find("Player").transform;
        player.position = new Vector3(3, 1, 2);
        // The player is moved once, and 5 s of frames give the camera time to settle.
        Engine.Run(5);
        Transform cam = GameObject.Find("Main Camera").transform;
        Vector3 d = player.position - cam.position;
        Assert.True(d.z > 0);
        // With d = player − camera, d.z > 0 puts the camera behind on z. The horizontal distance
        // √(dx² + dz²) is about 10, and −d.y ≈ 5 means the camera sits about 5 above.
        Assert.InRange(Math.Sqrt(d.x * d.x + d.z * d.z), 9.9, 10.1);
        Assert.InRange(-d.y, 4.9, 5.1);
        Vector3 f = cam.forward;
        // The cosine between the camera's forward vector and the direction to the player is about
        // 1, so the camera looks straight at the player.
        Assert.InRange((f.x * d.x + f.y * d.y + f.z * d.z) / d.magnitude, 0.999, 1.001);
    }

    // Shooting: no scene, an origin at (1, 2, 3) facing +x, a manager and prefabs made here.
    static TShootManager Shooter(out Transform origin)
    {
        // Only the engine is reset here, not TGameManager.instance, and no scene is loaded. So all
        // that exists is what these helpers make.
        Engine.Reset();
        origin = new GameObject("origin").transform;
        origin.position = new Vector3(1, 2, 3);
        // A yaw of 90° turns the forward vector from +z to +x.
        origin.rotation = Quaternion.Euler(0, 90, 0);
        return (TShootManager)new GameObject("shooter").AddComponent(typeof(TShootManager));
    }

    /// <summary>
    /// A prefab is a plain object with TImpact and a Rigidbody. Its copies are found under the name
    /// plus "(Clone)".
    /// </summary>
    static Rigidbody Prefab(string name)
    {
        GameObject go = new GameObject(name);
        go.AddComponent(typeof(TImpact));
        return (Rigidbody)go.AddComponent(typeof(Rigidbody));
    }

    static TImpact Impact(Component c) { return (TImpact)c.GetComponent(typeof(TImpact)); }

    /// <summary>
    /// Vectors count as equal when they lie within 1e-4 of each other.
    /// </summary>
    static void Near(Vector3 want, Vector3 got) { Assert.True((want - got).magnitude < 1e-4f, "want " + want + ", got " + got); }

    [Fact]
    public void Atira_LeavesACopyAtTheOriginCarryingTheAttack()
    {
        Transform origin;
        TShootManager shooter = Shooter(out origin);
        shooter.projectile2 = Prefab("bolt");
        // One attack carries its own prefab. The other names the shooter's projectile2 by number.
        TAtaqueStruct given = new TAtaqueStruct { projectile = Prefab("arrow"), transfOrigem = origin, speed = 2 };
        TAtaqueStruct byNumber = new TAtaqueStruct { projetil = 2, transfOrigem = origin, speed = 5 };
        shooter.Atira(given);
        shooter.Atira(byNumber);
        foreach (var shot in new[] { ("arrow(Clone)", given), ("bolt(Clone)", byNumber) })
        {
            GameObject copy = GameObject.Find(shot.Item1);
            Assert.NotNull(copy);
            Near(origin.position, copy.transform.position);
            // The expected velocity is 3 × speed along +x: speed 2 gives (6, 0, 0) and speed 5
            // gives (15, 0, 0).
            Near(new Vector3(shot.Item2.speed * 3, 0, 0), ((Rigidbody)copy.GetComponent(typeof(Rigidbody))).velocity);
            // Assert.Same requires the very attack object that was passed in, not a copy.
            Assert.Same(shot.Item2, Impact(copy.transform).ataqueStruct);
        }
    }

    [Fact]
    public void Atira_ARayGoesAfterTwoSecondsOthersAfterFourAndANumberWithNoProjectileFiresNothing()
    {
        Transform origin;
        TShootManager shooter = Shooter(out origin);
        shooter.projectile1 = Prefab("ray");
        // Numbers 3 and 4 have no prefab set on the shooter, so neither call makes anything.
        // Neither falls back on projectile1.
        shooter.Atira(new TAtaqueStruct { projetil = 3, transfOrigem = origin, speed = 1 });
        shooter.Atira(new TAtaqueStruct { projetil = 4, tipo = 1, transfOrigem = origin, speed = 1 });
        Assert.Null(GameObject.Find("ray(Clone)"));

        shooter.Atira(new TAtaqueStruct { projetil = 1, tipo = 1, transfOrigem = origin, speed = 1 });
        shooter.Atira(new TAtaqueStruct { projectile = Prefab("ball"), tipo = 2, transfOrigem = origin, speed = 1 });
        // Both shots are made at time 0. Run(1.9f) runs 95 frames of 0.02 s, and the extra 0.1 s
        // reaches 2.0 s, when the ray is gone.
        Engine.Run(1.9f);
        Assert.NotNull(GameObject.Find("ray(Clone)"));
        Engine.Run(0.1f);
        Assert.Null(GameObject.Find("ray(Clone)"));
        // The ball, with tipo 2, lasts until 4.0 s: it is present at 3.9 s and gone at 4.0 s.
        Engine.Run(1.9f);
        Assert.NotNull(GameObject.Find("ball(Clone)"));
        Engine.Run(0.1f);
        Assert.Null(GameObject.Find("ball(Clone)"));
    }

    [Fact]
    public void AtivaShield_RaisesAShieldWhoseDomeCarriesTheAttack()
    {
        Transform origin;
        TShootManager shooter = Shooter(out origin);
        GameObject shield = new GameObject("shield");
        GameObject dome = new GameObject("Dometracks");
        // The dome is a child, so the shield's copy must bring a Dometracks child of its own.
        dome.transform.parent = shield.transform;
        dome.AddComponent(typeof(TImpact));
        shooter.shield = shield.transform;

        TAtaqueStruct attack = new TAtaqueStruct { tipo = 3 };
        Transform copy = shooter.AtivaShield(origin, attack);
        Assert.Equal("shield(Clone)", copy.name);
        Near(origin.position, copy.position);
        Transform copyDome = copy.FindChild("Dometracks");
        Assert.NotNull(copyDome);
        Assert.Same(attack, Impact(copyDome).ataqueStruct);
        // The prefab's own dome gets no attack; only the copy's does.
        Assert.Null(Impact(dome.transform).ataqueStruct);
    }
}

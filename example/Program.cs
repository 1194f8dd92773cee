/*
 * Top-level statements drive one scripted session. Each Step runs its action, lets Host run two
 * frames, then prints the active objects, the money, and the menu, shop or game details found in
 * whichever scene is now loaded. The steps depend on their order for two reasons: lookups go by
 * type in the current scene, and PlayerPrefs and LANRIDORVariables keep their state from one step
 * to the next.
 */
using System;
using System.Linq;
using BraroLia;
using BraroLia.LanridorShop.SkillsShop;
using BraroLia.Localization;
using UnityEngine;
using UnityEngine.UI;

// Plays one path through the menu, two levels and the shop, printing after each step what a player
// would see.
Step("The menu opens and the cloud load ends", () => Host.Open("Menu"));
Step("Start", () => Find<MenuManager>().OnBtnStart());
Step("Level 1 is picked", () => Find<MenuManager>().levelButtons[0].LoadLevel());
// Ten frames at Host's default 0.1 s each add 1.0 to Time.time at timeScale 1, and Step's own two
// frames then add 0.2 more.
Step("The player's torpedo runs for a second", () => Host.Frames(10));
// The collider goes in as the message argument, as the engine passes the other collider to
// OnTriggerEnter; Ship looks it up in the Game scene by object name.
Step("Its auto-aim meets the enemy ship", () => Find<TorpedeAutoAim>().gameObject.SendMessage("OnTriggerEnter", Ship("shipEnemy")));
Step("It hits the enemy ship", () => Find<Torpeda>().gameObject.SendMessage("OnTriggerEnter", Ship("shipEnemy")));
Step("Low health is warned of for 11 seconds", () =>
{
    WarningSound.Instance.AddWarning(WarningSound.WarningType.lowHp);
    // 110 frames at 0.1 s make the 11 seconds of the title; the warning is added first, so it is
    // in place for all of them.
    Host.Frames(110);
});
Step("Win", () => Find<GameManager>().DelayedWin(1));
Step("Next level", () => Find<GameManager>().ButtonNextLevel());
Step("Lose", () => Find<GameManager>().Lose());
Step("Restart", () => Find<GameManager>().ButtonRestart());
Step("Main menu", () => Find<GameManager>().ButtonMainMenu());
Step("Nautilus is bought", () => Find<LanridorSkillsShop>().characterSlots[0].BuyCharacter());
Step("Nautilus is picked in the shop", () => Find<LanridorSkillsShop>().ShowCharacter(0));
Step("Its speed is upgraded", () => Find<LanridorSkillsShop>().skillSlots[0].Upgrade());
Step("Triton is bought with too little money", () => Find<LanridorSkillsShop>().characterSlots[1].BuyCharacter());

// Returns the instance the current scene holds, so a step's target changes once an earlier step
// has switched scenes.
static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

static Collider Ship(string name) => GameObject.Find(name).GetComponent<Collider>();

static void Step(string title, Action action)
{
    Console.WriteLine("== " + title);
    action();
    // One frame to load a scene that the step asked for, one to show it.
    Host.Frames(2);
    string Shown(GameObject o) => o.activeInHierarchy ? "shown" : "hidden";
    // Joins the texts of every Text on the component's object and below it, and drops empty ones,
    // so unset placeholders add nothing.
    string Texts(Component c) => string.Join(" ", c.GetComponentsInChildren<Text>().Select(t => t.text).Where(t => t != ""));
    // Inactive objects are left out, so an object counts as shown by its name alone: any name
    // starting with popup, plus canvasLoading. Money reads %MONEY% from LANRIDORVariables, which
    // falls back to PlayerPrefs while the variable is unset.
    Console.WriteLine("   popups shown: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<Transform>()
        .Select(t => t.gameObject.name).Where(n => n.StartsWith("popup") || n == "canvasLoading")) + "; money " + LANRIDORVariables.Instance.GetInt("%MONEY%"));
    MenuManager menu = Find<MenuManager>();
    if (menu && menu.popupLevels.activeSelf)
        Console.WriteLine("   levels: " + string.Join(" | ", menu.levelButtons.Select(b =>
            b.title.GetComponent<Text>().text + (b.textLevelNumber.text == "" ? " locked" : " stars " + b.starsOpened.Count(s => s.activeSelf)))));
    if (menu)
    {
        // There is no null check because Scenes builds the shop in the same Menu scene as
        // MenuManager, so a menu implies a shop.
        LanridorSkillsShop shop = Find<LanridorSkillsShop>();
        Console.WriteLine("   shop: " + string.Join(" | ", shop.characterSlots.Select(s => Texts(s) + " buy " + Shown(s.buttonBuyItem))));
        Console.WriteLine("   skills: " + string.Join(" | ", shop.skillSlots.Select(s =>
            Texts(s) + " level " + s.levelIndicators.Count(i => i.sprite.name == "levelActive") + " upgrade " + Shown(s.buyButton))));
    }
    GameManager game = Find<GameManager>();
    if (game)
    {
        // A star counts only when it is active in hierarchy, so the stars under the win popup read
        // 0 until the popup itself is shown.
        Console.WriteLine("   stars lit: " + game.starsEnabled.Count(s => s.activeInHierarchy) + "; level " + PlayerPrefs.GetInt("levelCurrent")
            + "; health: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<Health>().Select(h => h.gameObject.name + " " + h.currentHealth)));
        Torpeda torpedo = Find<Torpeda>();
        // Position and angles print with two decimals through Vector3's ToString, and the angles
        // are Euler degrees from 0 to 360.
        if (torpedo) Console.WriteLine("   torpedo at " + torpedo.transform.position + " heading " + torpedo.transform.eulerAngles);
    }
}

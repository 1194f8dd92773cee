/*
 * Tests the skills shop in the menu scene: buying characters and upgrading their skills with the
 * money held in LANRIDORVariables. OpenWithMoney sets the money after the scene opens and runs one
 * frame. The tests then act on character and skill slots and check money, ownership and level
 * prefs, shown texts, sprite names, popups and log lines.
 */
using System.Linq;
using BraroLia;
using BraroLia.LanridorShop.SkillsShop;
using BraroLia.Localization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : SceneTest
{
    static LanridorSkillsShop Shop => Find<LanridorSkillsShop>();

    /// <summary>
    /// Reads the text that the localizator's object displays.
    /// </summary>
    static string Shown(LANRIDORTextLocalizator label) => label.GetComponent<Text>().text;

    static void OpenWithMoney(int money)
    {
        Host.Open("Menu");
        LANRIDORVariables.Instance.SaveVariable("%MONEY%", money);
        Host.Frames(1);
    }

    [Fact]
    public void BuyingACharacterTakesItsCostOrOpensTheNoMoneyPopup()
    {
        // Counts BUY events; the listener is removed right after the two purchases so it counts
        // only those.
        int buys = 0;
        System.Action onBuy = () => buys++;
        LanridorEventManager.AddEventListener(LanridorEvent.BUY, onBuy);
        OpenWithMoney(100);
        LanridorCharacterSlot slot = Shop.characterSlots[0];
        Assert.Equal("Nautilus", Shown(slot.titleText));
        Assert.Equal("60", Shown(slot.costText));

        // Worked: 100 − 60 = 40 after the first buy; buying the owned character again changes
        // nothing, so there is one event, one analytics line and one ad.
        slot.BuyCharacter();
        slot.BuyCharacter();
        LanridorEventManager.RemoveEventListener(LanridorEvent.BUY, onBuy);
        Assert.Equal(40, PlayerPrefs.GetInt("%MONEY%"));
        Assert.Equal(1, PlayerPrefs.GetInt("NAUTILUS_HAS_CHARACTER"));
        Assert.False(slot.buttonBuyItem.activeSelf);
        Assert.Equal(1, buys);
        Assert.Equal(1, Logged("analytics: Buy Item (value=NAUTILUS)"));
        Assert.Equal(1, Logged("ad: buyitem"));

        // The second character is expected to cost more than the 40 left, so the money stays and
        // the no-money popup opens.
        Shop.characterSlots[1].BuyCharacter();
        Assert.Equal(40, PlayerPrefs.GetInt("%MONEY%"));
        Assert.True(Find<MenuManager>().popupNoMoney.activeSelf);

        // Reopening reads ownership back from NAUTILUS_HAS_CHARACTER, so the buy button stays
        // hidden.
        Host.Open("Menu");
        Assert.False(Shop.characterSlots[0].buttonBuyItem.activeSelf);
    }

    [Fact]
    public void UpgradingASkillTakesTheNextLevelsCost()
    {
        PlayerPrefs.SetInt("NAUTILUS_HAS_CHARACTER", 1);
        OpenWithMoney(100);
        LanridorSkillSlot slot = Shop.skillSlots[0];
        Assert.Equal("Speed", Shown(slot.descriptionText));
        Assert.Equal("20", Shown(slot.costText));
        Assert.Equal("iconSpeed", slot.skillIcon.sprite.name);
        // At speed level 1 the first indicator is active, three more can be bought and the fifth
        // is disabled.
        Assert.Equal(new[] { "levelActive", "levelAvailable", "levelAvailable", "levelAvailable", "levelDisabled" },
            slot.levelIndicators.Select(i => i.sprite.name));

        // Worked: 100 − 20 = 80, the level goes from 1 to 2, and the next cost shown becomes 30.
        slot.Upgrade();
        Host.Frames(1);
        Assert.Equal(80, PlayerPrefs.GetInt("%MONEY%"));
        Assert.Equal(2, PlayerPrefs.GetInt("NAUTILUS_SPEED_LEVEL"));
        Assert.Equal("30", Shown(slot.costText));
        Assert.Equal(1, Logged("analytics: Upgrade (NAUTILUS_SPEED=2)"));
        Assert.Equal(1, Logged("ad: upgrade"));
    }

    [Fact]
    public void NothingIsUpgradedWithoutMoneyAtMaxLevelOrForACharacterNotBought()
    {
        PlayerPrefs.SetInt("NAUTILUS_HAS_CHARACTER", 1);
        PlayerPrefs.SetInt("NAUTILUS_ARMOR_LEVEL", 9);
        OpenWithMoney(5);
        GameObject noMoney = Find<MenuManager>().popupNoMoney;

        // With 5 money the upgrade costing 20 fails: the level stays 1 and the no-money popup
        // opens.
        Shop.skillSlots[0].Upgrade();
        Assert.Equal(1, PlayerPrefs.GetInt("NAUTILUS_SPEED_LEVEL"));
        Assert.True(noMoney.activeSelf);

        noMoney.SetActive(false);
        // Armor saved at level 9 is expected to be the top level, so its buy button is hidden and
        // Upgrade does nothing.
        LanridorSkillSlot maxed = Shop.skillSlots[1];
        Assert.False(maxed.buyButton.activeSelf);
        maxed.Upgrade();
        Assert.False(noMoney.activeSelf);
        Assert.Equal(5, PlayerPrefs.GetInt("%MONEY%"));
        Assert.Equal(0, Logged("Upgrade   NAUTILUS_ARMOR   3"));

        // The second character is not bought, so its skills offer no buy button.
        Shop.ShowCharacter(1);
        Assert.False(Shop.skillSlots[0].buyButton.activeSelf);
    }
}

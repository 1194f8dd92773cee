/*
 * Shop row for one character skill. ShowSkill binds a CharacterSkill and an index, UpdateLevels
 * draws the level pips and the price of the next upgrade, and Upgrade spends %MONEY% through
 * CharacterSkill.Upgrade before redrawing. The index picks the icon, the SkillBalance cost table
 * and the cost variable name, so all three lists must share the same order.
 */
using BraroLia;
using BraroLia.LanridorShop;
using BraroLia.Localization;
using GBNHZ;
using UnityEngine;
using UnityEngine.UI;

public class LanridorSkillSlot : MonoBehaviour {
    public Sprite activeLevel;
    public Sprite availableLevel;
    public Sprite disabledLevel;
    public Image skillIcon;
    public Image[] levelIndicators;
    public LANRIDORTextLocalizator descriptionText;
    public LANRIDORTextLocalizator costText;
    public GameObject buyButton;
    public GameObject costObject;

    private CharacterSkill skill;
    private SkillBalance balance;
    private string varCost;
    private string varDescription;
    private bool upgradeable;

    private void Start() { }
    private void Update() { }
    public void ShowSkill(CharacterSkill characterSkill, int index, bool canUpgrade) {
        skillIcon.sprite = LanridorSkillsIcons.Instance.icons[index];
        this.upgradeable = canUpgrade;
        this.skill = characterSkill;
        balance = LanridorShopBalance.Instance.skills[index];
        this.varCost = "%SKILL_COST_" + index + "%";
        this.varDescription = skill.skillName;
        this.descriptionText.textKey = varDescription;
        UpdateLevels();
    }

    void UpdateLevels() {
        buyButton.SetActive(skill.currentLevel < skill.maxLevel && upgradeable);
        costObject.SetActive(skill.currentLevel < skill.maxLevel && upgradeable);
        if (skill.currentLevel < skill.maxLevel) {
            // costs is indexed by the current level, so costs[2] is the price of going from level
            // 2 to 3, and the table needs at least maxLevel entries.
            LANRIDORVariables.Instance.SetVariable(varCost, balance.costs[skill.currentLevel]);
            costText.textKey = varCost;
        }

        // With currentLevel 2 and maxLevel 5, pips 0 and 1 are active, pips 2 to 4 are available,
        // and any pip from 5 on is disabled.
        for (int i = 0; i < levelIndicators.Length; i++) {
            if (i < skill.currentLevel) {
                levelIndicators[i].sprite = activeLevel;
            } else if (i < skill.maxLevel) {
                levelIndicators[i].sprite = availableLevel;
            } else {
                levelIndicators[i].sprite = disabledLevel;
            }
        }
    }

    public void Upgrade() {
        if (skill.currentLevel < skill.maxLevel) {
            int MONEY = LANRIDORVariables.Instance.GetInt("%MONEY%");
            int COST = balance.costs[skill.currentLevel];

            if (MONEY >= COST) {
                LANRIDORVariables.Instance.SaveVariable("%MONEY%", MONEY - COST);
                this.skill.Upgrade();
                LanridorEventManager.TriggerEvent(LanridorEvent.BUY);
                GBNHZshow.Instance.Show("upgrade");
            } else {
                LanridorEventManager.TriggerEvent(LanridorEvent.NO_MONEY);
            }
        }
        // Redraws even when nothing was bought, so the price and pips always match the saved
        // level.
        UpdateLevels();
    }
}

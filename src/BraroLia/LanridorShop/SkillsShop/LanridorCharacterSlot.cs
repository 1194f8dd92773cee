/*
 * Shop slot for buying one character. SetCharacterBalance binds the slot to a CharacterBalance and
 * must run before BuyCharacter or Show, since both read that balance. Ownership is the PlayerPrefs
 * flag named by varHasCharacter, and the price is taken from the shared %MONEY% variable.
 */
using BraroLia.Localization;
using UnityEngine;
using GBNHZ;

namespace BraroLia.LanridorShop.SkillsShop {
    public class LanridorCharacterSlot : MonoBehaviour {
        public LANRIDORTextLocalizator titleText;
        public LANRIDORTextLocalizator costText;
        public GameObject buttonBuyItem;
        public CharacterBalance character;

        public bool isBought { get; private set; }

        private void Start() { }

        private void Update() { }

        internal void SetCharacterBalance(CharacterBalance characterBalance) {
            this.character = characterBalance;
            this.titleText.textKey = character.name;
            this.costText.textKey = character.varCost;
            // Any nonzero stored value counts as owned, and a missing key reads as 0, which means
            // not bought.
            this.isBought = PlayerPrefs.GetInt(character.varHasCharacter) != 0;
            this.buttonBuyItem.SetActive(!isBought);
        }

        public void BuyCharacter() {
            // Buying an owned character does nothing; otherwise exactly one of BUY or NO_MONEY is
            // triggered.
            if (!isBought) {
                int MONEY = LANRIDORVariables.Instance.GetInt("%MONEY%");
                if (MONEY >= character.cost) {
                    LANRIDORVariables.Instance.SaveVariable("%MONEY%", MONEY - character.cost);
                    PlayerPrefs.SetInt(character.varHasCharacter, 1);

                    LANRIDORFlurry.Instance.pSetEventKeyVal("Buy Item", character.name);
                    GBNHZshow.Instance.Show("buyitem");

                    isBought = true;
                    buttonBuyItem.SetActive(!isBought);
                    LanridorEventManager.TriggerEvent(LanridorEvent.BUY);
                } else {
                    LanridorEventManager.TriggerEvent(LanridorEvent.NO_MONEY);
                }
            }
        }

        public void Show() {
            // Publishes the price under the same variable name that costText uses as its key.
            LANRIDORVariables.Instance.SetVariable(this.character.varCost, character.cost);
        }
    }
}

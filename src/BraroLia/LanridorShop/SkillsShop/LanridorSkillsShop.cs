using UnityEngine;

namespace BraroLia.LanridorShop.SkillsShop {
    /// <summary>
    /// The shop screen: hands each character slot its balance, and the skill slots the skills of the
    /// character picked. Buying and upgrading stay in the slots.
    /// </summary>
    public class LanridorSkillsShop : MonoBehaviour {
        public LanridorCharacterSlot[] characterSlots;
        public LanridorSkillSlot[] skillSlots;

        private void Start() {
            for (int i = 0; i < characterSlots.Length; i++) {
                characterSlots[i].SetCharacterBalance(LanridorShopBalance.Instance.characters[i]);
                characterSlots[i].Show();
            }
            ShowCharacter(0);
        }

        /// <summary>
        /// Called by a character's button; its skills can be upgraded once it is bought.
        /// </summary>
        public void ShowCharacter(int n) {
            string characterName = LanridorShopBalance.Instance.characters[n].name;
            SkillBalance[] skills = LanridorShopBalance.Instance.skills;
            for (int i = 0; i < skills.Length; i++) {
                CharacterSkill skill = new CharacterSkill(skills[i].skillName, characterName, skills[i].minLevel, skills[i].maxLevel);
                skillSlots[i].ShowSkill(skill, i, characterSlots[n].isBought);
            }
        }
    }
}

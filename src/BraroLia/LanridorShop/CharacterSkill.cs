/*
 * Holds one character's skill level and persists it in PlayerPrefs under
 * "<characterName>_<skillName>_LEVEL", so the level survives between sessions and shop screens.
 */
using System;
using UnityEngine;

namespace BraroLia.LanridorShop {
    [Serializable]
    public class CharacterSkill {
        public string skillName;
        public string characterName;
        public int minLevel;
        public int maxLevel;
        public int currentLevel;

        public string varSkillLevel;

        public CharacterSkill(string skillName, string characterName, int minLevel, int maxLevel) {
            this.skillName = skillName;
            this.characterName = characterName;
            this.minLevel = minLevel;
            this.maxLevel = maxLevel;
            this.varSkillLevel = characterName + "_" + skillName + "_LEVEL";

            // A key seen for the first time is seeded with minLevel, and a stored value is clamped
            // into range when it is read.
            if (!PlayerPrefs.HasKey(varSkillLevel)) {
                PlayerPrefs.SetInt(varSkillLevel, minLevel);
            }
            this.currentLevel = Mathf.Clamp(PlayerPrefs.GetInt(varSkillLevel), minLevel, maxLevel);
        }

        public void Upgrade() {
            // At maxLevel the clamp holds the level, so 5 with a max of 5 stays 5, yet it is still
            // saved and reported.
            this.currentLevel = Mathf.Clamp(this.currentLevel + 1, minLevel, maxLevel);
            PlayerPrefs.SetInt(varSkillLevel, currentLevel);

            LANRIDORFlurry.Instance.pSetEventNameKeyVal("Upgrade", characterName + "_" + skillName, currentLevel.ToString());
            Debug.Log("Upgrade   " + characterName + "_" + skillName + "   " + currentLevel);
        }
    }
}

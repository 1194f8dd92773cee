using UnityEngine;

namespace BraroLia.LanridorShop {
    /// <summary>
    /// The shop's prices: the characters for sale and the skills that each of them can upgrade.
    /// </summary>
    public class LanridorShopBalance : MonoBehaviour {
        private static LanridorShopBalance _instance;
        public static LanridorShopBalance Instance => _instance == null ? (_instance = FindObjectOfType<LanridorShopBalance>()) : _instance;

        public CharacterBalance[] characters;
        public SkillBalance[] skills;
    }
}

using UnityEngine;

namespace BraroLia.LanridorShop {
    /// <summary>
    /// The skills' icons, in the order of LanridorShopBalance.skills.
    /// </summary>
    public class LanridorSkillsIcons : MonoBehaviour {
        private static LanridorSkillsIcons _instance;
        public static LanridorSkillsIcons Instance => _instance == null ? (_instance = FindObjectOfType<LanridorSkillsIcons>()) : _instance;

        public Sprite[] icons;
    }
}

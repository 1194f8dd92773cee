using System;

namespace BraroLia.LanridorShop {
    [Serializable]
    public class SkillBalance {
        public string skillName;
        public int minLevel;
        public int maxLevel;
        /// <summary>
        /// costs[n] is the price of going from level n to level n + 1.
        /// </summary>
        public int[] costs;
    }
}

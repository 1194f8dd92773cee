using System;

namespace BraroLia.LanridorShop {
    [Serializable]
    public class CharacterBalance {
        public string name;
        public int cost;

        /// <summary>
        /// The variable names join the character's name with a suffix, as CharacterSkill's save key
        /// does: "A" gives "%A_COST%" and "A_HAS_CHARACTER".
        /// </summary>
        public string varCost => "%" + name + "_COST%";
        public string varHasCharacter => name + "_HAS_CHARACTER";
    }
}

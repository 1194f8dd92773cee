using System.Collections.Generic;
using UnityEngine;

namespace BraroLia.Localization
{
    /// <summary>
    /// Int variables named like "%MONEY%", which texts show in place of their names. A variable not
    /// set yet reads its saved value; only SaveVariable writes to PlayerPrefs.
    /// </summary>
    public class LANRIDORVariables
    {
        public static LANRIDORVariables Instance { get; } = new LANRIDORVariables();

        private readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public int GetInt(string name)
        {
            return values.TryGetValue(name, out int value) ? value : PlayerPrefs.GetInt(name);
        }

        public void SetVariable(string name, int value)
        {
            values[name] = value;
        }

        public void SaveVariable(string name, int value)
        {
            SetVariable(name, value);
            PlayerPrefs.SetInt(name, value);
        }

        public void LoadVariable(string name)
        {
            SetVariable(name, PlayerPrefs.GetInt(name));
        }
    }
}

using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace BraroLia.Localization
{
    /// <summary>
    /// Shows on the Text beside it the text that the text table holds for textKey, or textKey itself
    /// where the table has none, with each %NAME% replaced by that variable's value.
    /// </summary>
    public class LANRIDORTextLocalizator : MonoBehaviour
    {
        public string textKey;

        private static Dictionary<string, string> texts;

        void Update()
        {
            if (texts == null)
            {
                // One "KEY=text" a line.
                texts = new Dictionary<string, string>();
                foreach (string line in Resources.Load<TextAsset>("Localization/EN").text.Split('\n'))
                {
                    int separator = line.IndexOf('=');
                    if (separator > 0)
                    {
                        texts[line.Substring(0, separator)] = line.Substring(separator + 1).Trim();
                    }
                }
            }

            string text = texts.TryGetValue(textKey, out string found) ? found : textKey;
            GetComponent<Text>().text = Regex.Replace(text, "%[^%\\s]+%", variable => LANRIDORVariables.Instance.GetInt(variable.Value).ToString());
        }
    }
}

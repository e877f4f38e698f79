/*
 * Holds a lore text and header and splits the text into pages.
 */
using System;
using UnityEngine;


namespace Priterix.Objects
{

    public class LoreFictionAsset : ScriptableObject
    {

        public string header;
        public string text;

        public string page_seperator = "$";
        public string line_seperator = "~";

        public string[] GetLoreStrings()
        {
            // Lines are swapped for newlines before the page split. For example, "A~B$C" gives the
            // pages "A" newline "B" and "C", and empty pages are dropped.
            string _text = text.Replace(line_seperator, Environment.NewLine);
            return _text.Split(new string[] { page_seperator }, StringSplitOptions.RemoveEmptyEntries);
        }

    }
}

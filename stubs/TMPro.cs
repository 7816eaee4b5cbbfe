// Plain stand-in for TextMeshPro (TMPro), not the library: the members the scripts call.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Text : Graphic
    {
        public string text = "";

        // The links of the text, from its link tags. Every character outside a tag is visible.
        public TMP_TextInfo textInfo
        {
            get
            {
                List<TMP_LinkInfo> links = new();
                string id = null;
                int visible = 0, first = 0;
                for (int i = 0; i < text.Length; i++)
                {
                    int end = text.IndexOf('>', i);
                    if (text[i] != '<' || end < 0)
                    {
                        visible++;
                        continue;
                    }
                    string tag = text.Substring(i + 1, end - i - 1);
                    if (tag.StartsWith("link=\""))
                    {
                        id = tag[6..^1];
                        first = visible;
                    }
                    else if (tag == "/link" && id != null)
                    {
                        links.Add(new TMP_LinkInfo(id, first, visible - first));
                        id = null;
                    }
                    i = end;
                }
                return new TMP_TextInfo { linkInfo = links.ToArray() };
            }
        }

        public void SetText(string sourceText) => text = sourceText;

        public void ForceMeshUpdate(bool ignoreActiveState, bool forceTextReparsing) { }
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TMP_TextInfo
    {
        public TMP_LinkInfo[] linkInfo;
    }

    public record struct TMP_LinkInfo(string id, int firstCharacter, int length)
    {
        public string GetLinkID() => id;
    }

    public static class TMP_TextUtilities
    {
        // The width of one character's cell: the visible characters stand on one line of such cells from x = 0.
        public const float CharacterWidth = 10;

        public static int FindIntersectingLink(TMP_Text text, Vector2 position, Camera camera)
        {
            int character = (int)Math.Floor(position.x / CharacterWidth);
            return Array.FindIndex(text.textInfo.linkInfo, link => character >= link.firstCharacter && character < link.firstCharacter + link.length);
        }
    }
}

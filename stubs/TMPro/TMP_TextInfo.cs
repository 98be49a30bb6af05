// Stand-in for TextMesh Pro's text info and link lookup: the characters and <link="ID">...</link> spans of a text, laid out as one line of equal-width characters across its rect.
using System.Collections.Generic;
using UnityEngine;

namespace TMPro
{
    public struct TMP_LinkInfo
    {
        public int linkTextfirstCharacterIndex;
        public int linkTextLength;
        internal string linkID;

        public string GetLinkID() { return linkID; }
    }

    public class TMP_TextInfo
    {
        public int characterCount;
        public int linkCount;
        public TMP_LinkInfo[] linkInfo;

        public TMP_TextInfo(TMP_Text textComponent)
        {
            string s = textComponent.text ?? "";
            var links = new List<TMP_LinkInfo>();
            int open = -1;
            for (int i = 0; i < s.Length; i++)
            {
                // Any text from a < to the next > counts as a tag and adds no characters, even one
                // that TextMesh Pro would print as text.
                int close = s[i] == '<' ? s.IndexOf('>', i) : -1;
                if (close < 0)
                {
                    characterCount++;
                    continue;
                }
                string tag = s.Substring(i + 1, close - i - 1).Trim();
                i = close;
                if (tag.StartsWith("link=", System.StringComparison.OrdinalIgnoreCase))
                {
                    CloseLink();
                    links.Add(new TMP_LinkInfo { linkTextfirstCharacterIndex = characterCount, linkID = tag.Substring(5).Trim('"', '\'') });
                    open = links.Count - 1;
                }
                else if (tag.Equals("/link", System.StringComparison.OrdinalIgnoreCase))
                {
                    CloseLink();
                }
            }
            CloseLink();
            linkInfo = links.ToArray();
            linkCount = linkInfo.Length;

            void CloseLink()
            {
                if (open < 0)
                    return;
                var link = links[open];
                link.linkTextLength = characterCount - link.linkTextfirstCharacterIndex;
                links[open] = link;
                open = -1;
            }
        }
    }

    public static class TMP_TextUtilities
    {
        // The index in textInfo.linkInfo of the link under the position, or -1.
        public static int FindIntersectingLink(TMP_Text text, Vector3 position, Camera camera)
        {
            var rt = text.transform as RectTransform;
            var info = text.textInfo;
            if (rt == null || info.characterCount == 0)
                return -1;
            var corners = new Vector3[4];
            rt.GetWorldCorners(corners);
            float width = corners[2].x - corners[0].x;
            if (width <= 0f || position.x < corners[0].x || position.x > corners[2].x || position.y < corners[0].y || position.y > corners[2].y)
                return -1;
            int index = Mathf.Min((int)((position.x - corners[0].x) / width * info.characterCount), info.characterCount - 1);
            for (int i = 0; i < info.linkCount; i++)
                if (index >= info.linkInfo[i].linkTextfirstCharacterIndex && index < info.linkInfo[i].linkTextfirstCharacterIndex + info.linkInfo[i].linkTextLength)
                    return i;
            return -1;
        }
    }
}

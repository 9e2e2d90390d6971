/*
 * Lays out one chat entry as child labels and prefab instances, wrapping at a maximum width.
 * SetText splits the text at "#<name;param>#" markers. Plain parts go through
 * AppendMultilineString, which breaks at '\n' and hands each line to AppendString; markers become
 * prefabs from UI/RichText/items, placed by AppendPrefab. All of them share a cursor: xPos, yPos
 * (negative going down), the current lineHeight and the finished height. The cursor is never
 * reset, so a second SetText call continues from where the first stopped.
 */
using UnityEngine;
using System;
using System.Text.RegularExpressions;

public class RichTextItem : MonoBehaviour {

    public int id;
    private int maxWidth;
    /// <summary>
    /// Sum of finished line heights; SetText adds the last line, so GetHeight returns the full
    /// height.
    /// </summary>
    private int height;
    private int xPos;
    /// <summary>
    /// Y used to place items on the current line; it decreases as lines are added.
    /// </summary>
    private int yPos;
    private static string PREFAB_PATTERN = @"#\<(?<name>\w+);(?<param>.*?)\>#";
	//#\<name;param\>#
    private static string COLOR_FORMAT_HEAD = @"\[[0-9A-Fa-f]{6}\]";
    private static string COLOR_FORMAT_TAIL = @"\[-\]";
    /// <summary>
    /// Height of the tallest item on the current line so far; reset to 0 when a line ends.
    /// </summary>
    private int lineHeight; 

    private Transform NewLabel(string text) {
        GameObject labelPrefab = UIManager.GetUIPrefab("UI/RichText/special/Label");
        GameObject label = UnityEngine.Object.Instantiate(labelPrefab) as GameObject;
        UILabel uiLabel = label.GetComponent<UILabel>();
        Transform trans = label.transform;
        Vector3 pos = trans.localPosition;
        Vector3 sca = trans.localScale;

        // Reparenting changes local values, so the prefab's own position and scale are restored
        // afterwards; NewPrefab does the same.
        trans.parent = transform;
        trans.localPosition = pos;
        trans.localScale = sca;


        return trans;
    }

    private GameObject GetPrefab(string prefabName) {
        //预制体目录
        return UIManager.GetUIPrefab(String.Format("UI/RichText/items/{0}", prefabName));
    }

    /// <summary>
    /// 获得预制体
    /// </summary>
    /// <returns></returns>
    private Transform NewPrefab(GameObject prefab, string param) {
        GameObject obj = UnityEngine.Object.Instantiate(prefab) as GameObject;
        RichTextParam ckParam = obj.GetComponent<RichTextParam>();
        // Only prefabs with RichTextParam receive the param, and setting it also sends them "Do".
        if(ckParam)
        {
            ckParam.SetClickParam(param);
        }
        
        Transform trans = obj.transform;
        Vector3 pos = trans.localPosition;
        Vector3 sca = trans.localScale;

        trans.parent = transform;
        trans.localPosition = pos;
        trans.localScale = sca;

        return trans;
    }

    private Vector2 GetLabelSize(Transform labelTr, UILabel labelLogic) {
		Vector2 size = labelLogic.printedSize;
        return size;
    }

    /// <summary>
    /// 获得预制体实际宽高
    /// </summary>
    /// <param name="prefabTr"></param>
    /// <returns></returns>
    private Vector2 GetPrefabSize(Transform prefabTr) {
        RichTextParam param = prefabTr.gameObject.GetComponent<RichTextParam>();
        Vector3 size = new Vector3(1, 1, 1);//if this prefab haven't script ,suppose this prefab's width and height is one.

        if (!param) {
            UtilLog.LogWarning(prefabTr.name + " have no RichTextParam script");
        } else {
            size = param.size;
        }
        return new Vector2(size.x, size.y);
    }

    private static bool StartsWithColorFormatHead(string str) {
        if (str == null || str.Length < 8) {//color format head length
            return false;
        }
        // Only the first 8 characters are tested, so "[ff0000]abc" matches while "a[ff0000]" does
        // not.
        str = str.Substring(0, 8);
        Match m = Regex.Match(str, COLOR_FORMAT_HEAD);
        return m.Success;
    }

    private static bool StartsWithColorFormatTail(string str) {
        if (str == null || str.Length < 3) {//color format tail length
            return false;
        }
        str = str.Substring(0, 3);
        Match m = Regex.Match(str, COLOR_FORMAT_TAIL);
        return m.Success;
    }

    private void AppendString(string str) {
        if (str == string.Empty) {
            return;
        }

        Transform labelTr = null;
        UILabel labelLogic = null;

        // Measuring starts with the first 9 characters so that a leading colour tag plus one
        // character are tested together; a shorter string is measured whole.
        int subIndex = Math.Min(8 + 1, str.Length);

        labelTr = NewLabel(str);
		
        labelLogic = labelTr.gameObject.GetComponent<UILabel>();
        Vector2 labelSize = GetLabelSize(labelTr, labelLogic);
		
        // Each label is placed at the top-left of its line, and yPos moves down by one label
        // height when the label starts a new line.
        if (xPos == 0) {
            yPos -= (int)labelSize.y;
        }
        string subStr;
        string tmp = string.Empty;
        bool hasColorFormat = false;
        while (str.Length > 0) {

            // sub starts at the character just added to the prefix, so a colour tag found there is
            // taken into the prefix whole. For example, subIndex 12 with "[ff0000]" at index 11
            // jumps to 20, and the tag is never split across lines.
            string sub = str.Substring(subIndex - 1);

            if (StartsWithColorFormatHead(sub)) {
                tmp = sub.Substring(0, 8);
                subIndex += 8;
                hasColorFormat = true;
            } else if (StartsWithColorFormatTail(sub) && hasColorFormat) {
                subIndex += 3;
                hasColorFormat = false;
            }

            // Clamped because the tag jumps can pass the end of the string.
            if (subIndex > str.Length) {
                subIndex = str.Length;
            }

            subStr = str.Substring(0, subIndex);

            labelLogic.text = subStr;
            labelSize = GetLabelSize(labelTr, labelLogic);

            // The prefix grows one character at a time while it fits beside xPos; when the whole
            // string fits, the label is placed and the cursor advanced.
            if (labelSize.x + xPos < maxWidth) {
                if (subIndex < str.Length) {
                    subIndex++;
                    continue;
                }
                labelTr.localPosition = new Vector3(xPos, yPos, labelTr.localPosition.z);
                xPos += (int)labelSize.x;
				lineHeight = lineHeight > labelSize.y ? lineHeight : (int)labelSize.y;

                break;
            } else if (subIndex <= 1) {
                if (xPos <= 0) {
                    UtilLog.LogError("bug, maxWidth:" + maxWidth);
                    break;
                }
                xPos = 0;
                yPos -= lineHeight;
                height += lineHeight;
				lineHeight = 0;
            } else {
                // The last character made the prefix too wide, so the prefix without it is placed,
                // e.g. maxWidth 300 with 40 characters measuring 305 keeps 39. The rest goes on a
                // new label on the next line.
                subStr = subStr.Substring(0, subStr.Length - 1);
                labelLogic.text = subStr;
                labelSize = GetLabelSize(labelTr, labelLogic);
                lineHeight = lineHeight > labelSize.y ? lineHeight : (int)labelSize.y;
                //current line is end, go to next line,and create new label.
                labelTr.localPosition = new Vector3(xPos, yPos, labelTr.localPosition.z);
                xPos = 0;
                yPos -= lineHeight;
                height += lineHeight;
                lineHeight = 0;
                labelTr = NewLabel(string.Empty);
                labelLogic = labelTr.gameObject.GetComponent<UILabel>();
				Debug.Log(str.Substring(subStr.Length, str.Length - subStr.Length));
                // Inside an open colour tag, the saved tag is put in front of the remainder so the
                // next line keeps the colour.
                if (hasColorFormat && str.Length != subStr.Length) {
                    str = tmp + str.Substring(subStr.Length, str.Length - subStr.Length);
                } else {
                    str = str.Substring(subStr.Length, str.Length - subStr.Length);
                }
                subIndex = 1;
            }
        }
    }


    private void AppendPrefab(GameObject prefab, string param) {
        Transform prefabTr = NewPrefab(prefab, param);

        Vector2 prefabSize = GetPrefabSize(prefabTr);

        // A prefab that overflows starts the next line at x 0 and leaves xPos just past it.
        if (prefabSize.x + xPos > maxWidth) {
            xPos = (int)(prefabSize.x);
            yPos -= (int)(prefabSize.y);
            prefabTr.localPosition = new Vector3(0, yPos, prefabTr.localPosition.z);
            height += lineHeight;
        } else {
            // A prefab taller than the line lowers the line and moves every child already at the
            // old y, e.g. lineHeight 20 at yPos -20 and a 40-high prefab give yPos -40 for the
            // whole line.
            if (lineHeight < prefabSize.y) {
				float lastY = yPos;
                yPos += lineHeight;
                lineHeight = (int)prefabSize.y;
                yPos -= lineHeight;
				for(int i =0; i < this.transform.childCount; i ++)
				{
					if(Mathf.Abs(lastY - this.transform.GetChild(i).localPosition.y) < 0.001f)
					{
						this.transform.GetChild(i).localPosition = new Vector3(this.transform.GetChild(i).localPosition.x, yPos, this.transform.GetChild(i).localPosition.z);
					}
				}
            }
            prefabTr.localPosition = new Vector3(xPos, yPos, prefabTr.localPosition.z);
            xPos += (int)prefabSize.x;
        }


        lineHeight = lineHeight > prefabSize.y ? lineHeight : (int)prefabSize.y;
    }

    /// <summary>
    /// Each '\n' ends the line by adding lineHeight to height and moving x to 0; AppendString
    /// lowers yPos when it starts at x 0. An empty line adds no height, since lineHeight is already
    /// 0 and AppendString returns at once.
    /// </summary>
    private void AppendMultilineString(string str) {
        string[] multilineStr = str.Split(('\n'));

        int lineIndex = 0;
        foreach (string line in multilineStr) {
            if (lineIndex > 0) {
                xPos = 0;
                height += lineHeight;
				lineHeight = 0;
            }
            lineIndex++;
            AppendString(line);
        }
    }

    public void SetText(string text, int width) {

        maxWidth = width;
        // Singleline lets the parameter span newlines; the lazy ".*?" ends a match at the
        // first ">#".
        Match m = Regex.Match(text, PREFAB_PATTERN, RegexOptions.Singleline);
        int preIndex = 0;
        while (m.Success) {

            // Text before the marker, e.g. "Hi #<Btn;42|7>#!" lays out "Hi ", then prefab Btn with
            // param "42|7", then "!".
            string firstPart = text.Substring(preIndex, m.Index - preIndex);

            AppendMultilineString(firstPart);

            string firstPartName = m.Groups["name"].Value;
            string firstPartParam = m.Groups["param"].Value;
            GameObject firstPartGameObj = GetPrefab(firstPartName);

            // A name with no prefab keeps the whole marker as literal text.
            if (!firstPartGameObj) {
                AppendMultilineString(m.Value);
            } else {
                AppendPrefab(firstPartGameObj, firstPartParam);
            }
            preIndex = m.Index + m.Value.Length;
            m = m.NextMatch();
        }
        if (preIndex < text.Length) {
            string lastPart = text.Substring(preIndex, text.Length - preIndex);
            AppendMultilineString(lastPart);
        }
		
		// Adds the last line, which no newline or wrap has counted yet.
		height += lineHeight;
    }

    private Vector2 GetSize() {
        return new Vector2(maxWidth, height);
    }

    public int GetHeight() {
        return height;
    }

    /// <summary>
    /// Text without a marker is returned unchanged.
    /// </summary>
    public static string GetRealContent(string text) {
        Match m = Regex.Match(text, PREFAB_PATTERN);
        int preIndex = 0;
        if (m.Success) {

            string firstPartName = m.Groups["message"].Value;
            return firstPartName;
        } else {
            return text.Substring(preIndex, text.Length - preIndex);
        }

    }
}

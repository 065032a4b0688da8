/*
 * Turns one chat message into laid-out labels and sprites inside a pooled chat bubble. The
 * constructor parses the marked-up content with GetDStr into runs of colored text and three-digit
 * emoticons. Init takes a bubble from the friend or guild chat panel, positions it by row, fills
 * in the head, name and VIP level, and calls SetChatDictionary. SetChatDictionary places each run
 * left to right, using AddTextToDic for text, and wraps at rowW. The layout state (x, y, w and the
 * scratch vector v) is shared and reset by these methods, so Init must run before any layout.
 * Clear hands children and the bubble back by renaming them to the names the lookups search for.
 */
using System;
using Sdk;
using UnityEngine;

public class FText
{
    const string TAG = "FText ";


    public int type;//聊天类型左边右边(0左 1右)
    public int id;//测试:玩家id
    public string name;
    public string content;//聊天内容
    public string url;
    public float x = 33;//聊天框x轴开始位置
    public float y;
    public int vipLv;
    public int h = 22;//换行
    public int w;//内容宽
    public Vector3 v;
    public GameObject clone;
    /// <summary>
    /// As built by GetDStr, element 0 is "1" for text or "2" for an emoticon, and element 1 is the
    /// text or the three-digit id. Text runs also carry their color, possibly empty, as element 2.
    /// </summary>
    public string[][] chatArr;//type和name，第一维是每行的内容，第二维:1：文字类型 2：表情类型     3：文字信息（内含表情信息）4：文字颜色
    public UITexture headTex;
    public UILabel lab_Name;
    public UILabel lab_vip;
    public GameObject lab_clone;//父物体下的
    public GameObject spr_clone;//父物体下的
    public Transform tm_parent;//聊天的父物体
    /// <summary>
    /// Vertical step between bubbles: Init places bubble n at y = -rowH * n, e.g. -270 for index 3.
    /// </summary>
    public static int rowH = 90;
    /// <summary>
    /// Static, so every FText shares it. UI_FriendChat.ShowUI sets it to 400, and both the text and
    /// the emoticon layout wrap against it.
    /// </summary>
    public static int rowW = 400;//一行聊天内容的宽
    public UISprite spr_bg;//聊天背景


    public FText(int id, string name, string content, int vipLv, string url)
    {
        this.id = id;
        this.name = name;
        this.content = content;
        this.vipLv = vipLv;
        this.url = url;
        // GetDStr returns null for null or empty content; the empty array lets the layout loop in
        // SetChatDictionary simply not run.
        chatArr = GetDStr(content);
        if (chatArr == null)
        {
            chatArr = new string[0][];
        }
        // v is a scratch position reused by every layout step; only x and y are rewritten later,
        // so z stays 0.
        v.z = 0;
    }


    /// <summary>
    /// 初始化第几个聊天内容
    /// </summary>
    /// <param name="index">第几个聊天</param>
    /// <param name="fromType">0:好友聊天  1：公会聊天</param>
    public void Init(int index, int fromType)
    {
        GameObject clone = null;
        // Only fromType 0 and 1 obtain a bubble. Friend chat uses the type field as it was before
        // the call, while guild chat derives the side from whether the sender is the local player.
        if (fromType == 0)
        {
            clone = UI_FriendChat.self.GetClone(type);
        }
        else if (fromType == 1)
        {
            type = (id == UI_FactionChat.selfId) ? 1 : 0;
            clone = UI_FactionChat.self.GetClone(type);
        }
        if (type == 0)
        {
            // The _L/_R suffix is what Clear reads to pick the bubble's side name.
            clone.name = "chat_" + index + "_L";
        }
        else
        {
            clone.name = "chat_" + index + "_R";
        }
        this.clone = clone;
        Vector3 pos;
        pos.x = 0;
        pos.y = -FText.rowH * index;
        pos.z = 0;
        this.clone.transform.localPosition = pos;

        // Right-side bubbles start layout at -33 instead of 33; runs still advance toward
        // increasing x from there.
        if (type == 1)
        {
            x = -33;
        }
        else
        {
            x = 33;
        }
        // y is reset here and again in SetChatDictionary; it ends up negative only if a line wrap
        // happened.
        y = 0;

        Transform t = clone.transform;
        headTex = t.FindChild("tm/head_sprBg/head_tex").GetComponent<UITexture>();
        lab_clone = t.FindChild("tm/spr_contentBg/lab_clone").gameObject;
        spr_clone = t.FindChild("tm/spr_contentBg/spr_clone").gameObject;
        tm_parent = t.FindChild("tm/spr_contentBg");
        spr_bg = tm_parent.GetComponent<UISprite>();
        lab_Name = t.FindChild("tm/lab_Name").GetComponent<UILabel>();
        lab_vip = t.FindChild("tm/head_sprBg/spr_vip/lab_vip").GetComponent<UILabel>();
        // The local player's head reuses the lobby top-bar texture when that exists; other heads
        // are downloaded from url.
        if (UI_FactionChat.selfId == id)
        {
            if (UI_Lb_Top.self != null && UI_Lb_Top.self.tex_RoleHead != null)
            {
                headTex.mainTexture = UI_Lb_Top.self.tex_RoleHead.mainTexture;
            }
        }
        else
        {
            FriendManage.DownloadFriendHead(url, null, headTex, null, true);
        }
        lab_Name.text = name + " " + id;
        lab_vip.text = vipLv.ToString();
        // The VIP badge's parent object is hidden for level 0.
        lab_vip.transform.parent.gameObject.SetActive(vipLv > 0);
        SetChatDictionary();
        //实行Y轴下移10像素
        if (y < 0)
        {
            // After at least one wrap, every child of the content background moves up 10 and the
            // background takes the full row width, rowW + 50 (450 with rowW 400). A single line is
            // sized to its measured width w plus 50.
            for (int i = 0; i < tm_parent.childCount; i++)
            {
                Transform child = tm_parent.GetChild(i);
                v.x = child.localPosition.x;
                v.y = child.localPosition.y + 10;
                child.localPosition = v;
            }
            spr_bg.width = rowW + 50;
        }
        else
        {
            spr_bg.width = w + 50;
        }
        clone.SetActive(true);
    }


    /// <summary>
    /// 将聊天内容转化为字典（文字or表情）
    /// </summary>
    public void SetChatDictionary()
    {
        // w is the width used so far on the current line and y is that line's offset. Both start
        // fresh for each message and are advanced by AddTextToDic and the emoticon branch.
        w = 0;
        y = 0;//y向下移动的的偏移量
        for (int i = 0; i < chatArr.Length; i++)
        {
            string[] arr = chatArr[i];
            if (arr[0].Equals("1"))
            {
                // Reuses a child still named "label", a name Clear restores. Once placed it is
                // renamed lab_<i>, so the next lookup returns a different child or a fresh copy of
                // the template.
                Transform t = tm_parent.FindChild("label");
                if (t == null)
                {
                    t = Tools.Instantiate(lab_clone, tm_parent, Vector3.zero, Vector3.one).transform;
                }

                UILabel lab = t.GetComponent<UILabel>();
                // The color comes from the run's hex value, or from the template label's color
                // when that value is missing or unparsable.
                lab.color = GetRunColor(arr[2]);
                AddTextToDic(lab, arr[1], i);
            }
            else if (arr[0].Equals("2"))
            {
                Transform t = tm_parent.FindChild("sprite");
                if (t == null)
                {
                    t = Tools.Instantiate(spr_clone, tm_parent, Vector3.zero, Vector3.one).transform;
                }

                UISprite spr = t.GetComponent<UISprite>();
                // Emoticon runs carry only the id, so the sprite name is the fixed prefix followed
                // by that three-digit id.
                spr.spriteName = "zs_ite" + arr[1];
                spr.name = "spr_" + i;
                w += spr.width;
                // Emoticons are never split. If adding one passes rowW, it starts a new line h
                // lower and its width becomes that line's whole width.
                if (w > FText.rowW)
                {
                    w = spr.width;
                    y -= h;
                }
                // w already includes this sprite, so the position sits half a sprite width back
                // from the new line end. For example, with x 33 and w 100 before a 30-wide sprite,
                // w becomes 130 and v.x = 33 + 130 - 15 = 148.
                v.x = x + w - spr.width / 2;
                v.y = y;
                spr.transform.localPosition = v;
                spr.gameObject.SetActive(true);
            }
        }
    }



    /// <summary>
    /// 往聊天背景添加文字
    /// </summary>
    public void AddTextToDic(UILabel lab, string srcStr, int index)
    {
        // tempW keeps the line width from before this run, so every trim step is measured against
        // the same start.
        int tempW = w;
        lab.text = srcStr;
        int labW = Tools.GetUILabelW(lab);
        // Overflow case: with rowW 400, w 350 and a 120-wide run, 470 > 400, so characters are
        // dropped from the end until the head measures at most 50.
        if (tempW + labW > FText.rowW)
        {
            string str = srcStr;
            while (str.Length > 0)
            {
                // Stops when some prefix fits or the head is empty; an empty head leaves the whole
                // run to the next line.
                str = str.Substring(0, str.Length - 1);
                lab.text = str;
                labW = Tools.GetUILabelW(lab);
                if (tempW + labW <= FText.rowW)
                {
                    break;
                }
            }
            // The head stays on the current line at x + w; w is left alone because the remainder's
            // width replaces it below.
            lab.text = str;
            lab.name = "lab_" + index;
            v.x = x + w;
            v.y = y;
            lab.transform.localPosition = v;
            lab.gameObject.SetActive(true);
            // A second label is taken from the pool for the remainder and given the head's color.
            Transform t = tm_parent.FindChild("label");
            if (t == null)
            {
                t = Tools.Instantiate(lab_clone, tm_parent, Vector3.zero, Vector3.one).transform;
            }
            Color runColor = lab.color;
            lab = t.GetComponent<UILabel>();
            lab.color = runColor;
            // The remainder goes whole onto the next line at the line start; it is not split again
            // even if it is wider than rowW.
            lab.text = srcStr.Substring(str.Length, srcStr.Length - str.Length);
            lab.name = "lab_" + 2;
            y -= h;
            v.x = x;
            v.y = y;
            lab.transform.localPosition = v;
            lab.gameObject.SetActive(true);
            // w becomes the remainder's width, so later runs continue after it on the new line.
            w = Tools.GetUILabelW(lab);
            return;
        }
        // Fitting case: the run is placed at the end of the current line and w grows by its
        // measured width.
        v.x = x + w;
        v.y = y;
        lab.transform.localPosition = v;
        lab.name = "lab_" + index;
        lab.gameObject.SetActive(true);
        w += labW;
    }



    /// <summary>
    /// 解析文字和文字语种
    /// </summary>
    /// <param name="str">"<color="#ffffff"文字<color="/</color>文字<color=""#ccccc">文字/</color>文字"</param>
    public static string[][] GetDStr(string str)
    {
        // Null or empty input yields null, which the constructor turns into an empty array.
        if (string.IsNullOrEmpty(str)) return null;
        string[][] arr = null;
        string temp = str;
        string nextColor = string.Empty;
        string isNextColor = string.Empty;

        // At most 20 passes are made; a longer message keeps only the runs found so far.
        int whileCount = 0;
        while (temp.Length > 0)
        {
            whileCount++;
            if (whileCount > 20)
            {
                break;
            }
            int colorIndex = temp.IndexOf("<color=");//带色标的开始标识
            int colorIndex1 = temp.IndexOf("</color>");//带色标结束标识
            int colorIndex2 = temp.IndexOf("/");//不带色标的结束标识
            int type = 0;//是否是结束标识
            int index = colorIndex2;
            // Picks the earliest marker. An opening tag wins only if it precedes both others, and
            // a closing tag wins over a later "/"; otherwise the "/" position is used. The "/"
            // inside "</color>" always sits one after that tag's start, so a closing tag is never
            // read as an emoticon.
            if (colorIndex >= 0 && (colorIndex2 < 0 || colorIndex < colorIndex2) && (colorIndex1 < 0 || colorIndex < colorIndex1))
            {
                index = colorIndex;
                type = 1;
            }
            else if (colorIndex1 >= 0 && (colorIndex2 < 0 || colorIndex1 < colorIndex2))
            {
                index = colorIndex1;
                type = 2;
            }
            // With no marker left, the rest becomes one text run in the current color.
            if (index < 0)
            {
                arr = AddStrToArr2(arr, new string[] { "1", temp.Substring(0, temp.Length), nextColor });
                break;
            }
            else if (index == 0)
            {
                if (type == 0)
                {//"/"标识开始的表情
                    // An emoticon needs exactly three digits after "/"; any other "/" is kept as
                    // plain text.
                    if (temp.Length >= 4 && char.IsDigit(temp[1]) && char.IsDigit(temp[2]) && char.IsDigit(temp[3]))
                    {
                        arr = AddStrToArr2(arr, new string[] { "2", temp.Substring(index + 1, 3) });//这个表情起始为/开始3位数字为表情id(001,002,003...)
                        int endIndex = 1 + 3;//数字位数
                        temp = temp.Substring(endIndex, temp.Length - endIndex);//进行相关的截取
                    }
                    else
                    {
                        arr = AddStrToArr2(arr, new string[] { "1", "/", nextColor });
                        temp = temp.Substring(1, temp.Length - 1);
                    }
                }
                else if (type == 1)
                {//<color=开始的文字
                    // The tag is read by fixed offsets: seven characters of "<color=", one skipped
                    // character, then six color characters. One closing character follows, so the
                    // run's text begins at offset 15.
                    nextColor = temp.Substring(index + 8, 6);//得到文字"rrggbb"颜色值，有可能为空
                    // isNextColor records the first non-empty color of the message; every later
                    // reset of nextColor after a run ends falls back to it, not to empty.
                    if (!nextColor.Equals(string.Empty) && isNextColor.Equals(string.Empty))
                    {
                        isNextColor = nextColor;
                    }
                    int endIndex = index + 15;//找到文字开始标识

                    // Searching from offset 8 skips the current tag. The other two positions are
                    // still valid because temp has not been cut yet.
                    colorIndex = temp.IndexOf("<color=", index + 8);
                    if (colorIndex >= 0 && (colorIndex2 < 0 || colorIndex < colorIndex2) && (colorIndex1 < 0 || colorIndex < colorIndex1))
                    {
                        arr = AddStrToArr2(arr, new string[] { "1", temp.Substring(endIndex, colorIndex - endIndex), nextColor });
                        temp = temp.Substring(colorIndex, temp.Length - colorIndex);
                        nextColor = isNextColor;
                    }
                    else if (colorIndex1 >= 0 && (colorIndex2 < 0 || colorIndex1 < colorIndex2))
                    {
                        // A closing tag ends the run; 8 is the length of "</color>", so scanning
                        // resumes right after it.
                        arr = AddStrToArr2(arr, new string[] { "1", temp.Substring(endIndex, colorIndex1 - endIndex), nextColor });
                        temp = temp.Substring(colorIndex1 + 8, temp.Length - colorIndex1 - 8);
                        nextColor = isNextColor;
                    }
                    else if (colorIndex2 >= 0)
                    {
                        // At a "/" the color is kept, so text after an emoticon inside the tag
                        // stays in this color.
                        arr = AddStrToArr2(arr, new string[] { "1", temp.Substring(endIndex, colorIndex2 - endIndex), nextColor });
                        temp = temp.Substring(colorIndex2, temp.Length - colorIndex2);
                    }
                    else
                    {
                        arr = AddStrToArr2(arr, new string[] { "1", temp.Substring(endIndex, temp.Length - endIndex), nextColor });
                        // Nothing is left to scan after this last run.
                        temp = string.Empty;
                    }
                }
                else if (type == 2)
                {//<color="/</color>后面紧接着文字的情况
                    // A closing tag at the start, with no run open, is skipped and the color is
                    // reset.
                    temp = temp.Substring(colorIndex1 + 8, temp.Length - colorIndex1 - 8);
                    nextColor = isNextColor;
                }
            }
            else
            {
                // Text before the marker becomes a run, and scanning continues at the marker
                // itself, which the next pass handles.
                arr = AddStrToArr2(arr, new string[] { "1", temp.Substring(0, index), nextColor });
                int startIndex = index;
                temp = temp.Substring(startIndex, temp.Length - startIndex);
            }
        }
        return arr;
    }

    /// <summary>
    /// 字符串数组扩容
    /// </summary>
    public static string[][] AddStrToArr2(string[][] strArr, string[] arr)
    {
        // Each call copies into a new array one element longer, so the caller must keep the
        // returned array.
        if (strArr == null)
        {
            strArr = new string[1][];
            strArr[0] = arr;
            return strArr;
        }
        string[][] temp = new string[strArr.Length + 1][];
        Array.Copy(strArr, 0, temp, 0, strArr.Length);
        temp[temp.Length - 1] = arr;
        return temp;
    }

    private Color GetRunColor(string hex)
    {
        int rgb;
        // Parses hex digits as RGB: for example "ff8000" gives 255, 128, 0 with full alpha.
        if (!string.IsNullOrEmpty(hex) && int.TryParse(hex, System.Globalization.NumberStyles.HexNumber, null, out rgb))
        {
            return new Color32((byte)(rgb >> 16), (byte)(rgb >> 8), (byte)rgb, 255);
        }
        // lab_clone must still be set here, so this works only between Init and Clear.
        return lab_clone.GetComponent<UILabel>().color;
    }

    /// <summary>
    /// 清除
    /// </summary>
    public void Clear()
    {
        if (tm_parent != null)
        {
            for (int i = 0; i < tm_parent.childCount; i++)
            {
                Transform child = tm_parent.GetChild(i);
                // Template children ending in "clone" are left alone. Used labels return to the
                // name "label" and every other child to "sprite", the names SetChatDictionary and
                // AddTextToDic look up.
                if (child.name.EndsWith("clone"))
                {
                    continue;
                }
                if (child.name.StartsWith("lab_") || child.name.Equals("label"))
                {
                    child.name = "label";
                }
                else
                {
                    child.name = "sprite";
                }
                child.gameObject.SetActive(false);
            }
        }
        // References are dropped, so Init must run again before any further layout.
        headTex = null;
        lab_clone = null;
        spr_clone = null;
        tm_parent = null;
        spr_bg = null;
        if (clone != null)
        {
            if (clone.name.EndsWith("L"))
            {
                clone.name = "chat_L";
            }
            else
            {
                clone.name = "chat_R";
            }

            clone.SetActive(false);
            clone.name = string.Empty;
        }
    }

}

/*
 * Holds one UI config row. Init copies eight string fields from the list in fixed order and parses
 * the type as a byte. It leaves every field unset on a null or empty list, and it throws if fewer
 * than eight fields are given.
 */
using System;
using System.Collections.Generic;
namespace Happy_BuYu.GlobalVO
{
  [Serializable]
  public class UIInfo
  {
    public string num;
    public string name;
    public string name_Pfb;
    public byte type;
    public string uiRootPath;
    public string name_ParentNode;
    public string uiPath;
    public string layerName;
    public string uiClassName;
    public void Init(List<string> list_Info)
    {
      if (list_Info == null || list_Info.Count <= 0)
      {
        return;
      }
      this.num = list_Info[0];
      this.name = list_Info[1];
      this.type = byte.Parse(list_Info[2]);
      this.uiRootPath = list_Info[3];
      if (this.uiRootPath == "0")
      {
        this.uiRootPath = string.Empty;
      }
      this.name_ParentNode = list_Info[4];
      this.uiPath = list_Info[5];
      this.layerName = list_Info[6];
      this.uiClassName = list_Info[7];
      // The prefab name is the text after the last slash, so "ui/Panel_Bag" gives "Panel_Bag".
      // With no slash, LastIndexOf returns -1 and the whole path is kept.
      this.name_Pfb = this.uiPath.Substring(this.uiPath.LastIndexOf("/") + 1);
    }
  }
}

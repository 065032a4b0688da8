/*
 * Manages the column of four active-prop buttons on the right side of the screen, plus tallies of
 * props used and awards obtained during a round. InitProp fills the buttons from
 * UI_MinerChoiceProp's chosen list and uses auto-use props immediately. OnClick passes a button's
 * prop to UI_OperationProp.UseActiveProp and records it in list_UseProp when the last copy goes,
 * unless it was a pickup. AddActiveProp stacks picked-up props onto a matching or empty button.
 * The tallies are turned into strings by the ToStr methods and applied to inventory by
 * HandNetResult. ClearActiveProp resets both the buttons and the tallies.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Happy_BuYu;
using Happy_BuYu.Miner;
using Sdk;

public class UI_RightActiveProp : MonoBehaviour
{
    const string TAG = "UI_RightActiveProp ";

    public static UI_RightActiveProp self;

    /// <summary>
    /// One entry per prop id holding the amount consumed this round; list_ObtainProp does the same
    /// for award ids and amounts.
    /// </summary>
    public List<BY_MinerNetSender.MsgGetMinerPropInfoResDef> list_UseProp = new List<BY_MinerNetSender.MsgGetMinerPropInfoResDef>();
    public List<BY_MinerNetSender.MsgGetMinerPropInfoResDef> list_ObtainProp = new List<BY_MinerNetSender.MsgGetMinerPropInfoResDef>();
    /// <summary>
    /// The button's UILink holds the prop it shows; an empty button has a null link prop.
    /// </summary>
    public List<UI_GoldenMiner.Grid> list_ActiveProp = new List<UI_GoldenMiner.Grid>();

    void Awake()
    {
        self = this;
    }

    void Start()
    {

        // Buttons start hidden; SortMinerProp shows the ones that hold a prop. Every button's
        // clicks go to OnClick.
        for (int i = 0; i < 4; i++)
        {
            UI_GoldenMiner.Grid grid = new UI_GoldenMiner.Grid();
            grid.obj = Tools.Instantiate(UI_GoldenMiner.self.clone_ActiveProp2, transform, Vector3.zero, Vector3.one);
            grid.obj.SetActive(false);
            // Every button gets a UILink here, which lets later GetComponent<UILink> calls on
            // these buttons find one.
            grid.link = grid.obj.AddComponent<UILink>();
            AddClick(grid.obj);
            list_ActiveProp.Add(grid);
        }
    }

    /// <summary>
    /// Button i mirrors chosen item i. Auto-use props are used at once and counted as consumed but
    /// never shown. Other props with a positive count are shown, with an entrance delay 0.2 s
    /// longer for each shown button: 0, 0.2, 0.4. Buttons past the list length stay hidden.
    /// </summary>
    public static void InitProp()
	{
        if(self == null)
            return;
        List<GameObject> list = UI_MinerChoiceProp.self.GetIntoPropList();
		int tempNum = 0;
		for (int i = 0; i < self.list_ActiveProp.Count; i++)
		{
			self.list_ActiveProp[i].obj.SetActive(false);
            if(i < list.Count)
            {
                UILink link = list[i].GetComponent<UILink>();
                if(link.BY_MinerGoodsBase != null)
                {
                    // The chosen goods must be BY_MinerPropGoods, or this cast throws.
                    if(((BY_MinerPropGoods)link.BY_MinerGoodsBase).m_UseType == BY_MinerPropGoods.PropUseType.USETYPE_AUTOUSE)
                    {
                        if(UI_OperationProp.UseActiveProp(link.BY_MinerGoodsBase))
                        {
                            self.AddUseProp(link.BY_MinerGoodsBase);
                        }
                    }else if(link.BY_MinerGoodsBase.m_GoodsCount > 0 && i < self.list_ActiveProp.Count)
                    {
                        self.list_ActiveProp[i].link.BY_MinerGoodsBase = link.BY_MinerGoodsBase;
                        self.SetActivePropShow(i);
                        // Needs a Delay component on the button template.
                        self.list_ActiveProp[i].obj.GetComponent<Delay>().delayTime = tempNum * 0.2f;
                        tempNum++;
                    }
                }
            }
		}
		if (list.Count > 0)
		{
			// -1 skips the position lookup and only lays out the buttons and sets their
			// visibility.
			SortMinerProp(-1);
		}
	}

	private void SetActivePropShow(int index)
	{
        UISprite spr_icon = list_ActiveProp[index].obj.transform.FindChild("Spr_Icon").GetComponent<UISprite>();
        PicLib.SetUISpriteByNum(spr_icon, list_ActiveProp[index].link.BY_MinerGoodsBase.m_GoodsIcon);
        spr_icon.transform.localScale = Vector3.one * 0.8f;
	}

    /// <summary>
    /// Also sets visibility as a side effect: a button is shown exactly when it holds a prop, so
    /// sorting is what reveals or hides buttons.
    /// </summary>
    public static int GetSortValue(UI_GoldenMiner.Grid x)
    {
        int sortType = 0;
        UILink link = x.obj.GetComponent<UILink>();
        if(link != null && link.BY_MinerGoodsBase != null)
        {
            sortType += 10000;
			x.obj.SetActive(true);
        }
        else
		{
			x.obj.SetActive(false);
        }
        return sortType;
    }

    /// <summary>
    /// Because SortMinerProp keeps occupied buttons at the front, a button with the same goods
    /// number is reached before any empty one. The match gains a count; otherwise the first empty
    /// button takes the prop. Both are marked as temporary and show the free badge. With four other
    /// props occupied, nothing changes and zero is returned.
    /// </summary>
    public static Vector3 AddActiveProp(BY_MinerPropGoods propGoods)
    {
        if(propGoods == null || self == null)
            return Vector3.zero;
        for(int i = 0;i < self.list_ActiveProp.Count;i++)
        {
            UILink link = self.list_ActiveProp[i].obj.GetComponent<UILink>();
            if(link != null && link.BY_MinerGoodsBase != null)
            {
                if(link.BY_MinerGoodsBase.m_GoodsNum == propGoods.m_GoodsNum)
                {
                    link.BY_MinerGoodsBase.m_GoodsCount++;
                    ((BY_MinerPropGoods)link.BY_MinerGoodsBase).tempProp = true;
                    self.list_ActiveProp[i].obj.transform.FindChild("Spr_free").gameObject.SetActive(true);
                    break;
                }
            }
            else
            {
                // The link is not null here, because Start added a UILink to every button; this
                // branch means the button is empty.
                link.BY_MinerGoodsBase = propGoods;
                ((BY_MinerPropGoods)link.BY_MinerGoodsBase).tempProp = true;
                self.SetActivePropShow(i);
                self.list_ActiveProp[i].obj.transform.FindChild("Spr_free").gameObject.SetActive(true);
                break;
            }
        }
        return SortMinerProp(propGoods.m_GoodsNum);
    }

    public static Vector3 SortMinerProp(int goodsNum)
    {
        Vector3 resultPos = Vector3.zero;
        self.list_ActiveProp = self.list_ActiveProp.OrderByDescending(a => GetSortValue(a)).ToList();
        for(int i = 0;i < self.list_ActiveProp.Count;i++)
        {
            Vector3 pos = Vector3.zero;
            // The column starts at y 85 and steps down by 130: 85, -45, -175, -305.
            pos.y = 85 + i * -130;
            pos.x = 515;
            self.list_ActiveProp[i].obj.transform.localPosition = pos;
            // A goodsNum of zero or less skips the lookup, so zero is returned.
            if(goodsNum > 0)
            {
                UILink link = self.list_ActiveProp[i].obj.GetComponent<UILink>();
                if(link != null && link.BY_MinerGoodsBase != null)
                {
                    if(link.BY_MinerGoodsBase.m_GoodsNum == goodsNum)
                    {
                        resultPos = pos;
                    }
                }
            }
        }
        return resultPos;
    }

    /// <summary>
    /// Only acts on buttons named with the ActiveProp prefix and only while the game state is
    /// BY_GameState_Null.
    /// </summary>
    public void OnClick(GameObject go)
    {
        if (go.name.StartsWith("ActiveProp") && UI_GoldenMiner.self.GetGameState() == BY_MinerState.BY_GameState_Null)
        {
            UILink link = go.GetComponent<UILink>();
            int propNum = 0;
            if(link.BY_MinerGoodsBase != null)
                propNum = link.BY_MinerGoodsBase.m_GoodsCount;
            if(UI_OperationProp.UseActiveProp(link.BY_MinerGoodsBase))
            {
                // On the last copy the use is recorded unless the prop was a pickup, and the
                // button is emptied. Otherwise the button keeps the prop and drops its free
                // marking.
                if(propNum <= 1)
                {
                    // Pickups are left out of the consumption tally, so HandNetResult does not
                    // deduct them from inventory.
                    if(!((BY_MinerPropGoods)link.BY_MinerGoodsBase).tempProp)
                    {
                        self.AddUseProp(link.BY_MinerGoodsBase);
                    }
                    link.BY_MinerGoodsBase = null;
                }
                else
                {
                    ((BY_MinerPropGoods)link.BY_MinerGoodsBase).tempProp = false;
                    go.transform.FindChild("Spr_free").gameObject.SetActive(false);
                }
                SortMinerProp(-1);
            }
        }
    }

    //填充消耗道具数据
    public string UsePropListToStr()
    {
        // Builds "id,amount" pairs joined by "|" with no trailing separator. For example, (5,2)
        // and (7,1) give "5,2|7,1". An empty list gives an empty string.
        string str = string.Empty;
        if (list_UseProp != null && list_UseProp.Count > 0)
        {
            for (int i = 0; i < list_UseProp.Count; i++)
            {
                str += list_UseProp[i].iPropId;
                if (i == list_UseProp.Count - 1)
                {
                    str += "," + list_UseProp[i].iPropAmount;
                }
                else
                {
                    str += "," + list_UseProp[i].iPropAmount + "|";
                }
            }
        }
        CPrint.printString("消耗道具 ： " + str);
        return str;
    }


	//填充获得道具数据
    public string ObtainPropListToStr()
    {
        // Same format as UsePropListToStr, applied to the obtained awards.
        string str = string.Empty;
        if (list_ObtainProp != null && list_ObtainProp.Count > 0)
        {
            for (int i = 0; i < list_ObtainProp.Count; i++)
            {
                str += list_ObtainProp[i].iPropId;
                if (i == list_ObtainProp.Count - 1)
                {
                    str += "," + list_ObtainProp[i].iPropAmount;
                }
                else
                {
                    str += "," + list_ObtainProp[i].iPropAmount + "|";
                }
            }
        }
        CPrint.printString("获得道具 ： " + str);
        return str;
    }

    public void AddUseProp(BY_MinerGoodsBase minerGoods)
    {
        if(minerGoods == null)
            return;
        bool addNewUseProp = false;
        // The scan does not stop at the first match, so every entry with this id gains one. A new
        // entry starting at 1 is added only when none matched.
        for(int i = 0;i < list_UseProp.Count;i++)
        {
            if(list_UseProp[i].iPropId == minerGoods.m_GoodsNum)
            {
                list_UseProp[i].iPropAmount++;
                addNewUseProp = true;
            }
        }
        if(!addNewUseProp)
        {
            BY_MinerNetSender.MsgGetMinerPropInfoResDef netGoods = new BY_MinerNetSender.MsgGetMinerPropInfoResDef();
            netGoods.iPropId = minerGoods.m_GoodsNum;
            netGoods.iPropAmount = 1;
            list_UseProp.Add(netGoods);
        }
    }

    /// <summary>
    /// Subtracts each consumed amount from prop inventory and grants each obtained award. The lists
    /// are not cleared here, so calling this again before ClearActiveProp applies them again.
    /// </summary>
    public void HandNetResult()
    {
        for (int i = 0; i < list_UseProp.Count; i++)
        {
            UI_MinerMap.self.goodsManage.ChangeCountByTypeAndNum(BY_MinerGoodsBase.MinerGoodsType.MINER_GOODSTYPE_PROP,list_UseProp[i].iPropId,
            -list_UseProp[i].iPropAmount);
        }
        for (int i = 0; i < list_ObtainProp.Count; i++)
        {
            GameTools.AddAward_lobby(list_ObtainProp[i].iPropId, list_ObtainProp[i].iPropAmount, 1);
        }
    }

	//资源奖励
	public void VirtualAward(int awardType, int count)
    {
        // Accumulates into the entry for awardType, so awards of 100 and then 50 give 150. A new
        // entry is added on the first award of that type.
        bool addObtainProp = false;
        for(int i = 0;i < list_ObtainProp.Count;i++)
        {
            if(list_ObtainProp[i].iPropId == awardType)
            {
                list_ObtainProp[i].iPropAmount += count;
                addObtainProp = true;
            }
        }
        if(!addObtainProp)
        {
            BY_MinerNetSender.MsgGetMinerPropInfoResDef netGoods = new BY_MinerNetSender.MsgGetMinerPropInfoResDef();
            netGoods.iPropId = awardType;
            netGoods.iPropAmount = count;
            list_ObtainProp.Add(netGoods);
        }
		BY_GunsightBase.GetInstance().SetAwardType(awardType);
	}

	public void AddClick(GameObject gameObject)
	{
		// Adds the listener only once. The assignment replaces any earlier onClick, so a button
		// has just this handler.
		if (gameObject.GetComponent<UIEventListener>() == null)
		{
			gameObject.AddComponent<UIEventListener>();
		}
		UIEventListener.Get(gameObject).onClick = OnClick;
	}

    /// <summary>
    /// Hides every button and its free badge and unlinks its prop, but keeps the objects for the
    /// next InitProp. It also empties both tallies.
    /// </summary>
    public void ClearActiveProp()
    {
        for(int i = 0;i < list_ActiveProp.Count;i++)
        {
            list_ActiveProp[i].obj.SetActive(false);
            self.list_ActiveProp[i].obj.transform.FindChild("Spr_free").gameObject.SetActive(false);
            UILink link = list_ActiveProp[i].obj.GetComponent<UILink>();
            if(link.BY_MinerGoodsBase != null)
            {
                link.BY_MinerGoodsBase = null;
            }
        }
        list_UseProp.Clear();
        list_ObtainProp.Clear();
    }

}

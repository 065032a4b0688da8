/*
 * Shows a pooled pop-up when a fish drops something. Type 0 is a score label that fades and scales
 * while an AO_ScoreAnim is spawned; other types are item icons that iTween moves left and shrinks,
 * hiding them in DoTweenCallBack. CreateDropItem reuses the first pooled entry that CheckIsHaveUse
 * accepts or creates one. It then adds the fish score to customScore and sets the label text or
 * icon.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Happy_BuYu.GlobalVO;

/// <summary>
/// 道具
/// </summary>
public class AO_DropItem : IMyTweenCallBack
{
    /// <summary>
    /// 0 marks a score pop-up; every other value uses the item prefab.
    /// </summary>
    public int type;//0掉落分数
    private GameObject dropItem;
    private GameObject dropScore;

    private UISprite spr_icon;

    public AO_DropItem(Vector3 vPos,int type,int scoreValue)
    {
        this.type = type;
        // Each instance owns one clone under the drop panel, so an entry built for scores has no
        // item object and the reverse.
        if (type == 0) dropScore = Sdk.Tools.Instantiate(AO_GameMain.self.dropScore_clone, AO_GameMain.self.bf_DropPanel.transform, Vector3.zero, Vector3.one);
        else dropItem = Sdk.Tools.Instantiate(AO_GameMain.self.dropItem_clone, AO_GameMain.self.bf_DropPanel.transform, Vector3.zero, Vector3.one);
        Init(vPos,scoreValue);
    }
    private static List<AO_DropItem> m_listDropItemAttri = new List<AO_DropItem>();

    public void Init(Vector3 vPos,int scoreValue)
    {

        if (type == 0)
        {
            dropScore.transform.localPosition = vPos;
            dropScore.transform.localScale = Vector3.one;
            // Alpha is reset to 1, which keeps CheckIsHaveUse treating the label as busy until its
            // alpha is back at 0.
            dropScore.GetComponent<UILabel>().alpha = 1;
            dropScore.SetActive(true);

            TweenPosition tw_Pos = dropScore.GetComponent<TweenPosition>();
            tw_Pos.enabled = false;
            TweenAlpha tw_Alpha = dropScore.GetComponent<TweenAlpha>();
            TweenScale tw_Scale = dropScore.GetComponent<TweenScale>();

            tw_Alpha.ResetToBeginning();
            tw_Scale.ResetToBeginning();

            tw_Alpha.PlayForward();
            tw_Scale.PlayForward();
			try
			{
				// A failure in the score animation is logged with its stack trace instead of
				// propagating, so the label still plays.
				AO_ScoreAnim.CreateScoreAnim(vPos, scoreValue);
			}
			catch (System.Exception ex)
			{
				CPrint.printError(ex.StackTrace);
			}
        }
        else
        {
            dropItem.SetActive(true);
            dropItem.transform.localPosition = vPos;
            dropItem.transform.localScale = Vector3.one;

            Hashtable hash = new Hashtable();
            // The target is half a screen width left of the parent's origin, local space.
            hash.Add("position", new Vector3(-BY_GlobalData.w_Screen / 2, 0, 0));
            hash.Add("time", 0.8f);
            hash.Add("islocal", true);
            hash.Add("delay", 0.3f);
            hash.Add("easetype", iTween.EaseType.easeInBack); //  因为移动距离远 所以设为先略慢后略快

            iTween.MoveTo(dropItem, hash);


            hash = new Hashtable();
            // Final scale is 0.5.
            hash.Add("scale", Vector3.one * 1.5f / 3);
            hash.Add("time", 0.8f);
            hash.Add("delay", 0.3f);
            hash.Add("easetype", iTween.EaseType.linear);
            // Registers this instance as the completion callback, so DoTweenCallBack hides the
            // item and makes it reusable.
            hash.Add("Myoncomplete", this);

            iTween.ScaleTo(dropItem, hash);
        }
    }

    /// <summary>
    /// Tween回调方法
    /// </summary>
    /// <param name="hashParam">Hash参数.</param>
    public virtual void DoTweenCallBack(Hashtable hashParam)
    {
        dropItem.SetActive(false);
    }

	/// <summary>
	/// 设置道具组件信息
	/// </summary>
	/// <param name="fishData">Fish data.</param>
	public void SetItemComponentInfo(AO_Custom.FishTeam.FishData fishData)
    {
        if (type == 0)
        {
            // The label shows GetScore(), while CreateDropItem adds the score field to
            // customScore.
            dropScore.GetComponent<UILabel>().text = "+" + fishData.GetScore();
            return;
        }
        if (spr_icon == null) spr_icon = dropItem.transform.FindChild("prop").GetComponent<UISprite>();
        GameTools.SetGoodsIconUISprite(spr_icon, fishData.dropItemId, false);
    }

    /// <summary>
    /// A null object means the entry was built for the other kind, so entries are only reused for
    /// the same kind. A free entry is reactivated before returning true.
    /// </summary>
    public bool CheckIsHaveUse(int type)
    {
        if (type == 0)
        {
            if (dropScore == null || dropScore.GetComponent<UILabel>().alpha > 0) return false;
            dropScore.SetActive(true);
            return true;
        }
        else
        {
            if (dropItem == null || dropItem.activeSelf) return false;
            dropItem.SetActive(true);
            return true;
        }
    }
    /// <summary>
    /// 创建
    /// </summary>
    /// <param name="vPos"></param>
    /// <param name="type"></param>
    public static void CreateDropItem(Vector3 vPos, AO_Custom.FishTeam.FishData fishData, int type)
    {
        AO_DropItem drop = null;
        for (int i = 0; i < m_listDropItemAttri.Count; i++)
        {
            if (m_listDropItemAttri[i].CheckIsHaveUse(type))
            {
                drop = m_listDropItemAttri[i];
                drop.type = type;
                drop.Init(vPos,fishData.GetScore());
                break;
            }
        }
        if (drop==null)
        {
            drop = new AO_DropItem(vPos, type,fishData.GetScore());
            m_listDropItemAttri.Add(drop);;
        }
        AO_GameMain.self.customScore += fishData.score;
        drop.SetItemComponentInfo(fishData);
    }
    /// <summary>
    /// 清空
    /// </summary>
    public static void Clear()
    {
        // Only the list is replaced; pooled GameObjects are not destroyed here.
        m_listDropItemAttri = new List<AO_DropItem>();
    }
}

/*
 * Creates AO_SpecialUse on Start and collects the three aimFish lock markers plus the fish HP and
 * hit-effect templates. It runs Update_SpecialUse every frame once that object exists.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 游戏操作界面  与客户端交互
/// </summary>
public class AO_OperationUI : MonoBehaviour
{
    private const string TAG = "AO_OperationUI ";

    public static AO_OperationUI self;

    public GameObject fishHp_clone;

    public GameObject fishHitEff_clone;

    public List<GameObject> lockFishTagList = new List<GameObject>();

    void Awake()
    {
        self = this;
    }

    // Use this for initialization
    void Start()
    {
        AO_SpecialUse.Self();

        for (int i = 0; i < 3; i++)
        {
            lockFishTagList.Add(transform.FindChild("aimFish" + i).gameObject);
        }
        fishHp_clone = transform.FindChild("spr_fishHp").gameObject;
        fishHitEff_clone = transform.FindChild("eff_gun_shouji").gameObject;
    }
    // Update is called once per frame
    void Update()
    {
        if (AO_SpecialUse.self != null) AO_SpecialUse.self.Update_SpecialUse();
    }
}

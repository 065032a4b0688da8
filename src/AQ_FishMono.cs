/*
 * Unity component on each fish body that receives AQ_Fish's Invoke-by-name timers for the speed
 * reset and state rechecks.
 */
using UnityEngine;

public class AQ_FishMono : MonoBehaviour
{
    private const string TAG = "AQ_FishMono";

    /// <summary>
    /// 鱼类
    /// </summary>
    public AQ_Fish fish;

    public void RestoreSpeed()
    {
        fish.speed = 1.0f;
    }
    public void SetFishProduce()
    {
        fish.CheckFishState();
    }
    public void SetFishIllness()
    {
        fish.CheckFishState();
    }
}

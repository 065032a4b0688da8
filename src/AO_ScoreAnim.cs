using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The particle trail that flies from a killed fish toward the score; clones of the drop panel's
/// trail are pooled and restarted.
/// </summary>
public class AO_ScoreAnim
{
    private const string TAG = "AO_ScoreAnim ";

    private const int POOL_MAX = 10;

    private static List<GameObject> animList = new List<GameObject>();
    private static int nextIndex = 0;

    /// <summary>
    /// vPos is in drop-panel coordinates; score is what the fish was worth.
    /// </summary>
    public static void CreateScoreAnim(Vector3 vPos, int score)
    {
        if (score <= 0)
        {
            return;
        }
        // Clones of an earlier game are gone once its panel is destroyed.
        animList.RemoveAll(go => go == null);
        GameObject anim;
        if (animList.Count < POOL_MAX)
        {
            anim = Sdk.Tools.Instantiate(AO_GameMain.self.dropScoreAnim_clone, AO_GameMain.self.bf_DropPanel.transform, vPos, Vector3.one);
            animList.Add(anim);
        }
        else
        {
            anim = animList[nextIndex % animList.Count];
            nextIndex++;
        }
        anim.transform.localPosition = vPos;
        // Turning it off and on restarts the trail.
        anim.SetActive(false);
        anim.SetActive(true);
    }
}

using UnityEngine;

/// <summary>
/// Base of the aquarium swim track: splits the screen into areas and picks random targets in
/// them, so a fish keeps crossing the tank instead of circling one spot.
/// </summary>
public class AQ_FishTrackBase
{
    /// <summary>
    /// 屏幕区域：3列 × 2行
    /// </summary>
    private const int AREA_COLUMN = 3;
    private const int AREA_ROW = 2;

    /// <summary>
    /// 鱼离相机的深度
    /// </summary>
    private const float FISH_DEPTH = 30f;

    public static System.Random ran = new System.Random();

    /// <summary>
    /// Area of the current target; -1 before the first pick.
    /// </summary>
    public int type = -1;

    /// <summary>
    /// Half of the depth band the fish swim in, around FISH_DEPTH.
    /// </summary>
    public float depth_half;

    public void InitData()
    {
        depth_half = 3f;
    }

    /// <summary>
    /// A random area other than lastType (any area when lastType is -1).
    /// </summary>
    public static int GetRandomAreaType(int lastType)
    {
        int count = AREA_COLUMN * AREA_ROW;
        if (lastType < 0 || lastType >= count)
        {
            return ran.Next(0, count);
        }
        int next = ran.Next(0, count - 1);
        if (next >= lastType)
        {
            next++;
        }
        return next;
    }

    /// <summary>
    /// A random world point inside the screen area, at the fish depth, keeping a tenth of the
    /// area as margin.
    /// </summary>
    public Vector3 GetRandomScreenVecByAT(int areaType)
    {
        float areaW = (float)Screen.width / AREA_COLUMN;
        float areaH = (float)Screen.height / AREA_ROW;
        int column = areaType % AREA_COLUMN;
        int row = areaType / AREA_COLUMN;
        float x = areaW * column + areaW * (0.1f + 0.8f * (float)ran.NextDouble());
        float y = areaH * row + areaH * (0.1f + 0.8f * (float)ran.NextDouble());
        return AQ_GameMain.self.CameraFish.ScreenToWorldPoint(new Vector3(x, y, FISH_DEPTH));
    }
}

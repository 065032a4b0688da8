using UnityEngine;

/// <summary>
/// Helpers of the AdvanceOn mode: click wiring, aiming angles, and stopping play at the end.
/// </summary>
public class AO_Tools
{
    private const string TAG = "AO_Tools ";

    /// <summary>
    /// The angle of a shot is kept off the gun's own wall, so the flight time stays finite.
    /// </summary>
    private const int ANGLE_MIN = 5;
    private const int ANGLE_MAX = 175;

    /// <summary>
    /// Replaces any earlier onClick handler of the object.
    /// </summary>
    public static void AddClick(GameObject go, UIEventListener.VoidDelegate onClick)
    {
        if (go.GetComponent<UIEventListener>() == null)
        {
            go.AddComponent<UIEventListener>();
        }
        UIEventListener.Get(go).onClick = onClick;
    }

    /// <summary>
    /// Angle, in degrees from screen-up toward screen-right, from a gun on the left edge to the
    /// screen point (x, y). 90 is straight to the right.
    /// </summary>
    public static int GetSceenOnePointToGunAngle_Left(float x, float y, GameObject gun)
    {
        Vector3 gunScreen = AO_GameMain.self.CameraGunBullet.WorldToScreenPoint(gun.transform.position);
        float dx = x - gunScreen.x;
        float dy = y - gunScreen.y;
        int angle = (int)(Mathf.Atan2(dx, dy) * Mathf.Rad2Deg);
        return Mathf.Clamp(angle, ANGLE_MIN, ANGLE_MAX);
    }

    /// <summary>
    /// 游戏结束：停止开炮、技能和子弹
    /// </summary>
    public static void OverSet()
    {
        AO_GameMain.self.isOver = true;
        if (GunLogic.self != null)
        {
            GunLogic.self.StopFire();
            GunLogic.self.enabled = false;
        }
        if (AO_BottomUI.self != null)
        {
            AO_BottomUI.self.OverStopSkill();
        }
        if (BulletManager.self != null)
        {
            BulletManager.self.HideAllBullet();
        }
    }
}

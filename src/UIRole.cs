/*
 * Holds one 3D model inside a lobby UI and lets the player turn it. LoadModel replaces the first
 * child with a new instance and sets its transform and layer. It also turns off any
 * CharacterController, then shows the holder with an optional animation. Horizontal drags over the
 * BoxCollider rotate the model about its up axis. SetRotate makes Update spin it 2 degrees every
 * frame in either direction. Clear, also run from OnDestroy, destroys the model and hides the
 * holder.
 */
using UnityEngine;
using PokerCommon;
using Happy_BuYus.Util;
using Sdk;

/// <summary>
/// 大厅ui模型
/// </summary>
public class UIRole : MonoBehaviour
{
    private const string TAG = "UIRole ";

    /// <summary>
    /// 旋转方向
    /// </summary>
    public enum RotateDir
    {
        Left = 0,
        Right,
    }

    GameObject go_Model;
    /// <summary>
    /// 触摸区域
    /// </summary>
    BoxCollider boxCollider;
    bool isRotate;
    const float rotateAngle_Def = 2f;
    float rotateAngle;

    void Awake()
    {
        boxCollider = GetComponent<BoxCollider>();
    }

    public GameObject LoadModel(string pfbPath, Transform parent, Vector3 pos, Vector3 rot, Vector3 scl, string layerName, string aniName = null)
    {
        // Child 0 is destroyed at once rather than at frame end, so it is gone before the new
        // instance is made.
        if (transform.childCount > 0)
        {
            DestroyImmediate(transform.GetChild(0).gameObject);
        }

        go_Model = null;
        if (parent == null)
        {
            parent = transform;
        }

        go_Model = Tools.makeInstance(pfbPath, parent, pos);
        // On a failed instantiate it returns null and leaves the holder's active state unchanged.
        if (null == go_Model)
        {
            return null;
        }

        go_Model.transform.localEulerAngles = rot;
        go_Model.transform.localScale = scl;

        BY_GameObjectUtil.SetLayer(go_Model.transform, layerName);

        CharacterController cc = go_Model.GetComponent<CharacterController>();
        if (cc)
        {
            cc.enabled = false;
        }

        ShowOrHide(true, aniName);

        return go_Model;
    }

    public void PlayAni(string aniName)
    {
        if (null == go_Model)
        {
            return;
        }

        Animation a = go_Model.GetComponent<Animation>();
        // Does nothing when there is no Animation component or the named clip is missing.
        if (null == a || null == a[aniName])
        {
            return;
        }

        // Rewinding to 0 restarts the clip from its start even if it was already playing, and
        // StopAll stops every other clip.
        a[aniName].time = 0;
        a.Play(aniName, PlayMode.StopAll);
    }

    /// <summary>
    /// 设置触摸区域
    /// </summary>
    public void SetTouchArea(float xPos, float yPos, float width, float height)
    {
        // Only x and y are given, so z of center and size is 0. For example, SetTouchArea(-150, 0,
        // 400, 400) makes a flat 400 by 400 area centred 150 units left.
        boxCollider.center = new Vector3(xPos, yPos);
        boxCollider.size = new Vector3(width, height);
    }

    public void ShowOrHide(bool isShow, string aniName = null)
    {
        gameObject.SetActive(isShow);
        if (!isShow)
        {
            return;
        }
        PlayAni(aniName);
    }

    public void Clear()
    {
        if (go_Model)
        {
            Destroy(go_Model);
            go_Model = null;
        }
        gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        Clear();
    }

    /// <summary>
    /// 取模型
    /// </summary>
    public GameObject GetModel()
    {
        return go_Model;
    }

    /// <summary>
    /// 按下
    /// </summary>
    void OnPress(bool isDown)
    {
        CPrint.printString(TAG + "OnPress() isDown=" + isDown);
    }

    /// <summary>
    /// 拖动
    /// </summary>
    void OnDrag(Vector2 dt)
    {
        // Each unit of horizontal drag turns the model one degree, and the sign is flipped, so a
        // rightward drag gives a negative angle.
        Rotate(-dt.x);
    }

    void Rotate(float angle)
    {
        if (go_Model != null)
        {
            Quaternion rotation = Quaternion.AngleAxis(angle, Vector3.up);
            // Multiplying on the right turns the model about its own up axis, and the turns add
            // up.
            go_Model.transform.localRotation *= rotation;
        }
    }

    /// <summary>
    /// 设置主角是否在原地旋转
    /// </summary>
    public void SetRotate(bool isRotate, RotateDir dir= RotateDir.Left)
    {
        this.isRotate = isRotate;
        // Left gives +2 and Right gives -2 degrees per frame, so the spin speed follows the frame
        // rate.
        if (dir == RotateDir.Left)
        {
            rotateAngle = rotateAngle_Def;
        }
        else
        {
            rotateAngle = -rotateAngle_Def;
        }
    }

    void Update()
    {
        if (isRotate)
        {
            Rotate(rotateAngle);
        }
    }
}

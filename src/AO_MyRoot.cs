/*
 * Caches the UI camera and its three anchors at wake, and reports whether the pointer is over a UI
 * collider.
 */
using UnityEngine;

public class AO_MyRoot : MonoBehaviour
{
    private const string TAG = "AO_MyRoot ";

    public static AO_MyRoot self;
    public static string pfbPath = "UIPrefab/MyRoot/MyRoot";

    public Camera Camera_UI_Info;
    public Transform bottomAnchor;
    public Transform centerAnchor;
    public Transform topAnchor;


    public static long rememberGameStartTime = 0;


    void Awake() 
    {
        self = this;
        Camera_UI_Info = transform.FindChild("UI_Root/Camera_UI_Info").GetComponent<Camera>();
        bottomAnchor = transform.FindChild("UI_Root/Camera_UI_Info/BottomAnchor");
        centerAnchor = transform.FindChild("UI_Root/Camera_UI_Info/CenterAnchor");
        topAnchor = transform.FindChild("UI_Root/Camera_UI_Info/TopAnchor");
    }

    public bool IsTouchUI()
    {
        RaycastHit hit = new RaycastHit();
        Ray ray = Camera_UI_Info.ScreenPointToRay(Input.mousePosition);

        // Hits any collider within 100 units on layers the UI camera renders, so a click there
        // counts as touching UI.
        if (Physics.Raycast(ray, out hit, 100, Camera_UI_Info.cullingMask))
        {
            return true;
        }
        else
            return false;
    }
}

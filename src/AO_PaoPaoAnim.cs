using UnityEngine;

/// <summary>
/// Keeps the bubbles of the health gauge at the water line: tex_CurY is the line's height and
/// tex_MaxY the gauge height (the bottom UI sets tex_CurY from the wave animation).
/// </summary>
public class AO_PaoPaoAnim : MonoBehaviour
{
    private const string TAG = "AO_PaoPaoAnim ";

    public int tex_MaxY = 200;
    public int tex_CurY = 100;

    void Update()
    {
        Vector3 pos = transform.localPosition;
        if ((int)pos.y != tex_CurY)
        {
            transform.localPosition = new Vector3(pos.x, tex_CurY, pos.z);
        }
    }
}
